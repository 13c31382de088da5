using System.Windows;
using System.Windows.Controls;

using CoreInfo;
using CoreEventManager;
using WorksheetInit;

using WinSkattMainClass;

using CoreMainForm;

namespace FormsInit
{
	public partial class P_BJA_8_Init : ResourceDictionary
	{
		/// <summary>
		/// Hjälpvariabel för att komma åt form från andra sidor av koden
		/// </summary>
		static Forms.P_BJA_8 form = null;

		/// <summary>
		/// The constructor is empty because all state is in the static fields, which every instance
		/// of this dictionary shares.
		/// </summary>
		public P_BJA_8_Init()
		{
		}

		/// <summary>
		/// Metod som sätter i gång allt vid start av blankett. 
		/// Fångar upp event:et från xaml-koden genom RoutedEventHandler(CanvasLoaded) ,
		/// Metoden har fyra huvuduppgifter som den ska klara av:
		///		1. kolla om fliken som är kopplad till objektet aktiverats,
		///		2. om aktiverad kolla sen om ett objekt inte redan har skapats -> skapa ny instans,
		///		3. definiera våran hjälpvariabel till det nya objektet, 
		///		4. skicka allt vidare för initiering i P_BJA_8!!!
		/// </summary>
		/// <param name="sender">Referens till som skickat förfrågan(blanketten).</param>
		/// <param name="e">Parametrar som skickats med.</param>
		public void CanvasLoaded(object sender, RoutedEventArgs e)
		{
            // Kolla om fliken som form ska appliceras på är aktiverad
            TabItem activeRootTab = WinSkattMain.Instance.GetRootTabItem();
            TabItem activeSubTab = WinSkattMain.Instance.GetSubTabItem();

            // This only runs when a root tab exists and the sub-tab's tag parses to 630035.
            // Otherwise the page loads without a form. long.Parse throws if the tag text is not a
            // number.
            if (activeRootTab != null && long.Parse(activeSubTab.Tag.ToString()) == 630035)
            {
                long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(activeRootTab.Name);
                // The page number is added to the worksheet number times 1000. For example,
                // worksheetNo 630 gives formNo 630035.
                long formNo = (worksheetNo * 1000) + 35;

                // Hämta id för huvudobjektet
                long multNo = activeRootTab.Tag != null ? (long)activeRootTab.Tag : 0;

                // Hämta last focused to skicka som parameter
                long lastFocusedElement = CoreEventManager.EventManager.Instance.GetLastFocusedElement(worksheetNo, multNo, formNo);

                // Kolla om instans av formulär inte redan är skapad
                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as Forms.P_BJA_8;
                // The as-cast leaves form null if the returned object is null or of another type.
                // In that case OnLoaded is skipped.
                if (form != null)
                {
                    // Skickar vidare taggar och last focused element till OnLoaded
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastFocusedElement, form, sender, e) as Forms.P_BJA_8;
                }
            }
		}

		/// <summary>
		/// Metod som kallas när formuläret stängs av - lämnar över objektet till OnUnloaded om ingen dialog är öppen.
		/// </summary>
		/// <param name="sender">Referens till som skickat förfrågan (blanketten)</param>
		/// <param name="e">Tillhörande parametrar</param>
		public void CanvasUnloaded(object sender, RoutedEventArgs e)
		{
            // While the settings dialog is open, this unload does not hand the form to OnUnloaded.
            // The static reference stays as it was.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) return;
			// Dela informationen vidare till metoden OnUnloaded
			form = GeneralFunctions.OnUnloaded(form) as Forms.P_BJA_8;
		}

		/// <summary>
		/// Get och Set för att komma åt våran referens till form eftersom 
		/// metoden CanvasLoaded i xaml-koden skapar en lokal instans av objektet 
		/// </summary>
		public Forms.P_BJA_8 ActiveForm
		{
			get { return form; }
			// Setting this replaces the static reference that the next load and unload use.
			set { form = value; }
		}

		// -----------------------------------------------------------------
		/// <summary>
		/// Get och Set för formulärets modell
		/// </summary>
		static CoreFormModel.FormModel model;
		/// <summary>
		/// The backing field is static, so one model is shared by all instances of this class.
		/// </summary>
		public CoreFormModel.FormModel Model
		{
			get { return model; }
			set { model = value; }
		}

    }
}
