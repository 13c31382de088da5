/*
 * Hooks a canvas's Loaded and Unloaded events to the GeneralFunctions helpers for the P_BJA_2
 * form. Loading acts only under the sub tab tagged 630005. It takes the form number, with an
 * offset of 5, and the mult number from the root tab, then runs OnLoadedCreateInstance and
 * OnLoaded. Unloading calls OnUnloaded unless GuideInstallningar.isDialogOpen is set.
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
	public partial class P_BJA_2_Init : System.Windows.ResourceDictionary
	{
	    /// <summary>
	    /// Static, like model, so all instances of this dictionary share one form, handed into each
	    /// later load and unload.
	    /// </summary>
	    static P_BJA_2 form = null;
	    public void CanvasLoaded(System.Object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem tiSub = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // Int64.Parse throws if the sub tab tag is not a whole number.
            if (rootTabItem != null && Int64.Parse(tiSub.Tag.ToString()) == 630005)
            {
                Int64 worksheetNumeric = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // A worksheet number of 12, say, gives 12000 + 5 = 12005.
                Int64 formNo = (worksheetNumeric * 1000) + 5;
                // A missing root tab tag gives mult number 0.
                Int64 multNo = (rootTabItem.Tag != null) ? (Int64)rootTabItem.Tag : 0;
                Int64 lastFocusedElement = EventManager.Instance.GetLastFocusedElement(worksheetNumeric, multNo, formNo);
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_BJA_2;
                if (form != null)
                {
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_BJA_2;
                }
            }
        }    
        public void CanvasUnloaded(System.Object sender, RoutedEventArgs e)
        {
            // While that dialog is open, the static form is left untouched.
            if (GuideInstallningar.isDialogOpen == true)
                return; 
            form = GeneralFunctions.OnUnloaded(form) as P_BJA_2;
        }

	    public P_BJA_2 ActiveForm
        {
            get{return form;}
            set{form = value;}
        }
        
        static FormModel model;
        public FormModel Model
        {
            get { return P_BJA_2_Init.model; }
            set { P_BJA_2_Init.model = value; }
        }
    }
}
