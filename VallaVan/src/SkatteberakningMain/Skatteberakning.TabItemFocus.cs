/*
 * Handles focus arriving on one of eight tab items. The tab's Name selects a TypeOfBerakning. If
 * that type is not already active, the handler stores it, recolors the tab control and canvas, and
 * reloads that tab's state from WinSkattMain.Instance.AnyForm. GetPreliminarYear runs after
 * typeOfBerakning is assigned, because it branches on that field, and it scans instances of forms
 * 409, 410, 411 and 415 for the years 2013 and 2014. Those years, together with a text field on
 * the tab's own form, decide the flag passed to UpdateForPD4XXX or UpdateForPD4313. Values then
 * move between the forms and the table through SetValuesToSB and, in auto mode,
 * GetValuesFromForms, with Sum recomputing the tab's totals around each step.
 */
using System;
using System.Windows;
using CoreCommonTypes;
using WinSkattMainClass;
using System.Windows.Controls;

namespace SkatteberakningMain
{
    public partial class Skatteberakning : Window
    {
        #region " xaml Methods "

        /// <summary>
        /// The case is chosen by the sender's Name, so a TabItem whose XAML Name differs from every
        /// case string gets no setup at all. A name with no matching case, or a sender that is not
        /// a TabItem, leaves every field and control unchanged.
        /// </summary>
        private void TabItem_Focus(object sender, RoutedEventArgs e)
        {
            // The as cast yields null for any sender that is not a TabItem, and the handler then
            // returns before touching typeOfBerakning.
            TabItem tabItem = sender as TabItem;
            if (tabItem == null)
                return;

            string tabItemName = tabItem.Name;

            switch (tabItemName)
            {
                case "Fysiker":
                {
                    // If focus returns to the tab whose type is already active, this guard makes
                    // the event a no-op. The reload, summing and form transfer below therefore run
                    // only when the calculation type actually changes.
                    if (typeOfBerakning != TypeOfBerakning.Fysiker)
                    {
                        // This must be assigned before GetPreliminarYear, which switches on
                        // typeOfBerakning to decide which forms hold the years.
                        typeOfBerakning = TypeOfBerakning.Fysiker;
                        // The four single-year tabs (Fysiker, Aktiebolag, SS, HB_Item) all use
                        // ARGB 255,230,238,247, and the four NY tabs use 255,230,247,236, so the
                        // background shows which family of tab is active.
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                        // CanChangefocus is cleared on each real tab change, before any loading
                        // starts; this handler never sets it back.
                        CanChangefocus = false;
                        // The locals start at 0 and false because GetPreliminarYear only ever
                        // assigns 2013 to the first year, 2014 to the second and true to
                        // prelExist. Any year it does not find stays 0.
                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);

                        // The manual checkbox is synced only when form 900 instance 1 exists;
                        // otherwise it keeps whatever state it had. Field 900010111 equal to 1
                        // checks it, and any other value unchecks it.
                        if (WinSkattMain.Instance.AnyForm.FormExist(900, 1))
                        {
                            Fysiker_Manuellt.IsChecked = WinSkattMain.Instance.AnyForm.GetField(900010111, 1) == 1;
                        }
                        
                        // Sum runs here, before SetVisibleElements and the form transfer, and runs
                        // again at the end of the block in both auto and manual mode.
                        Sum("SB");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);
                        string no900010037 = WinSkattMain.Instance.AnyForm.GetXField(900010037, 1);
                        // Example: if form 410 holds instances for 2013 and 2014, prelYear1 is
                        // 2013 and this is true. If only 2014 is found, prelYear1 stays 0 and the
                        // false branch runs even though prelExist is true.
                        bool updateCurrentYear = prelExist && prelYear1 == 2013;
                        
                        if (updateCurrentYear)
                        {
                            // The flag is true only when the year matches and field 900010037 does
                            // not contain INK1. A field containing INK1 sends false, the same as
                            // when no 2013 year was found.
                            UpdateForPD4XXX(!no900010037.Contains("INK1"));
                        }
                        else
                        {
                            UpdateForPD4XXX(false);
                        }
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        WinSkattMain.Instance.AnyForm.SetValuesToSB(1);

                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (Fysiker_Auto.IsChecked != null && (bool)Fysiker_Auto.IsChecked)
                        {
                            //Hämta värden från PDFfält till Berkäningstabellen.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);

                            //Summera samman värdena.
                            Sum("SB", 2);

                            // Reached only when Fysiker_Auto is checked; IsChecked is a nullable
                            // bool, hence the null test before the cast. By this point
                            // GetValuesFromForms(1) has pulled the form values and Sum("SB", 2)
                            // has totalled them. In manual mode the transfer control's visibility
                            // is left as it was.
                            Fysiker_Transfer.Visibility = Visibility.Collapsed;
                        }
                        else
                            Sum("SB");
                    }
                    break;
                }

                // This follows the same sequence as Fysiker, but against form 910, table index 2
                // and Sum key SBNY.
                case "FysikerNY":
                {
                    if (typeOfBerakning != TypeOfBerakning.FysikerNY)
                    {
                        typeOfBerakning = TypeOfBerakning.FysikerNY;
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        CanChangefocus = false;
                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);

                        if (WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                        {
                            FysikerNY_Manuellt.IsChecked = WinSkattMain.Instance.AnyForm.GetField(910010111, 1) == 1;
                        }
                        Sum("SBNY");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);
                        string no910010037 = WinSkattMain.Instance.AnyForm.GetXField(910010037, 1);
                        // Unlike the Fysiker tab, this tab tests the second year, so the flag
                        // needs a 2014 instance; a 2013 one alone leaves it false.
                        bool updateCurrentYear = prelExist && prelYear2 == 2014;
                        
                        if (updateCurrentYear)
                        {
                            UpdateForPD4XXX(!no910010037.Contains("INK1"));
                        }
                        else
                        {
                            UpdateForPD4XXX(false);
                        }
                        
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        WinSkattMain.Instance.AnyForm.SetValuesToSB(2);

                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (FysikerNY_Auto.IsChecked != null && (bool)FysikerNY_Auto.IsChecked)
                        {
                            //Hämta värden från PDFfält till Berkäningstabellen.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);

                            //Summera samman värdena.
                            Sum("SBNY", 2);

                            FysikerNY_Transfer.Visibility = Visibility.Collapsed;
                        }
                        else
                            Sum("SBNY");
                    }
                    break;
                }

                // This follows the same sequence against form 905, table index 3 and Sum key BS.
                // Its manual flag comes from field 905000026, and the year flag tests field
                // 905010003 for INK2 and goes to UpdateForPD4313 rather than UpdateForPD4XXX.
                case "Aktiebolag":
                    {
                        if (typeOfBerakning != TypeOfBerakning.Aktiebolag)
                        {
                            typeOfBerakning = TypeOfBerakning.Aktiebolag;
                            tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                            Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                            CanChangefocus = false;

                            long prelYear1 = 0, prelYear2 = 0;
                            bool prelExist = false;
                            // For this type GetPreliminarYear looks only at form 409, so prelExist
                            // here reflects that form alone.
                            GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);
                            if (WinSkattMain.Instance.AnyForm.FormExist(905, 1))
                            {
                                Aktiebolag_Manuellt.IsChecked = WinSkattMain.Instance.AnyForm.GetField(905000026, 1) == 1;
                            }
                            Sum("BS");
                            SetVisibleElements(prelYear1, prelYear2, prelExist);
                            
                            string no905010003 = WinSkattMain.Instance.AnyForm.GetXField(905010003, 1);
                            bool updateCurrentYear = prelExist && prelYear1 == 2013;
                            
                            if (updateCurrentYear)
                            {
                                UpdateForPD4313(!no905010003.Contains("INK2"));
                            }
                            else
                            {
                                UpdateForPD4313(false);
                            }
                            
                            /*
                             * HÄMTA VÄRDEN
                             */
                            WinSkattMain.Instance.AnyForm.SetValuesToSB(3);

                            //Kontrollera vilket läge som programmet befinner sig i.
                            if (Aktiebolag_Auto.IsChecked != null && (bool)Aktiebolag_Auto.IsChecked)
                            {
                                //Hämta värden från PDFfält till Berkäningstabellen.
                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);

                                //Summera samman värdena.
                                Sum("BS", 2);

                                Aktiebolag_Transfer.Visibility = Visibility.Collapsed;
                            }
                            else
                                Sum("BS");
                        }
                        break;
                    }


                // The case label AktieBolag_NY, with its capital B, must match the TabItem Name
                // exactly, since switching on a string compares case-sensitively. This tab uses
                // form 915, table index 4 and Sum key BSNY.
                case "AktieBolag_NY":
                {
                    if (typeOfBerakning != TypeOfBerakning.AktiebolagNY)
                    {
                        typeOfBerakning = TypeOfBerakning.AktiebolagNY;
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        CanChangefocus = false;

                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);

                        if (WinSkattMain.Instance.AnyForm.FormExist(915, 1))
                        {
                            Aktiebolag_ManuelltNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(915000026, 1) == 1;
                        }
                        Sum("BSNY");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);

                        string prevSelForm = WinSkattMain.Instance.AnyForm.GetXField(915010003, 1);
                        // This tests the second year like FysikerNY. Example: a 2014 instance of
                        // form 409 and field 915010003 reading INK2 still give
                        // UpdateForPD4313(false), because the text contains INK2.
                        if (prelExist && (prelYear2 == 2014 || prelYear2 == 2014+1))
                        {
                            UpdateForPD4313(!prevSelForm.Contains("INK2"));
                        }
                        else
                        {
                            UpdateForPD4313(false);
                        }
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        WinSkattMain.Instance.AnyForm.SetValuesToSB(4);

                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (Aktiebolag_AutoNY.IsChecked != null && (bool)Aktiebolag_AutoNY.IsChecked)
                        {
                            //Hämta värden från PDFfält till Berkäningstabellen.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);

                            //Summera samman värdena.
                            Sum("BSNY", 2);

                            Aktiebolag_TransferNY.Visibility = Visibility.Collapsed;
                        }
                        else
                            Sum("BSNY");
                    }
                    break;
                }

                // The SS tab maps to Stiftelse. It uses form 920, table index 5 and Sum key SS,
                // and INK3 is the text tested in field 920010003.
                case "SS":
                {
                    if (typeOfBerakning != TypeOfBerakning.Stiftelse)
                    {
                        typeOfBerakning = TypeOfBerakning.Stiftelse;
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                        CanChangefocus = false;

                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);

                        if (WinSkattMain.Instance.AnyForm.FormExist(920, 1))
                        {
                            Stiftelse_Manuellt.IsChecked = WinSkattMain.Instance.AnyForm.GetField(920000026, 1) == 1;
                        }
                        Sum("SS");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);
                        string no920010003 = WinSkattMain.Instance.AnyForm.GetXField(920010003, 1);
                        // Example: a 2013 instance of form 409 and field 920010003 without INK3
                        // give UpdateForPD4313(true).
                        bool updateCurrentYear = prelExist && prelYear1 == 2013;
                        
                        if (updateCurrentYear)
                        {
                            UpdateForPD4313(!no920010003.Contains("INK3"));
                        }
                        else
                        {
                            UpdateForPD4313(false);
                        }
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        WinSkattMain.Instance.AnyForm.SetValuesToSB(5);

                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (Stiftelse_Auto.IsChecked != null && (bool)Stiftelse_Auto.IsChecked)
                        {
                            //Hämta värden från PDFfält till Berkäningstabellen.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);

                            //Summera samman värdena.
                            Sum("SS", 2);

                            Stiftelse_Transfer.Visibility = Visibility.Collapsed;
                        }
                        else
                            Sum("SS");
                    }
                    break;
                }

                // This uses form 925, table index 6 and Sum key SSNY, and the year test takes the
                // second year like AktieBolag_NY.
                case "Stiftelse_NY":
                {
                    if (typeOfBerakning != TypeOfBerakning.StiftelseNY)
                    {
                        typeOfBerakning = TypeOfBerakning.StiftelseNY;
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        CanChangefocus = false;

                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);

                        if (WinSkattMain.Instance.AnyForm.FormExist(925, 1))
                        {
                            Stiftelse_ManuelltNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(925000026, 1) == 1;
                        }
                        Sum("SSNY");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);
                        string prevSelForm = WinSkattMain.Instance.AnyForm.GetXField(925010003, 1);

                        if (prelExist && (prelYear2 == 2014 || prelYear2 == 2014 + 1))
                        {
                            UpdateForPD4313(!prevSelForm.Contains("INK3"));
                        }
                        else
                        {
                            UpdateForPD4313(false);
                        }
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        WinSkattMain.Instance.AnyForm.SetValuesToSB(6);

                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (Stiftelse_AutoNY.IsChecked != null && (bool)Stiftelse_AutoNY.IsChecked)
                        {
                            //Hämta värden från PDFfält till Berkäningstabellen.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);

                            //Summera samman värdena.
                            Sum("SSNY", 2);

                            Stiftelse_TransferNY.Visibility = Visibility.Collapsed;
                        }
                        else
                            Sum("SSNY");
                    }
                    break;
                }

                // Handelsbolag uses the same year logic on form 370, but has no SetValuesToSB or
                // GetValuesFromForms step. Its totals come only from Sum("SH") before and after
                // the year update, in both auto and manual mode.
                case "HB_Item":
                {
                    if (typeOfBerakning != TypeOfBerakning.Handelsbolag)
                    {
                        typeOfBerakning = TypeOfBerakning.Handelsbolag;
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 238, 247));
                        CanChangefocus = false;

                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);
                        if (WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                        {
                            // This tab writes to HB_Manuellt; the next-year partnership tab sets
                            // HB_ManuelltNY from form 375.
                            HB_Manuellt.IsChecked = WinSkattMain.Instance.AnyForm.GetField(370000005, 1) == 1;
                        }
                        Sum("SH");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);
                        string no370000003 = WinSkattMain.Instance.AnyForm.GetXField(370000003, 1);
                        // Example: a 2013 instance of form 409 and field 370000003 without INK4
                        // give UpdateForPD4313(true); with INK4 present it gets false.
                        bool updateCurrentYear = prelExist && prelYear1 == 2013;
                        
                        if (updateCurrentYear)
                        {
                            UpdateForPD4313(!no370000003.Contains("INK4"));
                        }
                        else
                        {
                            UpdateForPD4313(false);
                        }
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        /* HB har ingen sådan funktion för tillfället*/
                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (HB_Auto.IsChecked != null && (bool)HB_Auto.IsChecked)
                        {
                            // Auto mode here only hides HB_Transfer; no values are pulled from
                            // forms, and the Sum that follows runs whatever the mode.
                            HB_Transfer.Visibility = Visibility.Collapsed;
                        }
                        //Summera samman värdena.
                        Sum("SH");
                    }
                    break;
                }

                // This uses form 375, Sum key SHNY and the INK4 text in field 375000003, with the
                // second-year test. Like HB_Item, it moves no values between forms and table.
                case "HB_ItemNY":
                {
                    if (typeOfBerakning != TypeOfBerakning.HandelsbolagNY)
                    {
                        typeOfBerakning = TypeOfBerakning.HandelsbolagNY;
                        tabControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        Main_Canvas.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 247, 236));
                        CanChangefocus = false;

                        long prelYear1 = 0, prelYear2 = 0;
                        bool prelExist = false;
                        GetPreliminarYear(ref prelYear1, ref prelYear2, ref prelExist);

                        if (WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                        {
                            HB_ManuelltNY.IsChecked = WinSkattMain.Instance.AnyForm.GetField(375000005, 1) == 1;
                        }
                        Sum("SHNY");
                        SetVisibleElements(prelYear1, prelYear2, prelExist);
                        string prevSelForm = WinSkattMain.Instance.AnyForm.GetXField(375000003, 1);
                        if (prelExist && (prelYear2 == 2014 || prelYear2 == 2014 + 1))
                        {
                            UpdateForPD4313(!prevSelForm.Contains("INK4"));
                        }
                        else
                        {
                            UpdateForPD4313(false);
                        }
                        
                        /*
                         * HÄMTA VÄRDEN
                         */
                        /* HB har ingen sådan funktion för tillfället */
                        //Kontrollera vilket läge som programmet befinner sig i.
                        if (HB_AutoNY.IsChecked != null && (bool)HB_AutoNY.IsChecked)
                        {
                            // As on HB_Item, auto mode only hides the transfer control here.
                            HB_TransferNY.Visibility = Visibility.Collapsed;
                        }
                        //Summera samman värdena.
                        Sum("SHNY");
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets year1 to 2013 and year2 to 2014 when instances of the relevant forms carry those
        /// years. It sets prelExist whenever a relevant form exists, even if no year matches. It
        /// never resets any of the three, so callers must start them at 0 and false. Which forms
        /// count depends on typeOfBerakning: forms 410, 411 and 415 for the Fysiker types, and form
        /// 409 for the rest.
        /// </summary>
        private void GetPreliminarYear(ref long year1, ref long year2, ref bool prelExist)
        {
            // All four existence checks run up front whatever the type. Forms 411 and 415 are
            // tested at instance 1, while 409 and 410 are tested at the instance number returned
            // by GetFirstMultNoInForm.
            bool fastVarda = WinSkattMain.Instance.AnyForm.FormExist(411, 1);
            bool egenVarderingF = WinSkattMain.Instance.AnyForm.FormExist(415, 1);
            bool forvarvsRegF = WinSkattMain.Instance.AnyForm.FormExist(409, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(409));
            bool tomtRobjF = WinSkattMain.Instance.AnyForm.FormExist(410, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(410));
            
            long year;
            long i = 0;
            long j = 0;

            // Any other TypeOfBerakning value matches no case and leaves all three outputs
            // untouched.
            switch (typeOfBerakning)
            {
                case TypeOfBerakning.Fysiker:
                case TypeOfBerakning.FysikerNY:
                    // Form 409 plays no part here, so a Fysiker file with only form 409 leaves
                    // prelExist false and both years 0.
                    if (tomtRobjF || fastVarda || egenVarderingF)
                    {
                        prelExist = true;
                        year = 0;
                        if (tomtRobjF)
                        {
                            i = 410;
                            j = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(i);
                            // Walks the instances of form 410: GetNextMultNoInForm gives the next
                            // instance number, and 0 ends the loop. A match only writes a fixed
                            // constant, so instance order does not matter. Example: instances
                            // reading 2014, 2012 and 2013 give year2 2014 and year1 2013, and 2012
                            // is ignored.
                            while (j != 0)
                            {
                                // Field 410000001 is parsed with FormatString.StringToLong; a
                                // value that does not come out as 2013 or 2014 changes nothing.
                                year = FormatString.StringToLong(WinSkattMain.Instance.AnyForm.GetXField(410000001, j));
                                if (year == 2013)
                                    year1 = year;
                                else if (year == 2014)
                                {
                                    year2 = year;
                                }
                                j = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(i, j);
                            }
                        }
                        if (fastVarda)
                        {
                            // Only instance 1 of form 411 is read, from field 411000001.
                            year = FormatString.StringToLong(WinSkattMain.Instance.AnyForm.GetXField(411000001, 1));
                            if (year == 2013)
                                year1 = year;
                            else if (year == 2014)
                            {
                                year2 = year;
                            }
                        }
                        if (egenVarderingF)
                        {
                            // Form 415 takes its year from field 415000050 rather than from a
                            // field ending in 000001.
                            year = FormatString.StringToLong(WinSkattMain.Instance.AnyForm.GetXField(415000050, 1));
                            if (year == 2013)
                            {
                                year1 = year;
                                // This break leaves the whole switch. Nothing follows in this
                                // case, so it only skips the 2014 test, which a 2013 value would
                                // fail anyway.
                                break;
                            }
                            if (year == 2014)
                            {
                                year2 = year;
                            }
                        }
                    }
                    break;
                case TypeOfBerakning.Aktiebolag:
                case TypeOfBerakning.AktiebolagNY:
                case TypeOfBerakning.Stiftelse:
                case TypeOfBerakning.StiftelseNY:
                case TypeOfBerakning.Handelsbolag:
                case TypeOfBerakning.HandelsbolagNY:
                    // For Aktiebolag, Stiftelse, Handelsbolag and their NY types, only form 409
                    // counts; forms 410, 411 and 415 are ignored even when present.
                    if (forvarvsRegF)
                    {
                        prelExist = true;
                        year = 0;
                        if (forvarvsRegF)
                        {
                            i = 409;
                            // Instances are walked the same way as form 410 above, starting from
                            // GetFirstMultNoInForm(409), the same number forvarvsRegF was tested
                            // with.
                            j = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(i);
                            while (j != 0)
                            {
                                // The year is read from characters 9 to 12 of field 409000001; a
                                // value shorter than 13 characters gives year 0.
                                year = FormatString.StringToLong(GetYearOf409(j));
                                if (year == 2013)
                                    year1 = year;
                                else if (year == 2014)
                                {
                                    year2 = year;
                                }
                                // A 0 from GetNextMultNoInForm ends the walk; years found in
                                // earlier instances stay set.
                                j = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(i, j);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
