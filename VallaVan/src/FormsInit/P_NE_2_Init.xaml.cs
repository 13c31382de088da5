using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CoreInfo;
using System.Windows;
using System.Windows.Controls;
using WorksheetInit;

namespace FormsInit
{
    public partial class P_NE_2_Init : ResourceDictionary
    {
        /// <summary>
        /// Static, so every instance of this dictionary shares one form. Loaded passes it back in
        /// to be rebuilt and Unloaded replaces it.
        /// </summary>
        private static Forms.P_NE_2 form = null;
        private static CoreFormModel.FormModel model = null;

        public P_NE_2_Init()
        {
        }

        /// <summary>
        /// När forumläret öppnas i tabben sparas formuläret i global variabel.
        /// 
        /// Körs alltid
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {

            TabItem Flik = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();

            TabItem tabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();
            // Only the sub-tab whose Tag parses to 187005 builds this form. Tag must be non-null
            // and numeric or long.Parse throws. FormNr is WsNr * 1000 + 5, e.g. WsNr 187 gives
            // 187005, the value checked here. Flik.Tag must box a long for the unboxing cast, and
            // null yields 0. The "as" casts give null on a wrong type, and that skips OnLoaded.
            // The last focused element is read before the rebuild and applied after the grid is
            // filled.
            if (Flik != null && long.Parse(tabItem.Tag.ToString()) == 187005)
            {

                //Hämtar blankettens orginalnr Ex: 2600 = blankett 2
                long WsNr = ApplicationInfo.FormInfo.GetWorksheetNo(Flik.Name);

                //Hämtar blankettens projketnr Ex: 2600/1000+5 för blankett 2:1
                long FormNr = WsNr * 1000 + 5;

                //The mult number from the root tab's Tag; 0 when it has none.
                long multNo = Flik.Tag != null ? (long)Flik.Tag : 0;

                //Hämtar filschemats informationsnr i den aktuella tabben
                long LastFocusedElement = EventManager.Instance.GetLastFocusedElement(WsNr, multNo, FormNr);

                //Skapar på nytt formuläret i den aktuella tabben
                form = GeneralFunctions.OnLoadedCreateInstance(FormNr, multNo, form, sender) as Forms.P_NE_2;

                //Kontrollerar on formuläret har skapats eller ej
                if (form != null)
                {
                    //Fyller grid med innehåll först, innan filschemats informationsnr används.
                    form = GeneralFunctions.OnLoaded(FormNr, multNo, LastFocusedElement, form, sender, e) as Forms.P_NE_2;

                }
            }

        }

        /// <summary>
        /// Körs alltid
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While the settings dialog is open the form is kept, so returning to the tab finds it
            // intact.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen == true)
            {
                return;
            }

            // The result replaces the static field, so later loads see what OnUnloaded returned.
            form = GeneralFunctions.OnUnloaded(form) as Forms.P_NE_2;

        }

        /**** PROPERTIES ****/
        public Forms.P_NE_2 ActiveForm
        {
            get { return form; }
            set { form = value; }
        }

        public CoreFormModel.FormModel Model
        {
            get { return model; }
            set { model = value; }
        }
    }
}
