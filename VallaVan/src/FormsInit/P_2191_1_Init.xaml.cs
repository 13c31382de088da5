/*
 * Connects a canvas's Loaded and Unloaded events to the GeneralFunctions helpers for the P_2191_1
 * form. Loading acts only under the sub tab tagged 198000. It derives the form and mult numbers
 * from the root tab, then runs OnLoadedCreateInstance and OnLoaded. Unloading calls OnUnloaded
 * unless GuideInstallningar.isDialogOpen is set.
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
	public partial class P_2191_1_Init : System.Windows.ResourceDictionary
	{
	    /// <summary>
	    /// Static, like model, so all instances of this dictionary share one form, which is passed
	    /// back into every later load and unload.
	    /// </summary>
	    static P_2191_1 form = null;
	    public void CanvasLoaded(System.Object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tiSub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // Int64.Parse throws unless the sub tab tag reads as a whole number.
            if (rootTabItem != null && Int64.Parse(tiSub.Tag.ToString()) == 198000)
            {
                Int64 worksheetNumeric = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // A worksheet number of 12, say, gives form number 12000.
                Int64 formNo = (worksheetNumeric * 1000);
                // A missing root tab tag gives mult number 0.
                Int64 multNo = (rootTabItem.Tag != null) ? (Int64)rootTabItem.Tag : 0;
                Int64 lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNumeric, multNo, formNo);
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_2191_1;
                if (form != null)
                {
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_2191_1;
                }
            }
        }    
        public void CanvasUnloaded(System.Object sender, RoutedEventArgs e)
        {
            // While that dialog is open, the static form is kept as it is.
            if (GuideInstallningar.isDialogOpen == true)
                return; 
            form = GeneralFunctions.OnUnloaded(form) as P_2191_1;
        }

	    public P_2191_1 ActiveForm
        {
            get{return form;}
            set{form = value;}
        }
        
        static FormModel model;
        public FormModel Model
        {
            get { return P_2191_1_Init.model; }
            set { P_2191_1_Init.model = value; }
        }
    }
}
