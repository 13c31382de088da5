/*
 * The partial main window class for the application, derived from MainCore. The constructor
 * prepares the registry, document settings, application data and the global form information,
 * records the application folder, and attaches a per-frame rendering handler.
 * ProcessCreateFormControl finds the first main form in the form model and passes its number to
 * CheckMainForm. CreateDialogCtrl maps a page number to a form or dialog init object, passing it
 * the page, field and instance numbers. The many fields hold state shared across the class's
 * partial parts, such as open-dialog flags, backup timers and flags, data tables,
 * per-account-range sums and license settings.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Printing;
using System.Windows.Xps;

using System.Data;
using System.Windows.Controls.Primitives;
using System.Threading;

using CoreMain;
using DocumentSettings;
using CoreInfo;
using WinSkattInfo;


using GeneralFormsInit;

using CoreFormModel;
using CommonWinSkattFunctions;
using FormsInit;

using CoreTableModel;
using System.Windows.Forms;

using ActiproSoftware.Windows.Controls.Ribbon.Controls;

using System.ComponentModel;
using System.Windows.Threading;
using System.Collections;

using System.Net.NetworkInformation;

using SkatteberakningMain;


using WinSkattDialogs;

using System.Windows.Shapes;

using CoreDataBase;
using Microsoft.Win32;


namespace WinSkattMainClass
{
  #region WinSkattMain

  /// <summary>Huvud</summary>
  public partial class WinSkattMain : MainCore
  {

    /// <summary>Slider tmp</summary>
    private Slider tmpScaleSliderForm;

    /// <summary>tmpTextBlockCompanyNameRakenAr</summary>
    private TextBlock tmpTextBlockCompanyNameRakenAr;

    /// <summary>StatusBarItem</summary>
    private StatusBarItem tmpStatusBarItemDatabase;

    /// <summary>StatusBarItem</summary>
    private StatusBarItem tmpStatusBarItem;

    /// <summary>tmpWorksheetAppearancePopupButton</summary>
    private PopupButton tmpWorksheetAppearancePopupButton;


    /// <summary>tmpScaleSliderFormZoomInButton</summary>
    private RepeatButton tmpScaleSliderFormZoomInButton;
    
    /// <summary>tmpScaleSliderFormZoomOutButton</summary>
    private RepeatButton tmpScaleSliderFormZoomOutButton;

    /// <summary>tmpScaleSliderInfoText</summary>
    private TextBlock tmpScaleSliderInfoText;

    /// <summary>tmpScaleSliderPercentText</summary>
    private TextBlock tmpScaleSliderPercentText;

    #region Deklaration

    /// <summary>
    /// Initialised to NormalLine, so this value is what is held until another appearance is
    /// assigned.
    /// </summary>
    private WorksheetAppearanceEnum savedWorksheetAppearance = WorksheetAppearanceEnum.NormalLine;
    /// <summary>ListSortDirection</summary>
    public System.ComponentModel.ListSortDirection column_LastSortDirection = System.ComponentModel.ListSortDirection.Descending;

    /// <summary>Kolumn i GridView</summary>
    public GridViewColumn column_LastClicked = null;

    /// <summary>Aktiv K4 dialog</summary>
    WinSkattDialogs.K4_DLG _activeK4Dialog = null;

    /// <summary>Indikerar om aktiv k4 dialog är öppnad</summary>
    bool isK4DialogOpen = false;

    /// <summary>Indikerar att ta bort varning för K4-av/på är på</summary>
    bool showDeleteWarningK4 = true;

    /// <summary>Indikerar om skatteberäkningsdialogen är öppen</summary>
    Skatteberakning _skatteBerakning = null;

    /// <summary>Installningar</summary>
    WinSkatt.Guides.VerktygInstallningar.GuideInstallningar _wgInstallningar = null;

    /// <summary>SIE</summary>
    WinSkatt.Guides.SIE.GuideSIE wgSIE = null;

    /// <summary>
    /// A separate flag from the _skatteBerakning reference above, so the open state is not inferred
    /// from whether that reference is null.
    /// </summary>
    bool IsSkatteberakningDialogOpen = false;

    /// <summary>
    /// Starts null, so any reader must handle the case where no form has been set yet.
    /// </summary>
    WinSkattForm activeForm = null;
    WinSkattForm activeFormDialog = null;

    /// <summary>
    /// Null until a list is assigned, unlike the lists below that are created up front.
    /// </summary>
    List<object> saveList = null;

    /// <summary>
    /// Static, so one importer reference is shared by every WinSkattMain instance rather than held
    /// per window.
    /// </summary>
    private static CoreImportExport.SIE.SieKontoImport sieImport = null;

    WinSkattFaab.ForetagFAAB activeForetagFAAB = null;

    /// <summary>
    /// Created empty at construction, so items can be added without a null check; activeForetagFAAB
    /// stays null until set.
    /// </summary>
    List<WinSkattFaab.ForetagFAAB> foretagListFAAB = new List<WinSkattFaab.ForetagFAAB>();

    WinSkatt.Guides.NyFåab.GuideNyFåab _wgFaab = null;


    //Skönjer contents folder
    private string _contentDir;

    //List for bilagor shown in menues
    List<string> _listBilagorInMenues = new List<string>();

    //Create timer for backup
    public System.Timers.Timer timerIntern = null;
    /// <summary>
    /// Unlike timerIntern, this timer is private and starts null.
    /// </summary>
    private System.Timers.Timer timerExtern = null;
    /// <summary>
    /// Marked volatile so a write made on another thread, such as a System.Timers.Timer callback on
    /// a thread-pool thread, is seen by readers without a cached value.
    /// </summary>
    private volatile bool saveInternBackup = false;
    private volatile bool saveExternBackup = false;
    /// <summary>
    /// Not volatile, unlike the two flags above.
    /// </summary>
    private bool isSavingBackup = false;

    /// <summary>
    /// Of these three flags only showCHKSRU is public; all start false.
    /// </summary>
    bool showCHKSIE = false;
    public bool showCHKSRU = false;
    bool showCHKFAAB = false;

    #region Fält
    /// <summary>Aktuell period, P1, P2, P3, P4, P5.</summary>
    private string _period = "P4";
    #endregion

    #region ThemeManager
    /// <summary>tema för applikationen</summary>
    public CThemeManager ThemeManager = null;
    #endregion

    #region TableModel
    /// <summary>
    /// All six tables start null and must be assigned before any of them is read.
    /// </summary>
    private System.Data.DataTable _sruKontroll = null;
    private System.Data.DataTable _sruIndelning = null;
    private System.Data.DataTable _vardepapper = null;
    private System.Data.DataTable _transaktioner = null;
    private System.Data.DataTable _transaktionerHistorik = null;
    private System.Data.DataTable _depa = null;
    #endregion

    /// <summary>
    /// Automatic backup is on by default.
    /// </summary>
    bool autoBackupEnabled = true;
    #endregion

    int renderingTier = 2;


    #region Init



    /// <summary>Huvud</summary>
    public WinSkattMain()
    {
     

      this.CreateRegistry();       //für documentSettings wichtig   


      // Document settings are created only after CreateRegistry has run, which is the order the
      // existing note on that call relies on.
      this.DocSettings = new DocumentSettings.WinSkattDocSettings();
   
      // Set specific application information
      this.AppData = new WinSkattInfo.WinSkattAppData();


      // The form information object is stored in the static ApplicationInfo.FormInfo, so it
      // becomes globally reachable; ProcessCreateFormControl later calls IsMainForm on it.
      CoreInfo.CoreInfo apInfo = new FormInformation.FormInfo();


      CoreInfo.ApplicationInfo.FormInfo = apInfo;
      CoreInfo.ApplicationInfo.PROGRAM_NAME = "BL Skatt 2013.13.106";

      // The application path is the directory that holds the WPF resource assembly, not the
      // current working directory.
      base.ApplicationPath = System.IO.Path.GetDirectoryName(System.Windows.Application.ResourceAssembly.Location);
      
      // Removing before adding keeps exactly one subscription even if this runs again; removing a
      // handler that is not attached does nothing. Rendering is a static event raised once per
      // frame, so the subscription also keeps this instance referenced.
      CompositionTarget.Rendering -= new EventHandler(Update_Rendering);
      CompositionTarget.Rendering += new EventHandler(Update_Rendering);
    }
    #endregion


    /// <summary>
    /// Create new special components that are not defined in WSFWFormControl
    /// </summary>
    /// <param name="pageNo"></param>
    /// <param name="fieldNo"></param>
    /// <param name="multNo"></param>
    public override void ProcessCreateFormControl(long pageNo, long fieldNo, long multNo)
    {
      // Forms are checked in list order, and the search stops at the first match.
      for (int i = 0; i < FormModel.Formlist.Count; i++)
      {
        CoreFormModel.Form frm = FormModel.Formlist[i] as CoreFormModel.Form;
        
        // For example, if Formlist holds forms A, B and C and only B and C are main forms,
        // CheckMainForm runs once, for B; if none is a main form, nothing happens.
        if (ApplicationInfo.FormInfo.IsMainForm(frm.FormNo))
        {
          CheckMainForm(frm.FormNo);
          return;
        }      
      }
    }


    /// <summary>
    /// Create dialogs defined in main program
    /// </summary>
    /// <param name="pageNo"></param>
    /// <param name="fieldNo"></param>
    /// <param name="multNo"></param>
    public override bool CreateDialogCtrl(long pageNo, long fieldNo, long multNo)
    {
      // Each known page number builds one init object and returns true; any other number falls
      // through to return false, telling the caller that no dialog was created here.
      switch (pageNo)
      {
        case 226000:
          // The two K4DIALOG cases set only MultNo, while every other case also sets PageNo and
          // FieldNo.
          FormsInit.P_K4DIALOG_1_Init k1DLG = new FormsInit.P_K4DIALOG_1_Init();
          k1DLG.MultNo = multNo;
          return true;

        case 226005:
          FormsInit.P_K4DIALOG_2_Init k2DLG = new FormsInit.P_K4DIALOG_2_Init();
          k2DLG.MultNo = multNo;
          return true;

        case 956000:
         DLG_Init.P_ACK_1_Init ackDLG = new DLG_Init.P_ACK_1_Init();
          ackDLG.PageNo = pageNo;
          ackDLG.FieldNo = fieldNo;
          ackDLG.MultNo = multNo;
          return true;

        case 957000:
          DLG_Init.P_ACKNY_1_Init ackNyDLG = new DLG_Init.P_ACKNY_1_Init();
          ackNyDLG.PageNo = pageNo;
          ackNyDLG.FieldNo = fieldNo;
          ackNyDLG.MultNo = multNo;
          return true;        

        case 225000:
          DLG_Init.P_K4_1_Init k4DLG = new DLG_Init.P_K4_1_Init();
          k4DLG.PageNo = pageNo;
          k4DLG.FieldNo = fieldNo;
          k4DLG.MultNo = multNo;
          return true;

        case 225005:
          DLG_Init.P_K4_2_Init k4bDLG = new DLG_Init.P_K4_2_Init();
          k4bDLG.PageNo = pageNo;
          k4bDLG.FieldNo = fieldNo;
          k4bDLG.MultNo = multNo;
          return true;


        #region Allmänt och verktyg

        // Cases for general company data and tools, following the same pattern as the dialog cases
        // above.
        case 3000:
         GeneralFormsInit.P_FTGSBASUPPG_1_Init basuppg = new GeneralFormsInit.P_FTGSBASUPPG_1_Init();
         basuppg.PageNo = pageNo;
         basuppg.FieldNo = fieldNo;
         basuppg.MultNo = multNo;
         return true;

        case 773000:
         GeneralFormsInit.P_FAABFORANDRING_1_Init faabForandring = new GeneralFormsInit.P_FAABFORANDRING_1_Init();
         faabForandring.PageNo = pageNo;
         faabForandring.FieldNo = fieldNo;
         faabForandring.MultNo = multNo;
         return true;

        #endregion


      }
      // Reached only when pageNo matches none of the eight cases.
      return false;
    }

    // Indicate that forms for previewing are initialized
    private bool previewDLGisOpen;

    private string fName;

    private List<string> gen1_FormInformation;

    /// <summary>
    /// Non-generic Hashtables, so values read from them need a cast, and both start null.
    /// </summary>
    private Hashtable fieldMapping;
    private Hashtable formsToCreateFromGen1;

    /// <summary>
    /// Created empty; unlike a Hashtable, a list of pairs keeps insertion order and allows the same
    /// key more than once.
    /// </summary>
    private List<KeyValuePair<string, string>> fieldMapping2 = new List<KeyValuePair<string, string>>();

    /// <summary>
    /// Each field holds one double for the account number ranges in its name, and a double
    /// underscore joins separate ranges: for example IBkonto1613_1617__1619 covers 1613 to 1617
    /// plus 1619. All start at 0.0.
    /// </summary>
    private double IBkonto1010_1019;
    private double IBkonto1020_1099;
    private double IBkonto1200_1299;
    private double IBkonto1300_1399;
    private double IBkonto1400_1469;
    private double IBkonto1470_1489;
    private double IBkonto1490_1499;
    private double IBkonto1500_1599;
    private double IBkonto1613_1617__1619;
    private double IBkonto1618;
    private double IBkonto1620_1639;
    private double IBkonto1640_1689;
    private double IBkonto1690_1799__1960_1969__1990_1999;
    private double IBkonto1800_1899;
    private double IBkonto2100_2199;
    private double IBkonto2300_2309__2340_2399;
    private double IBkonto2310_2339;
    private double IBkonto2410_2439__2480_2489;
    private double IBkonto2010_2090__2200_2299__2530_2699;
    private double IBkonto2510_2529;
    private double IBkonto2700_2799;
    private double IBkonto2820_2829;
    private double IBkonto2830_2839;
    private double IBkonto2870_2879;
    private double IBkonto2800_2819__2840_2849__2860_2869__2880_2889;
    /// <summary>
    /// Mirrors the set above range for range, so a change to one range grouping needs the same
    /// change in both sets.
    /// </summary>
    private double UBkonto1010_1019;
    private double UBkonto1020_1099;
    private double UBkonto1200_1299;
    private double UBkonto1300_1399;
    private double UBkonto1400_1469;
    private double UBkonto1470_1489;
    private double UBkonto1490_1499;
    private double UBkonto1500_1599;
    private double UBkonto1613_1617__1619;
    private double UBkonto1618;
    private double UBkonto1620_1639;
    private double UBkonto1640_1689;
    private double UBkonto1690_1799__1960_1969__1990_1999;
    private double UBkonto1800_1899;
    private double UBkonto2100_2199;
    private double UBkonto2300_2309__2340_2399;
    private double UBkonto2310_2339;
    private double UBkonto2410_2439__2480_2489;
    private double UBkonto2010_2090__2200_2299__2530_2699;
    private double UBkonto2510_2529;
    private double UBkonto2700_2799;
    private double UBkonto2820_2829;
    private double UBkonto2830_2839;
    private double UBkonto2870_2879;
    private double UBkonto2800_2819__2840_2849__2860_2869__2880_2889;
    /// <summary>
    /// A second pair of sets with a different range grouping from the fields above, again kept as
    /// matching IB and UB members.
    /// </summary>
    private double EU99IBkonto1900_1919;
    private double EU99IBkonto1920_1969;
    private double EU99IBkonto1500_1599;
    private double EU99IBkonto1700_1799;
    private double EU99IBkonto1600_1649__1660_1689;
    private double EU99IBkonto1650_1659;
    private double EU99IBkonto1690_1699;
    private double EU99IBkonto1400_1499;
    private double EU99IBkonto1974_1979;
    private double EU99IBkonto1973;
    private double EU99IBkonto1310_1319__1330_1339__1350_1359;
    private double EU99IBkonto1320_1329__1340_1349__1380_1399;
    private double EU99IBkonto1000_1099;
    private double EU99IBkonto1200_1299;
    private double EU99IBkonto2400_2499;
    private double EU99IBkonto2900_2909__2960_2999;
    private double EU99IBkonto2910_2959;
    private double EU99IBkonto2600_2659;
    private double EU99IBkonto2500_2519__2660_2699__2730_2899;
    private double EU99IBkonto2700_2719;
    private double EU99IBkonto2300_2399;
    private double EU99IBkonto2150_2159;
    private double EU99IBkonto2160_2179;
    private double EU99IBkonto2197;
    private double EU99IBkonto2180_2196__2199;
    /// <summary>
    /// Matches the EU99IB set above field for field.
    /// </summary>
    private double EU99UBkonto1900_1919;
    private double EU99UBkonto1920_1969;
    private double EU99UBkonto1500_1599;
    private double EU99UBkonto1700_1799;
    private double EU99UBkonto1600_1649__1660_1689;
    private double EU99UBkonto1650_1659;
    private double EU99UBkonto1690_1699;
    private double EU99UBkonto1400_1499;
    private double EU99UBkonto1974_1979;
    private double EU99UBkonto1973;
    private double EU99UBkonto1310_1319__1330_1339__1350_1359;
    private double EU99UBkonto1320_1329__1340_1349__1380_1399;
    private double EU99UBkonto1000_1099;
    private double EU99UBkonto1200_1299;
    private double EU99UBkonto2400_2499;
    private double EU99UBkonto2900_2909__2960_2999;
    private double EU99UBkonto2910_2959;
    private double EU99UBkonto2600_2659;
    private double EU99UBkonto2500_2519__2660_2699__2730_2899;
    private double EU99UBkonto2700_2719;
    private double EU99UBkonto2300_2399;
    private double EU99UBkonto2150_2159;
    private double EU99UBkonto2160_2179;
    private double EU99UBkonto2197;
    private double EU99UBkonto2180_2196__2199;

    // Differens mellan gamla huvudbokssummorna och de uppdaterade grundförtrycksummorna

    // För varje grundförtryck finns både gamla och nya summor som visas i BasUppgifter- dialogen

    private bool differenceBasuppgifter = false;

    // Indicate that system stability panel should be updated

    public bool updateExpander = false;

    // License handling
    private int licenseUID;
    /// <summary>
    /// The defaults describe a demo state: licenseDemo is true, the limit, GTD and user counts are
    /// zero and both feature flags are false; licenseUID and licenseDemoDagar take the int default
    /// of zero.
    /// </summary>
    private int licenseLimit = 0;
    private bool licenseFaab = false;
    private bool licenseVardepapper = false;
    private bool licenseDemo = true;
    private int licenseDemoDagar;
    private int licenseGTD = 0;
    private int licenseUsers = 0;

  }
  #endregion
}
