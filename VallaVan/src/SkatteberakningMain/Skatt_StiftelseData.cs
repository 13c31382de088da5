/*
 * Holds plain data for a tax calculation. Stiftelse_Indata extends Fysiker_Indata with rate
 * constants, a flag, calculation bases and a group of foreign-tax amounts, all of them public
 * fields starting at zero or a fixed value. Stiftelse_Utdata extends Fysiker_Utdata with one
 * amount and resets one inherited field on construction. Neither class contains logic of its own.
 */
using CoreInfo;
using CoreBotManager;
using CoreMainForm;
using CoreCommonTypes;
using CoreUtilities;


namespace SkatteberakningMain
{
    public class Stiftelse_Indata : Fysiker_Indata
    {
        /// <summary>
        /// The two rates are fractions rather than percent numbers, so a base of 1000 times 0.22
        /// gives 220.
        /// </summary>
        public double BOLAGSSKATT_PROCENT = 0.22;
        public double FORMOGENHETS_PROCENT_STIFTELSE = 0.0015;
        public double BRYTPUNKT_FORMOGENHET_STIFTELSE = 25000;
        public double GRUNDAVDRAG_ALLMANNYTTIG_STIFTELSE = 15000;

        /// <summary>
        /// Starts false, so a caller has to set it before any calculation reads it.
        /// </summary>
        public bool StiftelseAllman = false;

        public double UnderlagAvkastningsSkatt270 = 0;
        public double UnderlagAvkastningsSkatt150 = 0;

        public double UnderlagBolagsSkatt = 0;
        public double PreliminarSkatt = 0;

        public double UnderlagPensionskostnader2426 = 0;
        public double UnderlagPensionskostnader2242 = 0;
        public double UnderlagPensionskostnader2139 = 0;
        public double UnderlagPensionskostnader1789 = 0;

        public double UtlSummaSkatt = 0;

        public double UtlStInkSkatt = 0;
        public double UtlAvkastskatt = 0;

        public double UtlSummaStInkSkatt = 0;
        public double UtlInkomst = 0;

        public double UtlTotInkomstForeAvdrag = 0;
        public double UtlSummaSparrbelopp = 0;

        public double UtlSkattAltSparrBelopp = 0;
        public double UtlSvenskSkattForeAvdrag = 0;
        public double UtlSvenskSkattEfterAvdrag = 0;
        public double UtlAvgarSkatteminskning = 0;
        public double UtlAterstar = 0;
        public double UtlSkatt = 0;
        public double UtlSkattCarryForward = 0;
        public double UtlSkattInkomstAr = 0;

        public double UtlSkatteMinskningCarryForward = 0;
        public double UtlSvenskSkattEfterAvrakning = 0;
        public double UtlManuellInmatning = 0;
    }

    public class Stiftelse_Utdata : Fysiker_Utdata
    {

        public double BolagsSkatt = 0;
        /// <summary>
        /// Zeroes the new amount and also the inherited reduktionByggnadsArbeten field.
        /// </summary>
        public Stiftelse_Utdata()
        {
            BolagsSkatt = 0;
            reduktionByggnadsArbeten = 0;

        }
    }
}
