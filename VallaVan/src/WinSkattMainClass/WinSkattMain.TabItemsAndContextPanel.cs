/*
 * Handles the main window's ribbon, status bar and tab strip, and also form deletion and
 * formatting of imported SRU values, as overrides and helpers on the MainCore subclass. The
 * visibility methods find controls by XAML name through MainWindow.FindName. The context panel
 * methods walk its StackPanel of WrapPanels and show or collapse the buttons whose names match.
 * The tab methods use a form's series to choose between the "form_tab" and "general_tab" controls,
 * and they keep form_tab in the order given by P_BILAGEHANTERARE.FormSorter. Deleting a form first
 * clears its links, event entries and context button state, then FormModel.DeleteForm removes it
 * and the document is marked dirty.
 */
namespace WinSkattMainClass
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Xml;
    using System.Windows.Input.StylusPlugIns;
    using System.Windows.Controls.Primitives;
    using System.Security.Permissions;
    using System.Windows.Media.Animation;
    using Microsoft.Win32;
    using CoreMain;
    using CoreFileSerializer;
    using CoreMainForm;
    using CoreWarningManager;
    using CoreConversionManager;
    using CommonWinSkattFunctions;
    using CoreDataBase;
    using System.Printing;
    using System.Windows.Xps.Packaging;
    using FormInformation;
    using CoreSharedResources;
    using System.Windows.Markup;
    using System.Windows.Xps.Serialization;
    using ActiproSoftware.Windows.Controls.Ribbon.Controls;
    
    using Forms;
    /// <summary>
    /// This is a custom implementation of the virtual methods in MainCore.
    /// </summary>
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Shows or hides the scale slider (linjalreglaget) found nere till höger in i fönstret.
        /// </summary>
        /// <param name="show">If true; shows slider, else hides.</param>
        public override void ShowScaleSlider(bool show)
        {
            // Each control is looked up by XAML name only while its cached field is still null.
            // The first call does all the FindName searches and later calls reuse the stored
            // references. If a name is not found, the field stays null and the lookup runs again
            // on the next call.
            if (tmpTextBlockCompanyNameRakenAr == null)
            {
                this.tmpTextBlockCompanyNameRakenAr = this.MainWindow.FindName("companyNameAndRakenArText") as TextBlock;
            }
            if (tmpStatusBarItemDatabase == null)
            {
                this.tmpStatusBarItemDatabase = ((Window)this.MainWindow).FindName("sbiDatabase") as StatusBarItem;
            }
            if (tmpStatusBarItem == null)
            {
                this.tmpStatusBarItem = ((Window)this.MainWindow).FindName("sbiZoom") as StatusBarItem;
            }
            if (tmpScaleSliderForm == null)
            {
                this.tmpScaleSliderForm = ((Window)this.MainWindow).FindName("scaleSliderForm") as Slider;
            }
            if (tmpWorksheetAppearancePopupButton == null)
            {
                this.tmpWorksheetAppearancePopupButton = ((Window)this.MainWindow).FindName("rpbWorksheetAppearancePopupButton") as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;
            }
            if (tmpScaleSliderFormZoomInButton == null)
            {
                this.tmpScaleSliderFormZoomInButton = ((Window)this.MainWindow).FindName("scaleSliderFormZoomInButton") as RepeatButton;
            }
            if (tmpScaleSliderFormZoomOutButton == null)
            {
                this.tmpScaleSliderFormZoomOutButton = ((Window)this.MainWindow).FindName("scaleSliderFormZoomOutButton") as RepeatButton;
            }
            if (tmpScaleSliderInfoText == null)
            {
                this.tmpScaleSliderInfoText = ((Window)this.MainWindow).FindName("tbScaleSliderInfoText") as TextBlock;
            }
            if (tmpScaleSliderPercentText == null)
            {
                this.tmpScaleSliderPercentText = ((Window)this.MainWindow).FindName("tbScaleSliderPercentText") as TextBlock;
            }
            
                // Showing makes every cached control Visible except the worksheet appearance popup
                // button, whose state depends on the active form. Hiding collapses all nine
                // controls, that button included, with no condition.
                if (show)
                {
                    tmpScaleSliderForm.Visibility = Visibility.Visible;

                    // With no active form the popup button keeps whatever visibility it already
                    // had. With an active form it is shown on every page number except 1000, where
                    // it is collapsed.
                    if (this.ActiveForm != null)
		            {
			            if (this.ActiveForm.PageNo != 1000)
			            {
				            tmpWorksheetAppearancePopupButton.Visibility = Visibility.Visible;
			            }
			            else
			            {
				            tmpWorksheetAppearancePopupButton.Visibility = Visibility.Collapsed;
			            }
		            }

                    tmpScaleSliderFormZoomInButton.Visibility = Visibility.Visible;
                    tmpScaleSliderFormZoomOutButton.Visibility = Visibility.Visible;
                    tmpScaleSliderInfoText.Visibility = Visibility.Visible;
                    tmpScaleSliderPercentText.Visibility = Visibility.Visible;
                    tmpStatusBarItem.Visibility = Visibility.Visible;
                    tmpStatusBarItemDatabase.Visibility = Visibility.Visible;
                    tmpTextBlockCompanyNameRakenAr.Visibility = Visibility.Visible;
                    
                    // Refreshes the company name and räkenskapsår text that has just been made
                    // visible, so it shows the current BasInfo and AppData values.
                    UpdateFootNoteText();
                }
                else
                {
                    tmpScaleSliderForm.Visibility = Visibility.Collapsed;
                    tmpWorksheetAppearancePopupButton.Visibility = Visibility.Collapsed;
                    tmpScaleSliderFormZoomInButton.Visibility = Visibility.Collapsed;
                    tmpScaleSliderFormZoomOutButton.Visibility = Visibility.Collapsed;
                    tmpScaleSliderInfoText.Visibility = Visibility.Collapsed;
                    tmpScaleSliderPercentText.Visibility = Visibility.Collapsed;
                    tmpStatusBarItem.Visibility = Visibility.Collapsed;
                    tmpStatusBarItemDatabase.Visibility = Visibility.Collapsed;
                    tmpTextBlockCompanyNameRakenAr.Visibility = Visibility.Collapsed;
                }
        }

        /// <summary>
        /// Updates the footnote text.
        /// </summary>
        public void UpdateFootNoteText()
        {
            // Delegates entirely to UpdateCompanyNameAndRakenArText, so the footnote is that
            // single text block.
            UpdateCompanyNameAndRakenArText();
        }
	
	    /// <summary>
	    /// Updates the text with the company name and the räkenskapsår.
	    /// </summary>
	    public void UpdateCompanyNameAndRakenArText()
	    {    
            // Looks the TextBlock up again instead of using the field cached by ShowScaleSlider,
            // so this method does not depend on ShowScaleSlider having run first.
            TextBlock tb = this.MainWindow.FindName("companyNameAndRakenArText") as TextBlock;
            
            // The company name and AppData.RakenAr are joined with a tab character between them.
            tb.Text = this.BasInfo.Name + "\t" + this.AppData.RakenAr;
	    }

        /// <summary>
        /// Hides or shows controls on the context panel in the ribbon gui.
        /// If a control is named to "" nothing happens for that control.
        /// </summary>
        /// <param name="controls">A string array with each controls name (same as in XAML).</param>
        /// <param name="show">A bool array with a value for each control.</param>
        public void UpdateContextPanelButtonsVisibility(string[] controls, bool[] show)
        {
            // The context panel's children are cast to WrapPanels, and each WrapPanel holds the
            // Buttons and PopupButtons searched below.
            ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel tmpSp =
                    this.MainWindow.FindName("rspContextPanel") as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;

            // controls and show are parallel arrays: show[r] sets the state of the control named
            // controls[r], so show must have at least as many entries as controls.
            int wrapPanels = (tmpSp.Children.Count);
            int buttons = controls.Length;
            // foundBtn counts every match, including buttons inside popup menus, and once it
            // equals the number of requested names the loops end early. Example: controls
            // {"a","b"} with show {true,false} makes a Visible and b Collapsed, and the search
            // stops right after b is found.
            int foundBtn = 0;
            bool stop = false;

            for (int i = 0; i < wrapPanels && !stop; i++)
            {
                WrapPanel w = tmpSp.Children[i] as WrapPanel;

                int childrenCount = w.Children.Count;
                for (int x = 0; x < childrenCount && !stop; x++)
                {
                    // Types are compared exactly, so classes derived from the ribbon Button or
                    // PopupButton are passed over rather than matched.
                    if (w.Children[x].GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.Button btn = w.Children[x] as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

                        for (int r = 0; r < buttons; r++)
                        {
                            
                            // The first entry in controls that equals the button's name decides
                            // its state; later entries with the same name are not reached for this
                            // button.
                            if (btn.Name == controls[r].ToString())
                            {
                                if (show[r])
                                {
                                    btn.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    btn.Visibility = Visibility.Collapsed;
                                }

                                foundBtn++;
                                break;
                            }
                            else if (btn.Name.Length == 0)
                            {
                                // An unnamed button is compared with controls[0] only. If that
                                // entry is not empty the loop ends here, so an unnamed button is
                                // never tested against later entries.
                                break;
                            }
                        }
                    }
                    else if (w.Children[x].GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton))
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton pb = w.Children[x] as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;

                        // Buttons inside a PopupButton's Menu are also checked, so menu entry
                        // names can go in the same arrays as top-level buttons. Popup content of
                        // any other type is ignored.
                        if (pb.PopupContent != null && pb.PopupContent.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu))
                        {
                            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu menu = pb.PopupContent as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
                            int menuItems = menu.Items.Count;
                            for (int m = 0; m < menuItems; m++) 
                            {
                                if (menu.Items[m].GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                                {
                                    ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = menu.Items[m] as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                                    for (int r = 0; r < buttons; r++)
                                    {
                                        if (b.Name == controls[r].ToString())
                                        {
                                            if (show[r])
                                            {
                                                b.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                b.Visibility = Visibility.Collapsed;
                                            }
                                            foundBtn++;
                                            break;
                                        }
                                        else if (b.Name.Length == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The PopupButton itself is then matched by its own name, independently of
                        // any menu entries matched above.
                        for (int r = 0; r < buttons; r++)
                        {
                            if (pb.Name == controls[r].ToString())
                            {
                                if (show[r])
                                {
                                    pb.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    pb.Visibility = Visibility.Collapsed;
                                }
                                foundBtn++;
                                break;
                            }
                            else if (pb.Name.Length == 0)
                            {
                                break;
                            }
                        }
                    }

                    // Checked after each WrapPanel child, so the search can stop partway through a
                    // panel once every name is found. A name that never matches keeps the search
                    // running through all panels.
                    if (foundBtn == buttons)
                    {
                        stop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a contextpanelitem.
        /// </summary>
        /// <param name="name">Name of contextpanelitem.</param>
        /// <returns>The item.</returns>
        public object GetContextPanelItem(string name)
        {
            // A name ending in "..." becomes a prefix. For example, "btnExport..." also accepts
            // any control whose name starts with "btnExport", such as "btnExportPdf". A name
            // without that suffix leaves nameWithouthArrows empty and needs an exact match.
            string nameWithouthArrows = "";
            // name must have at least three characters, because its last three are taken with
            // Substring.
            string last = name.Substring(name.Length - 3);
            if (last == "...")
            {
                nameWithouthArrows = name.Substring(0, name.Length - 3);
            }

            ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel tmpSp =
                    this.MainWindow.FindName("rspContextPanel") as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;

            // Unlike the visibility methods, this search also goes one level into plain WPF
            // StackPanels placed inside a WrapPanel. It returns the first match in panel order.
            foreach (object s in tmpSp.Children)
            {
                WrapPanel w = s as WrapPanel;

                foreach (object o in w.Children)
                {
                    if (o.GetType() == typeof(System.Windows.Controls.StackPanel))
                    {
                        System.Windows.Controls.StackPanel st = o as System.Windows.Controls.StackPanel;

                        foreach (object p in st.Children)
                        {
                            if (p.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                            {
                                ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = p as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

                                // The length check stops Substring from reading past the end of a
                                // name shorter than the prefix.
                                if (b.Name == name || ((nameWithouthArrows.Length != 0) && (b.Name.Length >= nameWithouthArrows.Length) && (b.Name.Substring(0, nameWithouthArrows.Length) == nameWithouthArrows)))
                                {
                                    return p;
                                }
                            }
                            else if (p.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton))
                            {
                                ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton b = p as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;

                                if (b.Name == name || ((nameWithouthArrows.Length != 0) && (b.Name.Length >= nameWithouthArrows.Length) && (b.Name.Substring(0, nameWithouthArrows.Length) == nameWithouthArrows)))
                                {
                                    return p;
                                }
                            }
                        }
                    }
                    else if (o.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = o as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

                        if (b.Name == name || ((nameWithouthArrows.Length != 0) && (b.Name.Length >= nameWithouthArrows.Length) && (b.Name.Substring(0, nameWithouthArrows.Length) == nameWithouthArrows)))
                        {
                            return o;
                        }
                    }
                    else if (o.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton))
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton b = o as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;

                        if (b.Name == name || ((nameWithouthArrows.Length != 0) && (b.Name.Length >= nameWithouthArrows.Length) && (b.Name.Substring(0, nameWithouthArrows.Length) == nameWithouthArrows)))
                        {
                            return o;
                        }
                    }
                }
            }

            // Reached when no Button or PopupButton in the panel matches either the full name or
            // the prefix.
            return null;
        }

        /// <summary>
        /// Hides or shows a control on the context panel on the ribbon.
        /// </summary>
        /// <param name="control">Control name.</param>
        /// <param name="show">Whether to show it or not.</param>
        public void UpdateContextPanelButtonVisibility(string control, bool show)
        {
            ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel tmpSp =
                    this.MainWindow.FindName("rspContextPanel") as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;

            // Only direct Button and PopupButton children of the WrapPanels are considered;
            // controls inside nested StackPanels or popup menus are not reached here.
            bool stop = false;

            foreach (object s in tmpSp.Children)
            {
                WrapPanel w = s as WrapPanel;

                foreach (object o in w.Children)
                {
                    if (o.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = o as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                        if (b.Name == control)
                        {
                            if (show)
                            {
                                b.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                b.Visibility = Visibility.Collapsed;
                            }
                            stop = true;
                            break;
                        }
                    }
                    else if (o.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton))
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton p = o as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;

                        if (p.Name == control)
                        {
                            if (show)
                            {
                                p.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                p.Visibility = Visibility.Collapsed;
                            }
                            stop = true;
                            break;
                        }
                    }
                }
                
                // stop ends the outer loop after the first exact match, so only one control
                // changes even if several share the name.
                if (stop)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the worksheet history that belongs to a form, which is used when user actively deletes a form.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        public void TryDeleteWorksheetHistory(long formNo, long multNo)
        {
            // The form found by form and mult number is passed to the overload, which returns at
            // once when the lookup yields null.
            CoreFormModel.Form f = this.FormModel.GetForm(formNo, multNo);
            
            TryDeleteWorksheetHistory(f);
        }

        /// <summary>
        /// Removes the worksheet history that belongs to a form, which is used when user actively deletes a form.
        /// </summary>
        /// <param name="form">A CoreFormModel Form item.</param>
        public void TryDeleteWorksheetHistory(CoreFormModel.Form form)
        {
            if (form == null)
            {
                return;
            }

            // Form (1, 1) is removed from the event manager's form-entered list only when the
            // active form is not form 1 and the given form's SerieNo is 1. In every other case
            // nothing happens. The form removed is always (1, 1), not the form passed in.
            if (this.ActiveForm != null && this.ActiveForm.FormNo != 1 && (int)form.SerieNo == 1)
            {
                CoreEventManager.EventManager.Instance.RemoveFromFormEntered(this.FormModel.GetForm(1, 1));
            }
        }
		
		/// <summary>
        /// Formats PNR values to be nice to look at
        /// </summary>
        /// <param name="aText">The PNR value.</param>
        /// <returns>The formatted value.</returns>
        private string FormatPnrImportSRU(string aText)
        {
            // Only 12-character values are reformatted: the first two characters are dropped and a
            // hyphen goes before the last four, so "123456789012" becomes "345678-9012". Values of
            // any other length come back unchanged.
            if (aText.Length == 12)
            {
                aText = aText.Remove(0, 2);
                aText = aText.Insert(6, "-");
            }
            return aText;
        }

       	/// <summary>
        /// Format the imported SRU for viewing
        /// </summary>
        /// <param name="aFormName">The form name.</param>
        /// <param name="aSruNo">The SRU number.</param>
        /// <param name="aText">The imported value.</param>
        /// <returns>Formatted SRU text</returns>
        public override string HandleFormatImportSRU(string aFormName, long aSruNo, string aText)
        {
            // The worksheet number is looked up by adding the prefix "P_" to the form name, and
            // the per-form rules below are keyed on that number.
            long FormNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo("P_" + aFormName);

            // These three SRU numbers are formatted for every form, before any per-worksheet
            // check.
            switch (aSruNo)
            {
                case 7025:
                case 7030:
                case 7040:
                    return FormatPnrImportSRU(aText);
            }

            // For the listed worksheets only the SRU numbers named in each branch are formatted.
            // Any other pairing, and any worksheet not listed, falls through to return the text
            // unchanged.
            switch (FormNo)
            {
                case 120:
                case 126:
                case 180:
                case 186:
                case 195:
                case 205:
                case 206:
                case 207:
                case 210:
                case 222:
                case 227:
                case 240:
                case 242:
                case 250:
                    // Formatting for Förhandsifylld P och P_AR
                    {
                        // Some worksheets share one list of SRU numbers, such as 180 with 195, 186
                        // with 222, and 250 with 242.
                        if (FormNo == 240)
                        {
                            if (aSruNo == 3851 || aSruNo == 3932 || aSruNo == 3935 || aSruNo == 3938 || aSruNo == 3941)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 180 || FormNo == 195)  // Formatting for Förenklat formulär
                        {
                            if (aSruNo == 3651)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 205)
                        {
                            if (aSruNo == 4530 || aSruNo == 4560 || aSruNo == 4564 || aSruNo == 4565 || aSruNo == 4566)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 206)
                        {
                            if (aSruNo == 5030 || aSruNo == 5031)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 207)
                        {
                            if (aSruNo == 4530)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 227)
                        {
                            if (aSruNo == 5412 || aSruNo == 5431 || aSruNo == 5442)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 120)
                        {
                            if (aSruNo == 5702 || aSruNo == 5712 || aSruNo == 5722 || aSruNo == 5732 || aSruNo == 5742 || aSruNo == 5752)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 210)
                        {
                            if (aSruNo == 5801 || aSruNo == 5851)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 186 || FormNo == 222)
                        {
                            if (aSruNo == 8580)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 250 || FormNo == 242)
                        {
                            if (aSruNo == 8514 || aSruNo == 8520 || aSruNo == 8526 || aSruNo == 8534 || aSruNo == 8540)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }
                        else if (FormNo == 126)
                        {
                            if (aSruNo == 1127 || aSruNo == 1130 || aSruNo == 1133 || aSruNo == 1136 || aSruNo == 1139 || aSruNo == 1142 || aSruNo == 1145 || aSruNo == 1148 || aSruNo == 1151 || aSruNo == 1154 || aSruNo == 1157)
                            {
                                return FormatPnrImportSRU(aText);
                            }
                        }

                        // Breaking here instead of returning sends unmatched SRU numbers to the
                        // unchanged return below.
                        break;
                    }
            }
                return aText;
        }

        /// <summary>
        /// Whether the internet page about skatteupgifter för företag should be shown.
        /// </summary>
        /// <returns>False if the setting turns the page off, else true.</returns>
        public override bool ShowInternetPage()
        {
            // Only a value of exactly "0" for openinternetpage turns the page off; any other
            // result from Read gives true.
            CoreUtilities.ModifyRegistry reg = Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");

            if (reg.Read("openinternetpage") == "0")
            {
                return false;
            }
            else
            {
                return true;

            }
        }

        /// <summary>
        /// Creates a new tabitem in the correct tabcontrol.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        public override void CreateTabItemToWorksheet(long formNo, long multNo)
        {
            // The securities form gets its tab only past the securities licence dialog, as the
            // securities tab does; refused, the form is not shown.
            if (formNo == 750)
            {
                // The Värdepapper panel gets focus first. If the ShowVardepapper flag in AppData
                // is then set, the method returns without creating a tab.
                SetFocusOnPanel("rtVärdepapper");
                if (((WinSkattInfo.WinSkattAppData)AppData).ShowVardepapper)
                {
                    return;
                }
            }
            // The form's series picks the tab control. Ordinary forms go to "form_tab" and also
            // get their status updated. General forms go to "form_tab" for the listed numbers and
            // to "general_tab" otherwise. Any other series gets no tab.
            switch (CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo))
            {
                case (int)FormInfo.Serie.FORMS:
                        base.CreateTabItemToWorksheet(formNo, multNo, "form_tab");
                        // The status update runs only for the FORMS series; general forms placed
                        // in form_tab skip it.
                        base.UpdateTabItemToWorksheetStatus(formNo, multNo, "form_tab");
                        break;
                case (int)FormInfo.Serie.GENERALFORMS:
                    switch (formNo)
                    {
                        case 1:     //Blankett
                        case 125:   //Preliminär skatt
                        case 142:   //Enklare skatteberäkning
                        case 772:   //Periodisk sammanställning
                        case 774:   //Periodisk sammanställning konsoliderad
                        case 775:   //Periodisk sammanställning konsoliderad (fortsättningsblankett)
                        case 785:   //Periodisk sammanställning tjänster inom EU
                        case 786:   //Periodisk sammanställning tjänster inom EU (fortsättningsblankett)
                        case 787:   //Periodisk sammanställning tjänster inom EU konsoliderad
                        case 801:   //Slutlig skatt
                            base.CreateTabItemToWorksheet(formNo, multNo, "form_tab");
                            break;
                        default:
                            base.CreateTabItemToWorksheet(formNo, multNo, "general_tab");
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the index position for the tabitem in tmpTabCtrl's items.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        /// <param name="tabItemName_1">THe name of the tabitem, for example form_tab_431_0.</param>
        /// <param name="tmpTabCtrl">The tabcontrol in which to insert the item.</param>
        /// <returns>Index position for the tabitem.</returns>
        public override int GetTabItemIndexPos(long formNo, long multNo, string tabItemName_1, TabControl tmpTabCtrl)
        {
            // In form_tab the position comes from sorting. General forms in other tab controls are
            // appended at the end, and everything else falls back to index 0.
            if (tmpTabCtrl.Name == "form_tab")
            {
                // Form 1 always goes first in form_tab, ahead of the sorted forms.
                if (formNo == 1)
                {
                    return 0;
                }

                CoreFormModel.Form currentForm = this.FormModel.GetForm(formNo, multNo);

                // The new form is sorted together with the forms of every existing tab, and its
                // index in the sorted list becomes its insert position. Example: existing tabs for
                // forms A and C, with a new form B that sorts between them, give index 1.
                List<CoreFormModel.Form> tmpForms = new List<CoreFormModel.Form>();
                tmpForms.Add(currentForm);

                foreach (TabItem item in tmpTabCtrl.Items)
                {
                    long tmpFormNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(item.Name.ToString());
                    // A tab whose name does not resolve to a worksheet number (0) is left out. The
                    // tab's Tag holds the mult number as text and is parsed back here.
                    if (tmpFormNo != 0)
                    {
                        long tmpMultNo = long.Parse(item.Tag.ToString());
                        tmpForms.Add(this.FormModel.GetForm(tmpFormNo, tmpMultNo));
                    }
                }
                P_BILAGEHANTERARE.FormSorter.SortFormsByFormManagerOrder(tmpForms);

                
                for (int i = 0; i < tmpForms.Count; i++)
                {
                    CoreFormModel.Form f = tmpForms[i];
                    // Forms are compared by reference, so the first entry that is the same object
                    // as the current form gives the index.
                    if (f == currentForm)
                    {
                        return i;
                    }
                }
            }
            else if (CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo) == (int)FormInfo.Serie.GENERALFORMS)
            {
                // A general form is placed after the last existing tab.
                return tmpTabCtrl.Items.Count;
            }

            // Also returned when the current form is not found in the sorted list.
            return 0;
        }
        
        private bool PreliminarFormsExist()
        {
            // Returns true as soon as any form in the model has one of the listed form numbers,
            // and false when none does or the list is empty.
            for (int i = 0; i < Instance.FormModel.Formlist.Count; i++)
            {
                CoreFormModel.Form f = Instance.FormModel.Formlist[i] as CoreFormModel.Form;

                switch (f.FormNo)
                {
                    case 409:
                    case 420:
                    case 422:
                    case 423:
                    case 424:            
                    case 426:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Update tabitems in formfiltertab to be sort like in FormManager.
        /// </summary>
        /// <param name="formsMoved">Forms tab item moved.</param>
        public void UpdateTabItemToWorksheetSort(List<CoreFormModel.Form> formsMoved)
        {
            // There is nothing to reorder when no forms were moved or when the main window has no
            // form_tab.
            if (formsMoved.Count == 0)
            {
                return;
            }

            TabControl tabControl = CoreSharedResources.ApplicationRoot.MainWindow.FindName("form_tab") as TabControl;

            if (tabControl == null)
            {
                return;
            }


            // First pass: every tab's form, moved or not, is collected into tmpForms, and the tabs
            // of moved forms are taken out of the control into tabsMoved.
            List<TabItem> tabsMoved = new List<TabItem>();
            List<CoreFormModel.Form> tmpForms = new List<CoreFormModel.Form>();

            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                TabItem item = tabControl.Items[i] as TabItem;

                long tmpFormNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(item.Name.ToString());
                long tmpMult = long.Parse(item.Tag.ToString());

                tmpForms.Add(this.FormModel.GetForm(tmpFormNo, tmpMult));

                for (int x = 0; x < formsMoved.Count; x++)
                {
                    if (formsMoved[x].FormNo == tmpFormNo &&
                        formsMoved[x].MultNo == tmpMult)
                    {
                        tabsMoved.Add(item);

                        // The post-decrement keeps i on the slot that the next tab slides into
                        // after the removal, so no tab is skipped.
                        tabControl.Items.RemoveAt(i--);

                        break;
                    }
                }

            }

            // tmpForms now lists all forms in FormManager order, while the tabs left in the
            // control keep their existing relative order.
            P_BILAGEHANTERARE.FormSorter.SortFormsByFormManagerOrder(tmpForms);

            // Second pass: each moved tab is inserted at the index its form has in the sorted
            // list. Example: with tabs A, B, C where B is moved and sorts last, removing B leaves
            // A, C; the sorted list is A, C, B; and B goes back in at index 2, giving A, C, B.
            for (int i = 0; i < tmpForms.Count; i++)
            {
                CoreFormModel.Form f = tmpForms[i];

                for (int x = 0; x < tabsMoved.Count; x++)
                {
                    TabItem s = tabsMoved[x];
                    long tmpFormNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(s.Name.ToString());
                    long tmpMult = long.Parse(s.Tag.ToString());

                    CoreFormModel.Form tmpForm = this.FormModel.GetForm(tmpFormNo, tmpMult);

                    if (f == tmpForm)
                    {
                        tabControl.Items.Insert(i, s);
                        // Removing the placed tab keeps it from being inserted twice and shortens
                        // the later scans.
                        tabsMoved.RemoveAt(x);
                        break;
                    }
                }
            }

            tmpForms.Clear();
            tabsMoved.Clear();
        }


        /// <summary>
        /// Deletes a tabitem to the correct tabcontrol.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        public override void DeleteTabItemToWorksheet(long formNo, long multNo)
        {
            // Only FORMS-series tabs are removed from form_tab; tabs of any other series stay
            // where they are.
            switch (CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo))
            {
                case (int)FormInfo.Serie.FORMS:
                    base.DeleteTabItemToWorksheet(formNo, multNo, "form_tab");
                        break;
            }
        }

        /// <summary>
        /// Deletes a form and its data from the application.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        public void DeleteFormFAAB(long formNo, long multNo)
        {
            // An unknown pair of form number and mult number ends the method with no change.
            CoreFormModel.Form form = this.FormModel.GetForm(formNo, multNo);
            if (null == form) return;

            // Every cleanup step below uses the form object fetched above, and
            // FormModel.DeleteForm removes it from the model only at the end. This call passes
            // false for the silent argument.
            P_BILAGEHANTERARE.RemoveLinkOfForm(form, true /*ignoreTimeStamp*/, false /*silent*/);

            this.TryDeleteWorksheetHistory(formNo, multNo);
            WinSkattEventManager.WinSkattEventManager.Instance.RemoveFromFormEntered(form);

            MainCore.BerakningshjalpObject.RemoveBerakningshjalp(form);

            // Has another blanakett been removed? 
            // Also remove from all other forms of this type
            for (int i = 0; i < this.FormModel.Formlist.Count; i++)
            {
                // Every remaining form that is linked to the deleted one has that link removed, so
                // no form keeps pointing to it.
                CoreFormModel.Form f = this.FormModel.Formlist[i] as CoreFormModel.Form;
                if (f.IsLinkedTo(form) )
                {
                    // Message to form that it can't use it's link anymore
                    f.RemoveLink(form);
                }
            }


            // Remove Buttons

            Instance.AppData.RemoveContextButtonStatus(formNo, multNo, "");
            // Popup button state is cleared together with the context button state for this form
            // and mult number.
            Instance.AppData.RemoveContextPopupButtonStatus(formNo, multNo);

            this.FormModel.DeleteForm(form.FormNo, form.MultNo);

            // Marks the document as changed, so the deletion counts as unsaved work.
            this.IsDirty = true;
        }

        /// <summary>
        /// Deletes a form and its data from the application.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        /// <param name="silent">Whether or not should delte be done silent (no messagebox).</param>
        public override void DeleteForm(long formNo, long multNo, bool silent = false)
        {
            // Runs the same sequence as DeleteFormFAAB, except that the silent flag is passed on
            // to the link removal and three form numbers are refused.
            CoreFormModel.Form form = this.FormModel.GetForm(formNo, multNo);
            if (null == form)
            {
                return;
            }

            // Forms 772, 774 and 775 are never deleted by this override; the call returns with no
            // change.
            if (formNo == 774 || formNo == 772 || formNo == 775)
            {
                return;
            }

            // Link removal runs while the form is still in the model, and FormModel.DeleteForm
            // runs last.
            P_BILAGEHANTERARE.RemoveLinkOfForm(form, true/*ignoreTimeStamp*/, silent);
            
            this.TryDeleteWorksheetHistory(formNo, multNo);
            WinSkattEventManager.WinSkattEventManager.Instance.RemoveFromFormEntered(form);

			MainCore.BerakningshjalpObject.RemoveBerakningshjalp(form);

            // Has another blanakett been removed? 
            // Also remove from all other forms of this type
            for (int i = 0; i < this.FormModel.Formlist.Count; i++)
            {
                CoreFormModel.Form f = this.FormModel.Formlist[i] as CoreFormModel.Form;
                if (f.IsLinkedTo(form) )
                {
                    // Message to form that it can't use it's link anymore
                    f.RemoveLink(form);
                }
            }


            // Remove Buttons
            
            Instance.AppData.RemoveContextButtonStatus(formNo, multNo, "");
            Instance.AppData.RemoveContextPopupButtonStatus(formNo, multNo);

            // The form leaves the model only after its links, event entries, calculation help and
            // button state have been cleared.
            this.FormModel.DeleteForm(form.FormNo, form.MultNo);

            // Sets IsDirty so the deletion counts as an unsaved change.
            this.IsDirty = true;
        }

        /// <summary>
        /// Gets the text for the tabitem in foldercontrol.
        /// </summary>
        /// <param name="formNo">The form number.</param>
        /// <param name="multNo">The mult number.</param>
        /// <returns>Text for how the tabtitem should be named.</returns>
        public override string GetTabItemToWorksheetText(long formNo, long multNo)
        {
            // Only FORMS-series worksheets get a caption, made by mapping the worksheet name for
            // formNo to its visual name. Every other series gets an empty string.
            switch (CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo))
            {
                case (int)FormInfo.Serie.FORMS:
                        return CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo));
            }
            return "";
        }

        /// <summary>
        /// Shows form.
        /// </summary>
        /// <param name="formNo">Aid.</param>
        public override void ShowWorksheetHandler(long formNo)
        {
            // For a FORMS-series number, form 1 is shown with 1005 as the second argument when
            // IsPrelBlankett(formNo) is true, and 1000 otherwise. formNo itself is not passed to
            // ShowForm, and other series do nothing.
            switch (CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo))
            {
                case (int)FormInfo.Serie.FORMS:
                    {
                        if (!IsPrelBlankett(formNo))
                        {
                            this.ShowForm(1, 1000, 0, 1);
                        }
                        else
                        {
                            this.ShowForm(1, 1005, 0, 1);
                        }
                        break;
                    }
            }
        }
    }
}
