/*
 * Fills a worksheet from the taxpayer's basic data and a computed tax result, then spreads the
 * resulting amount over twelve installment fields. PreProcessForm reads a reference field to
 * choose the multiple of form 410. It stores that multiple's field 410000001 in field 840000090,
 * and later steps branch on it. Set4314Values runs a person-tax computation, copies summary fields
 * from form 910 or 900 and sets the amount to distribute. SetBetalningsPlan rebuilds the twelve
 * installments whenever the count, the per-installment amount or an installment field changes.
 */
using System;
using System.Windows;
using CoreFormModel;
using CoreSharedResources.Dialogs;
using CoreWarningManager;
using CommonWinSkattFunctions;
using CoreCommonTypes;
using WinSkattMainClass;
using WinSkattEventManager;

namespace Forms
{
    /// <summary>
    /// Each method works on field numbers of this worksheet, of forms 410, 900 and 910, and on the
    /// shared WinSkattMain.Instance data.
    /// </summary>
    public class P_DEBFYS_1 : WinSkattFormWorksheet
    {
        public P_DEBFYS_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        /// <summary>
        /// Field 840000090 must be set before Set4314Values and SetTextFields run, because both
        /// branch on it. If typeOfdebitering matches neither enum value, temp stays null and no tax
        /// values are transferred.
        /// </summary>
        public override int PreProcessForm()
        {
            base.PreProcessForm();
            // The header fields come straight from BasInfo and from AppData cast to
            // WinSkattInfo.WinSkattAppData; the postal line joins zip code and city with one
            // space.
            SetField(840000001, WinSkattMain.Instance.BasInfo.PersonNo);
            SetField(840000002, WinSkattMain.Instance.BasInfo.Name);
            SetField(840000003, WinSkattMain.Instance.BasInfo.StreetAdress);
            SetField(840000004, WinSkattMain.Instance.BasInfo.ZipCode + " " + WinSkattMain.Instance.BasInfo.City);
            SetField(840000006, ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).Kommun);
            SetField(840000007, ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).Forsamling);
            SetField(840000008, ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).KommunSkatt);
            SetField(840000009, ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).ForsamlingsSkatt);
            SetField(840000005, ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).BegravningsSkatt);

            string[] temp = null;

            if (SkatteberakningMain.Skatteberakning.typeOfdebitering == SkatteberakningMain.Skatteberakning.DebiteringsForteckning.DebiteringThisYear)
            {
                // The reference is split on '-' and the part after the first dash is taken as the
                // multiple number, so "X-3" gives multNo 3.
                temp = GetXField(900010037, 1).Split(new char[] { '-' });
            }
            else if (SkatteberakningMain.Skatteberakning.typeOfdebitering == SkatteberakningMain.Skatteberakning.DebiteringsForteckning.DebiteringNextYear)
            {
                temp = GetXField(910010037, 1).Split(new char[] { '-' });
            }

            if (temp != null)
            {
                // Without a dash, or when the part after it is not a whole number, the first
                // multiple is used.
                long multNo = 1;
                // long.TryParse writes 0 into multNo when it fails, so the reset below is what
                // restores multiple 1.
                if (temp.Length > 1 && !long.TryParse(temp[1], out multNo))
                {
                    multNo = 1;
                }
                // The multiple's field 410000001 becomes the year key in 840000090, which later
                // selects between the form-910 and form-900 branches.
                SetField(840000090, GetXField(410000001, multNo));
                Set4314Values(multNo);
            }

            // SetShowZero is called with true for field 840000028, the per-installment amount.
            SetShowZero(true, 840000028);
            // An empty year key gets the same labels as the first year branch; any other unmatched
            // value leaves the label fields as they were.
            SetTextFields(GetXField(840000090));

            // The amount to distribute is the CTMath.PosValue of field 840000025 minus field
            // 840000170. For example, 30000 − 18000 passes 12000. Both inputs are written by
            // Set4314Values, so this must run after it.
            SetField(840000171, CTMath.PosValue(GetField(840000025) - GetField(840000170)));
            // Set4314Values already called SetBetalningsPlan before 840000171 was recomputed, so
            // this call is the one that uses the new amount.
            SetBetalningsPlan();

            return 0;
        }
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }

        /// <summary>
        /// The base handler runs first, then the per-control logic. The result is always 0.
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                // The installment count must lie between 0 and 12. A value outside that range is
                // set to the nearest limit, and the case ends there, without updating the stored
                // count or the plan.
                case 840000027:

                    if (GetField(controlNo) < 0)
                    {
                        QuickMessage.Show("Antal uppbörder kan ej vara negativt.");
                        SetField(controlNo, 0);
                        break;
                    }
                    if (GetField(controlNo) > 12)
                    {
                        QuickMessage.Show("Antal uppbörder kan ej vara fler än 12.");
                        SetField(controlNo, 12);
                        break;
                    }
                    
                    // The count is kept in 840000702 or 840000700, depending on the year key.
                    // Set4314Values reads it back from the same field in its matching branch.
                    if (GetXField(840000090) == "2013")
                    {
                        SetField(840000702, GetField(controlNo));
                    }
                    else
                    {
                        SetField(840000700, GetField(controlNo));
                    }
                    SetBetalningsPlan();
                    break;
                case 840000028:
                    // A negative amount is set to 0 with a singular or plural message, chosen by
                    // the count. There is no break here, so the zeroed amount is still stored and
                    // the plan is rebuilt.
                    if (GetField(controlNo) < 0)
                    {
                        if (GetField(840000027) > 1)
                        {
                            QuickMessage.Show("Uppbördesbeloppen kan ej vara negativa.");
                        }
                        else
                        {
                            QuickMessage.Show("Uppbördesbeloppet kan ej vara negativt.");
                        }
                        SetField(controlNo, 0);
                    }
                    // The amount is stored in 840000703 or 840000701, paired with the count fields
                    // above.
                    if (GetXField(840000090) == "2013")
                    {
                        SetField(840000703, GetField(controlNo));
                    }
                    else
                    {
                        SetField(840000701, GetField(controlNo));
                    }
                    SetBetalningsPlan();
                    break;
                // Editing any of the twelve installment fields triggers a rebuild, which
                // overwrites the fields from the count, the amount and 840000171.
                case 840000030:
                case 840000031:
                case 840000032:
                case 840000033:
                case 840000034:
                case 840000035:
                case 840000036:
                case 840000037:
                case 840000038:
                case 840000039:
                case 840000040:
                case 840000041:
                    SetBetalningsPlan();
                    break;

            }
            return 0;
        }
        /// <summary>
        /// The choice argument is ignored; the right click is handled like a button click on the
        /// same control.
        /// </summary>
        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            ProcessButtonClicked(controlNo);
            return 0;
        }

        /// <summary>
        /// The plan has three steps. With 840000171 positive, all twelve fields first get a twelfth
        /// of it. The first uppbordNo fields then get the fixed amount from 840000028, and any
        /// remaining months share what is left. Example: total 12000, count 3, amount 1000 gives
        /// three fields of 1000, then 9000 / 9 = 1000 for each remaining field.
        /// </summary>
        private void SetBetalningsPlan()
        {
            long uppbordNo = (long)GetField(840000027);
            double total = 0;
            double oldTotal = 0;
            for (long i = 0; i < 12; i++)
            {
                // SetReadOnlyOnControl is called with true, true on controls 840000030 through
                // 840000041 before any values are written.
                SetReadOnlyOnControl(840000030 + i, true, true);
            }
            // When 840000171 is zero or negative and the count is 0, the installment fields keep
            // their previous values.
            if (GetField(840000171) > 0)
            {
                total = GetField(840000171) / 12;
                for (long i = 0; i < 12; i++)
                {
                    SetField(840000030 + i, total);
                }
            }

            if (uppbordNo > 0)
            {
                for (long i = 0; i < uppbordNo; i++)
                {
                    oldTotal += GetField(840000028);
                    SetField(840000030 + i, GetField(840000028));
                }

                // With a count of 12, there are no remaining months to share. Control then moves
                // to the comparisons below, which only show a message and change no fields.
                if (GetField(840000171) > 0 && uppbordNo < 12)
                {
                    total = GetField(840000171) - oldTotal;
                    // If the fixed installments already exceed the total, the remaining months are
                    // set to 0 and the method stops, so the fixed fields keep their values.
                    if (total < 0)
                    {
                        QuickMessage.Show("Summa enligt betalningsplanen överstiger den slutliga skatten.", QuickMessage.Image.Error);
                        for (long i = uppbordNo; i < 12; i++)
                        {
                            SetField(840000030 + i, 0);
                        }
                        return;
                    }

                    // 12 − uppbordNo is at least 1 here, because uppbordNo < 12 was checked above.
                    total = total / (12 - uppbordNo);
                    for (long i = uppbordNo; i < 12; i++)
                    {
                        SetField(840000030 + i, total);
                    }


                }
                else if (oldTotal > GetField(840000171))
                {
                    QuickMessage.Show("Summa enligt betalningsplanen överstiger den slutliga skatten.", QuickMessage.Image.Error);
                    return;
                } 
                else if (oldTotal < GetField(840000171))
                {
                    QuickMessage.Show("Den slutliga skatten överstiger summa enligt betalningsplanen.", QuickMessage.Image.Error);
                }
            }
        }

        /// <summary>
        /// Writes twelve due-date labels into fields 840000070 to 840000081 for the given year key.
        /// In the second branch, the last label's year is the key converted to a number, plus one,
        /// then formatted back through FormatString.
        /// </summary>
        private void SetTextFields(string year)
        {
            if (year == "2013" || year.Length == 0)
            {
                SetField(840000070, "12 Feb 2013");
                SetField(840000071, "12 Mar 2013");
                SetField(840000072, "12 Apr 2013");
                SetField(840000073, "13 Maj 2013");
                SetField(840000074, "12 Jun 2013");
                SetField(840000075, "12 Jul 2013");
                SetField(840000076, "19 Aug 2013");
                SetField(840000077, "12 Sep 2013");
                SetField(840000078, "14 Okt 2013");
                SetField(840000079, "12 Nov 2013");
                SetField(840000080, "12 Dec 2013");
                SetField(840000081, "17 Jan 2014");
            }
            else if (year == "2014")
            {
                SetField(840000070, "12 Feb " + year);
                SetField(840000071, "12 Mar " + year);
                SetField(840000072, "14 Apr " + year);
                SetField(840000073, "12 Maj " + year);
                SetField(840000074, "12 Jun " + year);
                SetField(840000075, "14 Jul " + year);
                SetField(840000076, "18 Aug " + year);
                SetField(840000077, "12 Sep " + year);
                SetField(840000078, "13 Okt " + year);
                SetField(840000079, "12 Nov " + year);
                SetField(840000080, "12 Dec " + year);
                SetField(840000081, "19 Jan " + CoreCommonTypes.FormatString.LongToString(CoreCommonTypes.FormatString.StringToLong(year) + 1));
            }

        }

        /// <summary>
        /// The tax input is built from basic data, AppData and multiple multNo of form 410. The
        /// computed final tax plus preliminarKSkatt becomes avdrag, which is subtracted from the
        /// form's field 005018 to give 840000025. The stored count and amount are restored, and the
        /// plan is rebuilt.
        /// </summary>
        private void Set4314Values(long multNo)
        {
            double avdrag = 0.0;
            bool singel_ = true;
            bool dodsbo = false;
            bool dodsbo1991EllerTidigare = false;
            // Form 910 is used only when it exists and the year key matches the second year.
            // Otherwise form 900 is tried with the first year key.
            if (this.FormExist(910, 1) && GetXField(840000090) == "2014")
            {
                SkatteberakningMain.Fysiker_Indata_New fysikerIndata = new SkatteberakningMain.Fysiker_Indata_New();
                SkatteberakningMain.Fysiker_Utdata_New fysikerUtdata = new SkatteberakningMain.Fysiker_Utdata_New();
                SkatteberakningMain.Fysiker_New fysiker = new SkatteberakningMain.Fysiker_New(fysikerIndata, fysikerUtdata);

                if (fysikerIndata != null && fysikerUtdata != null && fysiker != null)
                {
                    double year = 2013;
                    if (WinSkattMain.Instance.BasInfo.DodsAr != 0)
                    {
                        // With year as Y, a death year between Y−3 and Y−1 sets dodsbo, and one of
                        // Y−4 or earlier sets dodsbo1991EllerTidigare. A death year of Y or later
                        // sets neither flag.
                        if (WinSkattMain.Instance.BasInfo.DodsAr > year - 4 && WinSkattMain.Instance.BasInfo.DodsAr < year)
                        {
                            dodsbo = true;
                        }
                        else if (WinSkattMain.Instance.BasInfo.DodsAr <= year - 4 && WinSkattMain.Instance.BasInfo.DodsAr < year)
                        {
                            dodsbo1991EllerTidigare = true;
                        }
                    }
                    fysikerIndata.namn = WinSkattMain.Instance.BasInfo.Name;
                    fysikerIndata.pNr = WinSkattMain.Instance.BasInfo.PersonNo;
                    fysikerIndata.streetAdress = WinSkattMain.Instance.BasInfo.StreetAdress;
                    fysikerIndata.postAdress = WinSkattMain.Instance.BasInfo.ZipCode;
                    fysikerIndata.lkfKod = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).LkfKod;
                    fysikerIndata.medlemISvenskaKyrkan = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).MedlemISvenskaKyrkan;
                    fysikerIndata.kommunalSkatteSats = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).KommunSkatt;
                    fysikerIndata.forsamlingsSkatteSats = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).ForsamlingsSkatt;
                    fysikerIndata.begravningsSkatteSats = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).BegravningsSkatt;
                    fysikerIndata.singel = singel_;
                    fysikerIndata.dodsbo = dodsbo;
                    fysikerIndata.dodsbo1991EllerTidigare = dodsbo1991EllerTidigare;
                    fysikerIndata.kommun = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).Kommun;
                    fysikerIndata.forsamling = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).Forsamling;

                    // Without form 410 for this multiple, the preliminary tax and income inputs
                    // are not set before Compute runs.
                    if (this.FormExist(410, multNo))
                    {
                        fysikerIndata.preliminarASkatt = GetField(410000042, multNo) + GetField(410000106, multNo);
                        // preliminarKSkatt is 30% of field 410005070. For example, 10000 gives
                        // 3000, which is also added back into avdrag below.
                        fysikerIndata.preliminarKSkatt = GetField(410005070, multNo) * 0.3;
                        // The income is the sum of eight fields minus deductions. Field 410005050
                        // counts only above 10000 and 410005053 only above 5000, so 12000 in
                        // 410005050 deducts 2000.
                        fysikerIndata.inkomstTjanst = GetField(410000101, multNo) + GetField(410000102, multNo) + GetField(410000103, multNo) + GetField(410000104, multNo) + GetField(410000105, multNo) + GetField(410000115, multNo) + GetField(410000118, multNo) + GetField(410000119, multNo) - (CTMath.PosValue(GetField(410005050, multNo) - 10000) + GetField(410005051, multNo) + GetField(410005052, multNo) + CTMath.PosValue(GetField(410005053, multNo) - 5000) + GetField(410005060, multNo));
                        fysikerIndata.underlagJobbSkatteavdrag = CTMath.PosValue(GetField(410000101, multNo) + GetField(410000112, multNo) - CTMath.MaxValue(0, GetField(410005050, multNo) - 10000) - GetField(410005051, multNo) - GetField(410005052, multNo) - CTMath.MaxValue(0, GetField(410005053, multNo) - 5000) - GetField(410005060, multNo));
                    }

                    fysiker.Compute();
                    // The final tax from the result object plus the K-tax share is what gets
                    // subtracted from the amount to distribute.
                    avdrag = fysikerUtdata.slutligSkatt + fysikerIndata.preliminarKSkatt;
                }

                SetField(840000010, GetField(910000017, 1));
                SetField(840000011, GetField(910000018, 1));
                SetField(840000012, GetField(910000019, 1));
                SetField(840000013, GetField(910000020, 1));
                SetField(840000015, GetField(910005003, 1));
                SetField(840000016, GetField(910000022, 1));
                // Field 840000020 is the difference of two form-910 fields, and 840000022 is the
                // sum of two others.
                SetField(840000020, GetField(910000061, 1) - GetField(910000074, 1));
                SetField(840000021, GetField(910005012, 1));
                SetField(840000022, GetField(910000025, 1) + GetField(910000026, 1));

                // Below 2400 after subtracting avdrag, nothing is distributed: 840000025 becomes 0
                // and the message text goes into 840000060.
                if (GetField(910005018, 1) - avdrag < 2400)
                {
                    SetField(840000025, 0);
                    SetField(840000060, "Underlaget att fördela understiger 2000 kr, ingen fördelning kommer att ske");
                }
                else
                {
                    // When 910000017 is 0, only the K-tax share is subtracted, provided form 410
                    // exists. Without form 410, 840000025 keeps its earlier value. Example: 50000
                    // with avdrag 20000 gives 30000.
                    if (GetField(910000017, 1) != 0)
                    {
                        SetField(840000025, GetField(910005018, 1) - avdrag);
                    }
                    else if (this.FormExist(410, multNo))
                    {
                        SetField(840000025, GetField(910005018, 1) - GetField(410005070, multNo) * 0.3);
                    }
                    SetField(840000060, "");
                }

                // These restore the count and amount saved by ProcessControl in 840000700 and
                // 840000701, the fields used for any year key other than the first.
                SetField(840000027, GetField(840000700));
                SetField(840000028, GetField(840000701));
                SetBetalningsPlan();
            }
            else if (this.FormExist(900, 1) && GetXField(840000090) == "2013")
            {
                SkatteberakningMain.Fysiker_Indata fysikerIndata = new SkatteberakningMain.Fysiker_Indata();
                SkatteberakningMain.Fysiker_Utdata fysikerUtdata = new SkatteberakningMain.Fysiker_Utdata();
                SkatteberakningMain.Fysiker fysiker = new SkatteberakningMain.Fysiker(fysikerIndata, fysikerUtdata);

                if (fysikerIndata != null && fysikerUtdata != null && fysiker != null)
                {
                    double year = 2013;
                    if (WinSkattMain.Instance.BasInfo.DodsAr != 0)
                    {
                        // Unlike the form-910 branch, there is no upper bound here, so a death
                        // year of Y or later also sets dodsbo.
                        if (WinSkattMain.Instance.BasInfo.DodsAr > year - 4)
                        {
                            dodsbo = true;
                        }
                        else if (WinSkattMain.Instance.BasInfo.DodsAr <= year - 4)
                        {
                            dodsbo1991EllerTidigare = true;
                        }
                    }
                    fysikerIndata.namn = WinSkattMain.Instance.BasInfo.Name;
                    fysikerIndata.pNr = WinSkattMain.Instance.BasInfo.PersonNo;
                    fysikerIndata.streetAdress = WinSkattMain.Instance.BasInfo.StreetAdress;
                    fysikerIndata.postAdress = WinSkattMain.Instance.BasInfo.ZipCode;
                    fysikerIndata.lkfKod = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).LkfKod;
                    fysikerIndata.medlemISvenskaKyrkan = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).MedlemISvenskaKyrkan;
                    fysikerIndata.kommunalSkatteSats = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).KommunSkatt;
                    fysikerIndata.forsamlingsSkatteSats = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).ForsamlingsSkatt;
                    fysikerIndata.begravningsSkatteSats = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).BegravningsSkatt;
                    fysikerIndata.singel = singel_;
                    fysikerIndata.dodsbo = dodsbo;
                    fysikerIndata.dodsbo1991EllerTidigare = dodsbo1991EllerTidigare;
                    fysikerIndata.kommun = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).Kommun;
                    fysikerIndata.forsamling = ((WinSkattInfo.WinSkattAppData)WinSkattMain.Instance.AppData).Forsamling;

                    if (this.FormExist(410, multNo))
                    {
                        fysikerIndata.preliminarASkatt = GetField(410000042, multNo) + GetField(410000106, multNo);
                        fysikerIndata.preliminarKSkatt = GetField(410005070, multNo) * 0.3;
                        fysikerIndata.inkomstTjanst = GetField(410000101, multNo) + GetField(410000102, multNo) + GetField(410000103, multNo) + GetField(410000104, multNo) + GetField(410000105, multNo) + GetField(410000115, multNo) + GetField(410000118, multNo) + GetField(410000119, multNo) - (CTMath.PosValue(GetField(410005050, multNo) - 10000) + GetField(410005051, multNo) + GetField(410005052, multNo) + CTMath.PosValue(GetField(410005053, multNo) - 5000) + GetField(410005060, multNo));
                        fysikerIndata.underlagJobbSkatteavdrag = CTMath.PosValue(GetField(410000101, multNo) + GetField(410000112, multNo) - CTMath.MaxValue(0, GetField(410005050, multNo) - 10000) - GetField(410005051, multNo) - GetField(410005052, multNo) - CTMath.MaxValue(0, GetField(410005053, multNo) - 5000) - GetField(410005060, multNo));
                    }

                    fysiker.Compute();
                    avdrag = fysikerUtdata.slutligSkatt + fysikerIndata.preliminarKSkatt;
                }

                SetField(840000010, GetField(900000017, 1));
                SetField(840000011, GetField(900000018, 1));
                SetField(840000012, GetField(900000019, 1));
                SetField(840000013, GetField(900000020, 1));
                SetField(840000015, GetField(900005003, 1));
                SetField(840000016, GetField(900000022, 1));
                SetField(840000020, GetField(900000061, 1) - GetField(900000074, 1));
                SetField(840000021, GetField(900005012, 1));
                SetField(840000022, GetField(900000025, 1) + GetField(900000026, 1));

                if (GetField(900005018, 1) - avdrag < 2400)
                {
                    SetField(840000025, 0);
                    SetField(840000060, "Underlaget att fördela understiger 2000 kr, ingen fördelning kommer att ske");
                }
                else
                {
                    if (GetField(900000017, 1) != 0)
                    {
                        SetField(840000025, GetField(900005018, 1) - avdrag);
                    }
                    else if (this.FormExist(410, multNo))
                    {
                        SetField(840000025, GetField(900005018, 1) - GetField(410005070, multNo) * 0.3);
                    }
                    SetField(840000060, "");
                }

                // These restore the count and amount that ProcessControl saves for the first year
                // key.
                SetField(840000027, GetField(840000702));
                SetField(840000028, GetField(840000703));
                SetBetalningsPlan();
            }
            else
            {
                QuickMessage.Show("Ingen skatteberäkning för fysiska personer är skapad, överföring är ej möjligt.");
            }

            // This runs after every branch, including the no-computation message, whenever form
            // 410 has the multiple.
            if (this.FormExist(410, multNo))
            {
                SetField(840000170, GetField(410000042, multNo));
            }
        }
    }
}
