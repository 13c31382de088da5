/*
 * Registers the application's data tables in a TableModel and builds the menu entries for the
 * depreciation attachment forms. InitApplicationTables creates seven named tables, each from a
 * column-name array paired by position with a column-type array, and then makes sure the "Depa"
 * table holds a default depot row. InitApplicationMenu runs the menu initializers in a fixed
 * order. InitMenuAvskrivningsbilagor rebuilds two ArrayList fields on every call and picks its
 * entries from the current declaration type. The finished inner list is then nested as a single
 * element inside the outer list.
 */
namespace WinSkattMainClass
{
    using ActiproSoftware.Windows.Controls.Ribbon;
    using CoreEventManager;
    using CoreMain;
    using CorePrintEngine;
    using CoreTableModel;
    using CoreUtilities;
    using System;
    using System.Collections;
    using System.Data;
    using System.IO.Compression;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class WinSkattMain : MainCore
    {
        public void UpdateRegistry()
        {
        }

        public void InitApplicationTables()
        {
            // Delegates to the overload with the instance's own TableModel, so callers that need
            // tables in another model must use the overload directly.
            InitApplicationTables(this.TableModel);
        }
        /// <summary>
        /// Each CreateTable call pairs strA[i] with objA[i], so both arrays must keep the same
        /// length and order. Column order also matters to code that writes by index, such as
        /// CreateINGENDEPA.
        /// </summary>
        public void InitApplicationTables(TableModel tableModel)
        {
            String[] strA;
            Object[] objA;

            // In SruKontroll only "Rad" is typed Int32; every other column is declared as String.
            strA = new String[] { "Rad", "Kontonummer", "Benämning", "UB", "SRU1", "SRU2", "FORMNO", "MULTNO" };
            objA = new Object[] { typeof(Int32), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String) };
            tableModel.CreateTable("SruKontroll", strA, objA);

            // In SruIndelning all four columns are strings, including "Rad", unlike the Int32
            // "Rad" in SruKontroll.
            strA = new String[] { "Rad", "Kontointervall", "SRU1", "SRU2" };
            objA = new Object[] { typeof(String), typeof(String), typeof(String), typeof(String) };
            tableModel.CreateTable("SruIndelning", strA, objA);

            // Every column of Berakningshjalp is declared as String.
            strA = new String[] { "Typ", "FormNo", "MultNo", "PageNo", "FieldNo", "Rubrik", "Specifikation", "Belopp", "Summa", "Anteckningar", "Formel", "RadioButtonStatus" };
            objA = new Object[] { typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String) };
            tableModel.CreateTable("Berakningshjalp", strA, objA);

            // Every column of Vardepapper is declared as String, so callers must parse the text
            // values of fields such as Antal, Kurs and Utdelning themselves.
            strA = new String[] { "Namn", "Typ", "IsInkod", "Antal", "Kurs", "Utdelning", "ShowZeroAntal", "ShowZeroKurs", "ShowZeroUtdelning", "Dagenskurs", "Dagenskursdatum" };
            objA = new Object[] { typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String) };
            tableModel.CreateTable("Vardepapper", strA, objA);

            // Transaktioner has 36 string columns.
            strA = new String[] { "GUID", "IsInkod", "Namn", "Datum", "Händelse", "Pris/Styck", "Antal", "Courtage", "Värdetyp", "Depa", "Tid", "Kommentar", "Anskaffningspris", "Försäljningsintäkt", "AntalAvyttradeAktier", "AvgårKontantVederlag", "Uppskovsbelopp", "ResterandeReavinst", "AntalMottagnaAktier", "NamnMottagnaAktier", "ReavinstFörVilkenUppskovYrkas", "AktietypMottagenAktie", "Anskaffningsvärde(-)", "AntalRätter", "RätterPris/Styck", "RätterTotalPris", "ProcentsatsAvknoppning", "KopplatIDNummer", "KopplatAntalAktier", "Återuppskovförsäljning", "Återuppskovanskaff", "FormNo", "ProcentuellFördelning", "AntalUrsprung","APrisUrsprung", "FprisUrsprung" };
            objA = new Object[] { typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String) };
            tableModel.CreateTable("Transaktioner", strA, objA);

            // TransaktionerHistorik repeats the Transaktioner column list exactly, so a change to
            // one schema has to be made in the other as well.
            strA = new String[] { "GUID", "IsInkod", "Namn", "Datum", "Händelse", "Pris/Styck", "Antal", "Courtage", "Värdetyp", "Depa", "Tid", "Kommentar", "Anskaffningspris", "Försäljningsintäkt", "AntalAvyttradeAktier", "AvgårKontantVederlag", "Uppskovsbelopp", "ResterandeReavinst", "AntalMottagnaAktier", "NamnMottagnaAktier", "ReavinstFörVilkenUppskovYrkas", "AktietypMottagenAktie", "Anskaffningsvärde(-)", "AntalRätter", "RätterPris/Styck", "RätterTotalPris", "ProcentsatsAvknoppning", "KopplatIDNummer", "KopplatAntalAktier", "Återuppskovförsäljning", "Återuppskovanskaff", "FormNo", "ProcentuellFördelning", "AntalUrsprung","APrisUrsprung", "FprisUrsprung" };
            objA = new Object[] { typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String), typeof(String) };
            tableModel.CreateTable("TransaktionerHistorik", strA, objA);

            // Column order here is Procent at index 0 and Depa at index 1; CreateINGENDEPA depends
            // on this when it writes by index.
            strA = new String[] { "Procent", "Depa" };
            objA = new Object[] { typeof(String), typeof(String) };
            tableModel.CreateTable("Depa", strA, objA);
            // Runs only after the Depa table exists, because CreateINGENDEPA looks that table up
            // and adds a row to it.
            this.CreateINGENDEPA();
        }
        /// <summary>
        /// Adds the default depot row "Värdepappersdepå" to the Depa table unless it is already
        /// there. It reads the table through WinSkattMain.Instance.TableModel.
        /// </summary>
        private void CreateINGENDEPA()
        {
            // se till at den defaulta värdepappersdepån existerar 
            DataTable dt = WinSkattMain.Instance.TableModel.GetTable("Depa");
            // The pattern has no wildcard characters, so the filter only matches a Depa value
            // equal to the whole name.
            string findStr = "Depa LIKE 'Värdepappersdepå'";
            DataRow[] foundRows = dt.Select(findStr);
            // Because the row is added only when no match is found, repeated calls leave exactly
            // one default row and create no duplicate.
            if (foundRows.Length == 0)
            {
                DataRow drow = dt.NewRow();
                // Index 1 is the Depa column, so the Procent column of this row is left unset.
                drow[1] = "Värdepappersdepå";
                dt.Rows.Add(drow);
                // AcceptChanges marks the new row as Unchanged, so the default depot does not show
                // up as a pending added row in the table's change tracking.
                dt.AcceptChanges();
            }
        }

        /// <summary>
        /// Calls each menu initializer once, in this fixed order.
        /// </summary>
        public void InitApplicationMenu()
        {
            this.InitMenuAvskrivningsbilagor();
            this.InitMenuBerakningsbilagor();
            this.InitMenuForberedandeDeklaration();
            this.InitMenuHuvudblanketter();
            this.InitMenuKapital();
            this.InitMenuNaringsverksamhet();
            this.InitMenuTjanst();
            this.InitMenuOvriga();
            this.InitMenuPreliminar();
            this.InitMenuFaab();
        }

        public void InitMenuAvskrivningsbilagor()
        {
            // Both lists are replaced with new ones on every call, so entries from an earlier call
            // are dropped rather than appended to.
            _arrayAvskrivningsbilagor = new ArrayList(); 
            _arrayAvskrivningsbilagor1 = new ArrayList(); 

            // The declaration type is cast to int and compared with the int-cast DeclarationType
            // members.
            switch ((int)GetTypeOfDeclaration())
            {
                // NEdf gets eight entries, including 1200F and 1200IF.
                case (int)DeclarationType.NEdf:
                    // The label holds the form code and the title separated by tabs, and the
                    // trailing tabs pad the text. The second argument follows a "P_" plus form
                    // code pattern.
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1110J\tJordbruksbyggnader\t\t\t\t\t", "P_1110J", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1110R\tRörelsebyggnader\t\t\t\t\t", "P_1110R", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1150\tÖvriga markanläggningar\t\t\t\t\t", "P_1150", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200\tSkattemässiga avskrivningar maskiner och inventarier\t", "P_1200", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200F\tSkattemässiga avskrivningar maskiner och inventarier\t", "P_1200F", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200IF\tFörteckning maskiner och inventarier\t", "P_1200IF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1212\tMaskinell utrustning som ingår i byggnader m.m.\t\t", "P_1212", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1233\tFörbättringsutgifter på annans fastighet\t\t\t", "P_1233", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
                // NEof, NEj and FL share one branch with six entries, leaving out 1200F and
                // 1200IF, which the other branches include.
                case (int)DeclarationType.NEof:
                case (int)DeclarationType.NEj:
                case (int)DeclarationType.FL:
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1110J\tJordbruksbyggnader\t\t\t\t\t", "P_1110J", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1110R\tRörelsebyggnader\t\t\t\t\t", "P_1110R", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1150\tÖvriga markanläggningar\t\t\t\t\t", "P_1150", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200\tSkattemässiga avskrivningar maskiner och inventarier\t", "P_1200", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1212\tMaskinell utrustning som ingår i byggnader m.m.\t\t", "P_1212", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1233\tFörbättringsutgifter på annans fastighet\t\t\t", "P_1233", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
                // Any other declaration type gets the same eight entries as NEdf.
                default:
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1110J\tJordbruksbyggnader\t\t\t\t\t", "P_1110J", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1110R\tRörelsebyggnader\t\t\t\t\t", "P_1110R", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1150\tÖvriga markanläggningar\t\t\t\t\t", "P_1150", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200\tSkattemässiga avskrivningar maskiner och inventarier\t", "P_1200", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200F\tSkattemässiga avskrivningar maskiner och inventarier\t", "P_1200F", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1200IF\tFörteckning maskiner och inventarier\t", "P_1200IF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1212\tMaskinell utrustning som ingår i byggnader m.m.\t\t", "P_1212", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayAvskrivningsbilagor1.Add(new MenuItemDescription("1233\tFörbättringsutgifter på annans fastighet\t\t\t", "P_1233", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
            }
            // The inner list is added as one element, so _arrayAvskrivningsbilagor always holds
            // exactly one item, which is the nested list of entries.
            _arrayAvskrivningsbilagor.Add(_arrayAvskrivningsbilagor1);
        }
    }
}
