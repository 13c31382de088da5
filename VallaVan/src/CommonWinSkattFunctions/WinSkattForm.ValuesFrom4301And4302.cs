/*
 * Fills target fields from values already held in other forms. InitializeValues writes a default
 * into a fixed set of target fields for each source form that exists. GetValuesFrom4301 and
 * GetValuesFrom4302 copy or combine fields of form 415 or 411 into the same targets when a
 * selector text field holds the matching code. Each method takes a type string: "SB" selects
 * target ids starting 9000, and any other value selects the parallel ids starting 9100, with the
 * same logic in both halves. InitializeValues writes 0 into many fields the copy methods also
 * fill, such as 900000017, 900000123 and 900005019, so running it after a copy can overwrite
 * copied values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CoreCommonTypes;
using CoreFormModel;
using CoreMainForm;
using WinSkattMainClass;



namespace CommonWinSkattFunctions
{
    public partial class WinSkattForm : MainForm
    {
        /// <summary>
        /// Any type other than exactly "SB", including null or "sb", takes the else branch and
        /// writes the 9100 ids. The four checks are separate ifs, not else-ifs. With form 412
        /// present, all of the first three blocks run, so fields such as 900000035 and 900000190
        /// are written more than once, each time with 0. If none of the four checks passes, no
        /// field changes.
        /// </summary>
        public void InitializeValues(string type)
        {
            if (type == "SB")
            {
                // Any one of forms 415, 411 or 412 is enough to reset these three targets, which
                // the 411 and 412 blocks below partly repeat.
                if (FormExist(415, 1) || FormExist(411, 1) || FormExist(412, 1))
                {
                    SetField(900000032, 0, 1);
                    SetField(900000035, 0, 1);
                    SetField(900000190, 0, 1);
                }
                if (FormExist(411, 1) || FormExist(412, 1))
                {
                    SetField(900000020, 0, 1);
                    SetField(900000022, 0, 1);
                    SetField(900000069, 0, 1);
                    SetField(900000052, 0, 1);
                    SetField(900000055, 0, 1);
                    SetField(900000056, 0, 1);
                    SetField(900000190, 0, 1);
                }
                if (FormExist(412, 1))
                {
                    SetField(900000018, 0, 1);
                    SetField(900000033, 0, 1);
                    SetField(900000025, 0, 1);
                    SetField(900000026, 0, 1);
                    SetField(900000035, 0, 1);
                    SetField(900000036, 0, 1);
                    SetField(900000190, 0, 1);
                }
                // Unlike the other checks, form 410 is tested at the number returned by
                // WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(410), not at 1. This block
                // resets the widest set, including every target GetValuesFrom4302 writes except
                // 900000010, 900000116 and 900010109.
                if (FormExist(410, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(410)))
                {
                    SetField(900000018, 0, 1);
                    SetField(900000019, 0, 1);
                    SetField(900000020, 0, 1);
                    SetField(900000035, 0, 1);
                    SetField(900000036, 0, 1);
                    SetField(900000052, 0, 1);
                    SetField(900000082, 0, 1);
                    SetField(900000054, 0, 1);
                    SetField(900000051, 0, 1);
                    SetField(900000055, 0, 1);
                    SetField(900000056, 0, 1);
                    SetField(900000073, 0, 1);
                    SetField(900000072, 0, 1);
                    SetField(900000171, 0, 1);
                    SetField(900000170, 0, 1);
                    SetField(900000024, 0, 1);
                    SetField(900000071, 0, 1);
                    SetField(900000025, 0, 1);
                    SetField(900000026, 0, 1);
                    // 900000049 is the one field here set to 7 rather than 0; the 9100 half does
                    // the same with 910000049.
                    SetField(900000049, 7, 1);
                    SetField(900000106, 0, 1);
                    SetField(900000022, 0, 1);
                    SetField(900000061, 0, 1);
                    SetField(900000074, 0, 1);
                    SetField(900000075, 0, 1);
                    SetField(900000060, 0, 1);
                    SetField(900000095, 0, 1);
                    SetField(900000123, 0, 1);
                    SetField(900000126, 0, 1);
                    SetField(900000135, 0, 1);
                    SetField(900000136, 0, 1);
                    SetField(900000137, 0, 1);
                    SetField(900000138, 0, 1);
                    SetField(900000139, 0, 1);
                    SetField(900000017, 0, 1);
                    SetField(900000118, 0, 1);
                    SetField(900000148, 0, 1);
                    SetField(900000149, 0, 1);
                    SetField(900000172, 0, 1);
                    SetField(900000173, 0, 1);
                    SetField(900000150, 0, 1);
                    SetField(900000151, 0, 1);
                    SetField(900000157, 0, 1);
                    SetField(900000174, 0, 1);
                    SetField(900000175, 0, 1);
                    SetField(900000152, 0, 1);
                    SetField(900000153, 0, 1);
                    SetField(900000156, 0, 1);
                    SetField(900000158, 0, 1);
                    SetField(900005019, 0, 1);
                    SetField(900010006, 0, 1);
                    SetField(900000190, 0, 1);
                }
            }
            else
            {
                // Mirror of the SB half with each id raised by 10000000, so 900000032 becomes
                // 910000032. A change to one half has to be repeated in the other to keep both in
                // step.
                if (FormExist(415, 1) || FormExist(411, 1) || FormExist(412, 1))
                {
                    SetField(910000032, 0, 1);
                    SetField(910000035, 0, 1);
                    SetField(910000190, 0, 1);
                }
                if (FormExist(411, 1) || FormExist(412, 1))
                {
                    SetField(910000020, 0, 1);
                    SetField(910000022, 0, 1);
                    SetField(910000069, 0, 1);
                    SetField(910000052, 0, 1);
                    SetField(910000055, 0, 1);
                    SetField(910000056, 0, 1);
                    SetField(910000190, 0, 1);
                }
                if (FormExist(412, 1))
                {
                    SetField(910000018, 0, 1);
                    SetField(910000033, 0, 1);
                    SetField(910000025, 0, 1);
                    SetField(910000026, 0, 1);
                    SetField(910000035, 0, 1);
                    SetField(910000036, 0, 1);
                    SetField(910000190, 0, 1);
                }
                if (FormExist(410, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(410)))
                {
                    SetField(910000018, 0, 1);
                    SetField(910000019, 0, 1);
                    SetField(910000020, 0, 1);
                    SetField(910000035, 0, 1);
                    SetField(910000036, 0, 1);
                    SetField(910000052, 0, 1);
                    SetField(910000082, 0, 1);
                    SetField(910000054, 0, 1);
                    SetField(910000051, 0, 1);
                    SetField(910000055, 0, 1);
                    SetField(910000056, 0, 1);
                    SetField(910000073, 0, 1);
                    SetField(910000072, 0, 1);
                    SetField(910000171, 0, 1);
                    SetField(910000170, 0, 1);
                    SetField(910000024, 0, 1);
                    SetField(910000071, 0, 1);
                    SetField(910000025, 0, 1);
                    SetField(910000026, 0, 1);
                    SetField(910000049, 7, 1);
                    SetField(910000106, 0, 1);
                    SetField(910000022, 0, 1);
                    SetField(910000061, 0, 1);
                    SetField(910000074, 0, 1);
                    SetField(910000075, 0, 1);
                    SetField(910000060, 0, 1);
                    SetField(910000095, 0, 1);
                    SetField(910000123, 0, 1);
                    SetField(910000126, 0, 1);
                    SetField(910000135, 0, 1);
                    SetField(910000136, 0, 1);
                    SetField(910000137, 0, 1);
                    SetField(910000138, 0, 1);
                    SetField(910000139, 0, 1);
                    SetField(910000017, 0, 1);
                    SetField(910000118, 0, 1);
                    SetField(910000148, 0, 1);
                    SetField(910000149, 0, 1);
                    SetField(910000172, 0, 1);
                    SetField(910000173, 0, 1);
                    SetField(910000150, 0, 1);
                    SetField(910000151, 0, 1);
                    SetField(910000157, 0, 1);
                    SetField(910000174, 0, 1);
                    SetField(910000175, 0, 1);
                    SetField(910000152, 0, 1);
                    SetField(910000153, 0, 1);
                    SetField(910000156, 0, 1);
                    SetField(910000158, 0, 1);
                    SetField(910005019, 0, 1);
                    SetField(910010006, 0, 1);
                    SetField(910000190, 0, 1);
                }
            }
        }

        /// <summary>
        /// The text field 900010037 (910010037 for other types) selects the source. It is split on
        /// '-', and only the part before the first dash, trimmed, is compared, so "4301 - text" and
        /// "4301" both match. Split yields at least one element for a string, so index 0 exists
        /// even without a dash. Nothing is written unless form 415 also exists.
        /// </summary>
        public void GetValuesFrom4301(string type)
        {
            if (type == "SB")
            {
                string[] aError = GetXField(900010037, 1).Split('-');
                if (FormExist(415, 1) && aError[0].Trim() == "4301")
                {
                    SetField(900005019, GetField(415000012, 1), 1);
                    // Sums eight fields of form 415 (13, 14, 26, 27, 30, 31, 34, 35) without
                    // clamping. For example, 100 in 415000013 and 40 in 415000014 with the rest 0
                    // gives 140.
                    SetField(900000017, GetField(415000013, 1) + GetField(415000014, 1) + GetField(415000026, 1) + GetField(415000027, 1) + GetField(415000030, 1) + GetField(415000031, 1) + GetField(415000034, 1) + GetField(415000035, 1), 1);
                    // Only the first field of each pair (13, 26, 30, 34) feeds 900000123, passed
                    // through CTMath.PosValue. With the values above, its argument is 100.
                    SetField(900000123, CTMath.PosValue(GetField(415000013, 1) + GetField(415000026, 1) + GetField(415000030, 1) + GetField(415000034, 1)), 1);
                }
            }
            else
            {
                // Same selector rule as the SB half, read from 910010037. The source fields of
                // form 415 are the same for both types; only the target ids differ.
                string[] aError2 = GetXField(910010037, 1).Split('-');
                if (FormExist(415, 1) && aError2[0].Trim() == "4301")
                {
                    SetField(910005019, GetField(415000012, 1), 1);
                    SetField(910000017, GetField(415000013, 1) + GetField(415000014, 1) + GetField(415000026, 1) + GetField(415000027, 1) + GetField(415000030, 1) + GetField(415000031, 1) + GetField(415000034, 1) + GetField(415000035, 1), 1);
                    SetField(910000123, CTMath.PosValue(GetField(415000013, 1) + GetField(415000026, 1) + GetField(415000030, 1) + GetField(415000034, 1)), 1);
                }
            }
        }

        /// <summary>
        /// Unlike GetValuesFrom4301, the selector text must equal "4302" exactly, with no split or
        /// trim, and form 411 must exist. For SB a failed check writes nothing. For other types the
        /// check is folded into the else-if, with the same effect. Every source is form 411 at 1,
        /// and both halves use the same formulas.
        /// </summary>
        public void GetValuesFrom4302(string type)
        {
            if (type == "SB")
            {
                if (FormExist(411, 1) && GetXField(900010037, 1) == "4302")
                {
                    // dTemp is built in two steps: five fields (10, 11, 14, 12, 15) here and five
                    // more (22, 23, 27, 29, 28) two lines down. The SetField between them does not
                    // read dTemp, so its position changes no result. Example: 411000010 = 100 and
                    // 411000022 = 200 with the others 0 gives dTemp 300.
                    double dTemp = GetField(411000010, 1) + GetField(411000011, 1) + GetField(411000014, 1) + GetField(411000012, 1) + GetField(411000015, 1);
                    // Field 411000013 plus 0.3 times field 411000050, the product passed through
                    // CTMath.RoundDown.
                    SetField(900005019, GetField(411000013, 1) + CTMath.RoundDown(GetField(411000050, 1) * 0.3), 1);
                    dTemp += GetField(411000022, 1) + GetField(411000023, 1) + GetField(411000027, 1) + GetField(411000029, 1) + GetField(411000028, 1);
                    // 900000135 receives the total before anything is subtracted. With dTemp 300
                    // and 411000035 = 50 it gets 350, and the next line starts from that same
                    // total.
                    SetField(900000135, dTemp + GetField(411000035, 1) + GetField(411000036, 1) + GetField(411000037, 1), 1);
                    // From that total it subtracts fields 41 and 42 in full, and fields 40 and 43
                    // only through CTMath.PosValue after taking off 10000 and 5000 respectively;
                    // the whole result is wrapped in CTMath.PosValue. Fields 40 to 43 are also
                    // copied unchanged into 900000136 to 900000139 below.
                    SetField(900000017, CTMath.PosValue(dTemp + GetField(411000035, 1) + GetField(411000036, 1) + GetField(411000037, 1) - CTMath.PosValue(GetField(411000040, 1) - 10000) - GetField(411000041, 1) - GetField(411000042, 1) - CTMath.PosValue(GetField(411000043, 1) - 5000)), 1);
                    SetField(900000123, CTMath.PosValue(GetField(411000010, 1) + GetField(411000012, 1) + GetField(411000015, 1) + GetField(411000022, 1) + GetField(411000027, 1) + GetField(411000028, 1)), 1);
                    SetField(900000024, GetField(411000035, 1), 1);
                    // 411005005 is added here and also feeds 900000018 and 900000158, so it
                    // affects three targets.
                    SetField(900000126, GetField(411000035, 1) + GetField(411005005, 1), 1);
                    // 900000010 is not among the fields InitializeValues sets.
                    SetField(900000010, GetField(411000036, 1), 1);
                    SetField(900000020, GetField(411000045, 1) + GetField(411005020, 1), 1);
                    // 411000057 is divided by 60.0 before CTMath.RoundDown, so 90 becomes 1.5
                    // first. The same rounded term ends the 900000022 formula, which also contains
                    // fields 50 and 51.
                    SetField(900000148, GetField(411000050, 1) + GetField(411000051, 1) + CTMath.RoundDown(GetField(411000057, 1) / 60.0), 1);
                    SetField(900000149, GetField(411000052, 1), 1);
                    SetField(900000152, GetField(411000053, 1), 1);
                    SetField(900000150, GetField(411000054, 1), 1);
                    SetField(900000151, GetField(411000055, 1), 1);
                    SetField(900000153, GetField(411000056, 1), 1);
                    // Adds fields 50 to 53, subtracts 54 and 56 in full and 55 only through
                    // CTMath.PosValue after 1000 is taken off, then adds the rounded field 57
                    // term.
                    SetField(900000022, GetField(411000050, 1) + GetField(411000051, 1) + GetField(411000052, 1) + GetField(411000053, 1) - GetField(411000054, 1) - CTMath.PosValue(GetField(411000055, 1) - 1000) - GetField(411000056, 1) + CTMath.RoundDown(GetField(411000057, 1) / 60.0), 1);
                    SetField(900000082, GetField(411000071, 1), 1);
                    SetField(900000052, GetField(411000070, 1), 1);
                    SetField(900000054, GetField(411000072, 1), 1);
                    // 900000055 combines two source fields. Most other targets in this run are
                    // one-to-one copies of a single form 411 field.
                    SetField(900000055, GetField(411005024, 1) + GetField(411005025, 1), 1);
                    SetField(900000056, GetField(411005026, 1), 1);
                    SetField(900000072, GetField(411005028, 1), 1);
                    SetField(900000171, GetField(411005029, 1), 1);
                    SetField(900000170, GetField(411005030, 1), 1);
                    SetField(900000073, GetField(411005027, 1), 1);
                    SetField(900000072, GetField(411005028, 1), 1);
                    SetField(900000136, GetField(411000040, 1), 1);
                    SetField(900000137, GetField(411000041, 1), 1);
                    SetField(900000138, GetField(411000042, 1), 1);
                    SetField(900000139, GetField(411000043, 1), 1);
                    // GetOneOfTwoValues is given both 411000066 and 411005014 to produce
                    // 900000060.
                    SetField(900000060, GetOneOfTwoValues(411000066, 411005014, 1), 1);
                    SetField(900000095, GetField(411000065, 1), 1);
                    SetField(900000018, GetField(411005005, 1), 1);
                    SetField(900000019, GetField(411005007, 1), 1);
                    SetField(900000025, GetField(411005008, 1), 1);
                    SetField(900000026, GetField(411005009, 1), 1);
                    SetField(900000061, GetField(411005010, 1), 1);
                    SetField(900000074, GetField(411005011, 1), 1);
                    SetField(900000071, GetField(411005006, 1), 1);
                    // Field 411005037 takes priority: when it is nonzero, 900000116 becomes 1 and
                    // 900000118 takes its value. Otherwise a nonzero 411005038 gives 0 and its own
                    // value. If both are 0, neither target is written, so 900000118 keeps its
                    // prior value and 900000116, which InitializeValues never sets, stays as it
                    // was.
                    if (GetField(411005037, 1) != 0.0)
                    {
                        SetField(900000116, 1, 1);
                        SetField(900000118, GetField(411005037, 1), 1);
                    }
                    else if (GetField(411005038, 1) != 0.0)
                    {
                        SetField(900000116, 0, 1);
                        SetField(900000118, GetField(411005038, 1), 1);
                    }
                    // Example: 411000010 = 500, 411000022 = 200, 411000040 = 100 and the other
                    // terms 0 give an argument of 600 to CTMath.PosValue.
                    SetField(900000158, CTMath.PosValue(GetField(411000010, 1) + GetField(411000022, 1) - GetField(411000040, 1) - GetField(411000041, 1) - GetField(411000042, 1) - GetField(411000043, 1) - GetField(411000045, 1) + GetField(411005005, 1) - GetField(411005006, 1)), 1);
                    // Values below 2000 write 0 into 900010109, so 1999 gives 0 while 2000 gives
                    // 2000; negative values also give 0.
                    if (GetField(411005032, 1) < 2000.0)
                    {
                        SetField(900010109, 0, 1);
                    }
                    else
                    {
                        SetField(900010109, GetField(411005032, 1), 1);
                    }
                }
            }
            else if (FormExist(411, 1) && GetXField(910010037, 1) == "4302")
            {
                double dTemp = GetField(411000010, 1) + GetField(411000011, 1) + GetField(411000014, 1) + GetField(411000012, 1) + GetField(411000015, 1);
                SetField(910005019, GetField(411000013, 1) + CTMath.RoundDown(GetField(411000050, 1) * 0.3), 1);
                dTemp += GetField(411000022, 1) + GetField(411000023, 1) + GetField(411000027, 1) + GetField(411000029, 1) + GetField(411000028, 1);
                SetField(910000135, dTemp + GetField(411000035, 1) + GetField(411000036, 1) + GetField(411000037, 1), 1);
                SetField(910000017, CTMath.PosValue(dTemp + GetField(411000035, 1) + GetField(411000036, 1) + GetField(411000037, 1) - CTMath.PosValue(GetField(411000040, 1) - 10000) - GetField(411000041, 1) - GetField(411000042, 1) - CTMath.PosValue(GetField(411000043, 1) - 5000)), 1);
                SetField(910000123, CTMath.PosValue(GetField(411000010, 1) + GetField(411000012, 1) + GetField(411000015, 1) + GetField(411000022, 1) + GetField(411000027, 1) + GetField(411000028, 1)), 1);
                SetField(910000024, GetField(411000035, 1), 1);
                SetField(910000126, GetField(411000035, 1) + GetField(411005005, 1), 1);
                SetField(910000010, GetField(411000036, 1), 1);
                SetField(910000020, GetField(411000045, 1) + GetField(411005020, 1), 1);
                SetField(910000148, GetField(411000050, 1) + GetField(411000051, 1) + CTMath.RoundDown(GetField(411000057, 1) / 60.0), 1);
                SetField(910000149, GetField(411000052, 1), 1);
                SetField(910000152, GetField(411000053, 1), 1);
                SetField(910000150, GetField(411000054, 1), 1);
                SetField(910000151, GetField(411000055, 1), 1);
                SetField(910000153, GetField(411000056, 1), 1);
                SetField(910000022, GetField(411000050, 1) + GetField(411000051, 1) + GetField(411000052, 1) + GetField(411000053, 1) - GetField(411000054, 1) - CTMath.PosValue(GetField(411000055, 1) - 1000) - GetField(411000056, 1) + CTMath.RoundDown(GetField(411000057, 1) / 60.0), 1);
                SetField(910000082, GetField(411000071, 1), 1);
                SetField(910000052, GetField(411000070, 1), 1);
                SetField(910000054, GetField(411000072, 1), 1);
                SetField(910000055, GetField(411005024, 1) + GetField(411005025, 1), 1);
                SetField(910000056, GetField(411005026, 1), 1);
                SetField(910000072, GetField(411005028, 1), 1);
                SetField(910000171, GetField(411005029, 1), 1);
                SetField(910000170, GetField(411005030, 1), 1);
                SetField(910000073, GetField(411005027, 1), 1);
                SetField(910000072, GetField(411005028, 1), 1);
                SetField(910000136, GetField(411000040, 1), 1);
                SetField(910000137, GetField(411000041, 1), 1);
                SetField(910000138, GetField(411000042, 1), 1);
                SetField(910000139, GetField(411000043, 1), 1);
                SetField(910000060, GetOneOfTwoValues(411000066, 411005014, 1), 1);
                SetField(910000095, GetField(411000065, 1), 1);
                SetField(910000018, GetField(411005005, 1), 1);
                SetField(910000019, GetField(411005007, 1), 1);
                SetField(910000025, GetField(411005008, 1), 1);
                SetField(910000026, GetField(411005009, 1), 1);
                SetField(910000061, GetField(411005010, 1), 1);
                SetField(910000074, GetField(411005011, 1), 1);
                SetField(910000071, GetField(411005006, 1), 1);
                if (GetField(411005037, 1) != 0.0)
                {
                    SetField(910000116, 1, 1);
                    SetField(910000118, GetField(411005037, 1), 1);
                }
                else if (GetField(411005038, 1) != 0.0)
                {
                    SetField(910000116, 0, 1);
                    SetField(910000118, GetField(411005038, 1), 1);
                }
                SetField(910000158, CTMath.PosValue(GetField(411000010, 1) + GetField(411000022, 1) - GetField(411000040, 1) - GetField(411000041, 1) - GetField(411000042, 1) - GetField(411000043, 1) - GetField(411000045, 1) + GetField(411005005, 1) - GetField(411005006, 1)), 1);
                if (GetField(411005032, 1) < 2000.0)
                {
                    SetField(910010109, 0, 1);
                    // The return acts as the else of the SB half, so 910010109 receives either 0
                    // or the field value, never both.
                    return;
                }
                SetField(910010109, GetField(411005032, 1), 1);
            }
        }
    }
}
