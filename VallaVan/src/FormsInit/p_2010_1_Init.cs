/*
 * Creates or reuses a P_2010_1 form when its canvas loads and hands it back when the canvas
 * unloads, passing both steps to WorksheetInit.GeneralFunctions. The form and the model sit in
 * static fields, so every instance of this class shares them.
 */
using System;
using CoreEventManager;
using WinSkatt;

namespace FormsInit
{
    public partial class P_2010_1_Init
    {
        private static Forms.P_2010_1 form = null;
        private static CoreFormModel.FormModel model = null;

        public void CanvasLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            System.Windows.Controls.TabItem subTabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            
            if( rootTabItem != null )
            {
                // Goes on only when the sub tab's Tag parses to 350000. The sub tab is not
                // null-checked, so it and its Tag must be set and numeric, or this line throws.
                if( Int64.Parse( subTabItem.Tag.ToString() ) == 350000 )
                {
                    Int64 worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo( rootTabItem.Name );
                    // For example, worksheet 12 gives form number 12000.
                    Int64 formNo = worksheetNo*1000;
                    // A null root Tag means instance 0. A non-null Tag must box an Int64, because
                    // the unboxing cast rejects any other type, even a boxed int.
                    Int64 instanceNo = ( rootTabItem.Tag != null ? ( Int64 ) rootTabItem.Tag : 0 );		
                    Int64 lastFocusedItemNo = EventManager.Instance.GetLastFocusedElement( worksheetNo, instanceNo, formNo );

                    form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formNo, instanceNo, form, sender) as Forms.P_2010_1;
                    if( form != null ) 
					{
                        // Runs only when the created object is a P_2010_1. Whatever this returns,
                        // cast the same way, replaces the stored form.
                        form = WorksheetInit.GeneralFunctions.OnLoaded(formNo, instanceNo, lastFocusedItemNo, form, sender, e) as Forms.P_2010_1;
                    }
                }
            }
        }

        public void CanvasUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // While that dialog is open, the stored form stays as it is and OnUnloaded is not
            // called.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen)
            {
                return;
            }

            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as Forms.P_2010_1;
        }

        public Forms.P_2010_1 ActiveForm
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

        public CoreFormModel.FormModel Model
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
