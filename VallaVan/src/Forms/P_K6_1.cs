/*
 * Drives page 1 of the K6 worksheet; SumAll and UpdatePage2 come from the P_K6 base class. On
 * open, it sets the tax year and defaults percentage field 195000039 to 100. It then runs SumAll
 * and enables the hyperlinks to form 102 only when the main form is 102. Edits toggle the checkbox
 * groups and rerun SumAll. The deferral boxes also force form 102 to be resummed. Clicking a
 * hyperlink opens multiple 1 of form 102, focused on a field chosen by the control.
 */
using CoreWarningManager;
using CoreFormModel;
using CoreMainForm;
using WinSkattMainClass;
using CoreCommonTypes;


namespace Forms
{
    /// <summary>
    /// Kålla 6 blanketten.
    /// </summary>
    public class P_K6_1 : P_K6
    {
        public P_K6_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            //RAKENAR
            SetBeskattningsAr(195000005, false);
            // The default applies only while the field is empty. SumAll uses 195000039 as a
            // percentage: when 195000050 is ticked, 195000044 becomes 195000043 times 195000039
            // divided by 100. A value of 100 therefore leaves 195000044 equal to 195000043.
            if (EmptyField(195000039))
            {
                SetField(195000039, 100);
            }

            SumAll();

            // The hyperlink controls are only meaningful when form 102 is the main form, so they
            // are disabled otherwise.
            if (GetMainForm() == 102)
            {
                EnableControls(true, new long[] { 195000901, 195000921, 195000920 });
                SetHyperlinkText(195000901, "7.6");
                SetHyperlinkText(195000921, "7.6");
                SetHyperlinkText(195000920, "8.5");
            }
            else
            {
                EnableControls(false, new long[] { 195000901, 195000921, 195000920 });
            }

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
                case 195000006:
                    {
                        CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);
                        break;
                    }
                case 195000009:                                    //hyresvärdsbostad
                    {
                        ToggleCheckBoxStatusX(controlNo, new long[] { 195000009 } );
                        break;
                    }
                case 195000013:
                case 195000016:
                case 195000015:
                case 195000020:
                case 195000025:
                case 195000026:
                case 195000027:
                case 195000060:
                case 195000061:
                case 195000068:
                    {
                        SumAll();
                        break;
                    }
                // Box 195000050 selects the percentage branch in SumAll, so toggling the pair must
                // be followed by a recompute.
                case 195000050:
                case 195000051:                 //domstolsbeslut
                    {
                        ToggleCheckBoxStatusX(controlNo, new long[] { 195000050, 195000051 });
                        SumAll();
                        break;
                    }
                case 195000052:
                case 195000053:
                    {
                        ToggleCheckBoxStatusX(controlNo, new long[] { 195000052, 195000053 });
                        break;
                    }
                // UpdatePage2 branches on these two boxes. Form 102 is resummed unconditionally
                // here, whereas SumAll resums it only when the deferral amounts change.
                case 195000046:
                case 195000047:                                 //Uppskov
                    {
                        ToggleCheckBoxStatus(controlNo, new long[] { 195000046, 195000047 });
                        SumAll();
                        SumLinkedForms(102, 195, false);
                        break;
                    }
                // The percentage is validated before SumAll uses it in its calculations.
                case 195000008:
                case 195000039:
                    {

                        CheckPercent(controlNo);
                        SumAll();
                        break;
                    }                
            }
            return 0;
        }

        public override int ProcessLeftButtonClicked(long controlNo)
        {
            base.ProcessLeftButtonClicked(controlNo);
            long fieldNo;

            switch (controlNo)
            {
                case 195000920:
                case 195000921: 
                    {
                        fieldNo = 0;
                        // Control 195000921 focuses field 102000049 and 195000920 focuses
                        // 102000066.
                        if (controlNo == 195000921)
                        {
                            fieldNo = 102000049;
                        }
                        else
                        {
                            fieldNo = 102000066;
                        }
                         WinSkattMain.Instance.ShowForm(102, 0, MainForm.ControlNoToFieldNo(fieldNo), 1);
                        break;
                    }
            }

            return 0;
        }
    }
}
