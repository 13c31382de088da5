/*
 * Drives worksheet form 135. When the form opens, it fills default fields and pulls totals from
 * linked forms 595, 604 and 137. The lock state of the affected fields depends on whether those
 * links exist. It then refreshes the tax calculation. If the calculation dialog is open, it only
 * sets Skatteberakning update flags for the dialog to act on; otherwise it calls
 * Skatteberakning.SumAll(false) directly. Edits to the listed controls rerun the same calculation
 * path. Hyperlink controls open their target form, using the form number taken from the text that
 * PreProcessForm stored. Before post-processing, forms 136, 137 and 410 can be deleted after a
 * Yes/No prompt.
 */
using System;
using CoreFormModel;
using CoreMainForm;
using CoreInfo;
using CoreCommonTypes;
using CoreWarningManager;
using WinSkattMainClass;
using CoreSharedResources.Dialogs;
using CommonWinSkattFunctions;
using SkatteberakningMain;


namespace Forms
{
    public class P_2_1 : WinSkattFormWorksheet
    {
        public P_2_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
        
        /// <summary>
        /// Runs in a fixed order: base setup, then defaults, then link-driven values, then SumAll,
        /// hyperlinks, warnings and dialog flags. SumAll must come after GetValuesFromBLS and
        /// GetValuesFromBPBF so it works on the fetched values. Always returns 0.
        /// </summary>
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // The barcode field is rewritten on every pre-process, so manual edits to it do not
            // survive reopening the form.
            SetField(135000799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(135, "1"));

            // The phone number is only prefilled while the user has not changed the field, so a
            // user's own entry is kept.
            if (!IsUserChangedField(135000106))
            {
                SetField(135000106, WinSkattMain.Instance.BasInfo.TelephoneNo);
            }

            // Skipped when the year string is empty, so fields 135000007 and 135000008 keep their
            // values. When the string is present, both fields are overwritten even if the user
            // edited them.
            if (WinSkattMain.Instance.AppData.RakenAr.Length != 0)
            {
                // The financial year string is expected to have a '-' between start and end. A
                // value without a separator only sets the start.
                string[] rakenAr = WinSkattMain.Instance.AppData.RakenAr.Split('-');

                // Only the first two pieces are used. For "A-B-C", 135000007 gets "A", 135000008
                // gets "B", and "C" is dropped.
                SetField(135000007, rakenAr[0]);
                if (rakenAr.Length > 1)
                    SetField(135000008, rakenAr[1]);
            }

            // This lock state can be changed again below. GetValuesFromBPBF unlocks both fields
            // when 135000906 is ticked and no 604 multiple is linked.
            if (FormModel.IsLinkedTo(137, 1, 135, 1))
            {
                SetReadOnlyOnControls(true, true, new long[] {135000012, 135000013 });
            }
            else
            {
                SetReadOnlyOnControls(false, false, new long[] { 135000012, 135000013 });
            }

            // BLS values are fetched first, then BPBF values, then values from the BUF forms.
            // SumAll can later overwrite 135000012 and 135000013 with values from form 137.
            GetValuesFromBLS();
            GetValuesFromBPBF();
            SetValuesFromBUF_Forms(135);

            SumAll();

            // ProcessLeftButtonClicked reads these texts back through GetFormNoFromHyperlinkText
            // to choose the form to open. That is why 135000907 and 135000909 share the same text.
            SetHyperlinkText(135000902, "BLS");
            SetHyperlinkText(135000903, "BUFS");
            SetHyperlinkText(135000904, "BUFH");
            SetHyperlinkText(135000905, "BUFL");
            SetHyperlinkText(135000907, "BUFI");
            SetHyperlinkText(135000909, "BUFI");
            
            SetHyperlinkText(135000908, "BPBF");

            // Warnings are refreshed only after every field has been set, so they reflect the
            // final values.
            WinSkattWarningManager.WinSkattWarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);

            // Combo items and layout are only flagged when the dialog is open and this is not a
            // far process. The dialog then rebuilds them itself.
            if (WinSkattMain.Instance.SkatteberakningDialogOpen && !IsFarProcess)
            {
                Skatteberakning.UpdateComboBoxItems = true;
                Skatteberakning.Update_Layout = true;
            }
            return 0;
        }

        /// <summary>
        /// Post processa formulärets alla fält.
        /// </summary>
        /// <returns></returns>
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }

        #region Pre och Postcheck

        /// <summary>
        /// Pre postcheck. Ska endast finnas ett INK2 inskannigsbart
        /// </summary>
        /// <returns></returns>
        public override int PrePostProcessForm()
        {
            // Starts from the base result. Declining either prompt replaces that result with 1,
            // whatever the base returned.
            int ret = base.PrePostProcessForm();

            //Kolla om R2 och 2S finns med i blanketten. Om de är med kan du undvika sammanfogningsproblemet genom att ta bort dessa blanketter innan du skriver ut/sänder in din deklaration.
            if (FormExist(137) || FormExist(136))
            {
                // On Yes, multiple 1 of both forms 137 and 136 is removed together with its
                // worksheet tab, even if only one of them exists.
                QuickMessage.ReturnValue ret137136 = QuickMessage.Show("Du har lagt upp R2 och/eller 2S i din deklaration. Dessa blanketter måste du plocka bort när du deklarerar en äkta bostadsrättsförening.\nVill du ta bort dem nu?", "", QuickMessage.Type.YesNo, QuickMessage.Image.Warning, false, "");
                if (ret137136 == QuickMessage.ReturnValue.Yes)
                {
                    WinSkattMain.Instance.DeleteForm(137, 1, false);
                    WinSkattMain.Instance.DeleteTabItemToWorksheet(137, 1);
                    WinSkattMain.Instance.DeleteForm(136, 1, false);
                    WinSkattMain.Instance.DeleteTabItemToWorksheet(136, 1);
                }
                else
                {
                    // A No answer leaves the forms in place and returns 1 to the caller instead of
                    // the base result.
                    ret = 1;
                }
            }

            //Kolla om ett eller flera 4314 finns med i blanketten. Om dessa är med bortse de.
            if (FormExist(410))
            {
                QuickMessage.ReturnValue ret410 = QuickMessage.Show("Du har lagt upp en 4314 i din deklaration. Dessa blanketter måste du plocka bort när du har en INK2.\nVill du ta bort dem nu?", "", QuickMessage.Type.YesNo, QuickMessage.Image.Warning, false, "");
                if (ret410 == QuickMessage.ReturnValue.Yes)
                {
                    // Walks every multiple of form 410 from the first until the next-multiple
                    // lookup returns 0. Each multiple and its tab are deleted along the way.
                    long formNo = 410;
                    long formParentNo = GetFirstMultNoInForm(formNo);
                    while (formParentNo != 0)
                    {
                        WinSkattMain.Instance.DeleteForm(formNo, formParentNo, false);
                        WinSkattMain.Instance.DeleteTabItemToWorksheet(formNo, formParentNo);
                        formParentNo = GetNextMultNoInForm(formNo, formParentNo);
                    }
                }
                else
                {
                    ret = 1;
                }
            }
            return ret;
        }
        #endregion Pre och Postcheck

        /// <summary>
        /// Runs the base handler first, then reacts only to the listed controls. Always returns 0.
        /// Most cases share one rule: set Skatteberakning.UpdateBerakning while the dialog is open,
        /// or else recompute at once with SumAll(false).
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                case 135000005:                                     //Person/organisationsnummer
                    {
                        CheckPersonNumber(controlNo);
                        break;
                    }                
                case 135000007:                                     //räkenskapsår
                case 135000008:
                    {
                        // Editing either year field marks both as user-changed, so the pair is
                        // always treated as one value.
                        SetUserChangedField(135000007, true);
                        SetUserChangedField(135000008, true);
                        CheckDate(controlNo);
                        break;
                    }
                case 135000034:
                    {
                        CheckDate(controlNo);
                        break;
                    }
                // These fields affect only the tax calculation, so they take the shared recompute
                // path and nothing else.
                case 135000012:
                case 135000013:
                case 135000023:
                case 135000024:
                case 135000062:
                case 135000064:
                case 135000065:
                case 135000072:
                case 135000074:
                case 135000077:
                case 135000082:
                    {
                        if (WinSkattMain.Instance.SkatteberakningDialogOpen)
                        {
                            Skatteberakning.UpdateBerakning = true;
                        }
                        else
                        {
                            SkatteberakningMain.Skatteberakning.SumAll(false);
                        }
                        break;
                    }
                case 135000052:                                     //Fastighetsavgiften eller fastighetsskatten
                    {
                        if (WinSkattMain.Instance.SkatteberakningDialogOpen)
                        {
                            Skatteberakning.UpdateBerakning = true;
                        }
                        else
                        {
                            SkatteberakningMain.Skatteberakning.SumAll(false);
                        }
                        break;
                    }
                case 135000021:                                     //bokfört resultat
                    {
                        if (WinSkattMain.Instance.SkatteberakningDialogOpen)
                        {
                            Skatteberakning.UpdateBerakning = true;
                        }
                        else
                        {
                            SkatteberakningMain.Skatteberakning.SumAll(false);
                        }
                        // Field 135000021 also refreshes warnings through CoreWarningManager, a
                        // different manager from the one used in PreProcessForm.
                        CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);

                        break;
                    }
                // The value is clamped with CTMath.PosValue before the recompute runs, so the
                // calculation never sees the raw entry.
                case 135000031:
                    {
                        //Negativt underskott kan ej godkännas
                        SetField(135000031, CTMath.PosValue(GetField(135000031)));

                        if (WinSkattMain.Instance.SkatteberakningDialogOpen)
                        {
                            Skatteberakning.UpdateBerakning = true;
                        }
                        else
                        {
                            SkatteberakningMain.Skatteberakning.SumAll(false);
                        }

                        break;
                    }
                case 135000086:
                case 135000088:
                    {
                        if (WinSkattMain.Instance.SkatteberakningDialogOpen)
                        {
                            Skatteberakning.UpdateBerakning = true;
                        }
                        else
                        {
                            SkatteberakningMain.Skatteberakning.SumAll(false);
                        }

                        break;
                    }
                // The lock state of 135000012 and 135000013 follows the link to form 137 again
                // here. When the box is ticked and form 604 is absent, the user is told once and
                // form 604 is shown. GetValuesFromBPBF and SumAll then refresh the two fields for
                // the new checkbox state.
                case 135000906:  //checkbox Äkta privatbostadsföretag
                    {
                        if (FormModel.IsLinkedTo(137, 1, 135, 1))
                        {
                            SetReadOnlyOnControls(true, true, new long[] {135000012, 135000013 });
                            if (IsXSet(controlNo) && !(FormExist(604)))
                            {
                                QuickMessage.Show("Du har på huvudblankett 2 kryssat för att bolaget är ett äkta privatbostadsföretag. Dessa företag beskattas enligt specialla regler. Använd gärna bilaga BPBF för beräkning av resultatet.", "Beskrivning:", QuickMessage.Type.OK, QuickMessage.Image.Warning, false, "");
                                WinSkattMain.Instance.ShowForm(604, 1);
                            }
                        }
                        else
                        {
                            SetReadOnlyOnControls(false, false, new long[] { 135000012, 135000013 });
                        }

                        GetValuesFromBPBF();

                        SumAll();
                        break;
                    }
            }

            return 0;
        }


        /// <summary>
        /// For hyperlink controls, the target form comes from the stored hyperlink text. The
        /// multiple defaults to the first free one, which opens a new instance. An existing
        /// non-main form is reused instead: first the multiple linked to this form, otherwise the
        /// first existing multiple when the form allows several instances and the free number is
        /// above 1. The chosen field is converted with MainForm.ControlNoToFieldNo so the form
        /// opens focused on it. Form 604 is opened without a focus field. Always returns 0.
        /// </summary>
        public override int ProcessLeftButtonClicked(long controlNo)
        {
            base.ProcessLeftButtonClicked(controlNo);
            string formText;
            long formNo;
            long multNo;
            long fieldNo;
            Form formMain = FormModel.GetForm(FormNo, MultNo);
            bool formExist;

            switch (controlNo)
            {
                case 135000902:                         //902 - 909
                case 135000903:
                case 135000904:
                case 135000905:
                case 135000907:
                case 135000909:
                case 135000908:
                    {
                        formText = GetHyperlinkText(controlNo);
                        fieldNo = 0;
                        formNo = GetFormNoFromHyperlinkText(formText);
                        multNo = GetFirstFreeMultNoInForm(formNo);
                        //ska först kolla om formuläret finns i form
                        formExist = FormExist(formNo);
                        //ska kolla om svaret ska hålla sig till det befintliga formuläreltM
                        if (formExist && !ApplicationInfo.FormInfo.IsMainForm(formNo))
                        {
                            // The linked form is looked up twice, once to test for null and once
                            // to read its MultNo.
                            if (FormModel.GetFirstFormLinkedToForm(formNo, formMain) != null)
                            {
                                multNo = FormModel.GetFirstFormLinkedToForm(formNo, formMain).MultNo;
                            }
                            else if (ApplicationInfo.FormInfo.IsMultiple(formNo) && multNo > 1)
                            {
                                multNo = GetFirstMultNoInForm(formNo);
                            }
                        }

                        switch (controlNo)
                        {
                            case 135000902:
                                {
                                    fieldNo = 595000002;
                                    break;
                                }
                            case 135000903:
                                {
                                    fieldNo = 560000004;
                                    break;
                                }
                            case 135000904:
                                {
                                    fieldNo = 565000004;
                                    break;
                                }
                            case 135000905:
                                {
                                    fieldNo = 570000004;
                                    break;
                                }
                            case 135000907:
                            case 135000909:
                                {
                                    fieldNo = 575000004;
                                    break;
                                }
                            case 135000908:
                                {
                                    fieldNo = 604;
                                    break;
                                }
                        }
                        //anropa dialogen
                        if (formNo != 604)
                        {
                            WinSkattMain.Instance.ShowForm(formNo, 0, MainForm.ControlNoToFieldNo(fieldNo), multNo);
                        }
                        else
                        {
                            WinSkattMain.Instance.ShowForm(formNo, multNo);
                        }
                        break;
                    }
            }
            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // Passes the control to the base button-click handler, ignores choice, and returns 0.
            base.ProcessButtonClicked(controlNo);

            long fieldNo;
            fieldNo = controlNo;

            return 0;
        }

        #region Calculations

        /// <summary>
        /// Hämtar värden från BLS formuläret.
        /// </summary>
        public void GetValuesFromBLS()
        {
            //Kolla ja om BLS finns. Uppdatera om möjligt samt låsa i formuläret
            if (IsLinked(135, 595))
            {
                // While form 595 is linked, these four fields are filled from it and locked
                // against editing.
                SetReadOnlyOnControls(true, true, new long[] {135000021, 135000023, 135000024, 135000031 });
                double plus = 0;
                double minus = 0;

                // Covers every 595 multiple linked to multiple 1 of this form. Each 595000047
                // value is split by sign: with values 100, -30 and 50, plus becomes 150, and -30
                // goes to minus through CTMath.AbsNegValue.
                for (long formMultBLS = GetFirstMultNoInForm(595); formMultBLS != 0; formMultBLS = GetNextMultNoInForm(595, formMultBLS))
                {
                    if (FormModel.IsLinkedTo(595, formMultBLS, 135, 1))
                    {
                        double value = GetField(595000047, formMultBLS);
                        if (value >= 0)
                        {
                            plus = plus + value;
                        }
                        else
                        {
                            minus = minus + CTMath.AbsNegValue(value);
                        }
                    }
                }

                // Unlike 595000047, these two values are read through GetLinkValue and are not
                // summed per multiple.
                double bls55Value = GetLinkValue(135, 595, 595000055);
                double bls193Value = GetLinkValue(135, 595, 595000193);
                SetField(135000021, plus);                      //bokfört resultat
                SetField(135000031, minus);
                SetField(135000023, bls55Value);
                SetField(135000024, bls193Value);
            }
            else
            {
                // Without a link, the four fields are unlocked and keep whatever values they
                // already hold.
                SetReadOnlyOnControls(false, false, new long[] { 135000021, 135000023, 135000024, 135000031 });
            }
        }
        
        /// <summary>
        /// Sums 604000030 and 604000031 over every 604 multiple linked to this form's own multiple.
        /// This differs from GetValuesFromBLS, which uses multiple 1. The totals are written and
        /// locked only when a link exists and either 135000906 is ticked or neither form 136 nor
        /// 137 exists. For example, two linked multiples with 604000030 values 200 and 300 give 500
        /// in 135000012. If the box is unticked and the condition fails, the lock state is left as
        /// the caller set it.
        /// </summary>
        public void GetValuesFromBPBF()
        {
            bool isBPBFLinked = false;
            double rakMerVarde = 0;
            double slopMerVarde = 0;

            //Kolla om BPBF finns. Uppdatera om möjligt samt låsa i formuläret
            for (long formMultBPBF = GetFirstMultNoInForm(604); formMultBPBF != 0; formMultBPBF = GetNextMultNoInForm(604, formMultBPBF))
            {
                if (FormModel.IsLinkedTo(604, formMultBPBF, 135, GetMultNo()))
                {
                    isBPBFLinked = true;
                    rakMerVarde = rakMerVarde + GetField(604000030, formMultBPBF);
                    slopMerVarde = slopMerVarde + GetField(604000031, formMultBPBF);
                }
            }

            //Om fältet inte är ifylld eller BPBF inte finns med så ska inte värdet låsas
            if ((IsXSet(135000906) || !(FormExist(137) || FormExist(136))) &&
                isBPBFLinked != false)
            {
                // Zero display for 135000012 is switched on only when both totals are 0.
                if (rakMerVarde == 0 && slopMerVarde == 0)
                    SetShowZero(true, new long[] { 135000012 });
                else
                    SetShowZero(false, new long[] { 135000012 });

                SetField(135000012, rakMerVarde);
                SetField(135000013, slopMerVarde);

                SetReadOnlyOnControls(true, true, new long[] { 135000012, 135000013 });


            }

            // A ticked box with no linked 604 multiple leaves both fields open for manual entry.
            if (IsXSet(135000906) && !isBPBFLinked)
            {
                SetReadOnlyOnControls(false, false, new long[] { 135000012, 135000013 });
            }
        }
        /// <summary>
        /// Summera alla fält i formuläret.
        /// </summary>
        public override void SumAll()
        {
            // While form 137 is linked and 135000906 is unticked, 135000012 and 135000013 are
            // copied from multiple 1 of form 137. Field 135000012 takes 137000066 only when it is
            // positive, otherwise 0. Zero display is on only when both source values are 0. For
            // example, 137000066 = -500 and 137000067 = 200 give 0 with zero display off, and
            // 135000013 becomes 200. The tax recompute below runs in every case.
            if (FormModel.IsLinkedTo(137, 1, 135, 1))
            {
                double rakMerVarde = GetField(137000066, 1);      //rakenskapsenlig justering
                double slopMerVarde = GetField(137000067, 1);     //skattemässig justering
                //kollar om BPBF inte finns med, sätter ingen restriktion om den verkligen finns med i sig men det får stå
                if (!IsXSet(135000906))
                {
                    if (rakMerVarde > 0)
                    {
                        SetShowZero(false, new long[] { 135000012 });
                        SetField(135000012, rakMerVarde);
                    }
                    else if (rakMerVarde == 0 && slopMerVarde == 0)
                    {
                        SetShowZero(true, new long[] { 135000012 });
                        SetField(135000012, 0);
                    }
                    else
                    {
                        SetShowZero(false, new long[] { 135000012 });
                        SetField(135000012, 0);
                    }
                    
                    SetField(135000013, GetField(137000067, 1));    
                }
            }

            if (WinSkattMain.Instance.SkatteberakningDialogOpen)
            {
                Skatteberakning.UpdateBerakning = true;
            }
            else
            {
                SkatteberakningMain.Skatteberakning.SumAll(false);
            }

        }
        #endregion
    }
}
