/*
 * Fills and checks the head of form 4313: accounting year, taxation year, name, address and ID.
 * PreProcessForm copies the accounting year from AppData.RakenAr into the from and to fields
 * unless either was edited. It then derives taxation year 409000001 through UpdateBeskattningsAr
 * and rebuilds the name and address lines from the basic info. ProcessControl re-derives the
 * taxation year whenever a year field changes, marking that field user-changed so the copy from
 * AppData stops. It also makes the equity fields refresh the tax calculation. UpdateBeskattningsAr
 * and CheckRYearLength work together: the end date picks the period, and the start date is kept
 * only if the span is at most 365 days.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using Forms;
using CoreCommonTypes;
using SkatteberakningMain;


namespace Forms
{
    public class P_4313_1 : WinSkattFormWorksheet
    {
        public P_4313_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // Set fields here
            if (!IsUserChangedField(409000022) && !IsUserChangedField(409000023))
            {
                // Example: "20130101-20131231" splits into "20130101" for 409000022 and "20131231"
                // for 409000023.
                if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
                {
                    // RakenAr is expected to be "from-to" with one hyphen. Without a hyphen only
                    // the from-field is set.
                    string[] rakneAr = WinSkattMain.Instance.AppData.RakenAr.Split('-');

                    SetField(409000022, rakneAr[0]);    //RY-FROM
                    if (rakneAr.Length > 1)
                        SetField(409000023, rakneAr[1]);    //RY-TOM
                }
            }

            // This runs on every page open, so the taxation year is re-derived even when the year
            // fields were edited earlier.
            UpdateBeskattningsAr();


            //fält 409000010 Namnrad1
            if (WinSkattMain.Instance.BasInfo.COadress.Length != 0)
            {
                // With a c/o address the name line reads "Name, c/o address"; otherwise it holds
                // the name alone.
                SetField(409000010, String.Concat(WinSkattMain.Instance.BasInfo.Name, ", ",
                    WinSkattMain.Instance.BasInfo.COadress));
            }
            else
            {
                SetField(409000010, WinSkattMain.Instance.BasInfo.Name);
            }



            //fält 409000011 Valbelopp
            if (WinSkattMain.Instance.BasInfo.StreetAdress.Length != 0)
            {
                // A street address gives "Street, Zip City"; without one only "Zip City" is
                // written.
                SetField(409000011, String.Concat(WinSkattMain.Instance.BasInfo.StreetAdress, ", ",
                    WinSkattMain.Instance.BasInfo.ZipCode," ",
                    WinSkattMain.Instance.BasInfo.City));
            }
            else
            {
                SetField(409000011, String.Concat(WinSkattMain.Instance.BasInfo.ZipCode, " ",
                    WinSkattMain.Instance.BasInfo.City));
            }

            //fält PersNr 409000012
            SetField(409000012, WinSkattMain.Instance.BasInfo.PersonNo);


            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                case 409000022:  //RY FRÅN
                case 409000023:  //RY TOM
                    if (controlNo == 409000023)
                    {   //RYSlut
                        // The first four characters of the end date are its year, compared with
                        // 2014 + 1 formatted as text. A match shows a message and clears the
                        // field. EmptyField is tested first, so an empty field is never cut.
                        if (!EmptyField(controlNo) && (GetXField(controlNo).Substring(0, 4) == FormatString.LongToString(2014 + 1))) // 2014 + 1 = 2015
                        {
                            QuickMessage.Show("För beskattningsår som avslutats under 2015 stöds ej av programmet");
                            SetField(controlNo, null);
                        }

                    }

                    // The field is marked as edited even when it was just cleared, so
                    // PreProcessForm will no longer refill the year fields from AppData.
                    SetUserChangedField(controlNo, true);

                    // CheckRYear runs before the taxation year is re-derived, so the derivation
                    // reads the fields after that check.
                    base.CheckRYear(controlNo, 409000023);
                    UpdateBeskattningsAr();
                    break;

                //Eget Kapital
                case 409000030:
                case 409000032:
                case 409000033:
                case 409000034:
                case 409000035:

                    //Eget Kapital efter årets resultat
                case 409000050:
                case 409000051:
                case 409000052:
                case 409000053:
                case 409000054:
                case 409000055:
                case 409000056:
                case 409000057:
                case 409000058:
                case 409000059:
                    // With the dialog open, the recalculation is deferred through a flag;
                    // otherwise Skatteberakning.SumAll runs at once.
                    if (WinSkattMain.Instance.SkatteberakningDialogOpen == true)
                    {
                        Skatteberakning.UpdateBerakning = true;
                    }
                    else
                    {
                        Skatteberakning.SumAll();
                    }

                    break;
            }


            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            ProcessButtonClicked(controlNo);

            switch (controlNo)
            {

            }

            return 0;
        }
        /// <summary>
        /// Both dates go through Date.DateWithHyphen before DateTime.TryParse, and an unparsable
        /// date returns false. Dates more than 365 days apart also return false: 20130101 to
        /// 20131231 is 364 days and passes, while 20130101 to 20140430 is 484 days and fails. A
        /// start after the end gives a negative span, which passes.
        /// </summary>
        private bool CheckRYearLength(string date1, string date2) {
            string datestring1 = Date.DateWithHyphen(date1);
            System.DateTime date1time;

            if (!System.DateTime.TryParse(datestring1, out date1time))
                return false;
            string datestring2 = Date.DateWithHyphen(date2);
            System.DateTime date2time;
            if (!System.DateTime.TryParse(datestring2, out date2time))
                return false;
            if((date2time-date1time).Days>365)return false;

            return true;
        }
        /// <summary>
        /// Maps the end date in 409000023 to a taxation year ending 30 April, 30 June, 31 August or
        /// 31 December. The year is 2013 when the end year is 2013, and 2014 for any other year. If
        /// the start date lies within 365 days of that end, the period runs from the start date;
        /// otherwise it is the fixed twelve-month period ending there.
        /// </summary>
        private void UpdateBeskattningsAr()
        {
            if (GetXField(409000022).Length != 0 && GetXField(409000023).Length != 0)
            {
                // Avslut
                long from = FormatString.StringToLong((GetXField(409000023).Replace("-", "")).Substring(0, 4));
                // Despite their names, from holds the four-digit year and to holds month and day
                // as one number; e.g. "2014-03-31" gives from 2014 and to 331. 409000023 needs at
                // least eight characters once hyphens are removed.
                long to = FormatString.StringToLong((GetXField(409000023).Replace("-", "")).Substring(4, 4));

                // Example: end 2014-03-31 (to 331) with start 2013-06-01 is 333 days before
                // 20140430, so 409000001 becomes 20130601-20140430. With start 2012-01-01 the span
                // is too long, and it becomes 20130501-20140430.
                if (to >= 101 && to <= 430)
                {
                    if (from == 2013) {
                        if (CheckRYearLength(GetXField(409000022), "20130430"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20130430");
                        else
                            SetField(409000001, "20120501-20130430");
                    }
                    else {
                        if (CheckRYearLength(GetXField(409000022), "20140430"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20140430");
                        else
                            SetField(409000001, "20130501-20140430");
                    }
                }
                else if (to >= 501 && to <= 630)
                {
                    // End dates in May or June map to a period ending 30 June.
                    if(from == 2013) {
                        if (CheckRYearLength(GetXField(409000022), "20130630"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20130630");
                        else
                            SetField(409000001, "20120701-20130630");
                    }
                    else {
                        if (CheckRYearLength(GetXField(409000022), "20140630"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20140630");
                        else
                            SetField(409000001, "20130701-20140630");
                    }
                }
                else if (to >= 701 && to <= 831)
                {
                    // End dates in July or August map to a period ending 31 August.
                    if(from == 2013) {
                        if (CheckRYearLength(GetXField(409000022), "20130831"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20130831");
                        else
                            SetField(409000001, "20120901-20130831");
                    }
                    else {
                        if (CheckRYearLength(GetXField(409000022), "20140831"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20140831");
                        else
                            SetField(409000001, "20130901-20140831");
                    }
                }
                else if (to >= 901 && to <= 1231)
                {
                    // End dates from September through December map to a period ending 31
                    // December. A to value outside all four ranges leaves 409000001 unchanged.
                    if (from == 2013)
                    {
                        if (CheckRYearLength(GetXField(409000022), "20131231"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20131231");
                        else
                            SetField(409000001, "20130101-20131231");
                    }
                    else
                    {
                        if (CheckRYearLength(GetXField(409000022), "20141231"))
                            SetField(409000001, GetXField(409000022).Replace("-", "") + "-20141231");
                        else
                            SetField(409000001, "20140101-20141231");
                    }
                }
            }
            else
            {
                // With either year field empty, the taxation year falls back to calendar year
                // 2013.
                SetField(409000001, "20130101-20131231");
            }

            // The dialog flags are raised after every derivation, whether or not 409000001
            // changed.
            if (WinSkattMain.Instance.SkatteberakningDialogOpen == true)
            {
                Skatteberakning.UpdateComboBoxItems = true;
                Skatteberakning.Update_Layout = true;
            }
        }
    }
}
