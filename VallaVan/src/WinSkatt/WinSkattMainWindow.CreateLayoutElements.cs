/*
 * Builds the main window's controls in code: it hooks the window's own events, then creates the
 * ribbon's application menu, quick access toolbar and tabs, the left and right navigation bars,
 * the nested tab area, the status bar and the zoom sliders, attaching click, selection and value
 * handlers as it goes. Controls that other code reaches later go into the internal fields; the
 * rest are created as locals and passed by name into layoutLocals or layoutLinks. Many controls
 * share one handler, so those handlers must tell their callers apart by the sender. Apart from
 * filling tvContent2, the method only constructs controls and subscribes handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Timers;
using System.Windows.Forms;
using System.Security.Cryptography;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Navigation;
using CoreCommonTypes;
using CoreMain;
using CoreInfo;
using CoreTableModel;
using CorePrintEngine;
using CoreMainForm;
using CoreFileSerializer;
using CoreFormModel;
using CoreConversionManager;
using CoreBotManager;
using CoreFormMode;
using RibbonControls = ActiproSoftware.Windows.Controls.Ribbon.Controls;
using WpfControls = System.Windows.Controls;

namespace WinSkatt
{
    public partial class WinSkattMainWindow : RibbonWindow
	{
        /// <summary>
        /// Refers to this window itself once CreateLayoutElements has run, so any subscription or
        /// lookup made through this field reaches the same instance as this.
        /// </summary>
        internal WinSkattMainWindow WinSkatt;
        /// <summary>
        /// Both borders are created empty in CreateLayoutElements, with no child, size or handler,
        /// so whatever they show is set elsewhere.
        /// </summary>
        internal WpfControls.Border ribbonBorder;
        internal WpfControls.Border TabContentInner;
        /// <summary>
        /// The Actipro Ribbon that carries the application menu, the quick access toolbar and every
        /// ribbon tab; only its application-button double-click and its minimized-state change are
        /// wired to this window.
        /// </summary>
        internal ActiproSoftware.Windows.Controls.Ribbon.Ribbon ribbonPanel;
        /// <summary>
        /// Application menu commands that need a field; the three Open buttons, the
        /// scheduled-backup button and the quit button are reachable only through layoutLocals.
        /// </summary>
        internal RibbonControls.Button rbNy;
        internal RibbonControls.Button rbClose;
        internal RibbonControls.Button rbRemove;
        internal RibbonControls.Button rbSave;
        internal RibbonControls.Button rbSaveAs;
        internal RibbonControls.Button rbInternExternBackup;
        internal RibbonControls.Button rbUSBBackup;
        internal RibbonControls.Button rbImportSIE;
        internal RibbonControls.Button rbImportSRU;
        internal RibbonControls.Button rbImportFAAB;
        internal RibbonControls.Button rbImportFranFil;
        internal RibbonControls.Button rbExportSRU;
        internal RibbonControls.Button rbExportBasuppgifter;
        internal RibbonControls.Button rbSend;
        internal RibbonControls.Button rbPrint;
        /// <summary>
        /// These toolbar buttons run the same Save and Print handlers as rbSave and rbPrint, so a
        /// change to either handler affects both entry points.
        /// </summary>
        internal RibbonControls.Button qatBtnSave;
        internal RibbonControls.Button qatBtnPrint;
        /// <summary>
        /// Created with no handler; as a WPF ProgressBar it starts at Minimum 0, Maximum 100 and
        /// Value 0 until other code sets it.
        /// </summary>
        internal WpfControls.ProgressBar BotManagerProgressBar;
        internal WpfControls.TextBlock BotManagerProgressBarText;
        /// <summary>
        /// Basuppgifter tab fields; foretagsuppgifterButton in the same group has no field and is
        /// held in layoutLocals instead.
        /// </summary>
        internal RibbonControls.Tab rtBasuppgifter;
        internal RibbonControls.Group rgForetagsuppgifter;
        internal RibbonControls.Group rgOvrigt;
        internal RibbonControls.Button rbAnteckningar;
        internal RibbonControls.Group rTabGroupInstallningar;
        /// <summary>
        /// Its SelectionChanged runs OnThemeComboBoxSelectionChanged for any selection change,
        /// whether made by the user or set from code.
        /// </summary>
        internal WpfControls.ComboBox themeComboBox;
        internal RibbonControls.Tab rtBlanketter;
        internal RibbonControls.Group rgBlanketthanterare1;
        internal RibbonControls.Button rbBlanketthanterare1;
        internal RibbonControls.Group rgBlanketter;
        /// <summary>
        /// Blanketter popup fields, created in declaration order. rbHuvudBlanketter has four menus
        /// and three separators, rpbKapital six menus and five separators, rpbNaringsverksamhet
        /// five menus and four separators, rpbBerakningsbilagor nine menus and six separators,
        /// rpbOvrigaBilagor seven menus and six separators, and rpbPrelInkomstDekl four menus and
        /// three separators.
        /// </summary>
        internal RibbonControls.PopupButton rpbForberedandeDeklaration;
        internal RibbonControls.Menu rmForberedandeDeklaration1;
        internal RibbonControls.PopupButton rbHuvudBlanketter;
        /// <summary>
        /// A plain WPF StackPanel, unlike the RibbonControls.Menu fields around it that share its
        /// name stem.
        /// </summary>
        internal WpfControls.StackPanel rmHuvudBlanketter;
        internal RibbonControls.Menu rmHuvudBlanketter1;
        internal RibbonControls.Separator huvudSeparator1;
        internal RibbonControls.Menu rmHuvudBlanketter2;
        internal RibbonControls.Separator huvudSeparator2;
        internal RibbonControls.Menu rmHuvudBlanketter3;
        internal RibbonControls.Separator huvudSeparator3;
        internal RibbonControls.Menu rmHuvudBlanketter4;
        internal RibbonControls.PopupButton rpbKapital;
        internal RibbonControls.Menu rmKapital1;
        internal RibbonControls.Separator kapitalSeparator1;
        internal RibbonControls.Menu rmKapital2;
        internal RibbonControls.Separator kapitalSeparator2;
        internal RibbonControls.Menu rmKapital3;
        internal RibbonControls.Separator kapitalSeparator3;
        internal RibbonControls.Menu rmKapital4;
        internal RibbonControls.Separator kapitalSeparator4;
        internal RibbonControls.Menu rmKapital5;
        internal RibbonControls.Separator kapitalSeparator5;
        internal RibbonControls.Menu rmKapital6;
        internal RibbonControls.PopupButton rpbHjalpBlanketterKapital;
        internal RibbonControls.Menu rmKapital7;
        internal RibbonControls.PopupButton rpbNaringsverksamhet;
        internal RibbonControls.Menu rmNaringsverksamhet1;
        internal RibbonControls.Separator naringsSeparator1;
        internal RibbonControls.Menu rmNaringsverksamhet2;
        internal RibbonControls.Separator naringsSeparator2;
        internal RibbonControls.Menu rmNaringsverksamhet3;
        internal RibbonControls.Separator naringsSeparator3;
        internal RibbonControls.Menu rmNaringsverksamhet4;
        internal RibbonControls.Separator naringsSeparator4;
        internal RibbonControls.Menu rmNaringsverksamhet5;
        internal RibbonControls.PopupButton rpbHjalpBlanketter;
        internal RibbonControls.Menu rmNaringsverksamhet6;
        internal RibbonControls.PopupButton rpbTjanst;
        internal RibbonControls.Menu rmTjanst1;
        internal RibbonControls.PopupButton rpbAvskrivningsbilagor;
        internal RibbonControls.Menu rmAvskrivninsgbilagor1;
        internal RibbonControls.PopupButton rpbBerakningsbilagor;
        internal RibbonControls.Menu rmBerakningsbilagor1;
        internal RibbonControls.Separator berakningsSeparator1;
        internal RibbonControls.Menu rmBerakningsbilagor2;
        internal RibbonControls.Separator berakningsSeparator2;
        internal RibbonControls.Menu rmBerakningsbilagor3;
        internal RibbonControls.Separator berakningsSeparator3;
        internal RibbonControls.Menu rmBerakningsbilagor4;
        internal RibbonControls.Separator berakningsSeparator4;
        internal RibbonControls.Menu rmBerakningsbilagor5;
        internal RibbonControls.Separator berakningsSeparator5;
        internal RibbonControls.Menu rmBerakningsbilagor6;
        internal RibbonControls.Separator berakningsSeparator6;
        internal RibbonControls.Menu rmBerakningsbilagor7;
        internal RibbonControls.Menu rmBerakningsbilagor9;
        internal RibbonControls.Menu rmBerakningsbilagor8;
        internal RibbonControls.PopupButton rpbOvrigaBilagor;
        internal RibbonControls.Menu rmOvrigaBilagor1;
        internal RibbonControls.Separator ovrigaSeparator1;
        internal RibbonControls.Menu rmOvrigaBilagor2;
        internal RibbonControls.Separator ovrigaSeparator2;
        internal RibbonControls.Menu rmOvrigaBilagor3;
        internal RibbonControls.Separator ovrigaSeparator3;
        internal RibbonControls.Menu rmOvrigaBilagor4;
        internal RibbonControls.Separator ovrigaSeparator4;
        internal RibbonControls.Menu rmOvrigaBilagor5;
        internal RibbonControls.Separator ovrigaSeparator5;
        internal RibbonControls.Menu rmOvrigaBilagor6;
        internal RibbonControls.Separator ovrigaSeparator6;
        internal RibbonControls.Menu rmOvrigaBilagor7;
        internal RibbonControls.Group rgSamlingsbilagor;
        internal RibbonControls.PopupButton rpbPrelInkomstDekl;
        internal RibbonControls.Menu rmPrelimdeklabilagor1;
        internal RibbonControls.Separator premSeparator1;
        internal RibbonControls.Menu rmPrelimdeklabilagor2;
        internal RibbonControls.Separator premSeparator2;
        internal RibbonControls.Menu rmPrelimdeklabilagor3;
        internal RibbonControls.Separator premSeparator3;
        internal RibbonControls.Menu rmPrelimdeklabilagor4;
        internal RibbonControls.Tab rtBerakningar;
        internal RibbonControls.Group rgSkatteberakning;
        internal RibbonControls.Button rbSkatteberakning;
        internal RibbonControls.Group rgKontoberakning;
        internal RibbonControls.Button rbKontoberakning;
        internal RibbonControls.Group rgBil;
        internal RibbonControls.Button rbBil;
        /// <summary>
        /// The identifier uses a non-ASCII letter, which C# accepts; code that refers to this tab
        /// must spell it with that same letter.
        /// </summary>
        internal RibbonControls.Tab rtVärdepapper;
        internal RibbonControls.Group rgInnehav;
        internal RibbonControls.Button rbInnehav;
        internal RibbonControls.Group rgVardepapper;
        internal RibbonControls.PopupButton rbTransaktioner;
        internal RibbonControls.Menu rmVardepapperTransaktioner;
        /// <summary>
        /// Declared as a plain Button, not a PopupButton, and its Click runs ClickedValjBefintligt.
        /// </summary>
        internal RibbonControls.Button rpbAktiermmKop;
        internal RibbonControls.Button rbOptionerKop;
        internal RibbonControls.Button rbObligationerKop;
        internal RibbonControls.Group rgVardepapperRapporter;
        internal RibbonControls.PopupButton rpbRapporter;
        /// <summary>
        /// These two buttons and rbVardepapperAktielista all run PrintVardepapper, so that handler
        /// must pick the report from its sender.
        /// </summary>
        internal RibbonControls.Button rbVardepapperBerakning;
        internal RibbonControls.Button rbVardepapperTransaktioner;
        internal RibbonControls.Group rgVardepapperAktielista;
        internal RibbonControls.Button rbVardepapperAktielista;
        internal RibbonControls.Tab rtFaab;
        internal RibbonControls.Group rgFoab;
        /// <summary>
        /// The handler names on this tab do not follow the button names: rbValjFAAB runs
        /// ClickedBasuppgifterFAAB and rbBasuppgifterFAAB runs ClickedRedigeraFAAB, so trace a
        /// button's action through its subscription in CreateLayoutElements.
        /// </summary>
        internal RibbonControls.Button rbNyttForetagFAAB;
        internal RibbonControls.Button rbValjFAAB;
        internal RibbonControls.Group rgFaabBerakningar;
        internal RibbonControls.Button rbBasuppgifterFAAB;
        internal RibbonControls.PopupButton rpbUtdelningFAAB;
        internal RibbonControls.Menu rmFaabUtdelning;
        /// <summary>
        /// Eleven FAAB buttons, from rbUtdelningFAAB to rbKapitalvinstFramtidaFAAB, share
        /// ShowFormFaab, which must read the sender to choose the form.
        /// </summary>
        internal RibbonControls.Button rbUtdelningFAAB;
        internal RibbonControls.Button rbAnskaffningFAAB;
        internal RibbonControls.Button rbAnskaffningIndexFAAB;
        internal RibbonControls.Button rbUttagnaUtdFAAB;
        internal RibbonControls.Button rbLoneunderlagFAAB;
        internal RibbonControls.Button rbBeskEgetKapFAAB;
        internal RibbonControls.Button rbSubstansFAAB;
        internal RibbonControls.Button rbIngaendeVardenFAAB;
        internal RibbonControls.PopupButton rpbKapitalvinstFAAB;
        internal RibbonControls.Menu rmFaabKapital;
        internal RibbonControls.Button rbKapitalFAAB;
        internal RibbonControls.PopupButton rpbFramtidaBerakningFAAB;
        internal RibbonControls.Menu rmFaabFRamtida;
        internal RibbonControls.Button rbUtdelningFramtidaFAAB;
        internal RibbonControls.Button rbKapitalvinstFramtidaFAAB;
        internal RibbonControls.Group rgFaabSimulering;
        internal RibbonControls.PopupButton EnkelSimulering;
        internal RibbonControls.Menu rmFaabSimulering1;
        internal RibbonControls.Tab rtReko;
        internal RibbonControls.Group rgReko;
        internal RibbonControls.Button rbCheckList;
        internal RibbonControls.Group rgUserInfo;
        internal RibbonControls.Tab rtHjalp;
        internal RibbonControls.Group rgHjalp;
        /// <summary>
        /// Nine controls run the Online handler: the five Button fields of rgHjalp and rgOnline
        /// other than rbGuides, rbMailSupport, and the two remote-support buttons held in
        /// layoutLocals.
        /// </summary>
        internal RibbonControls.Button rbManual;
        internal RibbonControls.Button rbVersionsnytt;
        internal RibbonControls.PopupButton rbPdfeBöcker;
        internal RibbonControls.Button rbMailSupport;
        internal RibbonControls.PopupButton rbFjarrsupport;
        internal RibbonControls.Button rbGuides;
        internal RibbonControls.Group rgOnline;
        internal RibbonControls.Button rbOnline;
        internal RibbonControls.Button rbMinaSidor;
        internal RibbonControls.Button rbFaktabanken;
        internal RibbonControls.Button rbHamtaNyVersion;
        /// <summary>
        /// The field has the same name as its type; in a context that needs a type, such as new
        /// GroupPresenter(), C# resolves the name to the type.
        /// </summary>
        internal GroupPresenter GroupPresenter;
        internal RibbonControls.Group rgContextPanel;
        internal RibbonControls.StackPanel rspContextPanel;
        /// <summary>
        /// Previous and Next are wired to these two buttons only.
        /// </summary>
        internal RibbonControls.Button rbPrevious;
        internal RibbonControls.Button rbNext;
        internal WpfControls.Grid mainGrid;
        internal NavigationBar nnbLeft;
        internal NavigationPane nnpSnabbstart;
        internal AnimatedExpander nnpSnabbstartExpander;
        /// <summary>
        /// Hyperlinks whose Click runs Open, the same handler as the three Open buttons and
        /// openLink1 and openLink2.
        /// </summary>
        internal System.Windows.Documents.Hyperlink _1;
        internal System.Windows.Documents.Hyperlink _2;
        internal System.Windows.Documents.Hyperlink _3;
        internal System.Windows.Documents.Hyperlink _4;
        internal NavigationPane nnpArbetsgang;
        internal AnimatedExpander nnpArbetsgangExpander;
        internal ImageTextInfo nnpArbetsgangHeader;
        /// <summary>
        /// Of the tree items below, tviArsbokslut and tviArsredovising get no handler in
        /// CreateLayoutElements, tviPrint runs PreviewMouseLeftButtonDownTreeViewPrint, and the
        /// other fifteen run TreeViewItem_ShowForm.
        /// </summary>
        internal WpfControls.TreeView tvContent1;
        internal WpfControls.TreeViewItem tviBasuppg;
        internal WpfControls.TreeViewItem tviArsbokslut;
        internal WpfControls.TreeViewItem tviMallbokslut;
        internal WpfControls.TreeViewItem tviKontoSaldoReg;
        internal WpfControls.TreeViewItem tviAnlReg;
        internal WpfControls.TreeViewItem tviBilagor;
        internal WpfControls.TreeViewItem tviVerifikat;
        internal WpfControls.TreeViewItem tviArsredovising;
        internal WpfControls.TreeViewItem tviMallAR;
        internal WpfControls.TreeViewItem tviPersonforteckning;
        internal WpfControls.TreeViewItem tviOrtdatum;
        internal WpfControls.TreeViewItem tviOversiktRB;
        internal WpfControls.TreeViewItem tviForvaltning;
        internal WpfControls.TreeViewItem tviNoter;
        internal WpfControls.TreeViewItem tviFastintyg;
        internal WpfControls.TreeViewItem tviRevberattelse;
        internal WpfControls.TreeViewItem tviArsstammo;
        internal WpfControls.TreeViewItem tviPrint;
        internal NavigationPane nnpShortCut;
        /// <summary>
        /// Filled with 21 items in CreateLayoutElements; the items are not kept in fields and are
        /// reachable only through tvContent2.Items.
        /// </summary>
        internal WpfControls.TreeView tvContent2;
        internal WpfControls.Grid tabGrid;
        /// <summary>
        /// The outer tab control; START, GENERAL, FORM and OVRIGA each come with their own inner
        /// TabControl.
        /// </summary>
        internal WpfControls.TabControl mainTabCtrl;
        internal WpfControls.TabItem START;
        internal WpfControls.TabControl start_tab;
        internal WpfControls.TabItem StartPage;
        internal WpfControls.TabItem GENERAL;
        internal WpfControls.TabControl general_tab;
        internal WpfControls.TabItem FORM;
        internal WpfControls.TabControl form_tab;
        internal WpfControls.TabItem OVRIGA;
        internal WpfControls.TabControl ovriga_tab;
        internal NavigationBar nnbRight;
        /// <summary>
        /// Status bar fields; the six radio buttons below all run Status_Changed.
        /// </summary>
        internal WpfControls.TextBlock companyNameAndRakenArText;
        internal StatusBarItem sbiDatabase;
        internal RibbonControls.PopupButton rpbStatusPopupButton;
        internal WpfControls.RadioButton rpbEjPaBorjad;
        internal WpfControls.RadioButton rpbPaBorjad;
        internal WpfControls.RadioButton rpbInlamnad;
        internal WpfControls.RadioButton rpbHosklient;
        internal WpfControls.RadioButton rpbUnderskriven;
        internal WpfControls.RadioButton rpbInlamnadSKV;
        internal WpfControls.TextBlock bokslutbasmallText;
        internal WpfControls.TextBlock arsredovisningbasmallText;
        internal WpfControls.TextBlock SB_Output;
        /// <summary>
        /// The left and right navigation pane sliders share one handler; each of the other three
        /// sliders has its own.
        /// </summary>
        internal WpfControls.Slider scaleSliderGuideDialoger;
        internal WpfControls.Slider scaleSliderMenu;
        internal WpfControls.Slider scaleSliderRightNavPane;
        internal WpfControls.Slider scaleSliderLeftNavPane;
        internal StatusBarItem sbiZoom;
        internal WpfControls.TextBlock tbScaleSliderInfoText;
        internal WpfControls.TextBlock tbScaleSliderPercentText;
        internal RepeatButton scaleSliderFormZoomInButton;
        internal WpfControls.Slider scaleSliderForm;
        internal RepeatButton scaleSliderFormZoomOutButton;
        internal RibbonControls.PopupButton rpbWorksheetAppearancePopupButton;
        /// <summary>
        /// The four worksheet appearance radio buttons all run WorksheetAppearance_Changed when
        /// checked.
        /// </summary>
        internal WpfControls.RadioButton rpbWorksheetAppearanceRadioButton_Bredd;
        internal WpfControls.RadioButton rpbWorksheetAppearanceRadioButton_Center;
        internal WpfControls.RadioButton rpbWorksheetAppearanceRadioButton_Vänster;
        internal WpfControls.RadioButton rpbWorksheetAppearanceRadioButton_Höger;

        /// <summary>
        /// Creates every control this window's fields hold and subscribes their handlers, but sets
        /// no text, images or sizes. Apart from the items it adds to tvContent2, it attaches
        /// nothing to a parent, so any placement is done by other code. Running it again would
        /// replace every field with a new, unplaced control and repeat each Add to layoutLocals and
        /// layoutLinks.
        /// </summary>
        private void CreateLayoutElements()
        {
            // Set before the subscriptions below, which go through this field and so attach to
            // this window.
            WinSkatt = this;
            // A handler runs only for events raised after it is subscribed, so WindowInitialized
            // and WindowLoaded see nothing that fired before this method ran.
            WinSkatt.Initialized += WindowInitialized;
            WinSkatt.Loaded += WindowLoaded;
            WinSkatt.Closing += WindowClosing;
            WinSkatt.Closed += WindowClosed;
            // The Preview events tunnel from the window down to the target, so these handlers see
            // every mouse press, release, wheel and key stroke inside the window before the
            // control under it does; setting Handled in them would keep the event from that
            // control.
            WinSkatt.PreviewMouseDown += App_PreviewMouseDown;
            WinSkatt.PreviewMouseUp += App_PreviewMouseUp;
            WinSkatt.PreviewMouseWheel += App_PreviewMouseScroll;
            WinSkatt.PreviewKeyDown += App_PreviewKeyDown;
            WinSkatt.PreviewKeyUp += App_PreviewKeyUp;
            // MouseMove bubbles rather than tunnels, so it reaches the window only when no element
            // below it marks the event handled.
            WinSkatt.MouseMove += App_MouseMove;

            ribbonBorder = new WpfControls.Border();
            TabContentInner = new WpfControls.Border();

            ribbonPanel = new ActiproSoftware.Windows.Controls.Ribbon.Ribbon();
            // ApplicationButtonMouseDoubleClick and IsMinimizedChanged are the only Ribbon events
            // this window subscribes to.
            ribbonPanel.ApplicationButtonMouseDoubleClick += ApplicationButtonMouseDoubleClick;
            ribbonPanel.IsMinimizedChanged += IsMinimizedChanged;

            // Application menu
            rbNy = new RibbonControls.Button();
            // rbNy and guideNyLink both run OnGuideNyClick, so the menu button and the link start
            // the same action.
            rbNy.Click += OnGuideNyClick;
            // The Open buttons, and the other controls kept in locals, are stored in no field.
            // layoutLocals hands them to the layout, which places them; after that they can be
            // reached only as the sender of their handler or through the visual tree.
            RibbonControls.Button openButton1 = new RibbonControls.Button();
            // Open is subscribed by nine sources: three ribbon buttons, the hyperlinks _1 to _4,
            // and openLink1 and openLink2. Both the ribbon button's Click and Hyperlink.Click use
            // the routed event handler signature, so one method serves both.
            openButton1.Click += Open;
            // Each key is the local variable's own name, and every key passed to layoutLocals or
            // layoutLinks in this method is distinct.
            layoutLocals.Add("openButton1", openButton1);
            RibbonControls.Button openButton2 = new RibbonControls.Button();
            openButton2.Click += Open;
            layoutLocals.Add("openButton2", openButton2);
            RibbonControls.Button openButton3 = new RibbonControls.Button();
            openButton3.Click += Open;
            layoutLocals.Add("openButton3", openButton3);
            rbClose = new RibbonControls.Button();
            // Close here resolves to an overload with the (object, RoutedEventArgs) signature, not
            // to Window.Close(), because a method group converts only to a method matching the
            // delegate.
            rbClose.Click += Close;
            rbRemove = new RibbonControls.Button();
            rbRemove.Click += Remove;
            rbSave = new RibbonControls.Button();
            rbSave.Click += Save;
            rbSaveAs = new RibbonControls.Button();
            rbSaveAs.Click += SaveAs;
            rbInternExternBackup = new RibbonControls.Button();
            rbInternExternBackup.Click += InternExternBackup;
            rbUSBBackup = new RibbonControls.Button();
            rbUSBBackup.Click += USBBackup;
            RibbonControls.Button schemalagdBackupButton = new RibbonControls.Button();
            schemalagdBackupButton.Click += SchemalagdBackup;
            layoutLocals.Add("schemalagdBackupButton", schemalagdBackupButton);
            rbImportSIE = new RibbonControls.Button();
            // rbImportSIE and guideSieLink both run OnGuideSIEClick.
            rbImportSIE.Click += OnGuideSIEClick;
            rbImportSRU = new RibbonControls.Button();
            rbImportSRU.Click += ImportSRU;
            rbImportFAAB = new RibbonControls.Button();
            rbImportFAAB.Click += ImportFAAB;
            rbImportFranFil = new RibbonControls.Button();
            // The handler name differs from the button name: this button runs
            // ImportFranAnnanDeklaration.
            rbImportFranFil.Click += ImportFranAnnanDeklaration;
            rbExportSRU = new RibbonControls.Button();
            rbExportSRU.Click += ExportSRU;
            rbExportBasuppgifter = new RibbonControls.Button();
            rbExportBasuppgifter.Click += ExportAllBasuppgifter;
            rbSend = new RibbonControls.Button();
            rbSend.Click += SendFile;
            rbPrint = new RibbonControls.Button();
            rbPrint.Click += Print;
            RibbonControls.Button quitButton = new RibbonControls.Button();
            quitButton.Click += Quit;
            layoutLocals.Add("quitButton", quitButton);

            // Quick access toolbar
            qatBtnSave = new RibbonControls.Button();
            qatBtnSave.Click += Save;
            qatBtnPrint = new RibbonControls.Button();
            qatBtnPrint.Click += Print;
            RibbonControls.Button calcButton = new RibbonControls.Button();
            // The toolbar's calculator and settings buttons have no fields; they exist only as
            // entries in layoutLocals.
            calcButton.Click += Calc;
            layoutLocals.Add("calcButton", calcButton);
            RibbonControls.Button installningarButton = new RibbonControls.Button();
            installningarButton.Click += GuideInstallningar;
            layoutLocals.Add("installningarButton", installningarButton);

            BotManagerProgressBar = new WpfControls.ProgressBar();
            BotManagerProgressBarText = new WpfControls.TextBlock();

            // Basuppgifter tab
            rtBasuppgifter = new RibbonControls.Tab();
            rgForetagsuppgifter = new RibbonControls.Group();
            RibbonControls.Button foretagsuppgifterButton = new RibbonControls.Button();
            // ShowForm is the Click handler of seven controls here: this button, rbAnteckningar,
            // rbKontoberakning, rbInnehav, rbTransaktioner, rekoFormButton and userInfoFormButton.
            // It has to choose the form from the sender.
            foretagsuppgifterButton.Click += ShowForm;
            layoutLocals.Add("foretagsuppgifterButton", foretagsuppgifterButton);
            rgOvrigt = new RibbonControls.Group();
            rbAnteckningar = new RibbonControls.Button();
            rbAnteckningar.Click += ShowForm;
            rTabGroupInstallningar = new RibbonControls.Group();
            themeComboBox = new WpfControls.ComboBox();
            // Subscribed before the box has any items, so a selection set from code later also
            // runs OnThemeComboBoxSelectionChanged, not only a choice made by the user.
            themeComboBox.SelectionChanged += OnThemeComboBoxSelectionChanged;

            // Blanketter tab
            rtBlanketter = new RibbonControls.Tab();
            rgBlanketthanterare1 = new RibbonControls.Group();
            rbBlanketthanterare1 = new RibbonControls.Button();
            // This is the only control in CreateLayoutElements wired to OpenFormManager.
            rbBlanketthanterare1.Click += OpenFormManager;
            rgBlanketter = new RibbonControls.Group();
            // The popup buttons and menus from here to rmPrelimdeklabilagor4 get no handler and no
            // items in this method.
            rpbForberedandeDeklaration = new RibbonControls.PopupButton();
            rmForberedandeDeklaration1 = new RibbonControls.Menu();
            rbHuvudBlanketter = new RibbonControls.PopupButton();
            // A StackPanel, which can hold the numbered menus and separators together; nothing is
            // added to it here.
            rmHuvudBlanketter = new WpfControls.StackPanel();
            rmHuvudBlanketter1 = new RibbonControls.Menu();
            huvudSeparator1 = new RibbonControls.Separator();
            rmHuvudBlanketter2 = new RibbonControls.Menu();
            huvudSeparator2 = new RibbonControls.Separator();
            rmHuvudBlanketter3 = new RibbonControls.Menu();
            huvudSeparator3 = new RibbonControls.Separator();
            rmHuvudBlanketter4 = new RibbonControls.Menu();
            rpbKapital = new RibbonControls.PopupButton();
            rmKapital1 = new RibbonControls.Menu();
            kapitalSeparator1 = new RibbonControls.Separator();
            rmKapital2 = new RibbonControls.Menu();
            kapitalSeparator2 = new RibbonControls.Separator();
            rmKapital3 = new RibbonControls.Menu();
            kapitalSeparator3 = new RibbonControls.Separator();
            rmKapital4 = new RibbonControls.Menu();
            kapitalSeparator4 = new RibbonControls.Separator();
            rmKapital5 = new RibbonControls.Menu();
            kapitalSeparator5 = new RibbonControls.Separator();
            rmKapital6 = new RibbonControls.Menu();
            rpbHjalpBlanketterKapital = new RibbonControls.PopupButton();
            rmKapital7 = new RibbonControls.Menu();
            rpbNaringsverksamhet = new RibbonControls.PopupButton();
            rmNaringsverksamhet1 = new RibbonControls.Menu();
            naringsSeparator1 = new RibbonControls.Separator();
            rmNaringsverksamhet2 = new RibbonControls.Menu();
            naringsSeparator2 = new RibbonControls.Separator();
            rmNaringsverksamhet3 = new RibbonControls.Menu();
            naringsSeparator3 = new RibbonControls.Separator();
            rmNaringsverksamhet4 = new RibbonControls.Menu();
            naringsSeparator4 = new RibbonControls.Separator();
            rmNaringsverksamhet5 = new RibbonControls.Menu();
            rpbHjalpBlanketter = new RibbonControls.PopupButton();
            rmNaringsverksamhet6 = new RibbonControls.Menu();
            rpbTjanst = new RibbonControls.PopupButton();
            rmTjanst1 = new RibbonControls.Menu();
            rpbAvskrivningsbilagor = new RibbonControls.PopupButton();
            rmAvskrivninsgbilagor1 = new RibbonControls.Menu();
            rpbBerakningsbilagor = new RibbonControls.PopupButton();
            rmBerakningsbilagor1 = new RibbonControls.Menu();
            berakningsSeparator1 = new RibbonControls.Separator();
            rmBerakningsbilagor2 = new RibbonControls.Menu();
            berakningsSeparator2 = new RibbonControls.Separator();
            rmBerakningsbilagor3 = new RibbonControls.Menu();
            berakningsSeparator3 = new RibbonControls.Separator();
            rmBerakningsbilagor4 = new RibbonControls.Menu();
            berakningsSeparator4 = new RibbonControls.Separator();
            rmBerakningsbilagor5 = new RibbonControls.Menu();
            berakningsSeparator5 = new RibbonControls.Separator();
            rmBerakningsbilagor6 = new RibbonControls.Menu();
            berakningsSeparator6 = new RibbonControls.Separator();
            rmBerakningsbilagor7 = new RibbonControls.Menu();
            rmBerakningsbilagor9 = new RibbonControls.Menu();
            rmBerakningsbilagor8 = new RibbonControls.Menu();
            rpbOvrigaBilagor = new RibbonControls.PopupButton();
            rmOvrigaBilagor1 = new RibbonControls.Menu();
            ovrigaSeparator1 = new RibbonControls.Separator();
            rmOvrigaBilagor2 = new RibbonControls.Menu();
            ovrigaSeparator2 = new RibbonControls.Separator();
            rmOvrigaBilagor3 = new RibbonControls.Menu();
            ovrigaSeparator3 = new RibbonControls.Separator();
            rmOvrigaBilagor4 = new RibbonControls.Menu();
            ovrigaSeparator4 = new RibbonControls.Separator();
            rmOvrigaBilagor5 = new RibbonControls.Menu();
            ovrigaSeparator5 = new RibbonControls.Separator();
            rmOvrigaBilagor6 = new RibbonControls.Menu();
            ovrigaSeparator6 = new RibbonControls.Separator();
            rmOvrigaBilagor7 = new RibbonControls.Menu();
            rgSamlingsbilagor = new RibbonControls.Group();
            rpbPrelInkomstDekl = new RibbonControls.PopupButton();
            rmPrelimdeklabilagor1 = new RibbonControls.Menu();
            premSeparator1 = new RibbonControls.Separator();
            rmPrelimdeklabilagor2 = new RibbonControls.Menu();
            premSeparator2 = new RibbonControls.Separator();
            rmPrelimdeklabilagor3 = new RibbonControls.Menu();
            premSeparator3 = new RibbonControls.Separator();
            rmPrelimdeklabilagor4 = new RibbonControls.Menu();

            // Berakningar tab
            rtBerakningar = new RibbonControls.Tab();
            rgSkatteberakning = new RibbonControls.Group();
            rbSkatteberakning = new RibbonControls.Button();
            // In the Berakningar tab only rbKontoberakning goes through ShowForm; the tax and car
            // buttons have their own handlers.
            rbSkatteberakning.Click += Skatteberakning_Click;
            rgKontoberakning = new RibbonControls.Group();
            rbKontoberakning = new RibbonControls.Button();
            rbKontoberakning.Click += ShowForm;
            rgBil = new RibbonControls.Group();
            rbBil = new RibbonControls.Button();
            rbBil.Click += Bil_Click;

            // Vardepapper tab
            rtVärdepapper = new RibbonControls.Tab();
            // As a tunneling event it reaches the tab before any of its child controls under the
            // pointer, so rtVardepapper_PreviewMouseLeftButtonDown runs ahead of the buttons
            // inside the tab.
            rtVärdepapper.PreviewMouseLeftButtonDown += rtVardepapper_PreviewMouseLeftButtonDown;
            rgInnehav = new RibbonControls.Group();
            rbInnehav = new RibbonControls.Button();
            rbInnehav.Click += ShowForm;
            rgVardepapper = new RibbonControls.Group();
            rbTransaktioner = new RibbonControls.PopupButton();
            // The only PopupButton in this method with a Click handler, and it shares ShowForm
            // with the plain buttons.
            rbTransaktioner.Click += ShowForm;
            rmVardepapperTransaktioner = new RibbonControls.Menu();
            rpbAktiermmKop = new RibbonControls.Button();
            // Only rpbAktiermmKop of the three purchase buttons has a Click handler here.
            rpbAktiermmKop.Click += ClickedValjBefintligt;
            rbOptionerKop = new RibbonControls.Button();
            rbObligationerKop = new RibbonControls.Button();
            rgVardepapperRapporter = new RibbonControls.Group();
            rpbRapporter = new RibbonControls.PopupButton();
            rbVardepapperBerakning = new RibbonControls.Button();
            // These three buttons share PrintVardepapper, so that handler has to pick the report
            // from the sender.
            rbVardepapperBerakning.Click += PrintVardepapper;
            rbVardepapperTransaktioner = new RibbonControls.Button();
            rbVardepapperTransaktioner.Click += PrintVardepapper;
            rgVardepapperAktielista = new RibbonControls.Group();
            rbVardepapperAktielista = new RibbonControls.Button();
            rbVardepapperAktielista.Click += PrintVardepapper;

            // FAAB tab
            rtFaab = new RibbonControls.Tab();
            rgFoab = new RibbonControls.Group();
            rbNyttForetagFAAB = new RibbonControls.Button();
            // The New company button runs ClickedNewForetagFAAB; the next two buttons run handlers
            // whose names do not match their own.
            rbNyttForetagFAAB.Click += ClickedNewForetagFAAB;
            rbValjFAAB = new RibbonControls.Button();
            rbValjFAAB.Click += ClickedBasuppgifterFAAB;
            rgFaabBerakningar = new RibbonControls.Group();
            rbBasuppgifterFAAB = new RibbonControls.Button();
            rbBasuppgifterFAAB.Click += ClickedRedigeraFAAB;
            rpbUtdelningFAAB = new RibbonControls.PopupButton();
            rmFaabUtdelning = new RibbonControls.Menu();
            rbUtdelningFAAB = new RibbonControls.Button();
            // Each of the eleven FAAB form buttons from here to rbKapitalvinstFramtidaFAAB runs
            // ShowFormFaab, not ShowForm.
            rbUtdelningFAAB.Click += ShowFormFaab;
            rbAnskaffningFAAB = new RibbonControls.Button();
            rbAnskaffningFAAB.Click += ShowFormFaab;
            rbAnskaffningIndexFAAB = new RibbonControls.Button();
            rbAnskaffningIndexFAAB.Click += ShowFormFaab;
            rbUttagnaUtdFAAB = new RibbonControls.Button();
            rbUttagnaUtdFAAB.Click += ShowFormFaab;
            rbLoneunderlagFAAB = new RibbonControls.Button();
            rbLoneunderlagFAAB.Click += ShowFormFaab;
            rbBeskEgetKapFAAB = new RibbonControls.Button();
            rbBeskEgetKapFAAB.Click += ShowFormFaab;
            rbSubstansFAAB = new RibbonControls.Button();
            rbSubstansFAAB.Click += ShowFormFaab;
            rbIngaendeVardenFAAB = new RibbonControls.Button();
            rbIngaendeVardenFAAB.Click += ShowFormFaab;
            rpbKapitalvinstFAAB = new RibbonControls.PopupButton();
            rmFaabKapital = new RibbonControls.Menu();
            rbKapitalFAAB = new RibbonControls.Button();
            rbKapitalFAAB.Click += ShowFormFaab;
            rpbFramtidaBerakningFAAB = new RibbonControls.PopupButton();
            rmFaabFRamtida = new RibbonControls.Menu();
            rbUtdelningFramtidaFAAB = new RibbonControls.Button();
            rbUtdelningFramtidaFAAB.Click += ShowFormFaab;
            rbKapitalvinstFramtidaFAAB = new RibbonControls.Button();
            rbKapitalvinstFramtidaFAAB.Click += ShowFormFaab;
            rgFaabSimulering = new RibbonControls.Group();
            EnkelSimulering = new RibbonControls.PopupButton();
            // EnkelSimulering and its menu get no handler in this method.
            rmFaabSimulering1 = new RibbonControls.Menu();

            // Reko tab
            rtReko = new RibbonControls.Tab();
            rgReko = new RibbonControls.Group();
            RibbonControls.Button rekoFormButton = new RibbonControls.Button();
            // Both buttons that live only in layoutLocals on this tab run ShowForm, while
            // rbCheckList runs ShowChecklist.
            rekoFormButton.Click += ShowForm;
            layoutLocals.Add("rekoFormButton", rekoFormButton);
            rbCheckList = new RibbonControls.Button();
            rbCheckList.Click += ShowChecklist;
            rgUserInfo = new RibbonControls.Group();
            RibbonControls.Button userInfoFormButton = new RibbonControls.Button();
            userInfoFormButton.Click += ShowForm;
            layoutLocals.Add("userInfoFormButton", userInfoFormButton);

            // Hjalp tab
            rtHjalp = new RibbonControls.Tab();
            rgHjalp = new RibbonControls.Group();
            rbManual = new RibbonControls.Button();
            // Online is shared by nine help and web controls, so the handler must decide from the
            // sender which page or service to open.
            rbManual.Click += Online;
            rbVersionsnytt = new RibbonControls.Button();
            rbVersionsnytt.Click += Online;
            rbPdfeBöcker = new RibbonControls.PopupButton();
            WpfControls.Image bookImage1 = new WpfControls.Image();
            // Image has no Click event, so the book images use MouseLeftButtonDown, which fires on
            // the press, not the release; ShowBook therefore needs the mouse button handler
            // signature and serves four images.
            bookImage1.MouseLeftButtonDown += ShowBook;
            layoutLocals.Add("bookImage1", bookImage1);
            WpfControls.Image bookImage2 = new WpfControls.Image();
            bookImage2.MouseLeftButtonDown += ShowBook;
            layoutLocals.Add("bookImage2", bookImage2);
            rbMailSupport = new RibbonControls.Button();
            rbMailSupport.Click += Online;
            rbFjarrsupport = new RibbonControls.PopupButton();
            RibbonControls.Button fjarrsupportButton1 = new RibbonControls.Button();
            fjarrsupportButton1.Click += Online;
            layoutLocals.Add("fjarrsupportButton1", fjarrsupportButton1);
            RibbonControls.Button fjarrsupportButton2 = new RibbonControls.Button();
            fjarrsupportButton2.Click += Online;
            layoutLocals.Add("fjarrsupportButton2", fjarrsupportButton2);
            rbGuides = new RibbonControls.Button();
            // The explicit this. refers to the same Guides method that a plain Guides would.
            rbGuides.Click += this.Guides;
            RibbonControls.Button aboutButton = new RibbonControls.Button();
            // The About button lives only in layoutLocals under the key aboutButton.
            aboutButton.Click += About;
            layoutLocals.Add("aboutButton", aboutButton);
            rgOnline = new RibbonControls.Group();
            rbOnline = new RibbonControls.Button();
            rbOnline.Click += Online;
            rbMinaSidor = new RibbonControls.Button();
            rbMinaSidor.Click += Online;
            rbFaktabanken = new RibbonControls.Button();
            rbFaktabanken.Click += Online;
            rbHamtaNyVersion = new RibbonControls.Button();
            rbHamtaNyVersion.Click += Online;

            // Context panel
            GroupPresenter = new GroupPresenter();
            rgContextPanel = new RibbonControls.Group();
            rspContextPanel = new RibbonControls.StackPanel();
            rbPrevious = new RibbonControls.Button();
            // rbPrevious and rbNext are the only controls wired to Previous and Next.
            rbPrevious.Click += Previous;
            rbNext = new RibbonControls.Button();
            rbNext.Click += Next;

            mainGrid = new WpfControls.Grid();

            // Left navigation bar
            nnbLeft = new NavigationBar();
            // LeftNavBarSelectionChanged runs when a different pane of the left navigation bar is
            // selected.
            nnbLeft.SelectionChanged += LeftNavBarSelectionChanged;
            nnpSnabbstart = new NavigationPane();
            nnpSnabbstartExpander = new AnimatedExpander();
            // IsVisible is true only when the element and each of its ancestors are visible and
            // shown, so SnabbstartExpander_IsVisibleChanged also runs when an enclosing pane is
            // hidden or shown, not only when the expander itself changes.
            nnpSnabbstartExpander.IsVisibleChanged += SnabbstartExpander_IsVisibleChanged;
            _1 = new System.Windows.Documents.Hyperlink();
            // The four numbered hyperlinks, like the two open links below, all run Open.
            _1.Click += Open;
            _2 = new System.Windows.Documents.Hyperlink();
            _2.Click += Open;
            _3 = new System.Windows.Documents.Hyperlink();
            _3.Click += Open;
            _4 = new System.Windows.Documents.Hyperlink();
            _4.Click += Open;
            System.Windows.Documents.Hyperlink guideNyLink = new System.Windows.Documents.Hyperlink();
            guideNyLink.Click += OnGuideNyClick;
            // Hyperlinks go into layoutLinks, which is kept apart from layoutLocals; the keys
            // match the local names.
            layoutLinks.Add("guideNyLink", guideNyLink);
            System.Windows.Documents.Hyperlink openLink1 = new System.Windows.Documents.Hyperlink();
            openLink1.Click += Open;
            layoutLinks.Add("openLink1", openLink1);
            System.Windows.Documents.Hyperlink openLink2 = new System.Windows.Documents.Hyperlink();
            openLink2.Click += Open;
            layoutLinks.Add("openLink2", openLink2);
            System.Windows.Documents.Hyperlink guideSieLink = new System.Windows.Documents.Hyperlink();
            guideSieLink.Click += OnGuideSIEClick;
            layoutLinks.Add("guideSieLink", guideSieLink);
            WpfControls.Image startBookImage1 = new WpfControls.Image();
            // The start page images share ShowBook with the two images on the Hjalp tab.
            startBookImage1.MouseLeftButtonDown += ShowBook;
            layoutLocals.Add("startBookImage1", startBookImage1);
            WpfControls.Image startBookImage2 = new WpfControls.Image();
            startBookImage2.MouseLeftButtonDown += ShowBook;
            layoutLocals.Add("startBookImage2", startBookImage2);

            nnpArbetsgang = new NavigationPane();
            nnpArbetsgangExpander = new AnimatedExpander();
            nnpArbetsgangHeader = new ImageTextInfo();
            tvContent1 = new WpfControls.TreeView();
            tviBasuppg = new WpfControls.TreeViewItem();
            // PreviewMouseLeftButtonDown tunnels, so it reaches the item before the tree's own
            // selection handling, and when items are nested an ancestor's handler runs before its
            // child's. A handler that sets Handled stops the press from reaching items further
            // down.
            tviBasuppg.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviArsbokslut = new WpfControls.TreeViewItem();
            tviMallbokslut = new WpfControls.TreeViewItem();
            tviMallbokslut.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviKontoSaldoReg = new WpfControls.TreeViewItem();
            tviKontoSaldoReg.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviAnlReg = new WpfControls.TreeViewItem();
            tviAnlReg.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviBilagor = new WpfControls.TreeViewItem();
            tviBilagor.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviVerifikat = new WpfControls.TreeViewItem();
            tviVerifikat.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviArsredovising = new WpfControls.TreeViewItem();
            tviMallAR = new WpfControls.TreeViewItem();
            tviMallAR.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviPersonforteckning = new WpfControls.TreeViewItem();
            tviPersonforteckning.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviOrtdatum = new WpfControls.TreeViewItem();
            tviOrtdatum.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviOversiktRB = new WpfControls.TreeViewItem();
            tviOversiktRB.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviForvaltning = new WpfControls.TreeViewItem();
            tviForvaltning.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviNoter = new WpfControls.TreeViewItem();
            tviNoter.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviFastintyg = new WpfControls.TreeViewItem();
            tviFastintyg.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviRevberattelse = new WpfControls.TreeViewItem();
            tviRevberattelse.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviArsstammo = new WpfControls.TreeViewItem();
            tviArsstammo.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            tviPrint = new WpfControls.TreeViewItem();
            // Unlike its neighbours, tviPrint runs PreviewMouseLeftButtonDownTreeViewPrint.
            tviPrint.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownTreeViewPrint;

            nnpShortCut = new NavigationPane();
            tvContent2 = new WpfControls.TreeView();
            // The order of these Add calls fixes each item's index in tvContent2.Items: counting
            // from zero, indexes 5, 9 and 10 are panel items and the other 18 are form items.
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            // The first panel item, at index 5; it reacts when it becomes selected rather than to
            // a mouse press.
            tvContent2.Items.Add(CreateShortCutPanelItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutPanelItem());
            tvContent2.Items.Add(CreateShortCutPanelItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());
            tvContent2.Items.Add(CreateShortCutFormItem());

            // Main tab area
            tabGrid = new WpfControls.Grid();
            // MouseRightButtonDown bubbles, so it reaches the grid only if no child marks it
            // handled, and a Grid with no Background receives no mouse input on its empty areas.
            tabGrid.MouseRightButtonDown += WinSkatt_MouseRightButtonDown;
            mainTabCtrl = new WpfControls.TabControl();
            // Subscribed before the control is placed anywhere, so SetupMainTabCtrlBrush runs
            // whenever the control's Initialized is raised later.
            mainTabCtrl.Initialized += SetupMainTabCtrlBrush;
            // SelectionChanged is a bubbling routed event, so once the inner tab controls or any
            // other selector sit inside mainTabCtrl, their selection changes also reach
            // OnSelectionChanged; the event's source shows which control changed.
            mainTabCtrl.SelectionChanged += OnSelectionChanged;
            // Four TabItem and TabControl pairs, created without content; START and StartPage are
            // the only items in this block whose TabControl is not named after themselves.
            START = new WpfControls.TabItem();
            start_tab = new WpfControls.TabControl();
            StartPage = new WpfControls.TabItem();
            GENERAL = new WpfControls.TabItem();
            general_tab = new WpfControls.TabControl();
            FORM = new WpfControls.TabItem();
            form_tab = new WpfControls.TabControl();
            OVRIGA = new WpfControls.TabItem();
            ovriga_tab = new WpfControls.TabControl();

            nnbRight = new NavigationBar();
            // As a tunneling event, RightNavBar_PreviewMouseDown sees every mouse press inside the
            // right navigation bar before its child controls do.
            nnbRight.PreviewMouseDown += RightNavBar_PreviewMouseDown;

            // Status bar
            companyNameAndRakenArText = new WpfControls.TextBlock();
            sbiDatabase = new StatusBarItem();
            rpbStatusPopupButton = new RibbonControls.PopupButton();
            // SatusInitialized runs when this popup button's Initialized is raised.
            rpbStatusPopupButton.Initialized += SatusInitialized;
            rpbEjPaBorjad = new WpfControls.RadioButton();
            // Click is raised by user interaction, not when IsChecked is set from code, so
            // restoring a saved status in code does not run Status_Changed.
            rpbEjPaBorjad.Click += Status_Changed;
            rpbPaBorjad = new WpfControls.RadioButton();
            rpbPaBorjad.Click += Status_Changed;
            rpbInlamnad = new WpfControls.RadioButton();
            rpbInlamnad.Click += Status_Changed;
            rpbHosklient = new WpfControls.RadioButton();
            rpbHosklient.Click += Status_Changed;
            rpbUnderskriven = new WpfControls.RadioButton();
            rpbUnderskriven.Click += Status_Changed;
            rpbInlamnadSKV = new WpfControls.RadioButton();
            rpbInlamnadSKV.Click += Status_Changed;
            bokslutbasmallText = new WpfControls.TextBlock();
            arsredovisningbasmallText = new WpfControls.TextBlock();
            // SB_Output is created with no handler or text.
            SB_Output = new WpfControls.TextBlock();

            scaleSliderGuideDialoger = new WpfControls.Slider();
            // ValueChanged fires for any change of Value, including values set from code or
            // corrected when the range changes; WPF starts a Slider at Minimum 0, Maximum 10 and
            // Value 0.
            scaleSliderGuideDialoger.ValueChanged += scaleSliderDialogValueChanged;
            scaleSliderMenu = new WpfControls.Slider();
            scaleSliderMenu.ValueChanged += scaleSliderMenuValueChanged;
            scaleSliderRightNavPane = new WpfControls.Slider();
            // The right and left pane sliders both run scaleSliderNavPaneValueChanged, so the
            // handler must read the sender to know which pane to scale.
            scaleSliderRightNavPane.ValueChanged += scaleSliderNavPaneValueChanged;
            scaleSliderLeftNavPane = new WpfControls.Slider();
            scaleSliderLeftNavPane.ValueChanged += scaleSliderNavPaneValueChanged;
            sbiZoom = new StatusBarItem();
            tbScaleSliderInfoText = new WpfControls.TextBlock();
            tbScaleSliderPercentText = new WpfControls.TextBlock();
            scaleSliderFormZoomInButton = new RepeatButton();
            scaleSliderForm = new WpfControls.Slider();
            // scaleSliderForm has its own handler, scaleSliderFormValueChanged.
            scaleSliderForm.ValueChanged += scaleSliderFormValueChanged;
            scaleSliderFormZoomOutButton = new RepeatButton();

            rpbWorksheetAppearancePopupButton = new RibbonControls.PopupButton();
            // WorksheetAppearanceInitialized runs when this popup button's Initialized is raised.
            rpbWorksheetAppearancePopupButton.Initialized += WorksheetAppearanceInitialized;
            rpbWorksheetAppearanceRadioButton_Bredd = new WpfControls.RadioButton();
            // Checked fires when IsChecked becomes true, also when set from code, and Unchecked is
            // not handled. Switching from Bredd to Center therefore runs
            // WorksheetAppearance_Changed once, for Center only.
            rpbWorksheetAppearanceRadioButton_Bredd.Checked += WorksheetAppearance_Changed;
            rpbWorksheetAppearanceRadioButton_Center = new WpfControls.RadioButton();
            rpbWorksheetAppearanceRadioButton_Center.Checked += WorksheetAppearance_Changed;
            rpbWorksheetAppearanceRadioButton_Vänster = new WpfControls.RadioButton();
            rpbWorksheetAppearanceRadioButton_Vänster.Checked += WorksheetAppearance_Changed;
            rpbWorksheetAppearanceRadioButton_Höger = new WpfControls.RadioButton();
            rpbWorksheetAppearanceRadioButton_Höger.Checked += WorksheetAppearance_Changed;
        }

        /// <summary>
        /// Returns a new item on each call, which tvContent2 needs because a WPF element can belong
        /// to only one parent. The item opens its form through TreeViewItem_ShowForm on a mouse
        /// press.
        /// </summary>
        private WpfControls.TreeViewItem CreateShortCutFormItem()
        {
            WpfControls.TreeViewItem item = new WpfControls.TreeViewItem();
            item.PreviewMouseLeftButtonDown += TreeViewItem_ShowForm;
            return item;
        }

        /// <summary>
        /// Selected is raised whenever the item becomes selected, whether by mouse, keyboard or
        /// code, so SetFocusOnPanel runs in cases where the press-based form items would not react.
        /// Because Selected bubbles, an item given children would also run it when a child is
        /// selected.
        /// </summary>
        private WpfControls.TreeViewItem CreateShortCutPanelItem()
        {
            WpfControls.TreeViewItem item = new WpfControls.TreeViewItem();
            item.Selected += SetFocusOnPanel;
            return item;
        }
	}
}
