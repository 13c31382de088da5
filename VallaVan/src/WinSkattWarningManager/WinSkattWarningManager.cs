using System.Collections.Generic;
using CoreFormModel;

namespace WinSkattWarningManager
{
    /// <summary>
    /// The return's list of remarks for the declaration check (errors, warnings and tips, each
    /// tied to a form and a control), kept in step with the core warning manager that the pages
    /// report to.
    /// </summary>
    public class WinSkattWarningManager
    {
        /// <summary>
        /// One remark: type is "Fel", "Varning" or "Tips".
        /// </summary>
        public class FormMessage
        {
            public Form form;
            public long controlToSetFocusOn;
            public string message = "";
            public string description = "";
            public string type = "";

            public FormMessage(Form form, long controlToSetFocusOn, string message, string description, string type)
            {
                this.form = form;
                this.controlToSetFocusOn = controlToSetFocusOn;
                this.message = message;
                this.description = description;
                this.type = type;
            }
        }

        private static WinSkattWarningManager instance;

        private readonly List<FormMessage> formMessages = new List<FormMessage>();

        public static WinSkattWarningManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WinSkattWarningManager();
                }
                return instance;
            }
        }

        public long CurrentFormNo { get; private set; }
        public long CurrentMultNo { get; private set; }
        public long CurrentPageNo { get; private set; }

        /// <summary>
        /// A copy of the current remarks, so callers may keep it while the list is rebuilt.
        /// </summary>
        public List<FormMessage> GetFormMessageList
        {
            get { return new List<FormMessage>(formMessages); }
        }

        /// <summary>
        /// Starts over for a new or newly opened return: the remarks of the previous one are
        /// dropped and the core warning manager is reset.
        /// </summary>
        public void ReInitialize()
        {
            formMessages.Clear();
            CurrentFormNo = 0;
            CurrentMultNo = 0;
            CurrentPageNo = 0;
            CoreWarningManager.WarningManager.Instance.ReInitialize();
        }

        /// <summary>
        /// Records the form page being worked on and passes it on to the core warning manager.
        /// </summary>
        public void UpdateCurrentForm(long formNo, long multNo, long pageNo)
        {
            CurrentFormNo = formNo;
            CurrentMultNo = multNo;
            CurrentPageNo = pageNo;
            CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(formNo, multNo, pageNo);
        }
    }
}
