using SkatteberakningMain;

namespace SkatteberakningAt2013
{
    /// <summary>
    /// Input of the partnership calculation (form 370/375): the taxes are summed on the form, the
    /// calculator works out the interest on the tax account.
    /// </summary>
    public class Handelsbolag_Indata : Fysiker_Indata
    {
    }

    public class Handelsbolag_Utdata : Fysiker_Utdata
    {
    }

    /// <summary>
    /// Partnership (handelsbolag): final and preliminary tax come from the form; Compute adds the
    /// additional payments and computes the cost or income interest on the difference.
    /// </summary>
    public class Handelsbolag : Fysiker
    {
        public Handelsbolag(Handelsbolag_Indata aIndata, Handelsbolag_Utdata aUtdata)
            : base(aIndata, aUtdata)
        {
        }

        public override void Compute()
        {
            Compute(choice);
        }

        public override void Compute(long aChoice = 0)
        {
            choice = aChoice;

            utdata.summaFyllnadsinbetalningar = indata.betaltSenastFeb10 + indata.betaltSenastMaj03;
            KIRanta();
        }
    }

    public class Handelsbolag_Indata_New : Handelsbolag_Indata
    {
        public Handelsbolag_Indata_New()
        {
            BESKATTNINGSAR = "2014";
            kiRantaBasRantaDatum = "20150212";
        }
    }

    public class Handelsbolag_Utdata_New : Handelsbolag_Utdata
    {
    }

    /// <summary>
    /// The partnership calculation for the next year, on the _New input and output.
    /// </summary>
    public class Handelsbolag_New : Handelsbolag
    {
        public Handelsbolag_New(Handelsbolag_Indata_New aIndata, Handelsbolag_Utdata_New aUtdata)
            : base(aIndata, aUtdata)
        {
            nextYear = true;
        }
    }
}
