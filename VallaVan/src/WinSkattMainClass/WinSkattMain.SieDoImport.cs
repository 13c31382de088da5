/*
 * Imports a parsed SIE file into the forms of the open document, picking the target form from
 * formNo and asking the user before anything existing is overwritten. A validation switch can stop
 * the import early with false. After that, a per-form step clears the old values, saving and
 * restoring a few fields around ClearFields. CreateImportArray, sieImport.CreateDataList and
 * ImportValues then write the mapped values, and for most forms a second account-level parse with
 * SieKontoParser feeds ImportKontoValue. For six forms, an optional rounding difference between
 * two summary fields is moved into a configured SRU field, and a warning is shown if those fields
 * still differ. Further steps can fill the BNE form (647) and run a BN6 import, and on success all
 * forms are recalculated and the header data from the file is copied into BasInfo and AppData.
 */
using System;
using System.Windows;
using System.Windows.Resources;
using System.Windows.Controls;
using System.Printing;
using Microsoft.Win32;
using CoreCommonTypes;
using CoreWarningManager;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using CoreEventManager;
using CoreInfo;
using WinSkattInfo;
using WinSkattDialogs;
using ActiproSoftware.Windows.Controls.Navigation;
using System.Printing.Interop;
using CoreSharedResources;
using CoreDataBase;
using CorePrintEngine;
using CoreFormModel;
using CoreTableModel;
using CoreUtilities;
using System.Reflection;
using CommonWinSkattFunctions;
using CoreSharedResources.Dialogs;
using System.Drawing;
using static CoreInfo.ApplicationInfo;
using CoreImportExport.SIE;


namespace WinSkattMainClass
{
    public partial class WinSkattMain : CoreMain.MainCore 
    {
        #region SIE-Import
        /// <summary>
        /// Returns false as soon as the user declines a question or formNo is not accepted.
        /// Otherwise it returns Success, which only the rounding step can set to false and a
        /// successful BNE import sets back to true. The flags select the extra steps:
        /// importIsArsbokslut marks field 187000025, importToBN6 runs DoImportToBN6 with
        /// importBas96, and importToBNE fills form 647.
        /// </summary>
        public bool DoImport(SieImport sieImport, string filePath, long formNo, bool importIsArsbokslut, bool importBas96, bool importToBN6, bool importToBNE)
        {
            // Only used to ask GetMainForm which main form is open. It is released once the
            // validation switch has passed.
            CommonWinSkattFunctions.WinSkattForm form = new CommonWinSkattFunctions.WinSkattForm(0, 0);
            // Both check lists are replaced with new empty lists on every call, so entries from an
            // earlier import do not carry over.
            _checkSRU = new ArrayList();
            _checkSIE = new ArrayList();
            // Set inside the validation switch conditions and read again near the end to decide
            // whether BasInfo and AppData are refilled. It stays empty for form numbers 0 and 1.
            string sFormName = "";
            // Instance number of the target form. It stays 1 unless the user picks another
            // instance, and the BNE step reuses whatever value it holds.
            long neaMultNo = 1;
            bool Success = true;

            // personNo must not be null here. An empty value only asks the user, and any answer
            // other than Yes ends the import before anything is changed.
            if (sieImport.personNo.Length == 0)
            {
                if (QuickMessage.Show("SIE-filen saknar personnummer. \nVill du fortsätta importen?", "BL Skatt 2013.13.106", QuickMessage.Type.Yes | QuickMessage.Type.No, QuickMessage.Image.Question, false, "") != QuickMessage.ReturnValue.Yes)
                {
                    return false;
                }
            }

            // Each supported form number is allowed only when no main form is open (0) or the open
            // main form is one of its listed partners. formNo 0 and 1 pass with no check, and any
            // number not listed aborts.
            switch (formNo)
            {
                case 0:
                case 1:
                    break;
                case 136:
                case 183:
                    // The assignment inside the condition stores the form name for the message and
                    // for later use. Because the assigned literal is never empty, that part is
                    // always true, and the outcome depends only on the GetMainForm comparisons.
                    // For example, an open main form of 182 passes, while 102 shows the message
                    // and returns false.
                    if ((sFormName = "Bolagsdeklaration") != "" && ((form.GetMainForm(null) != 0) && (form.GetMainForm(null) != 135) && (form.GetMainForm(null) != 182)))
                    {
                        QuickMessage.Show("Du måste byta till " + sFormName + " för att importera denna SIE fil.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Error, false, "");
                        return false;
                    }
                    break;
                case 191:
                case 194:
                    if ((sFormName = "Stiftelsedeklaration") != "" && ((form.GetMainForm(null) != 0) && (form.GetMainForm(null) != 190) && (form.GetMainForm(null) != 214)))
                    {
                        QuickMessage.Show("Du måste byta till " + sFormName + " för att importera denna SIE fil.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Error, false, "");
                        return false;
                    }
                    break;
                case 141:
                case 219:
                    if ((sFormName = "Handelsbolagsdeklaration") != "" && ((form.GetMainForm(null) != 0) && (form.GetMainForm(null) != 140) && (form.GetMainForm(null) != 217)))
                    {
                        QuickMessage.Show("Du måste byta till " + sFormName + " för att importera denna SIE fil.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Error, false, "");
                        return false;
                    }
                    break;
                case 187:
                    // Forms 187 and 188 accept only main form 0 or 102, and both use the same name
                    // in the message.
                    if ((sFormName = "Inkomstdeklaration 1") != "" && ((form.GetMainForm(null) != 0) && (form.GetMainForm(null) != 102)))
                    {
                        QuickMessage.Show("Du måste byta till " + sFormName + " för att importera denna SIE fil.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Error, false, "");
                        return false;
                    }
                    break;
                case 188:
                    if ((sFormName = "Inkomstdeklaration 1") != "" && ((form.GetMainForm(null) != 0) && (form.GetMainForm(null) != 102)))
                    {
                        QuickMessage.Show("Du måste byta till " + sFormName + " för att importera denna SIE fil.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Error, false, "");
                        return false;
                    }
                    // The instance dialog appears only when form 188 has more than one instance,
                    // which shows up as first and last instance numbers that differ. Cancelling it
                    // keeps neaMultNo at 1 and does not stop the import.
                    if (Instance.FormModel != null && Instance.FormModel.GetFirstMultNo(formNo) != 0 && (Instance.FormModel.GetFirstMultNo(formNo) != Instance.FormModel.GetLastMultNo(formNo)))
                    {
                        AskForMultiple.Open(formNo, "Importera till befintlig NEA");
                        if (AskForMultiple.Cancel == false)
                            neaMultNo = AskForMultiple.GetMultNo();
                    }
                    break;
                default:
                    QuickMessage.Show("BL Skatt 2013.13.106 kan inte avgöra till vilken blankett denna SIE fil ska importeras.", "BL Skatt 2013.13.106", (QuickMessage.Type.OK), QuickMessage.Image.Error, false, "");
                    return false;
            }

            form = null;
            // A non-zero first instance number means the target form already exists, so the user
            // must agree to overwrite it or the import returns false.
            if (Instance.FormModel != null && Instance.FormModel.GetFirstMultNo(formNo) != 0)
            {
                QuickMessage.ReturnValue showDlg = QuickMessage.Show("Vill du skriva över befintlig " + CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo)) + "? I annat fall avbryts importen.", "SIE-import", (QuickMessage.Type.Yes | QuickMessage.Type.No), QuickMessage.Image.Warning, false, "");
                if (showDlg != QuickMessage.ReturnValue.Yes)
                {
                    return false;
                }
                // Walks every instance of form 647, from GetFirstMultNoInForm until
                // GetNextMultNoInForm returns 0. It looks for one linked to this form and
                // instance.
                if (formNo == 187 || formNo == 188)
                {
                    for (long multNo = Instance.AnyForm.GetFirstMultNoInForm(647); multNo != 0; multNo = Instance.AnyForm.GetNextMultNoInForm(647, multNo))
                    {
                        if (Instance.FormModel.IsLinkedTo(647, multNo, formNo, neaMultNo))
                        {

                            // The message is only informational. The loop stops at the first
                            // linked instance, and the import carries on.
                            QuickMessage.Show("Du har kopplat en BNE bilaga till NE/NEA. Import av resultaträkningen ej  möjlig.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Popup, false, "");
                            break;
                        }
                    }
                }
            }

            if (Instance.FormModel != null)
            {
                // A separate overwrite question for an existing form 647. It is asked only when
                // the BNE step was requested, and declining returns false before any form has been
                // changed.
                if (importToBNE && Instance.FormModel.GetFirstMultNo(647) != 0)
                {
                    QuickMessage.ReturnValue showDlg = QuickMessage.Show("Vill du skriva över befintlig BNE? I annat fall avbryts importen.", "SIE-import", (QuickMessage.Type.Yes | QuickMessage.Type.No), QuickMessage.Image.Warning, false, "");
                    if (showDlg != QuickMessage.ReturnValue.Yes)
                    {
                        return false;
                    }
                }
            }

            //Byt till rätt blankett
            if (formNo > 1 && neaMultNo > 0)
            {
                // Opens the target instance before its fields are written. Form numbers 0 and 1
                // skip this and are not switched to.
                ShowForm(formNo, neaMultNo);
            }

            // The whole per-form block, including the value import, is skipped when no form exists
            // for this number and instance, for example formNo 0 or 1.
            if (base.FormModel.GetForm(formNo, neaMultNo) != null)
            {
                string p1, p2;
                double val1, val2;

                switch (formNo)
                {
                    case 136:
                        // For 136 and 183, four fields are read from instance 1 before the two
                        // pages are cleared and are then written back. This way ClearFields does
                        // not lose them, while the rest of both pages starts empty for the import.
                        p1 = Instance.AnyForm.GetXField(136000052, 1, null);
                        val1 = Instance.AnyForm.GetField(136000888, 1, null);
                        val2 = Instance.AnyForm.GetField(136000950, 1, null);
                        p2 = Instance.AnyForm.GetXField(136005003, 1, null); // Bokslutsdatum

                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(136000).ClearFields();
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(136005).ClearFields();
                        Instance.AnyForm.SetField(136000052, p1, 1);
                        Instance.AnyForm.SetField(136000888, val1, 1);
                        Instance.AnyForm.SetField(136000950, val2, 1);
                        Instance.AnyForm.SetField(136005003, p2, 1);
                        break;
                    case 183:
                        p1 = Instance.AnyForm.GetXField(183000052, 1, null);
                        val1 = Instance.AnyForm.GetField(183000888, 1, null);
                        val2 = Instance.AnyForm.GetField(183000950, 1, null);
                        p2 = Instance.AnyForm.GetXField(183005003, 1, null); // Bokslutsdatum

                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(183000).ClearFields();
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(183005).ClearFields();
                        Instance.AnyForm.SetField(183000052, p1, 1);
                        Instance.AnyForm.SetField(183000888, val1, 1);
                        Instance.AnyForm.SetField(183000950, val2, 1);
                        Instance.AnyForm.SetField(183005003, p2, 1);
                        break;
                    case 191:
                        // Only one value survives here. It is read before page 191000 is cleared
                        // and restored before the second page is cleared, so the order of the
                        // calls keeps it.
                        val2 = Instance.AnyForm.GetField(191000950, 1, null);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(191000).ClearFields();
                        Instance.AnyForm.SetField(191000950, val2, 1);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(191005).ClearFields();
                        break;
                    case 194:
                        val2 = Instance.AnyForm.GetField(194000950, 1, null);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(194000).ClearFields();
                        Instance.AnyForm.SetField(194000950, val2, 1);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(194005).ClearFields();
                        break;
                    case 187:
                        // Forms 187 and 188 are not cleared page by page. Instead, a fixed list of
                        // fields in the chosen instance is set to 0, and the other fields keep
                        // their values.
                        if (importIsArsbokslut == true)
                            Instance.AnyForm.SetField(187000025, "X", neaMultNo);

                        //NE
                        Instance.AnyForm.SetField(187000030, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000031, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000032, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000033, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000034, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000040, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000041, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000042, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000043, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000050, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000051, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000052, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000053, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000060, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000061, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000062, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000063, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000070, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000080, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000090, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000100, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000101, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000102, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000103, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000110, 0d, neaMultNo);
                        Instance.AnyForm.SetField(187000111, 0d, neaMultNo);

                        Instance.AnyForm.SetField(187000120, 0d, neaMultNo);
                        break;
                    case 188:
                        // The mark on form 187 is set only when instance 1 of 187 exists. It is
                        // still written to instance neaMultNo, not to instance 1.
                        if (Instance.AnyForm.FormExist(187, 1))
                        {
                            if (importIsArsbokslut == true)
                                Instance.AnyForm.SetField(187000025, "X", neaMultNo);
                        }

                        //NEA
                        Instance.AnyForm.SetField(188000030, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000031, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000032, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000033, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000034, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000040, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000041, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000042, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000043, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000050, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000051, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000052, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000053, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000060, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000061, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000062, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000063, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000070, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000080, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000090, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000100, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000101, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000102, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000103, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000110, 0d, neaMultNo);
                        Instance.AnyForm.SetField(188000111, 0d, neaMultNo);

                        Instance.AnyForm.SetField(188000120, 0d, neaMultNo);
                        break;
                    case 219:
                        val2 = Instance.AnyForm.GetField(219000950, 1, null);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(219000).ClearFields();
                        Instance.AnyForm.SetField(219000950, val2, 1);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(219005).ClearFields();
                        break;
                    case 141:
                        val2 = Instance.AnyForm.GetField(141000950, 1, null);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(141000).ClearFields();
                        Instance.AnyForm.SetField(141000950, val2, 1);
                        base.FormModel.GetForm(formNo, neaMultNo).GetPage(141005).ClearFields();
                        break;
                }
                #region Övriga fält
                // The visible form name selects the import mapping passed to CreateImportArray.
                string importFormName = CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo));
                if (formNo == 183 || formNo == 194 || formNo == 219)
                {
                    // Forms 183, 194 and 219 get the suffix P4 added to this name, so they use a
                    // different mapping from their partner forms. For example, the name shown for
                    // 183 followed by P4.
                    importFormName += "P4";
                }

                // CreateDataList runs only if CreateImportArray succeeded, because && stops at a
                // false first result. If either step fails, nothing is imported and Success stays
                // true.
                if (CreateImportArray(sieImport, importFormName, ApplicationRoot.ApplicationPath) && sieImport.CreateDataList() == true)
                {
                    // sieImport carries the target instance and form number, as text, into
                    // ImportValues, so both must be set before that call.
                    sieImport.multNo = neaMultNo;
                    sieImport.formNo = formNo.ToString();
                    ImportValues(sieImport, formNo, neaMultNo);

                    // Every form that reaches this point except 0 and 1 parses the same file a
                    // second time at account level. The account values and the name stored in
                    // fName are applied only if Compile succeeds.
                    if (formNo == 136 || formNo == 183 || formNo == 191 || formNo == 194 || formNo == 187 || formNo == 188 || formNo == 141 || formNo == 219)
                    {
                        SieKontoImport impSie = new SieKontoImport();
                        SieKontoParser parser = new SieKontoParser(impSie, filePath, true);
                        if (parser.Compile(false))
                        {
                            this.fName = impSie.name;
                            ImportKontoValue(impSie, sieImport);
                        }
                        impSie = null;
                        parser = null;
                    }

                    switch (formNo)
                    {
                        case 141:
                            // For 141 and 219, a negative value in field 052 of the instance is
                            // replaced with 0 after all values have been imported.
                            if (Instance.AnyForm.GetField(141000052, neaMultNo, null) < 0)
                                Instance.AnyForm.SetField(141000052, 0, neaMultNo);
                            break;
                        case 219:
                            if (Instance.AnyForm.GetField(219000052, neaMultNo, null) < 0)
                                Instance.AnyForm.SetField(219000052, 0, neaMultNo); 
                            break;
                    }

                    // For these six forms the rounding step and the balance check follow. Forms
                    // 191 and 194 skip both.
                    if (formNo == 136 || formNo == 183 || formNo == 141 || formNo == 219 || formNo == 187 || formNo == 188)
                    {
                        long avrundCheckBalance = 0;
                        long controlNoRorelseresultat = 0;
                        long rorelseresultatImportCTLNo = 0;
                        long rorelseresultatTempCTLNo = 0;
                        double rorelseresultatDiff = 0;
                        double fReturnValue = 0;
                        double fRorelseresultatBeraknat = 0;
                        double avrundValMinimum = 0;
                        double registerRorelseresultat = 0;
                        string changeRorelseresultatSRU = "";

                        ModifyRegistry register = GetRegistry();
                        // The registry holds the settings. cbavrundasie must parse to a non-zero
                        // number to turn the rounding on, and tbavrundasie is the largest
                        // difference that gets absorbed.
                        avrundCheckBalance = FormatString.StringToLong(register.Read("cbavrundasie"));
                        avrundValMinimum = FormatString.StringToDouble(register.Read("tbavrundasie"));

                        switch (formNo)
                        {
                            case 136:
                                // Each form pairs an imported total field with a compared field,
                                // and a registry key names the SRU code that receives the
                                // difference. Forms 136 and 183 share one key, 141 and 219 share
                                // another, and 187 and 188 share a third.
                                rorelseresultatImportCTLNo = 136000048;
                                rorelseresultatTempCTLNo = 136000098;
                                changeRorelseresultatSRU = register.Read("cbchooser2value");
                                break;
                            case 187:
                                rorelseresultatImportCTLNo = 187000044;
                                rorelseresultatTempCTLNo = 187000104;
                                changeRorelseresultatSRU = register.Read("cbchooseneneavalue");
                                break;
                            case 188:
                                rorelseresultatImportCTLNo = 188000044;
                                rorelseresultatTempCTLNo = 188000104;
                                changeRorelseresultatSRU = register.Read("cbchooseneneavalue");
                                break;
                            case 183:
                                rorelseresultatImportCTLNo = 183000048;
                                rorelseresultatTempCTLNo = 183000098;
                                changeRorelseresultatSRU = register.Read("cbchooser2value");
                                break;
                            case 219:
                                rorelseresultatImportCTLNo = 219000048;
                                rorelseresultatTempCTLNo = 219000088;
                                changeRorelseresultatSRU = register.Read("cbchooser4value");
                                break;
                            case 141:
                                rorelseresultatImportCTLNo = 141000048;
                                rorelseresultatTempCTLNo = 141000088;
                                changeRorelseresultatSRU = register.Read("cbchooser4value");
                                break;
                        }

                        // The stored choice is split on semicolons, and only the trimmed second
                        // part is used as the SRU code. For example, "text; 7410" gives "7410",
                        // while a value with fewer than two parts gives "" and leads to the
                        // missing-code message below.
                        string[] sruParts = changeRorelseresultatSRU.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                        changeRorelseresultatSRU = sruParts.Length > 1 ? sruParts[1].Trim() : "";

                        // rorelseresultatDiff is the absolute difference, found by subtracting the
                        // smaller field from the larger. fRorelseresultatBeraknat keeps the sign,
                        // as import minus compared value.
                        if (Instance.AnyForm.GetField(rorelseresultatImportCTLNo, neaMultNo, null) > Instance.AnyForm.GetField(rorelseresultatTempCTLNo, neaMultNo, null))
                        {
                            rorelseresultatDiff = Instance.AnyForm.GetField(rorelseresultatImportCTLNo, neaMultNo, null) - Instance.AnyForm.GetField(rorelseresultatTempCTLNo, neaMultNo, null);
                        }
                        else
                        {
                            rorelseresultatDiff = Instance.AnyForm.GetField(rorelseresultatTempCTLNo, neaMultNo, null) - Instance.AnyForm.GetField(rorelseresultatImportCTLNo, neaMultNo, null);
                        }

                        fRorelseresultatBeraknat = Instance.AnyForm.GetField(rorelseresultatImportCTLNo, neaMultNo, null) - Instance.AnyForm.GetField(rorelseresultatTempCTLNo, neaMultNo, null);

                        // Rounding applies only when it is turned on and the absolute difference
                        // is no more than the configured minimum. For example, fields 1000 and
                        // 1003 give a difference of 3, which is absorbed when the minimum is 5.
                        if (avrundCheckBalance != 0 && rorelseresultatDiff <= avrundValMinimum)
                        {
                            if (changeRorelseresultatSRU != "")
                            {
                                // The SRU code is mapped to a control number, and its absolute
                                // value is used, so a negative mapping still addresses the field.
                                controlNoRorelseresultat = CoreCommonTypes.CTMath.AbsValue(sieImport.SruNoToConrolNo(FormatString.StringToLong(changeRorelseresultatSRU)));

                                registerRorelseresultat = Instance.AnyForm.GetField(controlNoRorelseresultat, neaMultNo, null);

                                // The sign of the difference and whether the code is below 7300
                                // decide the direction. For example, a current value of 200 with a
                                // signed difference of -3 becomes 203 for code 7200 and 197 for
                                // code 7410. A signed difference of +3 becomes 197 for code 7200
                                // and 203 for code 7410.
                                if (fRorelseresultatBeraknat < 0)
                                {
                                    if (FormatString.StringToLong(changeRorelseresultatSRU) < 7300)
                                        fReturnValue = registerRorelseresultat + CoreCommonTypes.CTMath.AbsValue(fRorelseresultatBeraknat);
                                    else
                                        fReturnValue = registerRorelseresultat - CoreCommonTypes.CTMath.AbsValue(fRorelseresultatBeraknat);
                                }
                                else
                                {
                                    if (FormatString.StringToLong(changeRorelseresultatSRU) < 7300)
                                        fReturnValue = registerRorelseresultat - fRorelseresultatBeraknat;
                                    else
                                        fReturnValue = registerRorelseresultat + fRorelseresultatBeraknat;
                                }
                                // Writes the adjusted value through FullImport as both a number
                                // and text, using the control mapped from the field number.
                                FullImport(Instance.AnyForm.GetControlNo(controlNoRorelseresultat), neaMultNo, fReturnValue, fReturnValue.ToString());
                            }
                            else
                            {
                                QuickMessage.Show("Ni har glömt att ange SRU kod för att placera avrundningsdifferens.\nGå till Verktyg->Inställningar->Övriga Inställningar->Sie-import och justera. ", "BL Skatt 2013.13.106");
                                // Only a missing code makes the import fail. Values already
                                // written stay in the forms, but the recalculation and the BasInfo
                                // and AppData refresh at the end are skipped, unless a later BNE
                                // import sets Success back to true.
                                Success = false;
                            }
                        }

                        // Runs whether or not rounding was applied, and compares the same field
                        // pairs as the rounding step. If they still differ, only a warning is
                        // shown. Forms 141 and 219 have no such check.
                        switch (formNo)
                        {
                            case 136:
                                if (Instance.AnyForm.GetField(136000048, neaMultNo, null) != Instance.AnyForm.GetField(136000098, neaMultNo, null))
                                {
                                    QuickMessage.Show("Tillgångar och summa skulder och eget kapital är inte lika stora.", "BL Skatt 2013.13.106");
                                }
                                break;
                            case 183:
                                if (Instance.AnyForm.GetField(183000048, neaMultNo, null) != Instance.AnyForm.GetField(183000098, neaMultNo, null))
                                {
                                    QuickMessage.Show("Tillgångar och summa skulder och eget kapital är inte lika stora.", "BL Skatt 2013.13.106");
                                }
                                break;
                            case 187:
                                if (Instance.AnyForm.GetField(187000044, neaMultNo, null) != Instance.AnyForm.GetField(187000104, neaMultNo, null))
                                {
                                    QuickMessage.Show("Tillgångar och summa skulder och eget kapital är inte lika stora.", "BL Skatt 2013.13.106");
                                }
                                break;
                            case 188:
                                if (Instance.AnyForm.GetField(188000044, neaMultNo, null) != Instance.AnyForm.GetField(188000104, neaMultNo, null))
                                {
                                    QuickMessage.Show("Tillgångar och summa skulder och eget kapital är inte lika stora.", "BL Skatt 2013.13.106");
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Success is still true here, because only the rounding branch can clear
                        // it.
                        Success = true;
                    }
                }
                #endregion
            }

            if (importToBN6)
            {
                // The BN6 import always writes to instance 1. Afterwards sFormName takes the
                // current application form name, which then decides the BasInfo and AppData step
                // below.
                DoImportToBN6(filePath, 1, importBas96);
                sFormName = ApplicationRoot.FormName;
            }

            // For formNo 1 with only the BNE import requested, showCHKSRU is turned off, so the
            // SRU-check message further down is not shown.
            if (formNo == 1)
            {
                if (importToBNE && !importToBN6)
                {
                    this.showCHKSRU = false;
                }
            }
            

            #region BNE
            if (importToBNE)
            {
                // From here on formNo means form 647. neaMultNo keeps its earlier value unless the
                // user picks an instance when several exist.
                formNo = 647;
                if (Instance.FormModel != null && Instance.FormModel.GetFirstMultNo(formNo) != 0 && (Instance.FormModel.GetFirstMultNo(formNo) != Instance.FormModel.GetLastMultNo(formNo)))
                {
                    AskForMultiple.Open(formNo, "Importera till befintlig BNE");
                    if (AskForMultiple.Cancel == false)
                        neaMultNo = AskForMultiple.GetMultNo();
                }
                //Byt till rätt blankett
                if (formNo > 1 && neaMultNo > 0)
                {
                    ShowForm(formNo, neaMultNo);
                }
                if (base.FormModel.GetForm(formNo, neaMultNo) != null)
                {
                    // Clears the ids from 647000010 to 647000120 by setting them to null, except
                    // the ten listed ids, which keep their values. Only ids that GetIsFieldValid
                    // accepts for this instance are written.
                    for (long i = 647000010; i <= 647000120; i++)
                    {
                        switch (i)
                        {
                            case 647000012:
                            case 647000014:
                            case 647000022:
                            case 647000032:
                            case 647000041:
                            case 647000063:
                            case 647000065:
                            case 647000094:
                            case 647000105:
                            case 647000111:
                                continue;
                            default:
                                if (AnyForm.GetIsFieldValid(i, neaMultNo, null))
                                {
                                    AnyForm.SetField(i, null, neaMultNo);
                                }
                                break;
                        }
                    }

                    string visualFormName = CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo));

                    // Form 647 goes through the same import array, data list and ImportValues
                    // sequence as the main form, using its own visible name for the mapping.
                    if (CreateImportArray(sieImport, visualFormName, ApplicationPath) && sieImport.CreateDataList() == true)
                    {
                        sieImport.multNo = neaMultNo;
                        sieImport.formNo = formNo.ToString();
                        ImportValues(sieImport, formNo, neaMultNo);
                        // A successful BNE import sets Success to true even if the rounding step
                        // had cleared it.
                        Success = true;
                    }
                }
            }
            #endregion 

            // showCHKSRU is a member flag that this method does not set except in the case above.
            // When it is set, the SRU message is shown whatever Success holds.
            if (showCHKSRU)
            {
                QuickMessage.Show("Något värde saknar eller har felaktig SRU-kod. Du kommer nu till SRU-kontrollen så du kan åtgärda detta.", "BL Skatt 2013.13.106", QuickMessage.Type.OK, QuickMessage.Image.Error, false, "");
            }

            if (Success)
            {
                // Recalculates all forms only after a successful import. The refresh of BasInfo
                // and AppData below depends on the same condition.
                UpdateAllForms();

                string impForm = sFormName;
                // Only these three form names, set by the validation switch or taken from the BN6
                // step, reset and refill BasInfo and AppData.
                if (impForm == "Bolagsdeklaration"
                    || impForm == "Stiftelsedeklaration"
                    || impForm == "Handelsbolagsdeklaration")
                {
                    //BasInfo
                    if (sieImport.personNo.Length > 1 && sieImport.personNo != "-" && BasInfo.PersonNo != sieImport.personNo)
                    {
                        // BasInfo is reset only when the file has a usable person number, meaning
                        // longer than one character and not "-", that differs from the stored one.
                        BasInfo.ResetBasInfo();
                    }

                    //AppData
                    List<CoreInfo.AppData.Rakenskapsar> rakenArList = Instance.AppData.RakenArList;
                    // These values and the year list are saved before ResetAppData and restored
                    // right after it, so the reset clears everything else in AppData but keeps
                    // them.
                    string handlaggare = AppData.Handlaggare;
                    string handlaggareNamn = AppData.HandlaggareNamn;
                    string status = AppData.Status;
                    string earlierRakenAr = AppData.DatumPoborjad;
                    bool notWK = AppData.NotWK;

                    AppData.ResetAppData();

                    #region Keep these variables unchanged
                    AppData.Handlaggare = handlaggare;
                    AppData.HandlaggareNamn = handlaggareNamn;
                    AppData.Status = status;
                    AppData.DatumPoborjad = earlierRakenAr;
                    AppData.NotWK = notWK;

                    // Finns vi i en koncerngrupp måsta rakenArGrupp uppdateras, därför får vi inte ta bort den här listan
                    AppData.RakenArList = rakenArList;
                    #endregion

                    //Uppdatera BasInfo
                    if (sieImport.personNo.Length > 1 && sieImport.personNo != "-")
                    {
                        // Each BasInfo value is overwritten only when the file supplies a
                        // non-empty value. Empty header fields keep what is already stored.
                        BasInfo.PersonNo = sieImport.personNo;
                    }
                    if (sieImport.name.Length != 0)
                    {
                        BasInfo.Name = sieImport.name;
                    }
                    if (sieImport.street.Length != 0)
                    {
                        BasInfo.StreetAdress = sieImport.street;
                    }
                    if (sieImport.zipCode.Length != 0)
                    {
                        BasInfo.ZipCode = sieImport.zipCode;
                    }
                    if (sieImport.city.Length != 0)
                    {
                        BasInfo.City = sieImport.city;
                    }
                    if (sieImport.telephoneNo.Length != 0)
                    {
                        BasInfo.TelephoneNo = sieImport.telephoneNo;
                    }

                    //Uppdatera AppData
                    if (sieImport.year.Length != 0 && sieImport.year != "0-0")
                    {
                        // Year values that are empty or exactly "0-0" are treated as missing and
                        // do not replace the stored years.
                        AppData.RakenAr = sieImport.year;
                    }

                    if (sieImport.lastYear.Length != 0 && sieImport.lastYear != "0-0")
                    {
                        AppData.FRakenAr = sieImport.lastYear;
                    }
                }
                ((WinSkattInfo.WinSkattAppData)AppData).SieImported = true;
            }
            return Success; 
        }
        #endregion
    }
}
