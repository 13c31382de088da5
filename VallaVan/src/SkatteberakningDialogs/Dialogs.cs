/*
 * Dialogs of the tax calculation, each a SkatteberakningDialog subclass that lists its rows in
 * Falten and leaves loading, showing and saving to the base. A dialog is filled with Ladda(type,
 * enableControls), shown, and written back with Spara, the order JobbSkatteAvdrag.Open follows;
 * the other classes expose Initialize and ProcessDialog as thin wrappers over those two calls. The
 * base reports the outcome through SetCancel, which each class stores in a static flag read after
 * the dialog closes. Where Falten depends on the type, ArHandelsbolag is tested before ArBolag,
 * and all other types get the last list.
 */
using System.Collections.Generic;
using System.Windows;
using CoreCommonTypes;

namespace SkatteberakningDialogs
{
    /// <summary>
    /// Kommunal inkomstskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class KommunalInkomstskatt : SkatteberakningDialog
    {
        /// <summary>
        /// Static, so it holds the outcome of the last dialog of this class; SetCancel below writes
        /// it.
        /// </summary>
        public static bool Cancel = false;

        public KommunalInkomstskatt(Window owner)
            : base(owner, "Kommunal inkomstskatt")
        {
            // The only dialog in this file with an extra button; SokKommun is the handler it is
            // given.
            LaggTillKnapp("Sök kommun...", SokKommun);
        }

        /// <summary>
        /// Looks the municipality up in the rate table and fills in the rates; the municipal part
        /// is the table's total less church and burial fees, as when the rates come from the basic
        /// data.
        /// </summary>
        private void SokKommun(object sender, RoutedEventArgs e)
        {
            // After Open returns, the outcome and the chosen municipality, parish and code are
            // read back from SokKommunSkatt's members.
            WinSkattDialogs.SokKommunSkatt.Open();
            // A cancelled search leaves all three rates as they were.
            if (WinSkattDialogs.SokKommunSkatt.Cancel)
            {
                return;
            }
            // The code serves both as a search key and, through its length, as the fourth
            // argument: true when a code came back, false when it is empty.
            string lkfKod = WinSkattDialogs.SokKommunSkatt.LKFkod;
            // Only after a successful search are KommunSkatt's KyrkoAvgift, Begravningsavgift and
            // Skattesats read below.
            if (!WinSkattDialogs.KommunSkatt.SearchDataTable(WinSkattDialogs.SokKommunSkatt.Kommun, WinSkattDialogs.SokKommunSkatt.Forsamling, lkfKod, lkfKod.Length != 0, true, false, false))
            {
                // Shown with this dialog as owner and the dialog's Title as caption; no rate is
                // changed.
                MessageBox.Show(this, "Kommunen finns inte i skattesatstabellen.", Title);
                return;
            }
            // Both fees are read before the rate is set, since the municipal rate is the table
            // total less them.
            double kyrka = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.KyrkoAvgift);
            double begravning = FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Begravningsavgift);
            // Example: a total of 33.10 with a church fee of 1.00 and a burial fee of 0.25 puts
            // 31.85 in row 8, Kommunal skattesats.
            SattBelopp(8, FormatString.StringToDouble(WinSkattDialogs.KommunSkatt.Skattesats) - kyrka - begravning);
            // The church fee goes to row 105, labelled Församlingens skattesats in Falten.
            SattBelopp(105, kyrka);
            // The burial fee goes to row 104, Begravningsavgift (%), as its own rate.
            SattBelopp(104, begravning);
        }

        /// <summary>
        /// Loads the rows for the given type with every control enabled; unlike several dialogs
        /// below, no enableControls flag is taken.
        /// </summary>
        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            // Writes the rows back through the base's Spara; JobbSkatteAvdrag.Open shows the check
            // on Cancel that belongs before such a call.
            Spara();
        }

        /// <summary>
        /// The base reports the dialog's outcome through this override, and it lands in this
        /// class's own static flag.
        /// </summary>
        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// The same list serves every calculation type, as typ is not tested; rows 16 and 65 are
        /// kryss rows.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Kommunal skattesats (%)", 8),
                new Falt("Församlingens skattesats (%)", 105),
                new Falt("Begravningsavgift (%)", 104),
                new Falt("Medlem i Svenska kyrkan", 16, kryss: true),
                new Falt("Egna belopp för kommunala skatter", 65, kryss: true),
                new Falt("Kommunal inkomstskatt", 101, spec: 25007),
                new Falt("Kyrkoavgift", 102, spec: 25006),
                new Falt("Begravningsavgift", 103, spec: 25004),
            };
        }
    }

    /// <summary>
    /// Statlig inkomstskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class StatligInkomstskatt : SkatteberakningDialog
    {
        /// <summary>
        /// Separate from every other class's flag: each dialog here declares its own static Cancel.
        /// </summary>
        public static bool Cancel = false;

        /// <summary>
        /// No extra buttons, unlike KommunalInkomstskatt.
        /// </summary>
        public StatligInkomstskatt(Window owner)
            : base(owner, "Statlig inkomstskatt")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Every row here is set baraVisa, and none carries a spec number.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Beskattningsbar förvärvsinkomst", 5002, baraVisa: true),
                new Falt("Underlag 20 %", 143, baraVisa: true),
                new Falt("Skatt 20 %", 144, baraVisa: true),
                new Falt("Underlag 25 %", 145, baraVisa: true),
                new Falt("Skatt 25 %", 146, baraVisa: true),
                new Falt("Statlig inkomstskatt", 5008, baraVisa: true),
            };
        }
    }

    /// <summary>
    /// Specifikation av kapitalinkomst: the rows the tax calculation reads for it.
    /// </summary>
    public class SpecfranINK1Kapital : SkatteberakningDialog
    {
        public static bool Cancel = false;

        /// <summary>
        /// Takes no owner and passes null to the base, unlike the dialogs built with a Window.
        /// </summary>
        public SpecfranINK1Kapital()
            : base(null, "Specifikation av kapitalinkomst")
        {
        }

        /// <summary>
        /// Parameter order is enableControls, then type, the reverse of Egenavgifter.Initialize;
        /// Ladda still takes the type first.
        /// </summary>
        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Row 22 with spec 15017 also appears as Kapital in Inkomstuppgifter, so both dialogs
        /// carry the same pair of numbers.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Överskott/underskott av kapital", 22, spec: 15017),
                new Falt("Ränteintäkter", 154),
                new Falt("Räntekostnader", 155),
                new Falt("Investeraravdrag", 190, spec: 30029),
            };
        }
    }

    /// <summary>
    /// Egenavgifter: the rows the tax calculation reads for it.
    /// </summary>
    public class Egenavgifter : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Egenavgifter(Window owner)
            : base(owner, "Egenavgifter")
        {
        }

        /// <summary>
        /// Takes type first, then enableControls, and passes both straight to Ladda.
        /// </summary>
        public void Initialize(int typeOfBerakning, bool enableControls)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// The only dialog here that gives rows flaggor, a fixed list of values, on rows 49 and 30;
        /// five of its ten rows are kryss rows.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Karensdagar", 49, spec: 10122, flaggor: new double[] { 7, 14, 30, 60, 90, -1, 1 }),
                new Falt("Stödområde (%)", 30, spec: 10114, flaggor: new double[] { 0, 10 }),
                new Falt("Underlag regionalt stöd", 53, spec: 10014),
                new Falt("Sjukpenning i aktiv näringsverksamhet", 71, spec: 10010),
                new Falt("Inga egenavgifter", 66, kryss: true, spec: 10117),
                new Falt("Hel ålderspension", 67, kryss: true, spec: 10118),
                new Falt("Sjuk- eller aktivitetsersättning", 68, kryss: true, spec: 10119),
                new Falt("Avliden under året", 31, kryss: true, spec: 10120),
                new Falt("Generell nedsättning automatiskt", 178, kryss: true, spec: 5201),
                new Falt("Generell nedsättning, eget belopp", 179, spec: 5028),
            };
        }
    }

    /// <summary>
    /// Särskild löneskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class LoneskattINK1 : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public LoneskattINK1(Window owner)
            : base(owner, "Särskild löneskatt")
        {
        }

        /// <summary>
        /// Same order as Egenavgifter: type, then enableControls.
        /// </summary>
        public void Initialize(int typeOfBerakning, bool enableControls)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// The same two rows for every type; Loneskatt below, with the same title, is the variant
        /// that depends on the type.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Underlag pensionskostnader", 26, spec: 10007),
                new Falt("Underlag pensionspremier", 25, spec: 10006),
            };
        }
    }

    /// <summary>
    /// Expansionsfond: the rows the tax calculation reads for it. Its caller reads
    /// Expansionsfond.Cancel, so that is the flag it sets.
    /// </summary>
    public class ExpansionsfondNew : SkatteberakningDialog
    {
        /// <summary>
        /// Declares no Cancel of its own; the flag it writes belongs to the Expansionsfond class.
        /// </summary>
        public ExpansionsfondNew(Window owner)
            : base(owner, "Expansionsfond")
        {
        }

        public void Initialize(int typeOfBerakning, bool enableControls)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            // Any other writer of Expansionsfond.Cancel shares this flag, so the last write before
            // it is read decides what is seen.
            Expansionsfond.Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Ökning av expansionsfond", 61, spec: 10023),
                new Falt("Minskning av expansionsfond", 74, spec: 10022),
            };
        }
    }

    /// <summary>
    /// Allmän pensionsavgift: the rows the tax calculation reads for it.
    /// </summary>
    public class Pensionsavgift : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Pensionsavgift(Window owner)
            : base(owner, "Allmän pensionsavgift")
        {
        }

        /// <summary>
        /// enableControls first, then type, as in SpecfranINK1Kapital.
        /// </summary>
        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        /// <summary>
        /// Takes no argument, unlike most ProcessDialog methods in this file; it still only calls
        /// Spara.
        /// </summary>
        public void ProcessDialog()
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Lön och förmåner", 123, spec: 2),
                new Falt("Avdrag, anställning", 124, spec: 3),
                new Falt("Annat förvärvsarbete", 126, spec: 6),
                new Falt("Avdrag, annat förvärvsarbete", 127, spec: 7),
            };
        }
    }

    /// <summary>
    /// Skattereduktioner: the rows the tax calculation reads for it.
    /// </summary>
    public class Skattereduktion : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Skattereduktion(Window owner)
            : base(owner, "Skattereduktioner")
        {
        }

        /// <summary>
        /// Same parameter order as Pensionsavgift: enableControls, then type.
        /// </summary>
        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog()
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Row 158 with spec 20048 is the same pair as in JobbSkatteAvdrag and Inkomstuppgifter;
        /// changing it here alone would make the dialogs disagree.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Underlag jobbskatteavdrag", 158, spec: 20048),
                new Falt("Husarbete (ROT/RUT)", 159, spec: 20055),
                new Falt("Preliminärt tillgodoförd HUS-reduktion", 27),
                new Falt("Gåvor", 10109, spec: 20081),
            };
        }
    }

    /// <summary>
    /// Jobbskatteavdrag, opened from the context panel: the basis the calculation uses and the
    /// reduction it gave.
    /// </summary>
    public class JobbSkatteAvdrag : SkatteberakningDialog
    {
        /// <summary>
        /// Read by Open right after ShowDialog returns, so it must be set by the time the dialog
        /// has closed.
        /// </summary>
        public static bool Cancel = false;

        public JobbSkatteAvdrag(Window owner)
            : base(owner, "Jobbskatteavdrag")
        {
        }

        /// <summary>
        /// Shows the dialog for the calculation type, or for natural persons when it is -1 (the
        /// next year's calculation when nextYear is set), and writes the basis back on OK.
        /// </summary>
        public static void Open(bool enableControls, bool nextYear, int typeOfBerakning)
        {
            // Any negative type falls back, not only -1: 2 with nextYear, 1 without. Zero and
            // above pass through, so 0 stays 0 even with nextYear set.
            int typ = typeOfBerakning >= 0 ? typeOfBerakning : (nextYear ? 2 : 1);
            // A new dialog for each call, with no owner.
            JobbSkatteAvdrag dialog = new JobbSkatteAvdrag(null);
            // Loaded before ShowDialog, since ShowDialog does not return until the dialog has
            // closed.
            dialog.Ladda(typ, enableControls);
            dialog.ShowDialog();
            // A cancelled dialog writes nothing back; only the static flag decides.
            if (!Cancel)
            {
                dialog.Spara();
            }
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Row 158 is the only row here that is not baraVisa.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Underlag jobbskatteavdrag", 158, spec: 20048),
                new Falt("Jobbskatteavdrag", 5069, baraVisa: true),
            };
        }
    }

    /// <summary>
    /// Preliminär skatt: the rows the tax calculation reads for it.
    /// </summary>
    public class PreliminarSkatt : SkatteberakningDialog
    {
        /// <summary>
        /// Also written for PreliminarskattINK1, which inherits SetCancel and so sets this same
        /// flag.
        /// </summary>
        public static bool Cancel = false;

        public PreliminarSkatt(Window owner)
            : base(owner, "Preliminär skatt")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Branch order matters: a type for which both ArHandelsbolag and ArBolag hold gets the
        /// first list.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            if (ArHandelsbolag(typ))
            {
                // No spec numbers here; rows 34, 36 and 38 also make up the matching branch of
                // Komplpetteringsbetalning.
                return new Falt[]
                {
                    new Falt("Debiterad preliminär skatt", 32),
                    new Falt("Betalt senast 12 februari", 34),
                    new Falt("Betalt senast 3 maj", 36),
                    new Falt("Saldo på skattekontot", 38),
                };
            }
            if (ArBolag(typ))
            {
                // specEgetAr depends on the type's parity: typ 4 gives 20014, the same as spec,
                // and typ 3 gives 0.
                return new Falt[]
                {
                    new Falt("Debiterad preliminär skatt", 15, spec: 20014, specEgetAr: typ % 2 == 0 ? 20014 : 0),
                    new Falt("Betalt senast 12 februari", 16, spec: 15022),
                    new Falt("Betalt senast 3 maj", 17, spec: 15023),
                    new Falt("Betalt senast 30 juni", 18),
                };
            }
            // All other types; every row sets specEgetAr to 0 explicitly.
            return new Falt[]
            {
                new Falt("Preliminär A-skatt", 32, spec: 15020, specEgetAr: 0),
                new Falt("Preliminär F-skatt", 33, spec: 15021, specEgetAr: 0),
                new Falt("Preliminär K-skatt", 69, spec: 15024, specEgetAr: 0),
                new Falt("Övrig preliminär skatt", 5047, spec: 15033, specEgetAr: 0),
            };
        }
    }

    /// <summary>
    /// Preliminär skatt: the rows the tax calculation reads for it.
    /// </summary>
    public class PreliminarskattINK1 : PreliminarSkatt
    {
        /// <summary>
        /// Adds no Cancel; the inherited SetCancel writes PreliminarSkatt.Cancel.
        /// </summary>
        public PreliminarskattINK1(Window owner)
            : base(owner)
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        /// <summary>
        /// Replaces all three branches of PreliminarSkatt.Falten: every type gets this eight-row
        /// list, which holds all four rows of the base's last list.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Preliminär A-skatt", 32, spec: 15020, specEgetAr: 0),
                new Falt("Preliminär F-skatt", 33, spec: 15021, specEgetAr: 0),
                new Falt("Preliminär K-skatt", 69, spec: 15024, specEgetAr: 0),
                new Falt("F-skatt", 5030, spec: 15027, specEgetAr: 0),
                new Falt("Särskild A-skatt", 5031, spec: 15028, specEgetAr: 0),
                new Falt("Skatt enligt kontrolluppgift", 5032, spec: 15029, specEgetAr: 0),
                new Falt("Skatt på ränta och utdelning", 5034, spec: 15031, specEgetAr: 0),
                new Falt("Övrig preliminär skatt", 5047, spec: 15033, specEgetAr: 0),
            };
        }
    }

    /// <summary>
    /// Inkomster: the rows the tax calculation reads for it.
    /// </summary>
    public class Inkomstuppgifter : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Inkomstuppgifter(Window owner)
            : base(owner, "Inkomster")
        {
        }

        /// <summary>
        /// Type first, then enableControls, both passed to Ladda unchanged.
        /// </summary>
        public void Initialize(int typeOfBerakning, bool enableControls)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// One list for every type; rows 22/15017 and 158/20048 also appear in SpecfranINK1Kapital
        /// and in the jobbskatteavdrag dialogs.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Inkomst av tjänst", 17, spec: 15006),
                new Falt("Varav pension", 12, spec: 15042),
                new Falt("Aktiv näringsverksamhet", 18, spec: 15009),
                new Falt("Passiv näringsverksamhet", 19, spec: 15013),
                new Falt("Allmänna avdrag", 20, spec: 15014),
                new Falt("Privat pensionsförsäkring", 100, spec: 15045),
                new Falt("Kapital", 22, spec: 15017),
                new Falt("Underlag jobbskatteavdrag", 158, spec: 20048),
            };
        }
    }

    /// <summary>
    /// Kommun och grunddata: the rows the tax calculation reads for it.
    /// </summary>
    public class Grunddata : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Grunddata(Window owner)
            : base(owner, "Kommun och grunddata")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog()
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Rows 5 and 6 are text fields and 14 to 16 are kryss rows; row 9 is the only one with a
        /// spec.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Kommun", 5, textfalt: true),
                new Falt("Församling", 6, textfalt: true),
                new Falt("Kommunal skattesats (%)", 8),
                new Falt("Månader i Sverige", 9, spec: 15038),
                new Falt("Ensamstående", 14, kryss: true),
                new Falt("Dödsbo", 15, kryss: true),
                new Falt("Medlem i Svenska kyrkan", 16, kryss: true),
            };
        }
    }

    /// <summary>
    /// Kommun och grunddata nästa år: the rows the tax calculation reads for it.
    /// </summary>
    public class GrunddataNextYear : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public GrunddataNextYear(Window owner)
            : base(owner, "Kommun och grunddata nästa år")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog()
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Identical to Grunddata's list; only the title and the Cancel flag tell the two apart
        /// here.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Kommun", 5, textfalt: true),
                new Falt("Församling", 6, textfalt: true),
                new Falt("Kommunal skattesats (%)", 8),
                new Falt("Månader i Sverige", 9, spec: 15038),
                new Falt("Ensamstående", 14, kryss: true),
                new Falt("Dödsbo", 15, kryss: true),
                new Falt("Medlem i Svenska kyrkan", 16, kryss: true),
            };
        }
    }

    /// <summary>
    /// Utländsk skatt: the rows the tax calculation reads for it.
    /// </summary>
    public class UtlandskSkattINK1 : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public UtlandskSkattINK1(Window owner)
            : base(owner, "Utländsk skatt")
        {
        }

        public void Initialize(int typeOfBerakning, int typeOfDebitering, bool enableControls)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning, int typeOfDebitering)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Each row's specEgetAr is 100 above its spec (25022 to 25122), except Avräkning: 25101
        /// and 25401, the only row here with omvand set.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Utländsk förvärvsinkomst", 77, spec: 25022, specEgetAr: 25122),
                new Falt("Utländsk kapitalinkomst", 78, spec: 25023, specEgetAr: 25123),
                new Falt("Betald utländsk skatt på kapital", 80, spec: 25024, specEgetAr: 25124),
                new Falt("Betald utländsk övrig skatt", 147, spec: 25031, specEgetAr: 25131),
                new Falt("Avräkning (credit)", 81, kryss: true, spec: 25101, specEgetAr: 25401, omvand: true),
            };
        }
    }

    /// <summary>
    /// Ackumulerad inkomst: the rows the tax calculation reads for it.
    /// </summary>
    public class AckumuleradInkomst : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public AckumuleradInkomst(Window owner)
            : base(owner, "Ackumulerad inkomst")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Twelve rows; the nine prior-year rows run 37 to 45, while their spec numbers go 30, 31,
        /// 32 and then jump to 36 for year 4.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            return new Falt[]
            {
                new Falt("Inkomst att fördela", 48, spec: 24),
                new Falt("Antal fördelningsår", 46, spec: 22),
                new Falt("Framtida fördelningsår", 47, spec: 23),
                new Falt("Beskattningsbar inkomst år 1 före", 37, spec: 30),
                new Falt("Beskattningsbar inkomst år 2 före", 38, spec: 31),
                new Falt("Beskattningsbar inkomst år 3 före", 39, spec: 32),
                new Falt("Beskattningsbar inkomst år 4 före", 40, spec: 36),
                new Falt("Beskattningsbar inkomst år 5 före", 41, spec: 37),
                new Falt("Beskattningsbar inkomst år 6 före", 42, spec: 38),
                new Falt("Beskattningsbar inkomst år 7 före", 43, spec: 39),
                new Falt("Beskattningsbar inkomst år 8 före", 44, spec: 40),
                new Falt("Beskattningsbar inkomst år 9 före", 45, spec: 41),
            };
        }
    }

    /// <summary>
    /// Avkastningsskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class Avkastningsskatt : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Avkastningsskatt(Window owner)
            : base(owner, "Avkastningsskatt")
        {
        }

        /// <summary>
        /// enableControls first, then type.
        /// </summary>
        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            // Checked before ArBolag, so a type matching both gets this list; by their labels its
            // rates are 15 and 30 %, the other lists 15 and 27 %.
            if (ArHandelsbolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Underlag avkastningsskatt 15 %", 11),
                    new Falt("Underlag avkastningsskatt 30 %", 10),
                };
            }
            if (ArBolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Underlag avkastningsskatt 15 %", 3, spec: 17),
                    new Falt("Underlag avkastningsskatt 27 %", 2, spec: 15),
                };
            }
            // All other types: rows 60 and 95, with spec 25 and 26.
            return new Falt[]
            {
                new Falt("Underlag avkastningsskatt 15 %", 60, spec: 25),
                new Falt("Underlag avkastningsskatt 27 %", 95, spec: 26),
            };
        }
    }

    /// <summary>
    /// Inkomstskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class Inkomstskatt : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Inkomstskatt(Window owner)
            : base(owner, "Inkomstskatt")
        {
        }

        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            // Only ArBolag types get rows; there is no ArHandelsbolag test here.
            if (ArBolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Överskott (underlag för inkomstskatt)", 1, spec: 7),
                    new Falt("Allmännyttig stiftelse", 33, kryss: true),
                };
            }
            // Every other type gets an empty row list.
            return new Falt[]
            {
            };
        }
    }

    /// <summary>
    /// Särskild löneskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class Loneskatt : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Loneskatt(Window owner)
            : base(owner, "Särskild löneskatt")
        {
        }

        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// Three outcomes: one row for ArHandelsbolag, two for ArBolag and none for other types.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            if (ArHandelsbolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Underlag särskild löneskatt", 15),
                };
            }
            if (ArBolag(typ))
            {
                // Row 12 is the one row here without a spec.
                return new Falt[]
                {
                    new Falt("Underlag 24,26 %", 20, spec: 34),
                    new Falt("Underlag 17,89 %", 12),
                };
            }
            return new Falt[]
            {
            };
        }
    }

    /// <summary>
    /// Utländsk skatt: the rows the tax calculation reads for it.
    /// </summary>
    public class UtlandskSkatt : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public UtlandskSkatt(Window owner)
            : base(owner, "Utländsk skatt")
        {
        }

        public void Initialize(int typeOfBerakning, int typeOfDebitering)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning, int typeOfDebitering)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            // Only ArBolag types get rows; in each, specEgetAr is 20 above spec (10002 to 10022)
            // except the last, 10018 and 10021.
            if (ArBolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Utländsk inkomstskatt", 115, spec: 10002, specEgetAr: 10022),
                    new Falt("Utländsk avkastningsskatt", 116, spec: 10003, specEgetAr: 10023),
                    new Falt("Utländsk inkomst", 118, spec: 10005, specEgetAr: 10025),
                    new Falt("Ej avräknad skatt från tidigare år", 127, spec: 10014, specEgetAr: 10034),
                    new Falt("Avräkning, manuellt belopp", 131, spec: 10018, specEgetAr: 10021),
                };
            }
            return new Falt[]
            {
            };
        }
    }

    /// <summary>
    /// Fastighetsskatt: the rows the tax calculation reads for it.
    /// </summary>
    public class Fastighetsskatt : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Fastighetsskatt(Window owner)
            : base(owner, "Fastighetsskatt")
        {
        }

        /// <summary>
        /// enableControls first, then type.
        /// </summary>
        public void Initialize(bool enableControls, int typeOfBerakning)
        {
            Ladda(typeOfBerakning, enableControls);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            // Tested first; these ten rows carry no spec numbers.
            if (ArHandelsbolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Tomt hyreshus", 170),
                    new Falt("Småhus, hel", 60),
                    new Falt("Småhus, halv", 61),
                    new Falt("Tomt småhus", 62),
                    new Falt("Hyreshus, hel", 63),
                    new Falt("Hyreshus, halv", 64),
                    new Falt("Lokaler", 65),
                    new Falt("Industri", 66),
                    new Falt("Vattenkraft", 67),
                    new Falt("Vindkraft", 68),
                };
            }
            if (ArBolag(typ))
            {
                // Vattenkraft's spec depends on the type: 5 and above give 1, below 5 give 8, so
                // typ 4 gives 8.
                return new Falt[]
                {
                    new Falt("Småhus, hel avgift", 40, spec: 2),
                    new Falt("Småhus, halv avgift", 41, spec: 9),
                    new Falt("Tomt småhus under uppförande", 42, spec: 3),
                    new Falt("Hyreshus, hel avgift", 43, spec: 4),
                    new Falt("Hyreshus, halv avgift", 44, spec: 5),
                    new Falt("Lokaler", 45, spec: 16),
                    new Falt("Industri", 46, spec: 6),
                    new Falt("Vattenkraft", 47, spec: typ >= 5 ? 1 : 8),
                    new Falt("Vindkraft", 48, spec: 12),
                    new Falt("Tomt hyreshus under uppförande", 49, spec: 14),
                };
            }
            // Default list of thirteen rows; 170 here is Vindkraft, while the ArHandelsbolag list
            // uses 170 for Tomt hyreshus.
            return new Falt[]
            {
                new Falt("Taxeringsvärde småhus", 132),
                new Falt("Antal värdeenheter", 133, spec: 20003),
                new Falt("Hel avgift (1) eller halv", 107),
                new Falt("Småhus, hel skatt", 52, spec: 10002),
                new Falt("Småhus, halv skatt", 82, spec: 10009),
                new Falt("Hyreshus, hel skatt", 55, spec: 10019),
                new Falt("Hyreshus, halv skatt", 56, spec: 10020),
                new Falt("Tomt småhus under uppförande", 54, spec: 10030),
                new Falt("Tomt hyreshus under uppförande", 51, spec: 10018),
                new Falt("Lokaler", 73, spec: 10029),
                new Falt("Industri", 72, spec: 10028),
                new Falt("Vattenkraft", 171, spec: 10008),
                new Falt("Vindkraft", 170, spec: 10031),
            };
        }
    }

    /// <summary>
    /// Kostnads- och intäktsränta: the rows the tax calculation reads for it.
    /// </summary>
    public class Ranta : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Ranta(Window owner)
            : base(owner, "Kostnads- och intäktsränta")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        /// <summary>
        /// All three lists share their labels and differ only in numbers and spec; the date rows
        /// are text fields in each.
        /// </summary>
        protected override IEnumerable<Falt> Falten(int typ)
        {
            if (ArHandelsbolag(typ))
            {
                // ArHandelsbolag rows carry no spec.
                return new Falt[]
                {
                    new Falt("Beräkna räntan automatiskt", 158, kryss: true),
                    new Falt("Basränta", 155),
                    new Falt("Basräntedatum", 150, textfalt: true),
                    new Falt("Beslutsdatum", 152, textfalt: true),
                    new Falt("Betalningsdatum", 153, textfalt: true),
                    new Falt("Ränta", 159),
                };
            }
            if (ArBolag(typ))
            {
                // Ränta, row 19, is the one row in this list without a spec.
                return new Falt[]
                {
                    new Falt("Beräkna räntan automatiskt", 99, kryss: true, spec: 5112),
                    new Falt("Basränta", 96, spec: 5002),
                    new Falt("Basräntedatum", 110, textfalt: true, spec: 5001),
                    new Falt("Beslutsdatum", 112, textfalt: true, spec: 5005),
                    new Falt("Betalningsdatum", 113, textfalt: true, spec: 5006),
                    new Falt("Ränta", 19),
                };
            }
            // All other types: spec numbers in the 25000 range, with Ränta at row 70.
            return new Falt[]
            {
                new Falt("Beräkna räntan automatiskt", 99, kryss: true, spec: 25112),
                new Falt("Basränta", 96, spec: 25015),
                new Falt("Basräntedatum", 110, textfalt: true, spec: 25010),
                new Falt("Beslutsdatum", 112, textfalt: true, spec: 25012),
                new Falt("Betalningsdatum", 113, textfalt: true, spec: 25013),
                new Falt("Ränta", 70),
            };
        }
    }

    /// <summary>
    /// Kompletteringsbetalning: the rows the tax calculation reads for it.
    /// </summary>
    public class Komplpetteringsbetalning : SkatteberakningDialog
    {
        public static bool Cancel = false;

        public Komplpetteringsbetalning(Window owner)
            : base(owner, "Kompletteringsbetalning")
        {
        }

        public void Initialize(int typeOfBerakning)
        {
            Ladda(typeOfBerakning, true);
        }

        public void ProcessDialog(int typeOfBerakning)
        {
            Spara();
        }

        protected override void SetCancel(bool value)
        {
            Cancel = value;
        }

        protected override IEnumerable<Falt> Falten(int typ)
        {
            // The same three rows as the last three of PreliminarSkatt's ArHandelsbolag list.
            if (ArHandelsbolag(typ))
            {
                return new Falt[]
                {
                    new Falt("Betalt senast 12 februari", 34),
                    new Falt("Betalt senast 3 maj", 36),
                    new Falt("Saldo på skattekontot", 38),
                };
            }
            if (ArBolag(typ))
            {
                // Saldo på skattekontot is row 10050 here, against 38 and 119 in the other
                // branches.
                return new Falt[]
                {
                    new Falt("Betalt senast 12 februari", 16, spec: 15022),
                    new Falt("Betalt senast 3 maj", 17, spec: 15023),
                    new Falt("Betalt senast 30 juni", 18),
                    new Falt("Saldo på skattekontot", 10050, spec: 15028),
                };
            }
            // Row 59, Betalt senast 30 juni, is the only one in this list without a spec.
            return new Falt[]
            {
                new Falt("Betalt senast 12 februari", 57, spec: 10026),
                new Falt("Betalt senast 3 maj", 58, spec: 10025),
                new Falt("Betalt senast 30 juni", 59),
                new Falt("Saldo på skattekontot", 119, spec: 10024),
            };
        }
    }
}
