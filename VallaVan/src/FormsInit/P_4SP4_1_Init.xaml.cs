/*
 * Connects a canvas's Loaded and Unloaded events to the GeneralFunctions helpers for the P_4SP4_1
 * form. Loading proceeds only under the sub tab tagged 218000. It derives the form and mult
 * numbers from the root tab, then calls OnLoadedCreateInstance and OnLoaded. Unloading calls
 * OnUnloaded unless GuideInstallningar.isDialogOpen is set.
 */
using System;

using System.Windows;


using System.Windows.Controls;

using Forms;
using CoreInfo;
using CoreFormModel;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using WinSkatt.Guides.VerktygInstallningar;

using WorksheetInit;

namespace FormsInit
{
	public partial class P_4SP4_1_Init : System.Windows.ResourceDictionary
	{
	    /// <summary>
	    /// Static, like model, so all instances of this dictionary share one form, which is handed
	    /// back into each later load and unload.
	    /// </summary>
	    static P_4SP4_1 form = null;
	    public void CanvasLoaded(System.Object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tiSub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // Int64.Parse throws if the sub tab tag does not read as a whole number.
            if (rootTabItem != null && Int64.Parse(tiSub.Tag.ToString()) == 218000)
            {
                Int64 worksheetNumeric = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // A worksheet number of 12, say, gives form number 12000.
                Int64 formNo = (worksheetNumeric * 1000);
                // A root tab without a tag gives mult number 0.
                Int64 multNo = (rootTabItem.Tag != null) ? (Int64)rootTabItem.Tag : 0;
                Int64 lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNumeric, multNo, formNo);
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_4SP4_1;
                if (form != null)
                {
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_4SP4_1;
                }
            }
        }    
        public void CanvasUnloaded(System.Object sender, RoutedEventArgs e)
        {
            // While that dialog is open, the static form is left as it is.
            if (GuideInstallningar.isDialogOpen == true)
                return; 
            form = GeneralFunctions.OnUnloaded(form) as P_4SP4_1;
        }

	    public P_4SP4_1 ActiveForm
        {
            get{return form;}
            set{form = value;}
        }
        
        static FormModel model;
        public FormModel Model
        {
            get { return P_4SP4_1_Init.model; }
            set { P_4SP4_1_Init.model = value; }
        }
    }
}
