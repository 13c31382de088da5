using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Forms;
using WorksheetInit;
using WinSkatt.Guides.VerktygInstallningar;

namespace FormsInit
{
    /// <summary>
    /// Interaction logic for P_BPJ_2.xaml
    /// </summary>
    public partial class P_BPJ_2_Init
    {
        /// <summary>
        /// Static, so every instance of this class shares one form; it stays set between canvas
        /// loads until CanvasUnloaded or the ActiveForm setter replaces it.
        /// </summary>
        private static P_BPJ_2 form = null;

        /// <summary>
        /// Runs on every canvas load and only builds the form when the active sub-tab is the one
        /// this form belongs to.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {


                TabItem activeRootTab = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
                TabItem activeSubTab = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
                //static form är satt tidigare i mainclassen, när man trycker på det aktuella blanketten
                //Mainclassen har också satt subfliken och root fliken, för att kontrollera att man
                //lägger blanketten i rätt flik
                if (activeRootTab != null && (long.Parse(activeSubTab.Tag.ToString()) == 616005) )
                {

                    long worksheetNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(activeRootTab.Name);
                    // This second page is offset by 5 on the same worksheet, so worksheet 12 gives
                    // page number 12005 instead of 12000.
                    long formNo = (worksheetNo * 1000)+5;
                    // Tag is unboxed straight to long, so a root-tab Tag holding an int or any
                    // other non-long value throws here; a null Tag counts as mult number 0.
                    long multNo = (activeRootTab.Tag != null) ? (long)activeRootTab.Tag : 0;
                    long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                    // The current static form goes in, and a result that is not a P_BPJ_2 comes
                    // back as null, which skips OnLoaded.
                    form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_BPJ_2;
                    if (form != null)
                        form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as P_BPJ_2;
                }
         
        }

        /// <summary>
        /// While the settings dialog is open the form is kept, so closing the dialog returns to the
        /// same instance.
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            if (GuideInstallningar.isDialogOpen)
                return;

            form = GeneralFunctions.OnUnloaded(form) as P_BPJ_2;
        }

        //form är satt till NULL i Mainclassen, alltså har vi inte instansierat okså är det null
        public P_BPJ_2 ActiveForm
        {
            get { return form; }
            set { form = value; }

        }


        private static CoreFormModel.FormModel model;
        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }

    }
}
