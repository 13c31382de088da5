/*
 * Copies figures from source forms into a summary sheet: sheet 370 when the type is Handelsbolag,
 * and sheet 375 for any other type. GetValuesFromHB first creates the target sheet if it is
 * missing, seeding its flag field and the attachment id taken from the matching combo box. It then
 * reads that id back from the sheet and splits it on '-'. An id whose name part contains "INK4"
 * pulls from form 140, or from form 217 when 140 is absent. "4620" pulls one value from form 412,
 * and "4313" pulls from the chosen copy of form 409. All reads and writes go through the shared
 * WinSkattMain.Instance.AnyForm store, and copying happens only while the sheet's flag field
 * equals 1.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Printing;

using WinSkattMainClass;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Navigation;

namespace SkatteberakningMain
{
	public partial class Skatteberakning : Window
	{
        /// <summary>
        /// The two halves mirror each other and differ only in the target sheet (370 or 375), the
        /// combo box read and the flag seed value. A mapping edited in one half stays unchanged in
        /// the other unless it is edited there too.
        /// </summary>
        private void GetValuesFromHB(TypeOfBerakning type)
        {
            // Only Handelsbolag takes this path; every other TypeOfBerakning value falls through
            // to the 375 half.
            if (type == TypeOfBerakning.Handelsbolag)
            {
                // Creation and seeding happen only when form 370 is missing. Once it exists, its
                // stored flag and id are used as they are, so a later change in HBChooseBilaga
                // does not change which source is read here.
                if (!WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                {
                    WinSkattMain.Instance.CreateForm(370, 1);
                    // The flag is seeded with 0. On the call that creates the sheet, the test for
                    // 370000005 == 1 therefore fails in all three branches and nothing is copied.
                    // Values come across only on a later call, once the field holds 1.
                    WinSkattMain.Instance.AnyForm.SetField(370000005, 0, 1);
                    if (HBChooseBilaga.SelectedItem != null)
                    {
                        // Without a selection the id field is not written, and the branch is then
                        // decided by whatever GetXField returns for 370000003.
                        WinSkattMain.Instance.AnyForm.SetField(370000003, ((ComboBoxItem)HBChooseBilaga.SelectedItem).Content.ToString(), 1);
                    }
                }
                // Split always returns at least one element, so index 0 always exists. For
                // example, "INK4" gives one element and "4313-2" gives two.
                string[] codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(370000003, 1).Split('-');
                // Form 140 is tested before form 217, so when both exist only form 140 is copied.
                // Contains matches "INK4" anywhere in the name part, not just as the whole name.
                if (WinSkattMain.Instance.AnyForm.GetField(370000005, 1) == 1 && WinSkattMain.Instance.AnyForm.FormExist(140, 1) && codeAndMultNo[0].Contains("INK4"))
                {
                    WinSkattMain.Instance.AnyForm.SetField(370000010, WinSkattMain.Instance.AnyForm.GetField(140000112, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000011, WinSkattMain.Instance.AnyForm.GetField(140000111, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000015, 0, 1);
                    // This is the only derived value in the block: the difference 140000110 minus
                    // 140000113 is passed to PosValue, and its result is stored. With 500 and 200
                    // the argument is 300. Every other line copies a single field unchanged.
                    WinSkattMain.Instance.AnyForm.SetField(370000015, CoreCommonTypes.CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(140000110, 1) - WinSkattMain.Instance.AnyForm.GetField(140000113, 1)), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000170, WinSkattMain.Instance.AnyForm.GetField(140000076, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000060, WinSkattMain.Instance.AnyForm.GetField(140000130, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000061, WinSkattMain.Instance.AnyForm.GetField(140000132, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000062, WinSkattMain.Instance.AnyForm.GetField(140000075, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000063, WinSkattMain.Instance.AnyForm.GetField(140000073, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000064, WinSkattMain.Instance.AnyForm.GetField(140000074, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000065, WinSkattMain.Instance.AnyForm.GetField(140000081, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000066, WinSkattMain.Instance.AnyForm.GetField(140000086, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000067, WinSkattMain.Instance.AnyForm.GetField(140000090, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000068, WinSkattMain.Instance.AnyForm.GetField(140000134, 1), 1);
                }
                else if (WinSkattMain.Instance.AnyForm.GetField(370000005, 1) == 1 && WinSkattMain.Instance.AnyForm.FormExist(217, 1) && codeAndMultNo[0].Contains("INK4"))
                {
                    WinSkattMain.Instance.AnyForm.SetField(370000010, WinSkattMain.Instance.AnyForm.GetField(217000112, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000011, WinSkattMain.Instance.AnyForm.GetField(217000111, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000015, 0, 1);
                    // This is the same derivation from form 217. With 217000110 = 80 and 217000113
                    // = 120, PosValue receives -40, and whatever it returns is stored in
                    // 370000015.
                    WinSkattMain.Instance.AnyForm.SetField(370000015, CoreCommonTypes.CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(217000110, 1) - WinSkattMain.Instance.AnyForm.GetField(217000113, 1)), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000170, WinSkattMain.Instance.AnyForm.GetField(217000076, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000060, WinSkattMain.Instance.AnyForm.GetField(217000130, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000061, WinSkattMain.Instance.AnyForm.GetField(217000132, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000062, WinSkattMain.Instance.AnyForm.GetField(217000075, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000063, WinSkattMain.Instance.AnyForm.GetField(217000073, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000064, WinSkattMain.Instance.AnyForm.GetField(217000074, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000065, WinSkattMain.Instance.AnyForm.GetField(217000081, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000066, WinSkattMain.Instance.AnyForm.GetField(217000086, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000067, WinSkattMain.Instance.AnyForm.GetField(217000090, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(370000068, WinSkattMain.Instance.AnyForm.GetField(217000134, 1), 1);

                }
                else if (WinSkattMain.Instance.AnyForm.GetField(370000005, 1) == 1 && !codeAndMultNo[0].Contains("INK4"))
                {
                    long bilagaMultNo = 1;
                    // When parsing fails, TryParse has already set bilagaMultNo to 0, which is why
                    // the block below must put it back to 1. A part that does parse is kept as it
                    // is, so "4313-0" gives 0. In "4313-2-3", only the element "2" is used.
                    if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
                    {
                        // The attachment id is read as "name-page", so "4313-2" selects page 2 of
                        // form 409, and an id without a dash keeps page 1. A non-numeric page part
                        // such as "4313-b" also gives page 1; surrounding spaces are accepted, so
                        // "4313 - 2" still gives page 2 and the name matches after Trim.
                        bilagaMultNo = 1;
                    }
                    // Form 412 is always read at copy 1, whatever page part the id carries, and it
                    // fills only 370000015.
                    if (WinSkattMain.Instance.AnyForm.FormExist(412, 1) && codeAndMultNo[0].Trim() == "4620")
                    {
                        WinSkattMain.Instance.AnyForm.SetField(370000015, WinSkattMain.Instance.AnyForm.GetField(412005039, 1), 1);
                    }
                    // The copy number from the id is used both to check that copy of form 409 and
                    // to read from it, so "4313-3" with no third copy copies nothing. Because
                    // "4620" and "4313" cannot both match, at most one of the two blocks writes
                    // 370000015.
                    if (WinSkattMain.Instance.AnyForm.FormExist(409, bilagaMultNo) && codeAndMultNo[0].Trim() == "4313")
                    {
                        WinSkattMain.Instance.AnyForm.SetField(370000170, WinSkattMain.Instance.AnyForm.GetField(409000052, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000060, WinSkattMain.Instance.AnyForm.GetField(409000057, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000061, WinSkattMain.Instance.AnyForm.GetField(409000058, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000062, WinSkattMain.Instance.AnyForm.GetField(409000059, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000063, WinSkattMain.Instance.AnyForm.GetField(409000050, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000064, WinSkattMain.Instance.AnyForm.GetField(409000051, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000067, WinSkattMain.Instance.AnyForm.GetField(409000055, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000065, WinSkattMain.Instance.AnyForm.GetField(409000053, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000066, WinSkattMain.Instance.AnyForm.GetField(409000054, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000068, WinSkattMain.Instance.AnyForm.GetField(409000056, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000010, WinSkattMain.Instance.AnyForm.GetField(409000034, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000011, WinSkattMain.Instance.AnyForm.GetField(409000033, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(370000015, WinSkattMain.Instance.AnyForm.GetField(409000032, bilagaMultNo), 1);
                        // 370000032 is filled only on this path; the INK4 branches leave it
                        // unchanged.
                        WinSkattMain.Instance.AnyForm.SetField(370000032, WinSkattMain.Instance.AnyForm.GetField(409000035, bilagaMultNo), 1);
                    }
                }
                return;
            }
            else
            {
                // Form 375 is created and seeded only when it is missing. After that, its stored
                // id decides the source, and HBNYChooseBilaga is no longer read.
                if (!WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                {
                    WinSkattMain.Instance.CreateForm(375, 1);
                    // Unlike sheet 370, the flag here is seeded with 1. Copying below therefore
                    // runs on the same call that creates the sheet, as long as a source form
                    // exists for the id.
                    WinSkattMain.Instance.AnyForm.SetField(375000005, 1, 1);
                    if (HBNYChooseBilaga.SelectedItem != null)
                    {
                        WinSkattMain.Instance.AnyForm.SetField(375000003, ((ComboBoxItem)HBNYChooseBilaga.SelectedItem).Content.ToString(), 1);
                    }
                }
                // Index 0 always exists after Split. An empty id gives a single empty name, which
                // falls to the third branch and copies nothing.
                string[] codeAndMultNo = WinSkattMain.Instance.AnyForm.GetXField(375000003, 1).Split('-');
                // As in the 370 half, form 140 wins over form 217 when both exist.
                if (WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 1 && WinSkattMain.Instance.AnyForm.FormExist(140, 1) && codeAndMultNo[0].Contains("INK4"))
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000010, WinSkattMain.Instance.AnyForm.GetField(140000112, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000011, WinSkattMain.Instance.AnyForm.GetField(140000111, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000015, 0, 1);
                    // 375000015 receives PosValue of 140000110 minus 140000113. For instance, 1000
                    // and 250 pass 750.
                    WinSkattMain.Instance.AnyForm.SetField(375000015, CoreCommonTypes.CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(140000110, 1) - WinSkattMain.Instance.AnyForm.GetField(140000113, 1)), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000170, WinSkattMain.Instance.AnyForm.GetField(140000076, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000060, WinSkattMain.Instance.AnyForm.GetField(140000130, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000061, WinSkattMain.Instance.AnyForm.GetField(140000132, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000062, WinSkattMain.Instance.AnyForm.GetField(140000075, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000063, WinSkattMain.Instance.AnyForm.GetField(140000073, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000064, WinSkattMain.Instance.AnyForm.GetField(140000074, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000065, WinSkattMain.Instance.AnyForm.GetField(140000081, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000066, WinSkattMain.Instance.AnyForm.GetField(140000086, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000067, WinSkattMain.Instance.AnyForm.GetField(140000090, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000068, WinSkattMain.Instance.AnyForm.GetField(140000134, 1), 1);
                }
                else if (WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 1 && WinSkattMain.Instance.AnyForm.FormExist(217, 1) && codeAndMultNo[0].Contains("INK4"))
                {
                    WinSkattMain.Instance.AnyForm.SetField(375000010, WinSkattMain.Instance.AnyForm.GetField(217000112, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000011, WinSkattMain.Instance.AnyForm.GetField(217000111, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000015, 0, 1);
                    // This is the form 217 variant of the same difference, stored in 375000015
                    // through PosValue.
                    WinSkattMain.Instance.AnyForm.SetField(375000015, CoreCommonTypes.CTMath.PosValue(WinSkattMain.Instance.AnyForm.GetField(217000110, 1) - WinSkattMain.Instance.AnyForm.GetField(217000113, 1)), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000170, WinSkattMain.Instance.AnyForm.GetField(217000076, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000060, WinSkattMain.Instance.AnyForm.GetField(217000130, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000061, WinSkattMain.Instance.AnyForm.GetField(217000132, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000062, WinSkattMain.Instance.AnyForm.GetField(217000075, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000063, WinSkattMain.Instance.AnyForm.GetField(217000073, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000064, WinSkattMain.Instance.AnyForm.GetField(217000074, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000065, WinSkattMain.Instance.AnyForm.GetField(217000081, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000066, WinSkattMain.Instance.AnyForm.GetField(217000086, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000067, WinSkattMain.Instance.AnyForm.GetField(217000090, 1), 1);
                    WinSkattMain.Instance.AnyForm.SetField(375000068, WinSkattMain.Instance.AnyForm.GetField(217000134, 1), 1);

                }               
                else if (WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 1 && !codeAndMultNo[0].Contains("INK4"))
                {
                    long bilagaMultNo = 1;
                    // A failed parse leaves bilagaMultNo at 0 from TryParse, hence the reset to 1;
                    // a parsed value such as 0 or 7 is kept.
                    if (codeAndMultNo.Length > 1 && !long.TryParse(codeAndMultNo[1], out bilagaMultNo))
                    {
                        // The id is parsed the same way as for the 370 sheet: "4313-2" means page
                        // 2, and no dash or a non-numeric page part means page 1.
                        bilagaMultNo = 1;
                    }
                    // Form 412 is read at copy 1 only, and supplies just 375000015.
                    if (WinSkattMain.Instance.AnyForm.FormExist(412, 1) && codeAndMultNo[0].Trim() == "4620")
                    {
                        WinSkattMain.Instance.AnyForm.SetField(375000015, WinSkattMain.Instance.AnyForm.GetField(412005039, 1), 1);
                    }
                    // The parsed copy number picks which copy of form 409 is checked and read. If
                    // that copy does not exist, none of these fields change.
                    if (WinSkattMain.Instance.AnyForm.FormExist(409, bilagaMultNo) && codeAndMultNo[0].Trim() == "4313")
                    {
                        WinSkattMain.Instance.AnyForm.SetField(375000170, WinSkattMain.Instance.AnyForm.GetField(409000052, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000060, WinSkattMain.Instance.AnyForm.GetField(409000057, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000061, WinSkattMain.Instance.AnyForm.GetField(409000058, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000062, WinSkattMain.Instance.AnyForm.GetField(409000059, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000063, WinSkattMain.Instance.AnyForm.GetField(409000050, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000064, WinSkattMain.Instance.AnyForm.GetField(409000051, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000067, WinSkattMain.Instance.AnyForm.GetField(409000055, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000065, WinSkattMain.Instance.AnyForm.GetField(409000053, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000066, WinSkattMain.Instance.AnyForm.GetField(409000054, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000068, WinSkattMain.Instance.AnyForm.GetField(409000056, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000010, WinSkattMain.Instance.AnyForm.GetField(409000034, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000011, WinSkattMain.Instance.AnyForm.GetField(409000033, bilagaMultNo), 1);
                        WinSkattMain.Instance.AnyForm.SetField(375000015, WinSkattMain.Instance.AnyForm.GetField(409000032, bilagaMultNo), 1);
                        // 375000032 is set only from form 409; the INK4 branches never touch it.
                        WinSkattMain.Instance.AnyForm.SetField(375000032, WinSkattMain.Instance.AnyForm.GetField(409000035, bilagaMultNo), 1);
                    }
                }
                return;
            }
        }
	}
}
