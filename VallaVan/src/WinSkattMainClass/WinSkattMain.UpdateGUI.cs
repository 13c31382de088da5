/*
 * Reconfigures the main window's ribbon and navigation for the form being shown, driven by a form
 * number and a multiple (instance) number. A large switch maps each form number, or group of
 * numbers, to a ribbon tab, a context panel and a set of visible buttons. Some buttons depend on
 * other state: other forms existing in AnyForm, rows in the SruKontroll table, registry values,
 * the declaration type and the active FAAB company. After the switch, rules based on form metadata
 * can hide buttons a case just showed. The method then adjusts the navigation bars, the tree
 * selection and the undo/redo buttons.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using System.Data;
using Microsoft.Win32;
using ActiproSoftware.Windows.Controls.Navigation;
using RibbonControls = ActiproSoftware.Windows.Controls.Ribbon.Controls;

using CoreInfo;
using CoreConversionManager;
using CoreWarningManager;
using CoreMain;
using CoreCommonTypes;
using CoreUtilities;
using CoreTableModel;
using CoreFileSerializer;

namespace WinSkattMainClass
{
  public partial class WinSkattMain : MainCore
  {
    #region Protected Properties
    #endregion Protected Properties

    #region Private Properties

    #endregion Private Properties

    #region Constructor
    #endregion Constructor

    #region Public Methods

    #region Update GUI
    /// <summary>
    /// Overrides the base-class hook for switching forms. formNo picks the branch and multNo only
    /// feeds the panel label and the SruKontroll lookup. formNo 0 means no form is shown and resets
    /// to the default layout. Every other value, including unknown ones, gets a tab and a context
    /// panel.
    /// </summary>
    public override void UpdateGUI(long formNo, long multNo)
    {
      // Runs before the switch, so the scale slider is shown for every form number, including 0.
      this.ShowScaleSlider(true);

      // Most cases follow the same order: focus a ribbon tab, add the context panel found by name,
      // refresh its label, then toggle buttons. The label and button calls come after
      // AddContextPanel because they act on the panel just added.
      switch (formNo)
      {
        case 1:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_BILAGEHANTERARE_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          // Only form 1 shows rbContextImportSIE2. The other cases never change it.
          this.UpdateContextPanelButtonVisibility("rbContextImportSIE2", true);  
          break;

        case 800:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_SRUKONTROLL_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          break;
        
        case 801:
          this.SetFocusOnPanel("rtBasuppgifter");
          this.AddContextPanel(this.GetPanel("rsp_ANTECKNINGAR_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          break;
        
        // These form numbers share the Reko tab and panel. Only 125 also shows rbRestoreUserinfo.
        case 125:
        case 142:
        case 143:
        case 144:
        case 146:
        case 147:
          this.SetFocusOnPanel("rtReko");
          this.AddContextPanel(this.GetPanel("rsp_Reko_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);

          if (formNo == 125)
          {
            this.UpdateContextPanelButtonVisibility("rbRestoreUserinfo", true);
          }
          
          break;

        case 354:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_2150_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          break;

        // Form 205 uses panel 2 and shows rbPreliminarSkatt2 and rbInkomstDeklarationK10.
        case 205:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_2"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbPreliminarSkatt2", true);
          
          // The button is looked up on the panel after it is made visible, and then its label text
          // is replaced.
          RibbonControls.Button l_bTemp = this.GetContextPanelItem("rbPreliminarSkatt2") as RibbonControls.Button;
          l_bTemp.Label = "Prel. sk besk 2013";

          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK10", true);

          // When the FAAB company list is empty, rbfoab is hidden. Otherwise its visibility is
          // left as it is.
          if (Instance.ForetagListFAAB.Count == 0)
          {
            this.UpdateContextPanelButtonVisibility("rbfoab", false);
          }

          break;

        // These three forms share context panel 3. Form 225 shows its extra buttons, and 546 and
        // 547 hide the same buttons explicitly instead of relying on their current state.
        case 225:
        case 546:
        case 547:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_3"));
          this.UpdateContextPanelLabel(formNo, multNo);

          // Only form 225 reads this registry subkey under HKEY_CURRENT_USER through
          // ModifyRegistry. Read("") is called with an empty value name.
          if (formNo == 225)
          {
            string ls_Test;
            ModifyRegistry registry = new ModifyRegistry();
            registry.BaseRegistryKey = Registry.CurrentUser;
            registry.SubKey = @"Software\Sollebex\winport2014\mappar\program";
            ls_Test = registry.Read("");
            // A non-empty result shows rbpofok4gen1 and an empty one hides it, so the button
            // follows the registry value each time form 225 is shown.
            if (ls_Test != "")
            {
              this.UpdateContextPanelButtonVisibility("rbpofok4gen1", true);
            }
            else
            {
              this.UpdateContextPanelButtonVisibility("rbpofok4gen1", false);
            }

            this.UpdateContextPanelButtonVisibility("rbpofo", true);
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK4", true);
            
            this.UpdateContextPanelButtonVisibility("rbbat", true);

            this.UpdateContextPanelButtonVisibility("rbK4Datum", true);
            // rbK4Datum is made visible and also explicitly enabled through its ribbon Button,
            // because visibility alone does not set IsEnabled.
            RibbonControls.Button l_bDatumTemp = this.GetContextPanelItem("rbK4Datum") as RibbonControls.Button;
            l_bDatumTemp.IsEnabled = true;
            this.UpdateContextPanelButtonVisibility("rbtotal", true);

          }
          else
          {
            // rbInkomstDeklarationK4 and rbtotal are not hidden here, so for 546 and 547 they keep
            // whatever visibility they already had.
            this.UpdateContextPanelButtonVisibility("rbpofok4gen1", false);
            this.UpdateContextPanelButtonVisibility("rbpofo", false);
            this.UpdateContextPanelButtonVisibility("rbbat", false);
            this.UpdateContextPanelButtonVisibility("rbK4Datum", false);
          }
          
          break;

        // Form 545 uses the same panel 3 as 225. It hides the four buttons that 225 can show, but
        // not rbInkomstDeklarationK4 or rbtotal.
        case 545:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_3"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbpofo", false);
          this.UpdateContextPanelButtonVisibility("rbbat", false);
          this.UpdateContextPanelButtonVisibility("rbK4Datum", false);  
          this.UpdateContextPanelButtonVisibility("rbpofok4gen1", false); 

          break;

        // This group shares panel 1 with rbPreliminarSkatt and rbGetAdress visible. The inner
        // branches then add one declaration button depending on the exact form number.
        case 102:
        case 135:
        case 140:
        case 182:
        case 190:
        case 214:
        case 217:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);

          // rbContextImportSIE is hidden if form 203 instance 1 exists, or if form 604 exists at
          // its first multiple number. Otherwise it is shown, so both outcomes are always set.
          if (Instance.AnyForm.FormExist(203, 1) || Instance.AnyForm.FormExist(604, Instance.AnyForm.GetFirstMultNoInForm(604)))
          {
            this.UpdateContextPanelButtonVisibility("rbContextImportSIE", false);
          }
          else
          {
            this.UpdateContextPanelButtonVisibility("rbContextImportSIE", true);  
          }
              
          this.UpdateContextPanelButtonVisibility("rbPreliminarSkatt", true);

          // The default label is set first. For form 102 the block below overwrites it, so this
          // order lets 102 differ from the rest of the group.
          RibbonControls.Button l_bTemp2 = this.GetContextPanelItem("rbPreliminarSkatt") as RibbonControls.Button;
          l_bTemp2.Label = "Prel. sk besk 2013";

          this.UpdateContextPanelButtonVisibility("rbGetAdress", true);
          
          // Only 102 gets rbJobbSkatteAvdrag and rbInkomstDeklarationInk1 and the alternative
          // label.
          if (formNo == 102)
          {
            this.UpdateContextPanelButtonVisibility("rbJobbSkatteAvdrag", true);
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationInk1", true);
            l_bTemp2.Label = "Prel. sk ink.år 2013";
          }

          // These branches don't overlap: 135/182, 190/214 and 140/217 each show one button, and
          // 102 matches none of them.
          if (formNo == 135 || formNo == 182)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration", true);
          }
          else if (formNo == 190 || formNo == 214)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration2", true);
          }
          else if (formNo == 140 || formNo == 217)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationInk4", true);
          }

          break;
        // Forms in this group show rbSruKontroll only when the SruKontroll table has a row for
        // this exact form and multiple number.
        case 136:
        case 141:
        case 183:
        case 187:
        case 188:
        case 191:
        case 194:
        case 219:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);

          // The table is scanned in order and the scan stops at the first match, so duplicate rows
          // don't matter. An empty table leaves the flag false.
          bool hasSruKontrollRow = false;
          DataTable sruKontrollTable = this.TableModel.GetTable("SruKontroll");

          for (int i = 0; i < sruKontrollTable.Rows.Count; i++)
          {
            DataRow row = sruKontrollTable.Rows[i];
            // Columns 6 and 7 are compared as text with the decimal form of the numbers. For
            // example, formNo 136 and multNo 2 match a row whose cells print as "136" and "2".
            if ((row[6].ToString() == formNo.ToString()) && (row[7].ToString() == multNo.ToString()))
            {
              hasSruKontrollRow = true;
              break;
            }
          }
          string[] buttonNames = {"rbContextImportSIE", "rbSruKontroll" };
          // This array pairs with buttonNames by index, so both must keep the same length and
          // order.
          bool[] buttonVisible = { true, hasSruKontrollRow };
          // Sets both buttons in one call: rbContextImportSIE is always shown and rbSruKontroll
          // follows the scan result.
          this.UpdateContextPanelButtonsVisibility(buttonNames, buttonVisible);


          // Only 136/183 and 191/194 get an income-declaration button here. The checks for 187 and
          // 141/219 below are separate ifs.
          if (formNo == 136 || formNo == 183)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration", true);
          }
          else if (formNo == 191 || formNo == 194)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration2", true);
          }
          
  
          // Form 187 is the only one in this group that shows rbPreliminarSkatt, and it gets the
          // same fixed label used elsewhere.
          if (formNo == 187)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationNE", true);
            this.UpdateContextPanelButtonVisibility("rbPreliminarSkatt", true);
            RibbonControls.Button l_bTemp3 = this.GetContextPanelItem("rbPreliminarSkatt") as RibbonControls.Button;
            l_bTemp3.Label = "Prel. sk besk 2013";
          }
          
          if (formNo == 141 || formNo == 219)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationInk4", true);
          }
         
          break;

        // These forms always show rbContextImportSIE. Only 137 and 216 also get
        // rbInkomstDeklaration.
        case 137:
        case 185:
        case 216:
        case 585:
        case 647:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbContextImportSIE", true);

          if (formNo == 137 || formNo == 216)
          {
            this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration", true);

            // rbHamtaVardenFranBilaga is shown only for declaration type P1 and is hidden
            // explicitly for every other type.
            if (this.GetTypeOfDeclaration() == DeclarationType.P1)
            {
              this.UpdateContextPanelButtonVisibility("rbHamtaVardenFranBilaga", true);
            }
            else
            {
              this.UpdateContextPanelButtonVisibility("rbHamtaVardenFranBilaga", false);
            }
          }

          break;

        // Form 196 shows rbPreliminarSkatt with the fixed label, plus rbInkomstDeklarationN3A and
        // rbGetValuesFromHB.
        case 196:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbPreliminarSkatt", true);
          RibbonControls.Button l_bTemp4 = this.GetContextPanelItem("rbPreliminarSkatt") as RibbonControls.Button;
          l_bTemp4.Label = "Prel. sk besk 2013";
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationN3A", true);
          this.UpdateContextPanelButtonVisibility("rbGetValuesFromHB", true);
          break;

        // Forms 750 and 771 switch to their own tabs and panels and toggle no buttons.
        case 750:
          this.SetFocusOnPanel("rtVärdepapper");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_Vardepapper"));
          this.UpdateContextPanelLabel(formNo, multNo);
          break;
        
        case 771:
          this.SetFocusOnPanel("rtFaab");
          this.AddContextPanel(this.GetPanel("rsp_FORETAGSLISTA_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          break;


        // These forms share the rsp_UTD panel on the rtFaab tab. Form 785 shows rbGoToUTD2006, and
        // 772 and 775 decide rbGoToUTD2005 from the active FAAB company.
        case 772:
        case 775:
        case 785:
          this.SetFocusOnPanel("rtFaab");
          this.AddContextPanel(this.GetPanel("rsp_UTD_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);

          if (formNo == 785)
          {
            this.UpdateContextPanelButtonVisibility("rbGoToUTD2006", true);

          }
          else
          {
            // If there is no active FAAB company, rbGoToUTD2005 keeps its previous visibility.
            if (ActiveForetagFAAB != null)
            {
              bool is_pre2006 = false;
              int ar;
              // For a company entered manually, the year comes from ManuellIngangInkomstAr. If it
              // doesn't parse as an integer, is_pre2006 stays false.
              if (ActiveForetagFAAB.ManuellIngang)
              {
                if (int.TryParse(ActiveForetagFAAB.ManuellIngangInkomstAr, out ar))
                {
                  if (ar < 2006)
                    is_pre2006 = true;
                }
              }
              else
              {
                // For other companies, the year is the first four characters of KopDatumAktier. It
                // is only used when the string is longer than four characters.
                string lsYear;
                lsYear = ActiveForetagFAAB.KopDatumAktier;
                if (lsYear.Length > 4)
                {
                  // For example, a value whose first four characters parse to a year below the
                  // cut-off sets is_pre2006. A non-numeric prefix leaves it false.
                  if (int.TryParse(lsYear.Substring(0, 4), out ar))
                  {
                    if (ar < 2006)
                      is_pre2006 = true;
                  }
                }
              }
              // The button is always set here, shown or hidden, so an earlier company's result
              // doesn't carry over.
              this.UpdateContextPanelButtonVisibility("rbGoToUTD2005", is_pre2006);
            }
            
          }
          break;
        
        // These forms use panel 1 on the rtFaab tab. Only 784, 786 and 787 change buttons.
        case 770:
        case 774:
        case 780:
        case 784:
        case 786:
        case 787:
          this.SetFocusOnPanel("rtFaab");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);

          if (formNo == 784)
          {
            // rbGetValuesFromK10 needs both declaration type P1 and form 205 at multiple number 0.
            // If either is missing, it is hidden.
            if (this.GetTypeOfDeclaration() == DeclarationType.P1 && AnyForm.FormExist(205, 0))
            {
              this.UpdateContextPanelButtonVisibility("rbGetValuesFromK10", true);
            }
            else
            {
              this.UpdateContextPanelButtonVisibility("rbGetValuesFromK10", false);
            }
          }

          // Forms 786 and 787 hide printing, create and delete.
          if (formNo == 786 || formNo == 787)
          {
            this.UpdateContextPanelButtonVisibility("rpbSkattebilagorSkrivUt", false);
            this.UpdateContextPanelButtonVisibility("rbSkapaNy", false);
            this.UpdateContextPanelButtonVisibility("rbTaBort", false);
          }

          break;

        // Form 265 shows rbHamtaVardenFranBilaga and rbShowList. Form 266 below checks whether 265
        // exists.
        case 265:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbHamtaVardenFranBilaga", true);
          this.UpdateContextPanelButtonVisibility("rbShowList", true);
          
          
          break;
        // The vehicle forms share rsp_BilForms with rbBil visible. The check after the switch
        // hides rbBil for every form outside this same set of numbers.
        case 700:
        case 850:
        case 855:
        case 860:
        case 865:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_BilForms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbBil", true);
          if (formNo == 850 || formNo == 865)
          {
            this.UpdateContextPanelButtonVisibility("rbHamtaVardenFranBilaga2", true);
          }
          break;

        // These forms share panel 1 and show only rbInkomstDeklarationInk4.
        case 145:
        case 209:
        case 218:
        case 221:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationInk4", true);
          break;

        case 380:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbGetAdress", true);
          break;

        // rbGetValuesFromINK2 is shown only if form 135 or 182 exists at instance 1. It is never
        // hidden here.
        case 409:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          if (AnyForm.FormExist(135, 1) || AnyForm.FormExist(182, 1))
          {
            this.UpdateContextPanelButtonVisibility("rbGetValuesFromINK2", true);
          }
          break;

        // Same pattern as 409, but based on form 102 instance 1 and rbGetValuesFromINK1.
        case 410:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          if (AnyForm.FormExist(102, 1))
          {
            this.UpdateContextPanelButtonVisibility("rbGetValuesFromINK1", true);
          }
          break;

        // Forms 586 and 630 only add rbChangeStartYear.
        case 586:
        case 630:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbChangeStartYear", true);
          break;
        
        // Form 778 hides rbSkapaNy and shows rbGoToUTD.
        case 778:
          this.SetFocusOnPanel("rtFaab");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbSkapaNy", false);
          this.UpdateContextPanelButtonVisibility("rbGoToUTD", true);
          break;


        // Forms 840 and 846 hide both rbSkapaNy and rbTaBort.
        case 840:
        case 846:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbSkapaNy", false);
          this.UpdateContextPanelButtonVisibility("rbTaBort", false);
          break;
        // The cases from here on all use panel 1 on rtBlanketter and differ only in the one or two
        // buttons they show.
        case 115:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbForsaljningK7", true);
          break;
        
        case 202:
        case 203:
        case 204:
        case 212:
        case 213:
        case 215:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration2", true);
          break;
        
        case 245:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbForsaljningK8", true);
          break;

        case 197:
        case 241:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbAndelIHandelsbolag", true);
          break;

        case 186:
        case 222:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbOvertagande", true);
          break;
          
          
        case 189:
        case 223:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbSkogs", true);
          break;

        case 266:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          // rbGetFR appears only when form 265 exists at its first multiple number.
          if (AnyForm.FormExist(265, AnyForm.GetFirstMultNoInForm(265)))
          {
            this.UpdateContextPanelButtonVisibility("rbGetFR", true);
          }
          break;

        // Form 802 hides both the SIE import and the create button.
        case 802:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbContextImportSIE", false);
          this.UpdateContextPanelButtonVisibility("rbSkapaNy", false);
          break;
        case 184:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbUpplyssningar2196", true);
          break;
        case 110:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklaration2199", true);
          break;
        case 240:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK2", true);
          this.UpdateContextPanelButtonVisibility("rbUpplyssningarK2", true);
          break;
        case 180:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK5", true);
          this.UpdateContextPanelButtonVisibility("rbUpplyssningarK5", true);
          break;
        case 195:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK6", true);
          this.UpdateContextPanelButtonVisibility("rbUpplyssningarK6", true);
          break;
        case 206:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK12", true);
          break;
        case 227:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK13", true);
          break;
        case 120:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK15A", true);
          break;

        case 210:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);   
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationK15B", true);
          break;

        case 235:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationT1", true);
          break;

        case 220:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbInkomstDeklarationT2", true);
          break;

        case 613:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbpofobfugen1", true);
          break;

        case 422:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          this.UpdateContextPanelButtonVisibility("rbGetAdress", true);
          break;
        
        
        // formNo 0 clears the context panel and falls back to the default layout. The steps after
        // the switch still run for it, except the navigation block, which needs a non-zero form.
        case 0:
          this.ResetContextPanel();
          this.UpdateGUIDefault();
          break;
        
        // Any unlisted form number gets the generic panel 1 on rtBlanketter and toggles no
        // buttons.
        default:
          this.SetFocusOnPanel("rtBlanketter");
          this.AddContextPanel(this.GetPanel("rsp_Forms_contextPanel_1"));
          this.UpdateContextPanelLabel(formNo, multNo);
          break;
      }

      // Runs after the switch, so it overrides any case that showed rbSkapaNy. For example, forms
      // 466 and 778 already hide it, and a single-instance form in series 1 loses both create
      // buttons here.
      if (!ApplicationInfo.FormInfo.IsMultiple(formNo) && ApplicationInfo.FormInfo.GetSerie(formNo) == 1)
      {
        this.UpdateContextPanelButtonVisibility("rbSkapaNy", false);
        this.UpdateContextPanelButtonVisibility("rbSkapaNy3", false);
      }

      // For a main form, rbTaBort is hidden whatever the case above set.
      if (ApplicationInfo.FormInfo.IsMainForm(formNo))
      {
        this.UpdateContextPanelButtonVisibility("rbTaBort", false);
      }
      // The context group presenter is made visible for every formNo, including 0.
      RibbonControls.Primitives.GroupPresenter l_gpContext = ((FrameworkElement)MainWindow).FindName("GroupPresenter") as RibbonControls.Primitives.GroupPresenter;
      l_gpContext.Visibility = Visibility.Visible;


      // For a real form, both navigation panes are collapsed and the right bar is shown minimized.
      if (formNo != 0)
      {
        NavigationPane l_UIWPFCtrlPane = ((FrameworkElement)MainWindow).FindName("nnpArbetsgang") as NavigationPane;
        l_UIWPFCtrlPane.Visibility = Visibility.Collapsed;
        l_UIWPFCtrlPane = ((FrameworkElement)MainWindow).FindName("nnpShortCut") as NavigationPane;
        l_UIWPFCtrlPane.Visibility = Visibility.Collapsed;
        NavigationBar l_abRight;
        l_abRight = ((FrameworkElement)MainWindow).FindName("nnbRight") as NavigationBar;
        l_abRight.Visibility = Visibility.Visible;
        l_abRight.IsMinimized = true;
        
        NavigationBar l_abLeft;
        l_abLeft = ((FrameworkElement)MainWindow).FindName("nnbLeft") as NavigationBar;
        // The left bar's state comes from the snabbStartExpanded value: "0" minimizes it, and any
        // other value read leaves it expanded.
        ModifyRegistry l_registry = GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");
        l_abLeft.IsMinimized = (l_registry.Read("snabbStartExpanded") == "0" ? true : false);


        // updateExpander and SetAppButtonControls(true) are set only when a form is shown.
        updateExpander = true;
        SetAppButtonControls(true);
      }

			// rbBil is hidden for every form outside the vehicle set 700/850/855/860/865. This
			// keeps it hidden after leaving one of those forms.
			if(formNo != 700 && formNo != 860 && formNo != 850 &&
			   formNo != 855 && formNo != 865)
			{
				this.UpdateContextPanelButtonVisibility("rbBil", false);
			}
			// The tree selection is synced to formNo last. Then the undo/redo buttons are
			// refreshed through the event manager singleton.
			this.UpdateTreeViewItemSelected(formNo);
      (WinSkattEventManager.WinSkattEventManager.Instance as WinSkattEventManager.WinSkattEventManager).UpdateUndoRedoButtons();

    }
    #endregion Update GUI

    #region Private Methods

    #endregion Private Methods

    #region Events
    #endregion Events

    #endregion Public Methods

    #region Protected Methods
    #endregion Protected Methods

    #region Private Methods
    #endregion Private Methods
    
    #region Private Events
    #endregion Private Events

  }
}
