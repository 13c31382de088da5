/*
 * Drives the worksheet page of form 217. Preprocessing fills the barcode, the two parts of RakenAr
 * and the phone number if that field is empty, recalculates and labels five hyperlinks to
 * underlying forms. Before post-processing it offers to delete every instance of form 410 and
 * returns 1 if the user declines. Edits validate some controls, and each edit or recalculation
 * either flags the open calculation dialog for update or creates the calculation when instance 1
 * of form 370 exists. Hyperlink clicks open the target form at a chosen instance and field, and
 * SumAll copies three values from a linked form 595.
 */
using System;
using SYSTEM = System;
using IO = System.IO;
using WIN = System.Windows;
using WPF = System.Windows.Controls;
using WINFORM = System.Windows.Forms;
using DIAG = System.Diagnostics;

using CoreFileSerializer;
using CoreSharedResources.Dialogs;

using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;

namespace Forms
{
    public class P_4P4_1: CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        public P_4P4_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // Field 217000799 receives the worksheet barcode that FormInfo gives for form 217 and
            // "1", replacing any earlier value on each preprocessing pass.
            SetField(217000799, CoreInfo.ApplicationInfo.FormInfo.GetWorkSheetBarCode(217, "1"));

            // Rakenar
            if (WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr.Length > 0)
            {
                // RakenAr is split on '-' into the first and second parts; a value without a
                // hyphen only sets the first.
                string[] rakenArFlis = WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr.Split('-');
                SetField(217000008, rakenArFlis[0]);
                if (rakenArFlis.Length > 1)
                    SetField(217000009, rakenArFlis[1]);
            }

            // No 868 (Deklarancens telefonnumrer)
            if (WinSkattMainClass.WinSkattMain.Instance.BasInfo.TelephoneNo.Length > 0 & EmptyField(217000051, GetMultNo()))
            {
                // The phone number is copied only while field 217000051 is still empty for this
                // instance, so a number already entered is kept.
                SetField(217000051, WinSkattMainClass.WinSkattMain.Instance.BasInfo.TelephoneNo);
            }

            // Om skatteberäkningsdialogen är öppen uppdatera datan.
            if (WinSkattMainClass.WinSkattMain.Instance.SkatteberakningDialogOpen && IsFarProcess == false)
            {
                // Only the flags are set here; SumAll below still runs whether or not the dialog
                // is open.
                SkatteberakningMain.Skatteberakning.UpdateComboBoxItems = true;
                SkatteberakningMain.Skatteberakning.Update_Layout = true;
            }

            // SumAll runs after the prefilled fields above, so the linked values and the
            // calculation see them.
            SumAll();

            // Sätter linktexterna till underliggande blanketter
            SetHyperlinkText(217000901, "BUFS");
            SetHyperlinkText(217000902, "BUFH");
            SetHyperlinkText(217000903, "BUFL");
            SetHyperlinkText(217000905, "BUFI");
            SetHyperlinkText(217000906, "BLS");

            return 0;
        }

        //*************************************************************************
        //* Postprocess blankett                                                  *
        //*************************************************************************
        public override int PrePostProcessForm()
        {
            // Körs innan alla PostProcessForm-rutiner körs
            int rc = base.PrePostProcessForm();

            if (FormExist(410, 0))
            {
                // Ta bort 4314
                QuickMessage.ReturnValue retSvar = QuickMessage.Show("Du har lagt upp en 4314 i din deklaration. Dessa blanketter måste du plocka bort när du har en INK4.\nVill du ta bort dem nu?", "", QuickMessage.Type.YesNo);
                if (retSvar == QuickMessage.ReturnValue.Yes)
                {
                    long formToDelete = 410;
                    // Deletion walks the instances from the first multiple number, removing both
                    // the form data and its worksheet tab, until GetNextMultNoInForm returns 0.
                    long l_multNo = GetFirstMultNoInForm(formToDelete);
                    while (l_multNo != 0)
                    {
                        WinSkattMainClass.WinSkattMain.Instance.DeleteForm(410, l_multNo, false);
                        WinSkattMainClass.WinSkattMain.Instance.DeleteTabItemToWorksheet(410, l_multNo);
                        l_multNo = GetNextMultNoInForm(formToDelete, l_multNo);
                    }
                }
                else
                {
                    // Returning 1 reports the declined deletion to the caller, and the form 410
                    // instances stay.
                    rc = 1;
                }
            }
            return rc;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            // Control 217000005 is checked as a person number; 217000008 and 217000009, the two
            // parts set from RakenAr, both go to CheckRYear with 217000009; 217000047 toggles its
            // own checkbox.
            switch (controlNo)
            {
                case 217000005:
                    CheckPersonNumber(controlNo, 0);
                    break;
                case 217000008:
                case 217000009:
                    CheckRYear(controlNo, 217000009);
                    break;
                case 217000047:
                    ToggleCheckBoxStatusX(controlNo, controlNo);
                    break;
            }

            // Whatever control changed, the calculation is refreshed: flagged for update when the
            // dialog is open, otherwise created for form 217 only if instance 1 of form 370
            // exists.
            if (WinSkattMainClass.WinSkattMain.Instance.SkatteberakningDialogOpen)
                SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
            else if (FormExist(370, 1))
                SkatteberakningMain.Skatteberakning.CreateBerakning(217);

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // The choice argument is ignored and the control is handled as an ordinary button
            // click.
            ProcessButtonClicked(controlNo);

            return 0;
        }
        public override int ProcessLeftButtonClicked(long controlNo)
        {
            base.ProcessLeftButtonClicked(controlNo);

            switch (controlNo)
            {
                case 217000901: // BUFS
                case 217000902: // BUFH
                case 217000903: // BUFL
                case 217000905: // BUFI
                case 217000906: // BLS
                    {
                        // The text set in PreProcessForm is read back and mapped to the target
                        // form number.
                        string formNo_str = GetHyperlinkText(controlNo);
                        long controlNo_p = 0;
                        long formNo = GetFormNoFromHyperlinkText(formNo_str);
                        // The first free instance number is the default target unless an existing
                        // instance is chosen below.
                        long l_multno = GetFirstFreeMultNoInForm(formNo);
                        // Each link maps to the control in the target form where the form is
                        // opened; ControlNoToFieldNo converts it when the form is shown.
                        switch (controlNo)
                        {
                            case 217000901:
                                controlNo_p = 560000004;
                                break;
                            case 217000902:
                                controlNo_p = 565000004;
                                break;
                            case 217000903:
                                controlNo_p = 570000004;
                                break;
                            case 217000905:
                                controlNo_p = 575000004;
                                break;
                            case 217000906:
                                controlNo_p = 595000010;
                                break;
                        }
                        // This is the worksheet's own form, used to look up a target form already
                        // linked to it.
                        CoreFormModel.Form form_p = FormModel.GetForm(FormNo, MultNo);
                        bool isMainForm = CoreInfo.ApplicationInfo.FormInfo.IsMainForm(formNo);
                        // For an existing non-main target, an instance linked to this worksheet is
                        // preferred; failing that, a multiple form opens its first instance
                        // instead of a free number above 1. Example: with no linked instance and a
                        // first free number of 3, GetFirstMultNoInForm supplies the instance
                        // opened.
                        if (FormExist(formNo, 0) && isMainForm == false)
                        {
                            if (FormModel.GetFirstFormLinkedToForm(formNo, form_p) != null)
                                l_multno = FormModel.GetFirstFormLinkedToForm(formNo, form_p).MultNo;
                            else if (CoreInfo.ApplicationInfo.FormInfo.IsMultiple(formNo) && l_multno > 1)
                                l_multno = GetFirstMultNoInForm(formNo);
                        }
                        WinSkattMainClass.WinSkattMain.Instance.ShowForm(formNo, 0, CoreMainForm.MainForm.ControlNoToFieldNo(controlNo_p), l_multno);
                    }
                    break;
            }
            return 0;
        }
        public override void SumAll()
        {
            // Values from the underlying forms are pulled into form 217 before the link to form
            // 595 is checked.
            SetValuesFromBUF_Forms(217);
            if (IsLinked(217, 595))// Bil
            {
                // While a form 595 is linked, fields 217000110 to 217000112 are locked and
                // overwritten with its fields 595000047, 595000055 and 595000060; without a link
                // they are unlocked but keep their current values.
                SetReadOnlyOnControls(true, true, new long[] { 217000110, 217000111, 217000112 });
                SetField(217000110, GetLinkValue(217, 595, 595000047));
                SetField(217000111, GetLinkValue(217, 595, 595000055));
                SetField(217000112, GetLinkValue(217, 595, 595000060));
            }
            else
                SetReadOnlyOnControls(false, false, new long[] { 217000110, 217000111, 217000112 });

            // Same refresh rule as in ProcessControl, so a recalculation started from
            // PreProcessForm also updates the calculation.
            if (WinSkattMainClass.WinSkattMain.Instance.SkatteberakningDialogOpen)
                SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
            else if (FormExist(370, 1))
                SkatteberakningMain.Skatteberakning.CreateBerakning(217);
        }
    }
}
