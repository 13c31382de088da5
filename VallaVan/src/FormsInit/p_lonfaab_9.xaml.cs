/*
 * When the canvas loads under the sub tab tagged 782040, derives the form number, multiple number
 * and last focused element from the current tabs and passes them to GeneralFunctions, which
 * creates and then initializes the form; on unload the form goes to OnUnloaded unless the
 * preferences dialog is open. Form and model are static, so all instances of this class share
 * them.
 */
using System.Windows;
using System.Windows.Controls;

using GuideInstallningar = WinSkatt.Guides.VerktygInstallningar.GuideInstallningar;

using WorksheetInit;
using FormInit = FormsInit.P_LONFAAB_9_Init;
using CoreFormModel;

namespace FormsInit
{
	public partial class P_LONFAAB_9_Init
	{
        private static Forms.P_LONFAAB_9 form = null;
        private static FormModel model = null;
  
        public P_LONFAAB_9_Init()
		{
		}

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem activeTabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // The sub tab and its Tag must be non-null, and long.Parse throws on text that is not
            // a whole number; any other tag value leaves the stored form as it was.
            if (rootTabItem != null && long.Parse(activeTabItem.Tag.ToString()) == 782040)
            {
                long worksheetNo = (long)CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // Example: a worksheet number of 782 gives 782 * 1000 + 40 = 782040.
                long formNo = (long)worksheetNo * 1000 + 40;
                // Unboxing requires the Tag to hold a long; a boxed int or any other type throws
                // here, while a missing Tag gives 0.
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;
                long focusedElementID = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                //Create new instance
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_LONFAAB_9;
                //Initialize form
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, multNo, focusedElementID, form, sender, e) as Forms.P_LONFAAB_9;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            //A hack to not unload form when changing preferences
            if (GuideInstallningar.isDialogOpen)
            {
                return;
            }
            // The return value replaces the stored form; a result of another type becomes null
            // through the as cast.
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_LONFAAB_9;
        }

        public Forms.P_LONFAAB_9 ActiveForm
        {
            get
            {
                return form;
            }
            set
            {
                form = value;
            }
        }

        public FormModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }
    }
}
