/*
 * Drives page 2 of the K6 worksheet, which extends P_K6. On open, it copies the person number into
 * 195005005 and enables the hyperlink to form 102 only when the main form is 102. It then runs
 * SumAll. Edits validate dates, toggle paired checkboxes or check a country code. Amount edits
 * rerun UpdatePage2(false), so form 102 is resummed only when the remaining deferral 195000069
 * changes. Clicking a hyperlink opens form 102 focused on field 102000047.
 */
using CoreWarningManager;
using CoreFormModel;
using CoreMainForm;
using WinSkattMainClass;


namespace Forms
{
    /// <summary>
    /// Kålla 6 blanketten.
    /// </summary>
    public class P_K6_2 : P_K6
    {
        public P_K6_2(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            //RAKENAR
            SetField(195005005, WinSkattMain.Instance.BasInfo.PersonNo);

            if (GetMainForm() == 102)
            {
                EnableControls(true, new long[] { 195005902 });
                SetHyperlinkText(195005902, "7.6");
            }
            else
            {
                EnableControls(false, new long[] { 195005902 });
            }

            SumAll();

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
                case 195005011:     // Datum för slutlig omvandling
                case 195005012:
                case 195005023:
                case 195005024:
                    {
                        CheckDate(controlNo);
                        break;
                    }
                // UpdatePage2 computes 195005015 as 195005013 plus 195005014, and 195005017 as
                // 195005015 times 195005016 divided by 100. It does this only when 195000046 is
                // ticked and 195000047 is not; otherwise the fields are zeroed. For example, 1000,
                // 500 and 10 give 1500 and 150.
                case 195005013:
                case 195005014:
                case 195005016:
                case 195005025:     //Bokfört värde i bolaget
                case 195005026:     //minskningsprocent
                    {
                        UpdatePage2(false);
                        break;
                    }
                case 195005053:
                case 195005054:
                    {
                        ToggleCheckBoxStatusX(controlNo, new long[] { 195005053, 195005054 });
                        break;
                    }                
                case 195005074:
                case 195005075:
                    {
                        ToggleCheckBoxStatusX(controlNo, new long[] { 195005074, 195005075 });
                        break;
                    }
                case 195005092:
                    {
                        CheckCountryCodeEES(controlNo);
                        break;
                    }
            }
            return 0;
        }

        public override int ProcessLeftButtonClicked(long controlNo)
        {
            base.ProcessLeftButtonClicked(controlNo);
            switch (controlNo)
            {
                case 195000901:
                // Control 195000901 belongs to page 1 but is handled here, and opens the same
                // field as the page 2 link.
                case 195005902:
                    {
                        WinSkattMain.Instance.ShowForm(102, 0, MainForm.ControlNoToFieldNo(102000047), 1);
                        break;
                    }
            }
            return 0;
        }


       
    }
}
