/*
 * Supplies tab helpers for the main window: a fixed membership test on form numbers, a mouse-enter
 * handler that builds a ScreenTip for a form's tab, and a method that shows or collapses two tab
 * groups together. The handler finds the form from the tab's Name and Tag through FormModel. It
 * then builds the header, link text and an optional warning footer from ApplicationInfo.FormInfo,
 * AnyForm and WarningManager. UpdateTabItemVisibility scans FormModel.Formlist and passes the same
 * visibility to SetupTabItemVisibility for both "FORM" and "OVRIGA".
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Navigation;
using ActiproSoftware.Windows.Controls.Editors;
using CoreInfo;
using CoreTableModel;
using CoreMain;
using CoreFormModel;
using CoreBotManager;
using CoreWarningManager;
using CommonWinSkattFunctions;
using CoreDataBase;
using FormInformation;
using CoreConversionManager;
using CoreCommonTypes;
using CoreUtilities;
using CoreEventManager;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {

		
		/// <summary>
		/// Returns true only for the form numbers listed in the switch; any other value, including
		/// zero or a negative number, falls to default and gives false.
		/// </summary>
		public static bool IsPrelBlankett(long formNo)
		{
            switch (formNo)
            {
                case 335:
                case 337:
                case 338:
                case 339:
                case 380:
                case 400:
                case 409:
                case 410:
                case 411:
                case 412:
                case 414:
                case 415:
                case 416:
                case 417:
                case 420:
                case 421:
                case 422:
                case 423:
                case 424:
                case 426:
                case 430:
                case 440:
                case 661:                
                    return true;
                default:
                    return false;
            }
		}
		
        /// <summary>
        /// Expects sender to be a Grid whose Parent is a TabItem with a boxed long in Tag; the
        /// tab's Name gives the worksheet number and Tag gives the multiple number used in the
        /// lookup.
        /// </summary>
        public override void TabItemToFormMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //ToolTip must be attached to grid in tabitem, tooltip stays visible for an hour
            Grid g = sender as Grid;
            TabItem t = g.Parent as TabItem;

            ToolTipService.SetShowDuration(g, 60 * 60 * 1000);

            Form myForm = FormModel.GetForm(ApplicationInfo.FormInfo.GetWorksheetNo(t.Name), (long)t.Tag) as Form;
            // When no form matches, the method returns without touching the grid's existing
            // ToolTip.
            if (myForm == null)
                return;

            // Only forms in the FORMS serie get a ScreenTip; for any other serie the else branch
            // clears the grid's ToolTip.
            FormInformation.FormInfo.Serie mySerie = (FormInformation.FormInfo.Serie)ApplicationInfo.FormInfo.GetSerie(myForm.FormNo);
            //Only add internal info on forms
            if (mySerie == FormInformation.FormInfo.Serie.FORMS)
            {
                //Attach list of forms attached via FORMID-MULTNO
                string mainText = "";
                string curValue = "";

                // Form 354 returns before any tip is built, so its grid keeps whatever ToolTip it
                // already had.
                if (myForm.FormNo == 354)
                    return;
                        
                if (myForm.HasLink())
                {
                    // Each link string is split on '-': the part after the dash is the enclosure
                    // number and the part before it is the worksheet number. For example, "A-B"
                    // looks up enclosure B of worksheet A with multiple 1, then reads that form's
                    // MultNo to fetch worksheet A's form for its visual name.
                    string[] myLink = myForm.GetLinks();
                    // curValue is still empty at this point, so no leading newline is added here.
                    curValue += (curValue.Length > 0 ? "\n" : "") + "Kopplad till: ";
                    long multNo = 1;
                    for (int i = 0; i < myLink.Length; i++)
                    {
                        Form form = FormModel.GetFormEnclNoInternal(long.Parse(myLink[i].Split('-')[1]), 1, long.Parse(myLink[i].Split('-')[0]));
                        // Links that resolve to no form add nothing to the text.
                        if (form != null)
                        {
                            multNo = form.MultNo;
                            string linkName = ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(FormModel.GetForm(long.Parse(myLink[i].Split('-')[0]), multNo).FormNo));
                            curValue += linkName;
                            if (i != myLink.Length - 1)
                                curValue += ", ";
                        }
                    }
                }
                else
                {
                    // A form with no links is labelled as either the main form or an unlinked
                    // attachment, depending on IsMainForm.
                    if (ApplicationInfo.FormInfo.IsMainForm(myForm.FormNo))
                        curValue += (curValue.Length > 0 ? "\n" : "") + "Huvudbilaga.";
                    else
                        curValue += (curValue.Length > 0 ? "\n" : "") + "Okopplad bilaga.";
                }

                mainText += curValue;

                ActiproSoftware.Windows.Controls.Ribbon.Controls.ScreenTip screenTip = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ScreenTip();
                screenTip.Header = "Bilaga " + GetTabItemToWorksheetText(myForm.FormNo, myForm.MultNo);


                // For forms 272 and 270 that have more than one multiple, a field value for the
                // current multiple is added on a new header line. An empty value leaves the header
                // unchanged.
                if (myForm.FormNo == 272 || myForm.FormNo == 270)
                {
                    if (AnyForm.NofMultiples(myForm.FormNo) > 1)
                    {
                        string headerAddition = string.Empty;

                        if (myForm.FormNo == 272)
                            headerAddition = AnyForm.GetXField(272000004, myForm.MultNo);
                        else
                            headerAddition = AnyForm.GetXField(270000004, myForm.MultNo);


                        if (headerAddition.Length > 0)
                            screenTip.Header += "\n" + headerAddition;
                    }
                }
                 

                screenTip.Description = mainText;

                // The footer is built only when the warning text is non-empty. The Error type gets
                // a red label and the error image, and any other type gets the yellow label and
                // the warning image.
                string warningStr = WarningManager.Instance.GetWarningTooltip(myForm.FormNo, myForm.MultNo);
                if (warningStr.Length > 0)
                {
                    StackPanel sp = new StackPanel();
                    sp.Orientation = Orientation.Horizontal;

                    Image image = new Image();
                    image.Width = 16;
                    image.Height = 16;

                    TextBlock typeTb = new TextBlock();

                    TextBlock warnTb = new TextBlock();
                    if (WarningManager.Instance.GetWarningType(myForm.FormNo, myForm.MultNo) == WarningManager.FormWarningType.Error)
                    {
                        
                        typeTb.Text = "Fel";
                        typeTb.Foreground = new SolidColorBrush(Color.FromArgb(255, 194, 64, 58));
                        String src = "pack://application:,,,/VallaVan;component../Resources/Images/fel_64.png";
                        ImageSource imgSrc = new ImageSourceConverter().ConvertFromString(src) as ImageSource;
                        image.Source = imgSrc;
                    }
                    else
                    {
                        String src = "pack://application:,,,/VallaVan;component../Resources/Images/varning_64.png";
                        ImageSource imgSrc = new ImageSourceConverter().ConvertFromString(src) as ImageSource;
                        image.Source = imgSrc;
                        typeTb.Text = "Varning";
                        typeTb.Foreground = new SolidColorBrush(Color.FromArgb(255, 250, 198, 28));
                    }

                    warnTb.Text = warningStr;

                    // Layout: the 16×16 image sits on the left of a horizontal panel. Beside it is
                    // a vertical panel with the type label above the warning text.
                    StackPanel sp2 = new StackPanel();
                    sp.Children.Add(image);

                    sp2.Children.Add(typeTb);
                    sp2.Children.Add(warnTb);

                    sp.Children.Add(sp2);

                    screenTip.Footer = sp;
                }
                // A new ScreenTip is created on every call, so this doubles its starting width
                // each time rather than growing it across calls.
                screenTip.Width *= 2;
                g.ToolTip = screenTip;
            }
            else
            {
                g.ToolTip = null;
            }
        }

        public void UpdateTabItemVisibility(long formNo, long multNo)
        {
            bool serie1InUse = false;
            bool Serie4InUse = false;
            
            // Scans the whole list without breaking early. Both flags end up set as long as each
            // sub-series appears at least once.
            for (int i = 0; i < FormModel.Formlist.Count; i++)
            {
                Form form = FormModel.Formlist[i] as Form;
                // Form number 1 is skipped, so it cannot mark either sub-series as in use.
                if (form.FormNo == 1L)
                {
                    continue;
                }
                if (FormInformation.FormInfo.GetSubSerie(form.FormNo) == FormInformation.FormInfo.SubSerie.SERIE_1)
                {
                    serie1InUse = true;
                }
                if (FormInformation.FormInfo.GetSubSerie(form.FormNo) == FormInformation.FormInfo.SubSerie.SERIE_4)
                {
                    Serie4InUse = true;
                }
            }
            // Both tab groups are shown only when SERIE_1 and SERIE_4 forms are both present. For
            // example, a list with only SERIE_1 forms collapses "FORM" and "OVRIGA" alike.
            if (serie1InUse && Serie4InUse)
            {
                SetupTabItemVisibility("FORM", System.Windows.Visibility.Visible);
                SetupTabItemVisibility("OVRIGA", System.Windows.Visibility.Visible);
            }
            else
            {
                SetupTabItemVisibility("FORM", System.Windows.Visibility.Collapsed);
                SetupTabItemVisibility("OVRIGA", System.Windows.Visibility.Collapsed);
            }
        }
              
    }
}
