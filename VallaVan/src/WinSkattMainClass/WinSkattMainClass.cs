/*
 * Seeds the per-user registry settings for this product year and then loads a few of them into
 * runtime state. A handful of values under installningar are read directly and written only when
 * absent, and the program version is overwritten on every run. All the other settings go through
 * ModifyRegistry.SetDefaultKeyInRegistry with a target key, a sister key from another product or
 * the shared winsystem tree, a value name and a default. Some margin values are rewritten from
 * "0.0" to "0" after their default call. The method ends by reading the backup interval settings
 * and the internal backup folder into autoBackupEnabled and BasInfo, after the calls that seed
 * those settings.
 */
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using CoreMain;
using CoreUtilities;
using CoreConversionManager;
using CoreDataBase;
using CoreSharedResources;
using CoreInfo;
using CoreTableModel;
using System.Printing;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Fills in the user settings for this product year at startup. The call pattern is the
        /// same throughout: first the target key under "BL Skatt besk 2013", then the matching key
        /// of the sister product "FenraRex tax 2013" (or the shared winsystem key), then the value
        /// name, then the fallback default. Each call is meant to leave values the user already has
        /// in place, so running this on every start should be harmless. New settings belong here,
        /// in the same four-argument form.
        /// </summary>
        public void CreateRegistry()
        {
            #region create registry settings
            #region installningar
            //create registry settings
            //Block: installningar
            ModifyRegistry modReg = GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");

            // Read gives null when the value name is absent, and only then is the default written.
            // A stored empty string or any other value is kept as it is. These four values are set
            // on the installningar key directly, with no sister key.
            string snabbStartExpanded = modReg.Read("snabbStartExpanded");
            if (snabbStartExpanded == null)
                modReg.Write("snabbStartExpanded", "1");

            // The sort default joins a column caption and a direction with a hyphen. The same
            // default is used for this open-file list and for the SRU import list below.
            string OpenFileSavedColumn = modReg.Read("OpenFileSavedColumn");
            if (OpenFileSavedColumn == null)
                modReg.Write("OpenFileSavedColumn", "Företag-Ascending");

            // This follows the same rule as the open-file list but is stored as a separate value,
            // so each list keeps its own sort.
            string ImportSRUSavedColumn = modReg.Read("ImportSRUSavedColumn");
            if (ImportSRUSavedColumn == null)
                modReg.Write("ImportSRUSavedColumn", "Företag-Ascending");

            // This is stored as the string "1", in the same 0/1 form as the quick-start flag
            // above, not as a boolean.
            string openinternetpage = modReg.Read("openinternetpage");
            if (openinternetpage == null)
                modReg.Write("openinternetpage", "1");

            // version of the main program
            modReg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\programversion";
            // The line before this one moves modReg from installningar to the programversion key,
            // so modReg no longer points at the settings key. The version string is written with
            // no null check and replaces whatever an earlier run stored. Later reads of
            // installningar go through the separate handle modReg1.
            modReg.Write("programversion", "2013.13.106");
            #region anvandarinfo
            // Each call in this block opens a new handle for the target key and another for the
            // sister key. None of these handles is kept after the call.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"),
                                                   "auto_transfer", "X");
            // folje1 to folje4 take their default text from the literal in the call. Changing the
            // wording means editing that literal here.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"),
                                                   "folje1", "Deklarationen är gjord utifrån de uppgifter som du har lämnat till oss. Deklarationsuppgifterna kan vara felaktiga/feltolkade eller missade och vi ber dig därför att gå igenom deklarationen och kontrollera att uppgifterna stämmer innan du skriver under den. Om deklarationen innehåller fel/brister eller oklarheter ber vi att du omgående kontaktar oss. Felaktig eller ofullständig deklaration kan ge skattetillägg med upp till 40 % av den skatt som belöper på felet. Vi vill uppmärksamma dig på att du är ansvarig för innehållet i deklarationen.");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"),
                                                   "folje2", "Originalblanketten skrivs under och återsänds eller lämnas till oss snarast.");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"),
                                                   "folje3", "När vi har mottagit den undertecknade originalblanketten ansvarar vi för att deklarationen lämnas i tid till Skatteverket.");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"),
                                                   "folje4", "Kopian behåller du. Tveka inte att kontakta oss om du har frågor kring deklarationen eller om något är oklart.");
            // folje5 and anteckning below default to empty strings, so code that reads them gets
            // "" as well as real text.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"),
                                                   "folje5", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\anvandarinfo"), "anteckning", "");
            #endregion anvandarinfo


            #region anvandarinfogenerell
            // The contact fields take their sister key from the shared winsystem tree, not from
            // another product's key. Each of them defaults to empty.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "adress", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "epost", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "fax", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "foretagsnamn", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "kundnummer", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "mobil", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "namn", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "ort", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "postnr", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell"), GetRegistry(@"Software\BL\winsystem\anvandarinfogenerell"), "telefon", "");
            #endregion anvandarinfogenerell



            #region filNamn
            // filNamnTyp lives in its own subkey under filNamn, and its value name repeats the
            // subkey name. The default is the string "4".
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\filNamn\filNamnTyp"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\filNamn\filNamnTyp"), "filNamnTyp", "4");
            #endregion filNamn


            // Skatt only
            #region installningar
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "ColorFormat", "0");
            // The six margin values from here on follow one pattern: set the default "0", then
            // read the value back and rewrite it to "0" when it holds exactly "0.0". This is plain
            // string equality, so "0.00" or "0,0" stay as they are and any nonzero margin is left
            // alone.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                 GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "YMarginsPaper", "0");
            // modReg1 is a new handle on the installningar key that modReg was first opened on. It
            // is needed because modReg was moved to programversion above. It is reused for every
            // read-back below, including the backup interval reads at the end.
            ModifyRegistry modReg1 = GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");
            // The check comes after the default call so that it sees the value that call left. For
            // example, a stored "0.0" becomes "0", while a stored "1.5" is kept.
            if (modReg1.Read("YMarginsPaper") == "0.0")
                modReg1.Write("YMarginsPaper", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "YMarginsSKV", "0");
            // The SKV vertical margin gets the same rewrite. The X margins below are split into
            // odd and even pages, and each is rewritten on its own.
            if (modReg1.Read("YMarginsSKV") == "0.0")
                modReg1.Write("YMarginsSKV", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "XMarginsPaperOdd", "0");
            if (modReg1.Read("XMarginsPaperOdd") == "0.0")
                modReg1.Write("XMarginsPaperOdd", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "XMarginsPaperEven", "0");
            if (modReg1.Read("XMarginsPaperEven") == "0.0")
                modReg1.Write("XMarginsPaperEven", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "XMarginsSKVOdd", "0");
            if (modReg1.Read("XMarginsSKVOdd") == "0.0")
                modReg1.Write("XMarginsSKVOdd", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "XMarginsSKVEven", "0");
            if (modReg1.Read("XMarginsSKVEven") == "0.0")
                modReg1.Write("XMarginsSKVEven", "0");
            // Flags in this run are stored as the strings "True" and "False", while other values
            // in the same key use "0" and "1". Code that reads a value must use the form its
            // default is written in here.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                     GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"),
                                                     "Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn", "False");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                     GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "Skriv_ut_pa_A3", "False");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"),
                                                     "Anvand_skrivarens_installningar", "False");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "Manual_duplex", "False");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"),
                                                     "KombineraSetDuplex", "False");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"),
                                                    "ForenkladUtskrift", "False");
            // The orientation, duplex and tray defaults are each the string "0". They are kept as
            // separate values for A4 and for A3.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                     GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "A4_Orientering", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "A4_Duplex", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "A4_Fack", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                     GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "A3_Orientering", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "A3_Duplex", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "A3_Fack", "0");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "_fetstil", "False");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "_kursiv", "False");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "_textstorlek", "0");


            // alignment defaults to the string "2". The show flags after it use the True/False
            // form: version, date and page number default to "True", and clock and logo to
            // "False".
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "alignment", "2");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "showVersion", "True");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "showDate", "True");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "showClock", "False");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "showPageNr", "True");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "showLogotyp", "False");
            // skatteberakning and foljebrev both default to "True". foljebrev shares its stem with
            // the folje1 to folje5 texts seeded above.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "skatteberakning", "True");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "foljebrev", "True");
            // logoPath and the three footnote texts below it default to empty strings.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "logoPath", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "footNotetext1", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "footNotetext2", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "footNotetext3", "");
            #endregion installningar
            #region installningar/mappar
            //Block: installningar/mappar
            // The program folder, where Open(fileName) and the printer setup look for the
            // program's files, defaults to the folder the program runs from.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\program"), null, "program", ApplicationPath.TrimEnd('\\', '/'));
            // The data folder, where returns are saved and listed and the settings guide measures
            // the backup folders against, defaults to the Documents folder the file dialogs fall
            // back to.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data"), null, "data", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            // backupexternallonexit sits in its own subkey under mappar, not in installningar, so
            // code that reads it must open mappar\backupextern. The two backup-on-close values
            // that follow live in installningar.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\backupextern"), GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\mappar\backupextern"), "backupexternallonexit", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "backupFileOnClose", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "backupAllFilesOnClose", "0");

            // The internal interval is stored as its display text, not as a number. The read-back
            // at the end of the method compares this value by exact string with "Ingen kopiering",
            // so the texts here and there must match.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "timeIntervalIntern", "5 minuter");

            // The external interval defaults to "Ingen kopiering", which is not one of the three
            // texts looked up at the end. With this default the stored interval index becomes -1.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "timeIntervalExtern", "Ingen kopiering");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"), GetRegistry(@""), "noOfCopiesIntern", "2");

            // The external copy count defaults to "1", while the internal count just before it
            // defaults to "2".
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "noOfCopiesExtern", "1");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "themeIndex", "0");

            // Each zoom value defaults to "1" and is kept under its own name. Two of the names
            // contain Swedish letters, and they must be written exactly as here to match on read.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "zoomMeny", "1");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "zoomBlankett", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "zoomHögerPanel", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                  GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "zoomVänsterPanel", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "zoomDialog", "1");

            // silentbotmanager and checkforupdates use the 0/1 form and both default to on.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "silentbotmanager", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "checkforupdates", "1");
            // The default print queue is looked up on every run, before the call below, even when
            // a Skrivare value already exists.
            PrintQueue pq = new LocalPrintServer().DefaultPrintQueue;
            // The name falls back to empty when there is no default queue or the queue has no full
            // name, so the default passed below is never null.
            string printerName = pq != null && pq.FullName != null ? pq.FullName : "";
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                             GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "Skrivare", printerName);
            #endregion installningar
            #region basuppgifterSRU

            // Each SRU base field lives in its own subkey, and several value names differ from
            // their subkey: postnummer holds postnr, postort holds ort, gatuadress holds gata and
            // email holds epost. Code that reads these must use both names exactly as written
            // here.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\organisationsnummer"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\organisationsnummer"), "organisationsnummer", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\foretag"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\foretag"), "foretag", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\postnummer"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\postnummer"), "postnr", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\postort"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\postort"), "ort", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\gatuadress"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\gatuadress"), "gata", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\avdelning"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\avdelning"), "avdelning", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\namn"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\namn"), "namn", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\email"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\email"), "epost", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\telefon"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\telefon"), "telefon", "");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\basuppgifterSRU\fax"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\basuppgifterSRU\fax"), "fax", "");
            #endregion basuppgifterSRU

            // The check flags use the 0/1 form. By default checks run before print and before exit
            // but not before saving.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbcontrolbeforeprint", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbcontrolbeforesaveing", "0");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbcontrolbeforeexit", "1");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbshowerrors", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbshowwarnings", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                 GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbshowtips", "0");

            // Automatic tax calculation defaults to on, while the options after it default to "0".
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                 GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbautomcalculatetax", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                 GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbtomformogenhet", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbuseaktielist", "0");

            // Both halves of each ja/nej pair below default to "0", so each pair starts with
            // neither value set.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbgetaktieutdelning", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbannualja", "0");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbannualnej", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbannual2ja", "0");

            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbannual2nej", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbwarnifdiffhigher", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbavrundasie", "0");
            // tbwarnifhigher and tbavrundasie default to empty text, while their cb counterparts
            // above default to "0".
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "tbwarnifhigher", "");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "tbavrundasie", "");
            // The chooser defaults are two-part strings joined by a semicolon. The two numbered
            // choosers share one default, and the third differs only in its second part.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbchooser2value", "0;7201");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbchooser4value", "0;7201");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                 GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "cbchooseneneavalue", "0;7200");

            // statusKlar and statusOppna default to on, and statusSpara and statusExportSRU to
            // off, all in the 0/1 form.
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "statusKlar", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                   GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "statusOppna", "1");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "statusSpara", "0");
            ModifyRegistry.SetDefaultKeyInRegistry(GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar"),
                                                    GetRegistry(@"Software\BL\FenraRex\FenraRex tax 2013\installningar"), "statusExportSRU", "0");

            // autoBackupEnabled is false only when the stored internal interval is exactly "Ingen
            // kopiering". The default "5 minuter", any other text, and a missing value (null) all
            // set it to true.
            if (modReg1.Read("timeIntervalIntern") == "Ingen kopiering")
                autoBackupEnabled = false;
            else
                autoBackupEnabled = true;
            // The stored text is looked up in a fixed array: "8 timmar" gives 0, "1 dygn" gives 1
            // and "2 dygn" gives 2. The default "Ingen kopiering", a null read or any other text
            // gives -1. Reordering the array changes which index a stored text maps to.
            BasInfo.ScheduledBackupIntervalExtern = System.Array.IndexOf(new[] { "8 timmar", "1 dygn", "2 dygn" }, modReg1.Read("timeIntervalExtern"));
            // This method seeds no default for mappar\backupintern, so on a fresh registry the
            // read can give null. The ?? turns that into an empty path, so
            // BasInfo.BackupFolderPath is never left null.
            BasInfo.BackupFolderPath = GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\backupintern").Read("backupintern") ?? "";
            #endregion installningar/mappar
            #endregion create registry settings
        }
    }
}
