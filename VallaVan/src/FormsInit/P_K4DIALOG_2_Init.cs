/*
 * Connects a dialog canvas's load and unload events to one form instance held in static fields
 * shared by every instance of this dictionary. On load, CanvasLoaded looks up a worksheet number
 * from the first two underscore-separated parts of the canvas name and adds 5 to its thousandfold
 * value to get the form tag. GeneralFunctions.K4_OnLoaded receives that tag together with the
 * stored form and returns the form to keep. On unload, GeneralFunctions.OnUnloaded decides what
 * remains stored.
 */
using System.Windows;
using System.Windows.Controls;
using WorksheetInit;

namespace FormsInit
{
    public partial class P_K4DIALOG_2_Init : ResourceDictionary
    {
        /// <summary>
        /// CanvasLoaded reads this value, so set MultNo before the canvas loads; until then it is
        /// 0.
        /// </summary>
        private static long multNo;
        private static CoreFormModel.FormModel model;
        private static Forms.P_K4DIALOG_2 form = null;

        public P_K4DIALOG_2_Init()
        {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            Canvas canvas = sender as Canvas;
            CoreInfo.CoreInfo cInfo = CoreInfo.ApplicationInfo.FormInfo;
            // The canvas name needs at least one underscore, since index [1] is read below.
            string parentName = canvas.Name.Split('_')[0];
            long worksheetNo = cInfo.GetWorksheetNo(parentName + "_" + canvas.Name.Split('_')[1]);
            // Worksheet 225 gives tag 225005, which keeps this dialog apart from the one tagged
            // with the bare thousandfold value.
            long formNoTag = (worksheetNo * 1000) + 5;
            long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNoTag);

            form = GeneralFunctions.K4_OnLoaded(formNoTag, multNo, lastFocusedElement, form, sender, e) as Forms.P_K4DIALOG_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = GeneralFunctions.OnUnloaded(form) as Forms.P_K4DIALOG_2;
        }

        public long MultNo
        {
            get { return multNo; }
            set { multNo = value; }
        }

        public Forms.P_K4DIALOG_2 ActiveForm
        {
            get { return form; }
            // Setting this replaces the shared form that the next load or unload hands on.
            set { form = value; }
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
