/*
 * Ribbon logic for the main window, centred on a company object and the company list held by the
 * WinSkattMain singleton. InitFaabMenuChoices looks up named ribbon controls and sets which ones
 * are enabled, which are shown and what their labels say. The click handlers mostly pass on to
 * that singleton, either to open forms or to edit companies. Some handlers share state through
 * static properties on the WinSkattDialogs dialogs: values are set before Open and read back only
 * when Cancel is false. Other handlers map the main form to a checklist form, restyle the tab area
 * when the ribbon is minimized, and put a license dialog in front of a tab.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Themes;

using CoreCommonTypes;
using CoreConversionManager;
using CoreMainForm;
using CoreSharedResources;
using CoreTableModel;

using WinSkattFaab;

using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

namespace WinSkatt
{
    /// <SUMMary>
    /// Interaction logic for WinSkattMainWindow.xaml
    /// </SUMMary>
    public partial class WinSkattMainWindow : RibbonWindow
    {
        #region Menu stuff 2014

        /// <summary>
        /// A null aFtg turns the buttons off and collapses the items, so callers can pass null when
        /// there is no company.
        /// </summary>
        public static void InitFaabMenuChoices(ForetagFAAB aFtg)
        {
            bool visaIndex = false;
            bool before93 = false;
            // The year is the first four characters of the purchase date, and it is read only when
            // Date.IsValidDate accepts the date. For example, "19920315" gives 1992, which is not
            // below 1991 but is below 1993, so before93 is true and visaIndex is false. Any year
            // from 1993 on leaves both flags false.
            if (aFtg != null && Date.IsValidDate(aFtg.KopDatumAktier))
            {
                if (int.Parse(aFtg.KopDatumAktier.Substring(0, 4)) < 1991)
                {
                    visaIndex = true;
                    before93 = true;
                }
                else if (int.Parse(aFtg.KopDatumAktier.Substring(0, 4)) < 1993)
                {
                    visaIndex = false;
                    before93 = true;
                }
            }

            // The main window is cast to FrameworkElement so that FindName can find the ribbon
            // controls by their XAML names.
            FrameworkElement mainWindow = (FrameworkElement)WinSkattMainClass.WinSkattMain.Instance.MainWindow;

            PopupButton pupbUtdelningFAAB = mainWindow.FindName("rpbUtdelningFAAB") as PopupButton;
            pupbUtdelningFAAB.IsEnabled = aFtg != null;

            PopupButton pupbKapitalvinstFAAB = mainWindow.FindName("rpbKapitalvinstFAAB") as PopupButton;
            pupbKapitalvinstFAAB.IsEnabled = aFtg != null;

            PopupButton pupbFramtidaBerakningFAAB = mainWindow.FindName("rpbFramtidaBerakningFAAB") as PopupButton;
            pupbFramtidaBerakningFAAB.IsEnabled = aFtg != null;

            Button rbBasuppgifterFAAB1 = mainWindow.FindName("rbBasuppgifterFAAB") as Button;
            // The base-data button needs three things: an existing list, an active company and at
            // least one entry. A list that is non-empty but has no active company still leaves
            // this button disabled.
            rbBasuppgifterFAAB1.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.ForetagListFAAB != null
                && WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB != null
                && WinSkattMainClass.WinSkattMain.Instance.ForetagListFAAB.Count > 0;

            // Choosing a company needs only a non-empty list, so this button can be enabled while
            // rbBasuppgifterFAAB stays disabled.
            Button rbValjFAAB1 =  mainWindow.FindName("rbValjFAAB") as Button;
            rbValjFAAB1.IsEnabled = WinSkattMainClass.WinSkattMain.Instance.ForetagListFAAB != null && WinSkattMainClass.WinSkattMain.Instance.ForetagListFAAB.Count > 0;


            Button rbUtdelningFAAB1 = mainWindow.FindName("rbUtdelningFAAB") as Button;
            rbUtdelningFAAB1.Visibility = aFtg != null ? Visibility.Visible : Visibility.Collapsed;

            Button rbAnskaffningFAAB1 = mainWindow.FindName("rbAnskaffningFAAB") as Button;
            rbAnskaffningFAAB1.Visibility = aFtg != null ? Visibility.Visible : Visibility.Collapsed;

            Button rbAnskaffningIndexFAAB1 = mainWindow.FindName("rbAnskaffningIndexFAAB") as Button;
            // The index acquisition item is shown only when visaIndex is set, which means purchase
            // years below 1991.
            rbAnskaffningIndexFAAB1.Visibility = aFtg != null && visaIndex != false ? Visibility.Visible : Visibility.Collapsed;

            Button rbUttagnaUtdFAAB1 = mainWindow.FindName("rbUttagnaUtdFAAB") as Button;
            rbUttagnaUtdFAAB1.Visibility = aFtg != null ? Visibility.Visible : Visibility.Collapsed;

            Button rbLoneunderlagFAAB1 = mainWindow.FindName("rbLoneunderlagFAAB") as Button;
            rbLoneunderlagFAAB1.Visibility = aFtg != null ? Visibility.Visible : Visibility.Collapsed;

            Button rbBeskEgetKapFAAB1 = mainWindow.FindName("rbBeskEgetKapFAAB") as Button;
            // The own-capital item uses the wider before93 rule, so it shows for years 1991 and
            // 1992 as well.
            rbBeskEgetKapFAAB1.Visibility = aFtg != null && before93 != false ? Visibility.Visible : Visibility.Collapsed;

            Button rbSubstansFAAB1 = mainWindow.FindName("rbSubstansFAAB") as Button;
            rbSubstansFAAB1.Visibility = aFtg != null && visaIndex != false ? Visibility.Visible : Visibility.Collapsed;

            Button rbIngaendeVardenFAAB1 = mainWindow.FindName("rbIngaendeVardenFAAB") as Button;
            rbIngaendeVardenFAAB1.Visibility = aFtg != null ? Visibility.Visible : Visibility.Collapsed;

            Button rbKapitalFAAB1 = mainWindow.FindName("rbKapitalFAAB") as Button;
            rbKapitalFAAB1.Visibility = aFtg != null ? Visibility.Visible : Visibility.Collapsed;

            var rbUtdelningFramtidaFAAB = mainWindow.FindName("rbUtdelningFramtidaFAAB") as Button;
            rbUtdelningFramtidaFAAB.Visibility = (aFtg != null) ? Visibility.Visible : Visibility.Collapsed;
            // Both labels are rewritten with fixed text on every call, whatever label the XAML
            // gave them.
            rbUtdelningFramtidaFAAB.Label = "Utdelningsberäkning inkomstår 2014";

            var rbKapitalvinstFramtidaFAAB = mainWindow.FindName("rbKapitalvinstFramtidaFAAB") as Button;
            rbKapitalvinstFramtidaFAAB.Visibility = (aFtg != null) ? Visibility.Visible : Visibility.Collapsed;
            rbKapitalvinstFramtidaFAAB.Label = "Kapitalvinstberäkning inkomstår 2014";

            Group groupFAAB = mainWindow.FindName("rgFaabBerakningar") as Group;
            // When aFtg is non-null, the group label comes from ActiveForetagFAAB rather than from
            // aFtg. It is cleared to an empty string when aFtg is null.
            groupFAAB.Label = aFtg != null ? WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB.Namn : "";
        }

        private void ShowFormFaab(object sender, RoutedEventArgs e)
        {
            WinSkattMainClass.WinSkattMain.Instance.ShowFormFaab(sender, e);
        }

        private void ShowChecklist(object sender, RoutedEventArgs e)
        {
            // When no form is active, activeFormNo is 0, so any mapped checklist is allowed to
            // open.
            long activeFormNo = WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null ? WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo : 0;
            long checkNo = -1;

            // The switch maps a main form number to a checklist form number, and unlisted forms
            // leave checkNo at -1. For example, main form 135 gives 144, which opens form 144
            // unless form 144 is already active. Forms 135 and 182 share a checklist, and so do
            // 190 and 214, and 140 and 217.
            switch (WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetMainForm(null))
            {

                case 102: { checkNo = 143; break; }
                case 135: { checkNo = 144; break; }
                case 140: { checkNo = 147; break; }
                case 182: { checkNo = 144; break; }
                case 190: { checkNo = 146; break; }
                case 214: { checkNo = 146; break; }
                case 217: { checkNo = 147; break; }
            }
            if (checkNo > 0 && checkNo != activeFormNo)
                WinSkattMainClass.WinSkattMain.Instance.ShowForm(checkNo, 1);
        }

        private void ClickedNewForetagFAAB(object sender, RoutedEventArgs e)
        {
            // Passing null starts a new company, while ClickedRedigeraFAAB passes the active
            // company to edit it.
            WinSkattMainClass.WinSkattMain.Instance.NewRedigeraForetagFAAB(null);
        }

        private void ClickedBasuppgifterFAAB(object sender, RoutedEventArgs e)
        {
            WinSkattMainClass.WinSkattMain.Instance.ShowForm(771, 1);
        }

        private void ClickedRedigeraFAAB(object sender, ExecuteRoutedEventArgs e)
        {
            // Without an active company the click does nothing.
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB != null)
            {
                WinSkattMainClass.WinSkattMain.Instance.NewRedigeraForetagFAAB(WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB);
            }
        }

        private void ClickedValjBefintligt(object sender, RoutedEventArgs e)
        {
            // The static dialog state is reset to purchase mode and a default depot before Open,
            // because the dialog keeps its values between uses.
            WinSkattDialogs.AktierKopSaljDlg.DisableButtons = false;
            WinSkattDialogs.AktierKopSaljDlg.TransaktionsTyp = "Köp";
            WinSkattDialogs.AktierKopSaljDlg.Depa = "Värdepappersdepå";
            WinSkattDialogs.AktierKopSaljDlg.Open();
            if (!WinSkattDialogs.AktierKopSaljDlg.Cancel)
            {
                string depa = WinSkattDialogs.AktierKopSaljDlg.Depa;
                string namn = WinSkattDialogs.AktierKopSaljDlg.Namn;
                string typ = WinSkattDialogs.AktierKopSaljDlg.Typ;
            }
        }

        private void ClickedValjFranBorslista(object sender, RoutedEventArgs e)
        {
            // The transaction type comes from the sender button's name: a name containing "Kop"
            // means purchase, and any other name means sale. The sender must be a ribbon Button
            // for Name to be read.
            var _sender = sender as Button;
            WinSkattDialogs.AktierKopSaljDlg.TransaktionsTyp = (_sender.Name.Contains("Kop") == true ? "Köp" : "Sälj");

            WinSkattDialogs.Aktielista.Open();
            
            // The chosen security's designation, type and ISIN are copied into the purchase/sale
            // dialog before it opens, so it starts pre-filled. On cancel, neither dialog goes on.
            if (!WinSkattDialogs.Aktielista.Cancel)
            {
                WinSkattDialogs.AktierKopSaljDlg.Namn = WinSkattDialogs.Aktielista.Beteckning;
                WinSkattDialogs.AktierKopSaljDlg.Typ = WinSkattDialogs.Aktielista.Typ;
                WinSkattDialogs.AktierKopSaljDlg.Isin = WinSkattDialogs.Aktielista.ISIN;
                WinSkattDialogs.AktierKopSaljDlg.Open();
            }
        }
        private void ClickedAngeNytt(object sender, RoutedEventArgs e)
        {
        }

        private void IsMinimizedChanged(object sender, BooleanPropertyChangedRoutedEventArgs e)
        {
            // When minimized, the tab content border takes the ribbon background brush. When
            // expanded, the border's background is cleared to null.
            Brush ribbonBackground = FindResource(RibbonCommonDictionary.RibbonBackgroundBrushKey) as Brush;
            Ribbon ribbonPanel = FindName("ribbonPanel") as Ribbon;
            Border tabContentInner = FindName("TabContentInner") as Border;
            if (ribbonPanel.IsMinimized)
            {
                tabContentInner.Background = ribbonBackground;
            }
            else
            {
                tabContentInner.Background = null;
            }
        }

        private void rtVardepapper_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The license dialog appears only while the app data flag ShowVardepapper is set.
            // Accepting the license clears the flag, so later clicks go straight to the tab.
            if (((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).ShowVardepapper)
            {
                WinSkattDialogs.VardepapperLicens vardepapperLicens = new WinSkattDialogs.VardepapperLicens();
                vardepapperLicens.ShowDialog();
                if (vardepapperLicens.OK)
                {
                    ((WinSkattInfo.WinSkattAppData)WinSkattMainClass.WinSkattMain.Instance.AppData).ShowVardepapper = false;
                    // After acceptance, the click is raised again on the tab so it acts as if the
                    // user's click had gone through.
                    var rt = sender as Tab;
                    rt.RaiseClickEvent(new ExecuteRoutedEventArgs(default(ExecuteReason)));
                }
                else
                {
                    // Marking the preview event handled stops the mouse press from reaching the
                    // tab, so a declined license keeps the tab from being selected.
                    e.Handled = true;
                }
            }
        }

        #endregion 

        public string _selectedTheme
        {
            get 
            { 
                // The result is null when nothing is selected or the selected item is not a
                // string.
                string ret = themeComboBox.SelectedItem as string;
                return ret;
            }
        }

        bool MainWindowLoaded
        {
            // This property gives plain read and write access to the mainWindowLoaded field, with
            // no checks or side effects.
            get { return mainWindowLoaded; }
            set { mainWindowLoaded = value; }
        }
    }
}
