/*
 * Base worksheet form where initialization records the form in shared application data under a
 * form-number/enclosure key, and the processing hooks call the base form, then return 0, with
 * preprocessing also updating zoom on the main instance.
 */
using CoreFormModel;
using System;
using WinSkattInfo;
using WinSkattMainClass;

namespace CommonWinSkattFunctions
{

    public class WinSkattGeneralFormWorksheet : WinSkattForm
    {
        public WinSkattGeneralFormWorksheet(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }
        /// <summary>
        /// Initialize form and store in FormsInitialized list
        /// </summary>
        public virtual void Initialize()
        {
            Form form = WinSkattMain.Instance.FormModel.GetForm(this.FormNo, this.MultNo);
            // For form 3, enclosure 1 the key is "3-1"; the Contains check stops repeat Initialize
            // calls from adding duplicates.
            string formInitKey = form.FormNo + "-" + form.EnclNoInternal;
            WinSkattAppData appData = (WinSkattAppData)(object)WinSkattMain.Instance.AppData;
            if (!appData.FormsInitialized.Contains(formInitKey))
                appData.FormsInitialized.Add(formInitKey);
        }
        public override void SumAll() { }
        public virtual void GetBasuppgifter() { }
        public override int PreProcessForm()
        {
            // The base result is ignored, and this method always returns 0.
            base.PreProcessForm();
            WinSkattMain.Instance.UpdateZoom();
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
            return 0;
        }
    }
}
