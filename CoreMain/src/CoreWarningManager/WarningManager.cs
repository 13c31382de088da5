using System.Collections.Generic;
using CoreFormModel;

namespace CoreWarningManager
{
    /// <summary>
    /// Keeps track of the form page being worked on and of the remarks each form instance has,
    /// so that the tabs can show the most serious one and its text as a tooltip.
    /// </summary>
    public class WarningManager
    {
        /// <summary>
        /// The kinds of remark, from the least to the most serious.
        /// </summary>
        public enum FormWarningType
        {
            None = 0,
            Tip,
            Warning,
            Error
        }

        private class FormWarning
        {
            public long FormNo;
            public long MultNo;
            public FormWarningType Type;
            public string Text;
        }

        private static WarningManager instance;
        private readonly List<FormWarning> warnings = new List<FormWarning>();

        public static WarningManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WarningManager();
                }
                return instance;
            }
        }

        public long CurrentFormNo { get; private set; }
        public long CurrentMultNo { get; private set; }
        public long CurrentPageNo { get; private set; }

        /// <summary>
        /// Drops every remark and the current form, as for a new or newly opened return.
        /// </summary>
        public void ReInitialize()
        {
            warnings.Clear();
            CurrentFormNo = 0;
            CurrentMultNo = 0;
            CurrentPageNo = 0;
        }

        public void UpdateCurrentForm(long formNo, long multNo, long pageNo)
        {
            CurrentFormNo = formNo;
            CurrentMultNo = multNo;
            CurrentPageNo = pageNo;
        }

        /// <summary>
        /// The most serious remark of the form instance, None when it has none.
        /// </summary>
        public FormWarningType GetWarningType(long formNo, long multNo)
        {
            FormWarningType type = FormWarningType.None;
            foreach (FormWarning warning in warnings)
            {
                if (warning.FormNo == formNo && warning.MultNo == multNo && warning.Type > type)
                {
                    type = warning.Type;
                }
            }
            return type;
        }

        /// <summary>
        /// The texts of the form instance's remarks, one a line, or "" when it has none.
        /// </summary>
        public string GetWarningTooltip(long formNo, long multNo)
        {
            List<string> texts = new List<string>();
            foreach (FormWarning warning in warnings)
            {
                if (warning.FormNo == formNo && warning.MultNo == multNo)
                {
                    texts.Add(warning.Text);
                }
            }
            return string.Join("\n", texts);
        }

        /// <summary>
        /// Lets the tab of every form in the return show its current status.
        /// </summary>
        public void UpdateTabItemToWorksheets()
        {
            CoreMain.MainCore main = CoreMain.MainCore.Instance;
            if (main == null || main.FormModel == null)
            {
                return;
            }
            foreach (object item in main.FormModel.Formlist)
            {
                Form form = item as Form;
                if (form != null)
                {
                    main.UpdateTabItemToWorksheetStatus(form.FormNo, form.MultNo);
                }
            }
        }
    }
}
