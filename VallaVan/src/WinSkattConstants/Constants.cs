/*
 * Holds compile-time constants for the whole program: the display name and version, file
 * extensions, tax-year strings, rates and amounts for each year, registry key paths, backup folder
 * names, and a nested Versions class. Most registry paths are built by joining a subkey onto
 * REGPATH or PREVYEARREGPATH, so moving a root moves every path built on it. Because these are
 * const fields, their values are compiled into each caller, so callers must be rebuilt after a
 * value changes here. PROGRAM_VERSION names one entry of Versions, and GetVersionIndex turns such
 * a string into its index 0 to 30 in declaration order, throwing for any other string.
 */
using System;

namespace WinSkattConstants
{
   /// <summary>
   /// Summary description for Constants.
   /// Denna klass skall innehålla alla konstanter som ska finnas
   /// i WinSkatt programmet.
   /// </summary>
   internal static class Constants
   {
      //ganska samma i alla versioner
      public const string APPNAME = "BL Skatt";
      public const string PROG_NAME = "winskatt";

      /// <summary>
      /// Ändra alltid denna konstanten till aktuell version
      /// aktuella versioner hittar du lite längre ner med alla
      /// förklaringar för varje version som ska slängas in 
      /// då en version ändras.
      /// </summary>
      public const string PROGRAM_VERSION = Constants.Versions.v2013_13_106;

      /// <summary>
      /// Joined at compile time as APPNAME, one space, then the version, so with the current
      /// setting the name ends in " 2013.13.106".
      /// </summary>
      public const string PROGRAM_NAME = APPNAME + " " + PROGRAM_VERSION;

      //årspecifik
      public const string PROGRAMEXTSTRING = ".sk3";
      /// <summary>
      /// Both extensions begin with a dot, so callers can append them straight to a base file name;
      /// this one is for the previous year's files and PROGRAMEXTSTRING for the current year's.
      /// </summary>
      public const string PROGRAMEXTSTRINGPREYEAR = ".dek3";

      //exakt samma i alla versioner
      public const string UPDATE_PROGRAM_URLVERSION = "http://www.vendor.example/skarp/TaxVersion2013.txt";
      public const string UPDATE_PROGRAM_URLOGIN = "http://www.vendor.example/Go.do?path=/mypages";
      /// <summary>
      /// The "\n" separators make this one string show as three lines in any control that honours
      /// line breaks.
      /// </summary>
      public const string SOLLEBEX_SEND_ADRESS = "Vendor Information AB\n" +
         "Box 1\n" +
         "000 00 Exempelstad";
      public const string SOLLEBEX_SUPPORT_TELEPHONE = @"000-00 00 01";
      public const string SOLLEBEX_SUPPORT_EMAIL = @"support@vendor.example";
      public const string SOLLEBEX_SALE_TELEPHONE = @"000-00 00 02";
      public const string SOLLEBEX_FAX = @"000-00 00 03";
      public const string SOLLEBEX_ADMIN_TELEPHONE = @"000-00 00 04";
      public const string SOLLEBEX_WEBPAGE = @"www.vendor.example";
      /// <summary>
      /// The years are kept as strings, not numbers, so callers can compare or concatenate them as
      /// text without converting.
      /// </summary>
      public const string CURRENT_BESKATTNINGS_AR_STR = @"2013";
      public const string NEXT_BESKATTNINGS_AR_STR = @"2014";
      /// <summary>
      /// Start and end of the year, each written as yyyyMMdd and joined by a hyphen, in one string.
      /// </summary>
      public const string FULL_YEAR = @"20130101-20131231";
      public const string CURRENT_PERIOD = @"P1";
      /// <summary>
      /// Rates here are fractions, not percentages: 0.0149 means 1.49 percent. This value is the
      /// same as WF_STATSLANERANTA_TAX_2013 and SLR_NEXT_YEAR is the same as
      /// WF_STATSLANERANTA_BESK_2013, but each is its own literal, so changing one does not change
      /// the other.
      /// </summary>
      public const double SLR = 0.0149;
      /// <summary>
      /// These are derived from SLR: 0.0149 + 0.0100 gives 0.0249, SLR_PLUSS_5 gives 0.0649 and
      /// SLR_PLUSS_55 gives 0.0699. Because they are double sums, an exact == test against a typed
      /// literal such as 0.0249 may fail.
      /// </summary>
      public const double SLR_PLUSS_1 = SLR+0.0100;
      public const double SLR_PLUSS_5 = SLR+ 0.0500;
      public const double SLR_PLUSS_55 = SLR + 0.055;
      public const double SLR_NEXT_YEAR = 0.0209;
      /// <summary>
      /// The names say PROCENT, but every value in this group is a fraction to multiply by a base:
      /// 0.0075 times 1,000,000 gives 7,500.
      /// </summary>
      public const double PFOND_PERCENT = 0.3;
      public const double HEL_SMAHUS_FASTIGHETSSKATT_PROCENT = 0.01;
      public const double NY_HEL_SMAHUS_FASTIGHETSSKATT_PROCENT = 0.01;
      public const double HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT = 0.0075;
      /// <summary>
      /// Each HALV rate is exactly half of the HEL rate next to it (0.0075 / 2 = 0.00375, 0.003 / 2
      /// = 0.0015), but it is typed as its own literal and not computed, so both must be changed
      /// together.
      /// </summary>
      public const double HALV_SMAHUS_FASTIGHETSAVGIFT_PROCENT = 0.00375;
      /// <summary>
      /// The NY_ variants hold the same values as the plain ones at present, but they are separate
      /// constants, so a caller gets whichever one it names.
      /// </summary>
      public const double NY_HEL_SMAHUS_FASTIGHETSAVGIFT_PROCENT = 0.0075;
      public const double NY_HALV_SMAHUS_FASTIGHETSAVGIFT_PROCENT = 0.00375;
      public const double HEL_HYRES_FASTIGHETSAVGIFT_PROCENT = 0.003;
      public const double HALV_HYRES_FASTIGHETSAVGIFT_PROCENT = 0.0015;
      public const double NY_HEL_HYRES_FASTIGHETSAVGIFT_PROCENT = 0.003;
      public const double NY_HALV_HYRES_FASTIGHETSAVGIFT_PROCENT = 0.0015;
      public const double TOMTSMAHUS = 0.01;
      public const double NY_TOMTSMAHUS = 0.01;
      public const double TOMTHYRESHUSUNDERUPPFORANDE = 0.004;
      public const double NY_TOMTHYRESHUSUNDERUPPFORANDE = 0.004;
      public const double FASTIGHETSSKATT_LOKALER_PROCENT = 0.01;
      public const double FASTIGHETSSKATT_INDUSTRI_PROCENT = 0.005;
      public const double FASTIGHETSSKATT_VATTENKRAFT_PROCENT = 0.028;
      public const double FASTIGHETSSKATT_VINDKRAFTVERK_PROCENT = 0.002;
      public const double NY_FASTIGHETSSKATT_VATTENKRAFT_PROCENT = 0.028;

      /// <summary>
      /// Year selectors ordered previous &lt; this &lt; next (0, 1, 2), typed as long and not as an
      /// enum.
      /// </summary>
      public const long IS_PREV_YEAR = 0;
      public const long IS_THIS_YEAR = 1;
      public const long IS_NEXT_YEAR = 2;

      /// <summary>
      /// Statslåneräntan för respektive kalenderår.
      /// </summary>
      public const double WF_STATSLANERANTA_TAX_1998 = 0.0617;
      public const double WF_STATSLANERANTA_TAX_1999 = 0.0438;
      public const double WF_STATSLANERANTA_TAX_2000 = 0.0557;
      public const double WF_STATSLANERANTA_TAX_2001 = 0.0506;
      public const double WF_STATSLANERANTA_TAX_2002 = 0.0494;
      public const double WF_STATSLANERANTA_TAX_2003 = 0.0485;
      public const double WF_STATSLANERANTA_TAX_2004 = 0.0471;
      public const double WF_STATSLANERANTA_TAX_2005 = 0.0395;
      public const double WF_STATSLANERANTA_TAX_2006 = 0.0326;
      public const double WF_STATSLANERANTA_TAX_2007 = 0.0354;
      public const double WF_STATSLANERANTA_TAX_2008 = 0.0416;
      public const double WF_STATSLANERANTA_TAX_2009 = 0.0289;
      public const double WF_STATSLANERANTA_TAX_2010 = 0.0320;
      public const double WF_STATSLANERANTA_TAX_2011 = 0.0284;
      public const double WF_STATSLANERANTA_TAX_2012 = 0.0165;
      public const double WF_STATSLANERANTA_TAX_2013 = 0.0149;
      public const double WF_STATSLANERANTA_BESK_2013 = 0.0209;

      /// <summary>
      /// These amounts are named BASBELOPP up to 2004 and INKOMSTBASBELOPP from 2005, so code that
      /// picks a constant by year must switch prefix at 2005.
      /// </summary>
      public const long BASBELOPP_1993 = 34400;
      public const long BASBELOPP_1994 = 35200;
      public const long BASBELOPP_1995 = 35700;
      public const long BASBELOPP_1996 = 36200;
      public const long BASBELOPP_1997 = 36300;
      public const long BASBELOPP_1998 = 36400;
      public const long BASBELOPP_1999 = 36400;
      public const long BASBELOPP_2000 = 36600;
      public const long BASBELOPP_2001 = 36900;
      public const long BASBELOPP_2002 = 37900;
      public const long BASBELOPP_2003 = 38600;
      public const long BASBELOPP_2004 = 39300;
      public const long INKOMSTBASBELOPP_2005 = 43300;
      public const long INKOMSTBASBELOPP_2006 = 44500;
      public const long INKOMSTBASBELOPP_2007 = 45900;
      public const long INKOMSTBASBELOPP_2008 = 48000;
      public const long INKOMSTBASBELOPP_2009 = 50900;
      public const long INKOMSTBASBELOPP_2010 = 51100;
      public const long INKOMSTBASBELOPP_2011 = 52100;
      public const long INKOMSTBASBELOPP_2012 = 54600;
      public const long INKOMSTBASBELOPP_2013 = 56600;
      public const long INKOMSTBASBELOPP_BESK_2013 = 56900;
      /// <summary>
      /// These three are plain literals and are not linked to any of the per-year constants above;
      /// the INKOMSTBASBELOPP_PREV, THIS and NEXT values below repeat the 2012, 2013 and BESK_2013
      /// amounts as separate literals.
      /// </summary>
      public const long BASBELOPP_PREV_YEAR = 44000;
      public const long BASBELOPP_THIS_YEAR = 44500;
      public const long BASBELOPP_NEXT_YEAR = 44400;
      /// <summary>
      /// Amount per Swedish mil (10 km): 1,000 mil times 18.5 gives 18,500. The long values near it
      /// are whole kronor.
      /// </summary>
      public const double BILAVDRAG_KR_MIL = 18.5;
      public const long BILAVDRAGSGOLV_THIS_YEAR = 10000;
      public const long BILAVDRAGSGOLV_NEXT_YEAR = 10000;
      public const double TJBILAVDRAG_KR_MIL_BENSIN = 9.5;
      public const double TJBILAVDRAG_KR_MIL_DISEL = 6.5;
      public const long TJANSTOVRIGAGOLV_THIS_YEAR = 5000;
      public const long TJANSTOVRIGAGOLV_NEXT_YEAR = 5000;
      public const long INKOMSTBASBELOPP_PREV_YEAR = 54600;
      public const long INKOMSTBASBELOPP_THIS_YEAR = 56600;
      public const long INKOMSTBASBELOPP_NEXT_YEAR = 56900;
      /// <summary>
      /// For each year the HIGH breakpoint is above the plain one (604,700 &gt; 426,300 this year,
      /// 615,600 &gt; 433,800 next year).
      /// </summary>
      public const long BRYTPUNKT_INKL_GRUNDAVDRAG_THIS_YEAR = 426300;
      public const long BRYTPUNKT_INKL_GRUNDAVDRAG_NEXT_YEAR = 433800;
      public const long BRYTPUNKT_HIGH_INKL_GRUNDAVDRAG_THIS_YEAR = 604700;
      public const long BRYTPUNKT_HIGH_INKL_GRUNDAVDRAG_NEXT_YEAR = 615600;
      public const long GRUNDFASTIGHETSAVGIFT = 6000;
      public const long GRUNDFASTIGHETSAVGIFTLAGENHET = 1200;
      /// <summary>
      /// A birth year kept as a string, like the other year values in this class.
      /// </summary>
      public const string PENSIONARSAR_THIS_YEAR = "1948";
      public const string PENSIONARSAR_NEXT_YEAR = "1949";
      public const long GRUNDSPARRBELOPPFASTIGHETSAVGIFT = 2800;
      /// <summary>
      /// Fixed amounts from the 2008 base year, kept apart from the per-year tables above.
      /// </summary>
      public const long GRUND_PBB_2008 = 41000;
      public const long GRUND_IBB_2008 = 48000;

      /// <summary>
      /// The name gives the rate in hundredths of a percent: 2426 stands for 0.2426, which is 24.26
      /// percent.
      /// </summary>
      public const double LONESKATT_PROCENT_2426 = 0.2426;
      public const double LONESKATT_PROCENT_2242 = 0.2242;
      public const double LONESKATT_PROCENT_2139 = 0.2139;
      public const double LONESKATT_PROCENT_1789 = 0.1789;

      /// <summary>
      /// Same naming as above: 300 stands for 0.300, so the digits must match the value when one is
      /// added or changed.
      /// </summary>
      public const double AVKASTNINGS_PROCENT_300 = 0.300;
      public const double AVKASTNINGS_PROCENT_270 = 0.270;
      public const double AVKASTNINGS_PROCENT_150 = 0.150;

      public const string PENSION_GAMLA_SYSTEMET = @"1937";

      /// <summary>
      /// Two display labels that differ only in the year in the text; a caller chooses which one to
      /// show.
      /// </summary>
      public const string DODSBO_TIDIGARE = @"Dödsbo 2009 eller tidigare";
      public const string DODSBO_TIDIGARE_NEW = @"Dödsbo 2010 eller tidigare";

      /// <summary>
      /// REGPATH is the root for most keys below, which add their own leading backslash when
      /// joined. None of the paths names a hive such as HKEY_CURRENT_USER, so the code that opens
      /// them must supply one.
      /// </summary>
      public const string REGPATH = @"Software\BL\BL Skatt\BL Skatt besk 2013";
      /// <summary>
      /// Several keys below repeat a REGPATH subkey under this previous-year root, so the same
      /// setting can be reached in both trees.
      /// </summary>
      public const string PREVYEARREGPATH = @"Software\BL\BL Skatt\BL Skatt tax 2013";
      /// <summary>
      /// These roots point at the registry trees of other editions, each with its own year in the
      /// path.
      /// </summary>
      public const string PREVYEARREGPATHWINSKATT = @"Software\Sollebex\winskatt2012";
      public const string PREVYEARREGPATHWINFAAB = @"Software\Sollebex\winfaab2012";
      public const string YEARREGPATHWINPORTFOLJ = @"Software\Sollebex\winport2014";
      /// <summary>
      /// Unlike the other roots this one ends with a backslash, so a subkey appended to it needs no
      /// separator, while the REGPATH-based constants start their suffix with one.
      /// </summary>
      public const string HIDDENREGPATH = @"Software\MyDesktopGUIManager\";
      /// <summary>
      /// Each of these is REGPATH or another root plus a fixed suffix, joined at compile time, so
      /// the full string is fixed once built.
      /// </summary>
      public const string PROGRAMPATH = REGPATH + @"\mappar\program";
      public const string DATAPATH = REGPATH + @"\mappar\data";
      public const string PREVYEARDATAPATH = PREVYEARREGPATH + @"\mappar\data";
      public const string PREVYEARDATAPATHWINSKATT = PREVYEARREGPATHWINSKATT + @"\mappar\data";
      public const string PREVYEARDATAPATHWINFAAB = PREVYEARREGPATHWINFAAB + @"\mappar\data";
      public const string YEARDATAPATHWINPORTFOLJ = YEARREGPATHWINPORTFOLJ + @"\mappar\data";
      public const string YEARPROGRAMPATHWINPORTFOLJ = YEARREGPATHWINPORTFOLJ + @"\mappar\program";
      /// <summary>
      /// These keys sit in the other edition's tree and not under REGPATH.
      /// </summary>
      public const string PREVYEARREGPATHWINSKATTFILNAMNTYP = PREVYEARREGPATHWINSKATT + @"\filNamn\filNamnTyp";
      public const string PREVYEARREGPATHWINSKATTETJANSTPATH = PREVYEARREGPATHWINSKATT + @"\basuppgifterSRU\bibliotekEtjanst";
      /// <summary>
      /// Each basuppgifterSRU value has one key under REGPATH, and most also have one under
      /// PREVYEARREGPATH built with the same suffix.
      /// </summary>
      public const string BASSRU_ORGNR = REGPATH + @"\basuppgifterSRU\organisationsnummer";
      public const string PREVYEARBASSRU_ORGNR = PREVYEARREGPATH + @"\basuppgifterSRU\organisationsnummer";
      public const string BASSRU_FTG = REGPATH + @"\basuppgifterSRU\foretag";
      public const string PREVYEARBASSRU_FTG = PREVYEARREGPATH + @"\basuppgifterSRU\foretag";
      public const string BASSRU_GATA = REGPATH + @"\basuppgifterSRU\gatuadress";
      public const string PREVYEARBASSRU_GATA = PREVYEARREGPATH + @"\basuppgifterSRU\gatuadress";
      public const string BASSRU_POSTNR = REGPATH + @"\basuppgifterSRU\postnummer";
      public const string PREVYEARBASSRU_POSTNR = PREVYEARREGPATH + @"\basuppgifterSRU\postnummer";
      public const string BASSRU_POSTORT = REGPATH + @"\basuppgifterSRU\postort";
      public const string PREVYEARBASSRU_POSTORT = PREVYEARREGPATH + @"\basuppgifterSRU\postort";
      public const string BASSRU_AVD = REGPATH + @"\basuppgifterSRU\avdelning";
      public const string PREVYEARBASSRU_AVD = PREVYEARREGPATH + @"\basuppgifterSRU\avdelning";
      public const string BASSRU_NAMN = REGPATH + @"\basuppgifterSRU\namn";
      public const string PREVYEARBASSRU_NAMN = PREVYEARREGPATH + @"\basuppgifterSRU\namn";
      public const string BASSRU_EMAIL = REGPATH + @"\basuppgifterSRU\email";
      public const string PREVYEARBASSRU_EMAIL = PREVYEARREGPATH + @"\basuppgifterSRU\email";
      public const string BASSRU_TELEFON = REGPATH + @"\basuppgifterSRU\telefon";
      public const string PREVYEARBASSRU_TELEFON = PREVYEARREGPATH + @"\basuppgifterSRU\telefon";
      public const string BASSRU_FAX = REGPATH + @"\basuppgifterSRU\fax";
      public const string PREVYEARBASSRU_FAX = PREVYEARREGPATH + @"\basuppgifterSRU\fax";
      public const string BASSRU_ENHET = REGPATH + @"\basuppgifterSRU\enhet";
      public const string BASSRU_EXPORTDATUM = REGPATH + @"\basuppgifterSRU\exportDatum";
      public const string PREVYEARBASSRU_EXPORTDATUM = PREVYEARREGPATH + @"\basuppgifterSRU\exportDatum";
      public const string BASSRU_PATH_ETJANST = REGPATH + @"\basuppgifterSRU\bibliotekEtjanst";
      public const string PREVYEARBASSRU_PATH_ETJANST = PREVYEARREGPATH + @"\basuppgifterSRU\bibliotekEtjanst";
      public const string BASSRU_FIRSTTIME_SRUELDA = REGPATH + @"\basuppgifterSRU\forstaSRUELDAversionen";

      /// <summary>
      /// Folder-related keys under the mappar, filNamn and utskrift subkeys of REGPATH.
      /// </summary>
      public const string IMPORTSRUPATH = REGPATH + @"\basuppgifterSRU\bibliotekSRUImport";
      public const string SIEPATH = REGPATH + @"\mappar\sie";
      public const string PDFPATH = REGPATH + @"\mappar\pdf";
      public const string SOKUNDERPATH = REGPATH + @"\mappar\sokUnderMappar";
      public const string FILNAMNFORMAT = REGPATH + @"\filNamn\filNamnFormat";
      public const string FILNAMNTYP = REGPATH + @"\filNamn\filNamnTyp";
      public const string FILNAMNTYPPREVYEAR = PREVYEARREGPATH + @"\filNamn\filNamnTyp";
      public const string ANGEBLANKETTSOMFORSLAG = REGPATH + @"\utskrift\angeBlankettSomForslag";
      public const string UTSKRIFTNOLLOR = REGPATH + @"\utskrift\utskriftNollor";
      public const string TVADECIMALER = REGPATH + @"\utskrift\tvaDecimaler";
      public const string REVERSESIGN = REGPATH + @"\utskrift\reverseSign";
      public const string REVERSESIGN_RR = REGPATH + @"\utskrift\reverseSignRR";
      public const string SKRIVUTMEDFARGWO = REGPATH + @"\utskrift\skrivUtMedFargWO";
      public const string BACKUPINTERN = REGPATH + @"\mappar\backupintern";
      public const string BACKUPEXTERN = REGPATH + @"\mappar\backupextern";
      public const string PREVYEARBACKUPEXTERN = PREVYEARREGPATH + @"\mappar\backupextern";
      public const string EXTERNINTERVAL = REGPATH + @"\mappar\externinterval";
      /// <summary>
      /// These four are plain folder names with no separators, not registry paths; code that uses
      /// them must join them to a parent directory.
      /// </summary>
      public const string BACKUPFOLDER = @"BL Skatt besk 2013 Backup";
      public const string BACKUPINTERNFOLDER = @"Intern Säkerhetskopiering";
      public const string BACKUPEXTERNFOLDER = @"Extern Säkerhetskopiering";
      public const string BACKUPEXTERNALLFOLDER = @"Daglig säkerhetskopiering alla";
      public const string SETTINGS = REGPATH + @"\installningar";
      public const string PREVYEARSETTINGS = PREVYEARREGPATH + @"\installningar";
      public const string PROGVERSION = REGPATH + @"\programversion";
      public const string ANVANDARINFOGENERELL = REGPATH + @"\anvandarinfogenerell";
      /// <summary>
      /// This previous-year key sits in the shared winsystem tree and not under PREVYEARREGPATH,
      /// unlike PREVYEARANVANDARINFO below it.
      /// </summary>
      public const string PREVYEARANVANDARINFOGENERELL = @"Software\BL\winsystem\anvandarinfogenerell";
      public const string ANVANDARINFO = REGPATH + @"\anvandarinfo";
      public const string PREVYEARANVANDARINFO = PREVYEARREGPATH + @"\anvandarinfo";
      public const string FILELIST = REGPATH + @"\filLista";
      /// <summary>
      /// A folder name and not a registry path.
      /// </summary>
      public const string MAPPBASUPPGIFTER = "Basuppgifter";

      /// <summary>
      /// These admin flags are absolute paths under the winsystem tree and are not built from
      /// REGPATH, so moving REGPATH does not move them.
      /// </summary>
      public const string ENABLECHANGEFILNAMNANDTYPWS = @"Software\BL\winsystem\besk2013\isAdmin\enableChangeFilnamnAndTypWS";
      public const string ENABLEDATAMAPPWS = @"Software\BL\winsystem\besk2013\isAdmin\enableDataMappWS";
      public const string ENABLEPDFPRINTWS = @"Software\BL\winsystem\besk2013\isAdmin\enablePDFPrintWS";
      public const string ENABLESIEMAPPWS = @"Software\BL\winsystem\besk2013\isAdmin\enableSIEMappWS";
      public const string ENABLEBACKUPMAPPARWS = @"Software\BL\winsystem\besk2013\isAdmin\enableBackupMapparWS";
      //internet stuff
      public const string SKATTEVERKETADRESS = @"Software\BL\winsystem\internet\skatteverketAdress";

      /// <summary>
      /// Här definieras versioner. Varje version har en konstant - ut alla 
      /// denna konstant kommer att definieras både i den klass som ska 
      /// kompileras och i den klass som definierar PROGRAM_VERSION.
      /// PROGRAM_VERSOIN är den som kan ändras av versionsägare och programmerare 
      /// som behöver merga in ändringar i versioner för att få denna att definieras
      /// som den versionen.
      /// </summary>
      public class Versions
      {
         /// <summary>
         /// Each value is the constant's name with the leading v removed and the underscores turned
         /// into dots. Declaration order matters: GetVersionIndex numbers them in this same order.
         /// A new version needs a constant here, a branch in GetVersionIndex and a larger
         /// numVersions.
         /// </summary>
         public const string v2013_1_101 = "2013.1.101";
         public const string v2013_2_101 = "2013.2.101";
         public const string v2013_2_102 = "2013.2.102";
         public const string v2013_3_101 = "2013.3.101";
         public const string v2013_3_102 = "2013.3.102";
         public const string v2013_3_103 = "2013.3.103";
         public const string v2013_3_104 = "2013.3.104";
         public const string v2013_4_101 = "2013.4.101";
         public const string v2013_4_102 = "2013.4.102";
         public const string v2013_4_103 = "2013.4.103";
         public const string v2013_5_101 = "2013.5.101";
         public const string v2013_5_102 = "2013.5.102";
         public const string v2013_5_103 = "2013.5.103";
         public const string v2013_5_104 = "2013.5.104";
         public const string v2013_5_105 = "2013.5.105";
         public const string v2013_5_106 = "2013.5.106";
         public const string v2013_5_107 = "2013.5.107";
         /// <summary>
         /// The middle number jumps from 5 to 10, but the indices stay consecutive (2013.5.107 maps
         /// to 16 and this one to 17), so an index cannot be worked out from the string.
         /// </summary>
         public const string v2013_10_101 = "2013.10.101"; 
         public const string v2013_10_102 = "2013.10.102";
         public const string v2013_11_101 = "2013.11.101";
         public const string v2013_11_102 = "2013.11.102";
         public const string v2013_11_103 = "2013.11.103";
         public const string v2013_12_101 = "2013.12.101";
         public const string v2013_12_102 = "2013.12.102"; 
         public const string v2013_12_103 = "2013.12.103";
         public const string v2013_13_101 = "2013.13.101";
         public const string v2013_13_102 = "2013.13.102";
         public const string v2013_13_103 = "2013.13.103";
         public const string v2013_13_104 = "2013.13.104";
         public const string v2013_13_105 = "2013.13.105";
         /// <summary>
         /// The 31 constants from v2013_1_101 to this one map to indices 0 to 30, which matches
         /// numVersions = 31 below, so a loop from 0 to numVersions - 1 reaches each of them.
         /// </summary>
         public const string v2013_13_106 = "2013.13.106";
         
         /// <summary>
         /// Detta tal används när man kollar versionerna i en loop så att man åker alla
         /// versioner för att kolla efter uppdatering av programmet. Detta tal ska anpassas
         /// när ny version läggs till.
         /// </summary>
         public const int numVersions = 31;

         /// <summary>
         /// Metoden kollar vilket version programmet är på så att man kan göra något
         /// olika behandlingar beroende på vad för version som finns.
         /// </summary>
         /// <param name="version">Versions index som är en konstant.</param>
         /// <returns>Returnerar det nummer som ska användas.</returns>
         public static int GetVersionIndex(string version)
         {
            // The string == operator compares values, case-sensitively and character by character,
            // so any string with the same characters matches, not just these constants. The checks
            // run in order and the first match returns: "2013.10.101" fails 17 checks and then
            // returns 17.
            if (version == Versions.v2013_1_101)
            {
               return 0;
            }
            if (version == Versions.v2013_2_101)
            {
               return 1;
            }
            if (version == Versions.v2013_2_102)
            {
               return 2;
            }
            if (version == Versions.v2013_3_101)
            { 
               return 3;
            }
            if (version == Versions.v2013_3_102)
            {
               return 4;
            }
            if (version == Versions.v2013_3_103)
            {
               return 5;
            }
            if (version == Versions.v2013_3_104)
            {
               return 6;
            }
            if (version == Versions.v2013_4_101)
            {
               return 7;
            }
            if (version == Versions.v2013_4_102)
            {
               return 8;
            }
            if (version == Versions.v2013_4_103)
            {
               return 9;
            }
            if (version == Versions.v2013_5_101)
            {
               return 10;
            }
            if (version == Versions.v2013_5_102)
            {
               return 11;
            }
            if (version == Versions.v2013_5_103)
            {
               return 12;
            }
            if (version == Versions.v2013_5_104)
            {
               return 13;
            }
            if (version == Versions.v2013_5_105)
            {
               return 14;
            }
            if (version == Versions.v2013_5_106)
            {
               return 15;
            }
            if (version == Versions.v2013_5_107)
            {
               return 16;
            }
            if (version == Versions.v2013_10_101)
            {
               return 17;
            }
            if (version == Versions.v2013_10_102)
            {
               return 18;
            }
            if (version == Versions.v2013_11_101)
            {
               return 19;
            }
            if (version == Versions.v2013_11_102)
            {
               return 20;
            }
            if (version == Versions.v2013_11_103)
            {
               return 21;
            }
            if (version == Versions.v2013_12_101)
            {
               return 22;
            }
            if (version == Versions.v2013_12_102)
            {
               return 23;
            }
            if (version == Versions.v2013_12_103)
            {
               return 24;
            }
            if (version == Versions.v2013_13_101)
            {
               return 25;
            }
            if (version == Versions.v2013_13_102)
            {
               return 26;
            }
            if (version == Versions.v2013_13_103)
            {
               return 27;
            }
            if (version == Versions.v2013_13_104)
            {
               return 28;
            }
            if (version == Versions.v2013_13_105)
            {
               return 29;
            }
            if (version == Versions.v2013_13_106)
            {
               // The current PROGRAM_VERSION lands here, so its index is 30, which is numVersions
               // - 1.
               return 30;
            }
            // Reached when no check matches, including for null, an empty string or a different
            // letter case; callers get an exception and not a default index.
            throw new NotSupportedException("GetVersionIndex tried to handle an invalid version.");
         }
      }
   }
}
