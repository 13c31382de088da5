/*
 * Wires a canvas's Loaded and Unloaded events to the GeneralFunctions helpers for the P_4S_1 form.
 * Loading acts only when the sub tab is tagged 209000. It takes the form and mult numbers from the
 * root tab, then runs OnLoadedCreateInstance and OnLoaded. Unloading calls OnUnloaded unless
 * GuideInstallningar.isDialogOpen is true.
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
	public partial class P_4S_1_Init : System.Windows.ResourceDictionary
	{
	    /// <summary>
	    /// Static, like model, so all instances of this dictionary share one form, which is passed
	    /// into every later load and unload.
	    /// </summary>
	    static P_4S_1 form = null;
	    public void CanvasLoaded(System.Object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tiSub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // The sub tab tag must read as a whole number, since Int64.Parse throws otherwise.
            if (rootTabItem != null && Int64.Parse(tiSub.Tag.ToString()) == 209000)
            {
                Int64 worksheetNumeric = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // Worksheet number 12, for example, gives form number 12000.
                Int64 formNo = (worksheetNumeric * 1000);
                // A missing root tab tag gives mult number 0.
                Int64 multNo = (rootTabItem.Tag != null) ? (Int64)rootTabItem.Tag : 0;
                Int64 lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNumeric, multNo, formNo);
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_4S_1;
                if (form != null)
                {
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_4S_1;
                }
            }
        }    
        public void CanvasUnloaded(System.Object sender, RoutedEventArgs e)
        {
            // With that dialog open, the static form is kept unchanged.
            if (GuideInstallningar.isDialogOpen == true)
                return; 
            form = GeneralFunctions.OnUnloaded(form) as P_4S_1;
        }

	    public P_4S_1 ActiveForm
        {
            get{return form;}
            set{form = value;}
        }
        
        static FormModel model;
        public FormModel Model
        {
            get { return P_4S_1_Init.model; }
            set { P_4S_1_Init.model = value; }
        }
    }
}
