/*
 * Finishes building the main window in code. InitializeComponent runs CreateLayoutElements, names
 * the control fields in a fresh name scope, places every control and then merges the template
 * dictionaries. The order matters: names are registered before PlaceLayoutElements renames form
 * entries to page names and looks ribbon tabs up with FindName. Controls that CreateLayoutElements
 * keeps only in locals are reached through layoutLocals and layoutLinks by the local's name. Form
 * menus get a generated item template that shows each MenuItemDescription as a button, which takes
 * its page name and calls ShowForm when clicked.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using ActiproSoftware.Windows.Controls.Ribbon;
using WinSkattMainClass;
using RibbonControls = ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace WinSkatt
{
    /// <summary>
    /// The main window's view in its plainest form. The window has no markup: CreateLayoutElements
    /// builds the controls and wires their handlers, and this part names them, places them in one
    /// simple layout and merges the page and tax calculation templates into the window's
    /// resources.
    /// </summary>
    public partial class WinSkattMainWindow : RibbonWindow
    {
        /// <summary>
        /// Guards InitializeComponent so a second call builds nothing twice.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// The controls CreateLayoutElements keeps in locals, by the name of the local.
        /// </summary>
        private readonly Dictionary<string, FrameworkElement> layoutLocals = new Dictionary<string, FrameworkElement>();
        /// <summary>
        /// Hyperlinks are content elements rather than FrameworkElements, so they are kept apart
        /// from layoutLocals. PlaceLayoutElements indexes this dictionary directly, which throws
        /// KeyNotFoundException for a missing name.
        /// </summary>
        private readonly Dictionary<string, Hyperlink> layoutLinks = new Dictionary<string, Hyperlink>();

        /// <summary>
        /// BeginInit and EndInit bracket all four steps, so the window's initialisation completes
        /// only after the layout and resources are in place.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            BeginInit();
            CreateLayoutElements();
            RegisterLayoutNames();
            PlaceLayoutElements();
            MergeTemplateDictionaries();
            EndInit();
        }

        /// <summary>
        /// Gives every control field its field's name and registers it in the window's name scope,
        /// as the markup compiler does for x:Name, so FindName finds it.
        /// </summary>
        private void RegisterLayoutNames()
        {
            // A new scope replaces any earlier one, so FindName finds only the names registered
            // below.
            NameScope.SetNameScope(this, new NameScope());
            foreach (FieldInfo field in typeof(WinSkattMainWindow).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // Only internal fields are named. Private fields such as layoutLocals are skipped.
                if (!field.IsAssembly)
                {
                    continue;
                }
                object element = field.GetValue(this);
                // A field still null after CreateLayoutElements gets no name, and a field holding
                // the window itself is not registered in its own scope.
                if (element == null || element == this)
                {
                    continue;
                }
                if (element is FrameworkElement)
                {
                    ((FrameworkElement)element).Name = field.Name;
                }
                else if (element is FrameworkContentElement)
                {
                    ((FrameworkContentElement)element).Name = field.Name;
                }
                else
                {
                    // Values that are neither kind of element are skipped.
                    continue;
                }
                // RegisterName throws on a name already in the scope, but field names are unique
                // within the class. FormEntry later changes the Name of some of these controls,
                // yet the registration under the field name stays, so FindName by field name still
                // works.
                RegisterName(field.Name, element);
            }
        }

        /// <summary>
        /// Merges every template dictionary of the form pages (FormsInit), the tax calculation
        /// pages (SkatteberakningsInit) and the context panel into the window's resources, where
        /// the pages, GetPanel and Restore look their templates up by key. Each dictionary loads
        /// its markup through InitializeComponent, which does nothing once it has run.
        /// </summary>
        private void MergeTemplateDictionaries()
        {
            // Every type of this assembly is scanned, so a new dictionary class in one of these
            // namespaces is merged without being listed anywhere. GeneralFormsInit and DLG_Init
            // are taken as well.
            foreach (Type type in typeof(WinSkattMainWindow).Assembly.GetTypes())
            {
                if ((type.Namespace == "FormsInit" || type.Namespace == "SkatteberakningsInit" || type.Namespace == "ContextPanel" || type.Namespace == "GeneralFormsInit" || type.Namespace == "DLG_Init")
                    && typeof(ResourceDictionary).IsAssignableFrom(type) && !type.IsAbstract
                    && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    ResourceDictionary dictionary = (ResourceDictionary)Activator.CreateInstance(type);
                    IComponentConnector markup = dictionary as IComponentConnector;
                    if (markup != null)
                    {
                        // Dictionaries that do not implement IComponentConnector are merged as
                        // they were created.
                        markup.InitializeComponent();
                    }
                    // When two merged dictionaries share a key, a lookup finds the one merged
                    // later. The merge order is the order GetTypes returns.
                    Resources.MergedDictionaries.Add(dictionary);
                }
            }
        }

        private static void AddChildren(object parent, params object[] children)
        {
            foreach (object child in children)
            {
                // Null children are skipped, so a name Local does not find simply drops out of its
                // container. Labelled, a cast or a Tag assignment on such a null would still throw
                // before reaching here.
                if (child == null)
                {
                    continue;
                }
                // A ribbon tab keeps its groups in Items; its content is the row that shows them.
                if (parent is RibbonControls.Tab)
                {
                    ((RibbonControls.Tab)parent).Items.Add((RibbonControls.Group)child);
                }
                else
                {
                    ((IAddChild)parent).AddChild(child);
                }
            }
        }

        /// <summary>
        /// Children go in in argument order, with nulls left out.
        /// </summary>
        private static StackPanel Stack(Orientation orientation, params object[] children)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = orientation;
            AddChildren(panel, children);
            return panel;
        }

        /// <summary>
        /// Returns null for a name CreateLayoutElements did not store, because TryGetValue sets
        /// element to null in that case.
        /// </summary>
        private FrameworkElement Local(string name)
        {
            FrameworkElement element;
            layoutLocals.TryGetValue(name, out element);
            return element;
        }

        /// <summary>
        /// Tag is set only when one is given, so a Tag already on the button is kept. The same
        /// button is returned, which lets calls nest inside AddChildren and FormEntry.
        /// </summary>
        private static RibbonControls.Button Labelled(RibbonControls.Button button, string label, string tag = null)
        {
            button.Label = label;
            if (tag != null)
            {
                button.Tag = tag;
            }
            return button;
        }

        /// <summary>
        /// A Hyperlink is inline content and cannot be added to a panel directly, so each one gets
        /// its own TextBlock line.
        /// </summary>
        private static TextBlock LinkLine(Hyperlink link, string text, string tag)
        {
            link.Inlines.Add(new Run(text));
            if (tag != null)
            {
                link.Tag = tag;
            }
            TextBlock line = new TextBlock();
            line.Inlines.Add(link);
            return line;
        }

        /// <summary>
        /// One file menu row, the ribbon with its tabs and the context panel on top, the status bar
        /// at the bottom, the navigation bars on the sides and the form tabs in the middle.
        /// </summary>
        private void PlaceLayoutElements()
        {
            Title = "BL Skatt";

            // File menu and quick access buttons, wrapped so that none falls outside the window.
            WrapPanel fileMenu = new WrapPanel();
            // Each cast of a Local result throws if the stored control is not a ribbon button.
            // Each third argument becomes that button's Tag.
            AddChildren(fileMenu,
                Labelled(rbNy, "Ny deklaration"),
                Labelled((RibbonControls.Button)Local("openButton1"), "Öppna", "Open"),
                Labelled((RibbonControls.Button)Local("openButton2"), "Öppna från föregående år", "OpenPrev"),
                Labelled((RibbonControls.Button)Local("openButton3"), "Öppna med guide", "OpenAdvanced"),
                Labelled(rbClose, "Stäng"),
                Labelled(rbRemove, "Ta bort"),
                Labelled(rbSave, "Spara"),
                Labelled(rbSaveAs, "Spara som"),
                Labelled(rbInternExternBackup, "Återställ säkerhetskopia"),
                Labelled(rbUSBBackup, "Säkerhetskopiera till USB"),
                Labelled((RibbonControls.Button)Local("schemalagdBackupButton"), "Schemalagd säkerhetskopiering"),
                Labelled(rbImportSIE, "Importera SIE"),
                Labelled(rbImportSRU, "Importera SRU"),
                Labelled(rbImportFAAB, "Importera FÅAB"),
                Labelled(rbImportFranFil, "Importera från annan deklaration"),
                Labelled(rbExportSRU, "Exportera SRU"),
                Labelled(rbExportBasuppgifter, "Exportera basuppgifter"),
                Labelled(rbSend, "Skicka fil"),
                Labelled(rbPrint, "Skriv ut"),
                Labelled((RibbonControls.Button)Local("quitButton"), "Avsluta"),
                Labelled(qatBtnSave, "Spara"),
                Labelled(qatBtnPrint, "Skriv ut"),
                Labelled((RibbonControls.Button)Local("calcButton"), "Miniräknare"),
                Labelled((RibbonControls.Button)Local("installningarButton"), "Inställningar"));

            // Basuppgifter
            rtBasuppgifter.Header = "Basuppgifter";
            // FormEntry runs after Labelled, so the button keeps its label and gets P_FTGSBASUPPG
            // as both Name and Tag.
            AddChildren(rgForetagsuppgifter, FormEntry(Labelled((RibbonControls.Button)Local("foretagsuppgifterButton"), "Företagsuppgifter"), "P_FTGSBASUPPG"));
            AddChildren(rgOvrigt, FormEntry(Labelled(rbAnteckningar, "Anteckningar"), "P_ANTECKNINGAR"));
            // Theme names are added as plain strings in the order ThemeManager gives them. No
            // theme is selected here.
            foreach (string theme in WinSkattMain.Instance.ThemeManager.AvailableThemes)
            {
                themeComboBox.Items.Add(theme);
            }
            AddChildren(rTabGroupInstallningar, themeComboBox);
            AddChildren(rtBasuppgifter, rgForetagsuppgifter, rgOvrigt, rTabGroupInstallningar);

            // Blanketter: the menus get their items from SetMenuItemsSource.
            rtBlanketter.Header = "Blanketter";
            AddChildren(rgBlanketthanterare1, Labelled(rbBlanketthanterare1, "Blanketthanterare"));
            AddMenus(rpbForberedandeDeklaration, "Förberedande deklaration", rmForberedandeDeklaration1);
            // The four Huvudblanketter menus and their separators go into one container,
            // rmHuvudBlanketter, which becomes the popup content as it is. Because AddMenus is not
            // used, each menu's template is set one by one below.
            AddChildren(rmHuvudBlanketter, rmHuvudBlanketter1, huvudSeparator1, rmHuvudBlanketter2, huvudSeparator2, rmHuvudBlanketter3, huvudSeparator3, rmHuvudBlanketter4);
            rbHuvudBlanketter.Label = "Huvudblanketter";
            SetMenuTemplate(rmHuvudBlanketter1);
            SetMenuTemplate(rmHuvudBlanketter2);
            SetMenuTemplate(rmHuvudBlanketter3);
            SetMenuTemplate(rmHuvudBlanketter4);
            rbHuvudBlanketter.PopupContent = rmHuvudBlanketter;
            // Separators pass through AddMenus too. The as-cast gives SetMenuTemplate null for
            // them, and it does nothing.
            AddMenus(rpbKapital, "Kapital", rmKapital1, kapitalSeparator1, rmKapital2, kapitalSeparator2, rmKapital3, kapitalSeparator3, rmKapital4, kapitalSeparator4, rmKapital5, kapitalSeparator5, rmKapital6);
            AddMenus(rpbHjalpBlanketterKapital, "Hjälpblanketter kapital", rmKapital7);
            AddMenus(rpbNaringsverksamhet, "Näringsverksamhet", rmNaringsverksamhet1, naringsSeparator1, rmNaringsverksamhet2, naringsSeparator2, rmNaringsverksamhet3, naringsSeparator3, rmNaringsverksamhet4, naringsSeparator4, rmNaringsverksamhet5);
            AddMenus(rpbHjalpBlanketter, "Hjälpblanketter", rmNaringsverksamhet6);
            AddMenus(rpbTjanst, "Tjänst", rmTjanst1);
            AddMenus(rpbAvskrivningsbilagor, "Avskrivningsbilagor", rmAvskrivninsgbilagor1);
            AddMenus(rpbBerakningsbilagor, "Beräkningsbilagor", rmBerakningsbilagor1, berakningsSeparator1, rmBerakningsbilagor2, berakningsSeparator2, rmBerakningsbilagor3, berakningsSeparator3, rmBerakningsbilagor4, berakningsSeparator4, rmBerakningsbilagor5, berakningsSeparator5, rmBerakningsbilagor6, berakningsSeparator6, rmBerakningsbilagor7, rmBerakningsbilagor8, rmBerakningsbilagor9);
            AddMenus(rpbOvrigaBilagor, "Övriga bilagor", rmOvrigaBilagor1, ovrigaSeparator1, rmOvrigaBilagor2, ovrigaSeparator2, rmOvrigaBilagor3, ovrigaSeparator3, rmOvrigaBilagor4, ovrigaSeparator4, rmOvrigaBilagor5, ovrigaSeparator5, rmOvrigaBilagor6, ovrigaSeparator6, rmOvrigaBilagor7);
            AddChildren(rgBlanketter, rpbForberedandeDeklaration, rbHuvudBlanketter, rpbKapital, rpbHjalpBlanketterKapital, rpbNaringsverksamhet, rpbHjalpBlanketter, rpbTjanst, rpbAvskrivningsbilagor, rpbBerakningsbilagor, rpbOvrigaBilagor);
            AddMenus(rpbPrelInkomstDekl, "Preliminär inkomstdeklaration", rmPrelimdeklabilagor1, premSeparator1, rmPrelimdeklabilagor2, premSeparator2, rmPrelimdeklabilagor3, premSeparator3, rmPrelimdeklabilagor4);
            AddChildren(rgSamlingsbilagor, rpbPrelInkomstDekl);
            // A tab accepts only Group children (see AddChildren), so every control reaches a tab
            // through one of its groups.
            AddChildren(rtBlanketter, rgBlanketthanterare1, rgBlanketter, rgSamlingsbilagor);

            // Beräkningar
            rtBerakningar.Header = "Beräkningar";
            AddChildren(rgSkatteberakning, Labelled(rbSkatteberakning, "Skatteberäkning"));
            AddChildren(rgKontoberakning, FormEntry(Labelled(rbKontoberakning, "Kontoberäkning"), "P_BERAKNINGSHJALP"));
            AddChildren(rgBil, Labelled(rbBil, "Bil"));
            AddChildren(rtBerakningar, rgSkatteberakning, rgKontoberakning, rgBil);

            // Värdepapper
            rtVärdepapper.Header = "Värdepapper";
            AddChildren(rgInnehav, FormEntry(Labelled(rbInnehav, "Innehav"), "P_AKTUELLPORTFOLJ"));
            // The three transaction buttons are labelled and put into the menu that the
            // Transaktioner popup shows.
            AddChildren(rmVardepapperTransaktioner, Labelled(rpbAktiermmKop, "Aktier m.m."), Labelled(rbOptionerKop, "Optioner"), Labelled(rbObligationerKop, "Obligationer"));
            AddMenus(rbTransaktioner, "Transaktioner", rmVardepapperTransaktioner);
            // After AddMenus, FormEntry also gives the popup button P_BAT as Name and Tag, so it
            // carries a page name as well as its menu.
            FormEntry(rbTransaktioner, "P_BAT");
            AddChildren(rgVardepapper, rbTransaktioner);
            rpbRapporter.Label = "Rapporter";
            rpbRapporter.PopupContent = (Stack(Orientation.Vertical, Labelled(rbVardepapperBerakning, "Beräkning"), Labelled(rbVardepapperTransaktioner, "Transaktioner")));
            AddChildren(rgVardepapperRapporter, rpbRapporter);
            AddChildren(rgVardepapperAktielista, Labelled(rbVardepapperAktielista, "Aktielista"));
            AddChildren(rtVärdepapper, rgInnehav, rgVardepapper, rgVardepapperRapporter, rgVardepapperAktielista);

            // FÅAB
            rtFaab.Header = "FÅAB";
            AddChildren(rgFoab, Labelled(rbNyttForetagFAAB, "Nytt företag"), Labelled(rbValjFAAB, "Välj företag"));
            AddChildren(rmFaabUtdelning, Labelled(rbUtdelningFAAB, "Utdelning"), Labelled(rbAnskaffningFAAB, "Anskaffning"), Labelled(rbAnskaffningIndexFAAB, "Anskaffning indexuppräknad"),
                Labelled(rbUttagnaUtdFAAB, "Uttagen utdelning"), Labelled(rbLoneunderlagFAAB, "Löneunderlag"), Labelled(rbBeskEgetKapFAAB, "Beskattat eget kapital"),
                Labelled(rbSubstansFAAB, "Substans"), Labelled(rbIngaendeVardenFAAB, "Ingående värden"));
            AddMenus(rpbUtdelningFAAB, "Utdelning", rmFaabUtdelning);
            AddChildren(rmFaabKapital, Labelled(rbKapitalFAAB, "Kapitalvinst"));
            AddMenus(rpbKapitalvinstFAAB, "Kapitalvinst", rmFaabKapital);
            AddChildren(rmFaabFRamtida, Labelled(rbUtdelningFramtidaFAAB, "Utdelning framtida år"), Labelled(rbKapitalvinstFramtidaFAAB, "Kapitalvinst framtida år"));
            AddMenus(rpbFramtidaBerakningFAAB, "Framtida beräkning", rmFaabFRamtida);
            AddChildren(rgFaabBerakningar, Labelled(rbBasuppgifterFAAB, "Basuppgifter"), rpbUtdelningFAAB, rpbKapitalvinstFAAB, rpbFramtidaBerakningFAAB);
            AddMenus(EnkelSimulering, "Enkel simulering", rmFaabSimulering1);
            AddChildren(rgFaabSimulering, EnkelSimulering);
            AddChildren(rtFaab, rgFoab, rgFaabBerakningar, rgFaabSimulering);

            // Reko
            rtReko.Header = "Reko";
            AddChildren(rgReko, FormEntry(Labelled((RibbonControls.Button)Local("rekoFormButton"), "Följebrev"), "P_FOLJEBREVREKO"), Labelled(rbCheckList, "Checklista"));
            AddChildren(rgUserInfo, FormEntry(Labelled((RibbonControls.Button)Local("userInfoFormButton"), "Användaruppgifter"), "P_ANVANDARINFO"));
            AddChildren(rtReko, rgReko, rgUserInfo);

            // Hjälp: the Online handler picks its target from the button's Tag.
            rtHjalp.Header = "Hjälp";
            Local("bookImage1").Tag = "manual";
            Local("bookImage2").Tag = "versionsnytt";
            rbPdfeBöcker.Label = "PDF-böcker";
            // The two book images tagged above become the content of the PDF book popup.
            rbPdfeBöcker.PopupContent = (Stack(Orientation.Vertical, Local("bookImage1"), Local("bookImage2")));
            rbFjarrsupport.Label = "Fjärrsupport";
            rbFjarrsupport.PopupContent = (Stack(Orientation.Vertical, Labelled((RibbonControls.Button)Local("fjarrsupportButton1"), "TeamViewer", "TeamViewer"), Labelled((RibbonControls.Button)Local("fjarrsupportButton2"), "NTR", "NTR")));
            AddChildren(rgHjalp, Labelled(rbManual, "Manual", "Manual"), Labelled(rbVersionsnytt, "Versionsnytt", "Versionsnytt"), rbPdfeBöcker,
                Labelled(rbMailSupport, "Mejla support", "Mail"), rbFjarrsupport, Labelled(rbGuides, "Guider"), Labelled((RibbonControls.Button)Local("aboutButton"), "Om programmet"));
            AddChildren(rgOnline, Labelled(rbOnline, "Online", "BLOnline"), Labelled(rbMinaSidor, "Mina sidor", "BLMinaSidor"),
                Labelled(rbFaktabanken, "Faktabanken", "Faktabanken"), Labelled(rbHamtaNyVersion, "Hämta ny version", "HamtaNyVersion"));
            AddChildren(rtHjalp, rgHjalp, rgOnline);

            // Tabs are added in this order, which is the order they show in the ribbon.
            ribbonPanel.Tabs.Add(rtBasuppgifter);
            ribbonPanel.Tabs.Add(rtBlanketter);
            ribbonPanel.Tabs.Add(rtBerakningar);
            ribbonPanel.Tabs.Add(rtVärdepapper);
            ribbonPanel.Tabs.Add(rtFaab);
            ribbonPanel.Tabs.Add(rtReko);
            ribbonPanel.Tabs.Add(rtHjalp);
            ribbonBorder.Child = ribbonPanel;

            // Context panel with previous and next form.
            AddChildren(rgContextPanel, rspContextPanel, Labelled(rbPrevious, "Föregående"), Labelled(rbNext, "Nästa"));
            // The context group goes into GroupPresenter, which the root panel docks below the
            // ribbon.
            AddChildren(GroupPresenter, rgContextPanel);

            // Left navigation bar: quick start, work flow and shortcuts.
            AddChildren(nnpSnabbstartExpander, Stack(Orientation.Vertical,
                LinkLine(layoutLinks["guideNyLink"], "Ny deklaration", null),
                LinkLine(layoutLinks["openLink1"], "Öppna deklaration", "Open"),
                LinkLine(layoutLinks["openLink2"], "Öppna med guide", "OpenAdvanced"),
                LinkLine(layoutLinks["guideSieLink"], "Importera SIE", null),
                LinkLine(_1, "", null), LinkLine(_2, "", null), LinkLine(_3, "", null), LinkLine(_4, "", null),
                Stack(Orientation.Horizontal, Local("startBookImage1"), Local("startBookImage2"))));
            // The start page book images get the same Tags as the ribbon's book images, manual and
            // versionsnytt.
            Local("startBookImage1").Tag = "manual";
            Local("startBookImage2").Tag = "versionsnytt";
            nnpSnabbstartExpander.IsExpanded = true;
            AddChildren(nnpSnabbstart, nnpSnabbstartExpander);
            // This tree entry opens P_FTGSBASUPPG, the same page as the ribbon's Företagsuppgifter
            // button, and shows the given header instead of the code.
            FormEntry(tviBasuppg, "P_FTGSBASUPPG", "Basuppgifter");
            tviArsbokslut.Header = "Årsbokslut";
            tviMallbokslut.Header = "Mall bokslut";
            tviKontoSaldoReg.Header = "Kontosaldon";
            tviAnlReg.Header = "Anläggningsregister";
            tviBilagor.Header = "Bilagor";
            tviVerifikat.Header = "Verifikat";
            tviArsredovising.Header = "Årsredovisning";
            tviMallAR.Header = "Mall årsredovisning";
            tviPersonforteckning.Header = "Personförteckning";
            tviOrtdatum.Header = "Ort och datum";
            tviOversiktRB.Header = "Översikt resultat och balans";
            tviForvaltning.Header = "Förvaltningsberättelse";
            tviNoter.Header = "Noter";
            tviFastintyg.Header = "Fastställelseintyg";
            tviRevberattelse.Header = "Revisionsberättelse";
            tviArsstammo.Header = "Årsstämmoprotokoll";
            tviPrint.Header = "Utskrift";
            // The tree is built from the leaves up: the Årsbokslut and Årsredovisning entries take
            // their children first, then the four top entries go into tvContent1.
            AddChildren(tviArsbokslut, tviMallbokslut, tviKontoSaldoReg, tviAnlReg, tviBilagor, tviVerifikat);
            AddChildren(tviArsredovising, tviMallAR, tviPersonforteckning, tviOrtdatum, tviOversiktRB, tviForvaltning, tviNoter, tviFastintyg, tviRevberattelse, tviArsstammo);
            AddChildren(tvContent1, tviBasuppg, tviArsbokslut, tviArsredovising, tviPrint);
            nnpArbetsgangHeader.Text = "Arbetsgång";
            // The header and the tree share one vertical stack, which is the expander's only
            // content.
            AddChildren(nnpArbetsgangExpander, Stack(Orientation.Vertical, nnpArbetsgangHeader, tvContent1));
            nnpArbetsgangExpander.IsExpanded = true;
            AddChildren(nnpArbetsgang, nnpArbetsgangExpander);
            // The shortcuts in the order CreateLayoutElements made them: form entries, and
            // entries 6, 10 and 11 that select a ribbon tab by its name.
            string[] shortCuts = { "P_1", "P_2", "P_3", "P_4", "P_R2", "rtBlanketter", "P_K4", "P_K10", "P_NE", "rtBerakningar", "rtVärdepapper",
                "P_K5", "P_K6", "P_K7", "P_K8", "P_N3A", "P_BAA", "P_BN6", "P_BNE", "P_BPF", "P_1200" };
            // The loop stops at the shorter of the two lists, so extra codes or extra tree items
            // are left as they are. Example: index 6 holds "P_K4", so that item gets Name and Tag
            // "P_K4" and the header "Blankett K4". Index 5 holds "rtBlanketter", so it takes that
            // tab name as its Tag and copies the tab's header.
            for (int i = 0; i < shortCuts.Length && i < tvContent2.Items.Count; i++)
            {
                // Each item must be a TreeViewItem, or the cast throws.
                TreeViewItem item = (TreeViewItem)tvContent2.Items[i];
                if (shortCuts[i].StartsWith("P_"))
                {
                    FormEntry(item, shortCuts[i], "Blankett " + shortCuts[i].Substring(2));
                }
                else
                {
                    item.Tag = shortCuts[i];
                    // FindName works here only because RegisterLayoutNames registered the tab
                    // fields first. The tab headers were set earlier in this method, so the copied
                    // text is Blanketter, Beräkningar or Värdepapper.
                    item.Header = ((RibbonControls.Tab)FindName(shortCuts[i])).Header;
                }
            }
            nnpSnabbstart.Header = "Snabbstart";
            nnpArbetsgang.Header = "Arbetsgång";
            nnpShortCut.Header = "Genvägar";
            AddChildren(nnpShortCut, tvContent2);
            AddChildren(nnbLeft, nnpSnabbstart, nnpArbetsgang, nnpShortCut);
            nnbLeft.Title = "Snabbstart";
            nnbRight.Title = "Skatteberäkning";

            // Form tabs: start page, general, forms and other.
            START.Header = "Start";
            StartPage.Header = "Startsida";
            // StartPage is the only item this method adds to a form tab control.
            start_tab.Items.Add(StartPage);
            START.Content = start_tab;
            GENERAL.Header = "Allmänt";
            GENERAL.Content = general_tab;
            FORM.Header = "Blanketter";
            FORM.Content = form_tab;
            OVRIGA.Header = "Övrigt";
            OVRIGA.Content = ovriga_tab;
            mainTabCtrl.Items.Add(START);
            mainTabCtrl.Items.Add(GENERAL);
            mainTabCtrl.Items.Add(FORM);
            mainTabCtrl.Items.Add(OVRIGA);
            // The tab control sits in TabContentInner inside tabGrid, which goes into mainGrid,
            // the last child of the root panel.
            TabContentInner.Child = mainTabCtrl;
            tabGrid.Children.Add(TabContentInner);
            mainGrid.Children.Add(tabGrid);

            // Status bar: status, templates, output, progress, zoom and worksheet appearance.
            rpbEjPaBorjad.Content = "Ej påbörjad";
            rpbPaBorjad.Content = "Påbörjad";
            rpbInlamnad.Content = "Färdig";
            rpbHosklient.Content = "Hos klient";
            rpbUnderskriven.Content = "Underskriven";
            rpbInlamnadSKV.Content = "Inlämnad till Skatteverket";
            rpbStatusPopupButton.Label = "Status";
            // The six status choices share one popup, shown as the content of the status bar's
            // sbiDatabase item.
            rpbStatusPopupButton.PopupContent = (Stack(Orientation.Vertical, rpbEjPaBorjad, rpbPaBorjad, rpbInlamnad, rpbHosklient, rpbUnderskriven, rpbInlamnadSKV));
            sbiDatabase.Content = rpbStatusPopupButton;
            rpbWorksheetAppearanceRadioButton_Bredd.Content = "Bredd";
            rpbWorksheetAppearanceRadioButton_Center.Content = "Centrerad";
            rpbWorksheetAppearanceRadioButton_Vänster.Content = "Vänster";
            rpbWorksheetAppearanceRadioButton_Höger.Content = "Höger";
            rpbWorksheetAppearancePopupButton.Label = "Utseende";
            rpbWorksheetAppearancePopupButton.PopupContent = (Stack(Orientation.Vertical, rpbWorksheetAppearanceRadioButton_Bredd, rpbWorksheetAppearanceRadioButton_Center,
                rpbWorksheetAppearanceRadioButton_Vänster, rpbWorksheetAppearanceRadioButton_Höger));
            // Every scale slider ranges from 0.5 to 2 and starts at 1. Only scaleSliderForm gets
            // buttons and a step size below.
            foreach (Slider slider in new Slider[] { scaleSliderGuideDialoger, scaleSliderMenu, scaleSliderRightNavPane, scaleSliderLeftNavPane, scaleSliderForm })
            {
                slider.Minimum = 0.5;
                slider.Maximum = 2;
                slider.Value = 1;
                slider.Width = 80;
            }
            scaleSliderFormZoomOutButton.Content = "-";
            // The buttons send the slider's own DecreaseSmall and IncreaseSmall commands to
            // scaleSliderForm, so each click moves it by its SmallChange.
            scaleSliderFormZoomOutButton.Command = Slider.DecreaseSmall;
            scaleSliderFormZoomOutButton.CommandTarget = scaleSliderForm;
            scaleSliderFormZoomInButton.Content = "+";
            scaleSliderFormZoomInButton.Command = Slider.IncreaseSmall;
            scaleSliderFormZoomInButton.CommandTarget = scaleSliderForm;
            // With a step of 0.1, one click down from 1 gives 0.9. Five clicks down reach the
            // minimum 0.5 and ten clicks up reach the maximum 2, where the slider stops.
            scaleSliderForm.SmallChange = 0.1;
            // All five sliders go into the zoom status item, not only the form slider.
            sbiZoom.Content = Stack(Orientation.Horizontal, tbScaleSliderInfoText, scaleSliderFormZoomOutButton, scaleSliderForm, scaleSliderFormZoomInButton, tbScaleSliderPercentText,
                scaleSliderMenu, scaleSliderLeftNavPane, scaleSliderRightNavPane, scaleSliderGuideDialoger);
            BotManagerProgressBar.Width = 100;
            StatusBar statusBar = new StatusBar();
            // AddChildren goes through IAddChild, so these controls become status bar items in the
            // order given.
            AddChildren(statusBar, companyNameAndRakenArText, sbiDatabase, bokslutbasmallText, arsredovisningbasmallText, SB_Output,
                BotManagerProgressBar, BotManagerProgressBarText, sbiZoom, rpbWorksheetAppearancePopupButton);

            DockPanel root = new DockPanel();
            DockPanel.SetDock(fileMenu, Dock.Top);
            DockPanel.SetDock(ribbonBorder, Dock.Top);
            DockPanel.SetDock(GroupPresenter, Dock.Top);
            DockPanel.SetDock(statusBar, Dock.Bottom);
            DockPanel.SetDock(nnbLeft, Dock.Left);
            DockPanel.SetDock(nnbRight, Dock.Right);
            // A DockPanel gives each child its edge in the order children are added. The three top
            // rows and the status bar span the full width, the navigation bars fill the height
            // between them, and mainGrid, added last, fills the rest.
            AddChildren(root, fileMenu, ribbonBorder, GroupPresenter, statusBar, nnbLeft, nnbRight, mainGrid);
            Content = root;
        }

        private void SetMenuTemplate(RibbonControls.Menu menu)
        {
            // Skips null, which AddMenus passes for separators, and skips a menu that already has
            // a template, so calling it twice on the same menu does nothing.
            if (menu == null || menu.ItemTemplate != null)
            {
                return;
            }
            // Each menu item is shown as a ribbon button built from this factory. Its bindings
            // read the item's Label into the content, its Name into the Tag, and its IsEnabled.
            FrameworkElementFactory button = new FrameworkElementFactory(typeof(RibbonControls.Button));
            button.SetBinding(ContentControl.ContentProperty, new Binding("Label"));
            button.SetBinding(FrameworkElement.TagProperty, new Binding("Name"));
            button.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled"));
            // The factory attaches both handlers to every button it builds. MenuItemClick is the
            // one that opens the form.
            button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(MenuItemClick));
            button.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(Button_Loaded));
            // Setting ItemTemplate is what the check at the top finds on a later call.
            menu.ItemTemplate = new DataTemplate { VisualTree = button };
        }

        /// <summary>
        /// A form menu entry opens its form: the button takes the page name of its entry as its
        /// Name, which is what ShowForm reads the form number from.
        /// </summary>
        private void MenuItemClick(object sender, RoutedEventArgs e)
        {
            // The sender is the generated button, and its DataContext is the menu item it shows.
            FrameworkElement button = (FrameworkElement)sender;
            MenuItemDescription item = button.DataContext as MenuItemDescription;
            // A DataContext of any other type makes the click do nothing.
            if (item != null)
            {
                // The Name is set on each click, just before ShowForm reads it from the sender.
                button.Name = item.Name;
                ShowForm(sender, e);
            }
        }

        /// <summary>
        /// Names a control or tree entry after the form it opens ("P_" and the form code), as
        /// ShowForm, ShowDialog and the tree's selection read it.
        /// </summary>
        private static T FormEntry<T>(T element, string pageName, string header = null) where T : FrameworkElement
        {
            // Name and Tag both hold the page name, so code reading either one finds the same form
            // code.
            element.Name = pageName;
            element.Tag = pageName;
            HeaderedItemsControl treeItem = element as HeaderedItemsControl;
            if (treeItem != null)
            {
                // A tree entry given no header shows the code without its "P_", so "P_NE" shows
                // "NE". pageName needs at least two characters for Substring(2).
                treeItem.Header = header ?? pageName.Substring(2);
            }
            return element;
        }

        /// <summary>
        /// Fills a popup button with its menus, each with the template that shows a
        /// MenuItemDescription as a button opening its form through ShowForm.
        /// </summary>
        private void AddMenus(RibbonControls.PopupButton popupButton, string label, params FrameworkElement[] menus)
        {
            popupButton.Label = label;
            foreach (FrameworkElement menu in menus)
            {
                SetMenuTemplate(menu as RibbonControls.Menu);
            }
            // A single menu becomes the popup content itself. Several menus go into a vertical
            // stack, with the menus array passed on whole as Stack's children.
            popupButton.PopupContent = menus.Length == 1 ? menus[0] : Stack(Orientation.Vertical, menus);
        }
    }
}
