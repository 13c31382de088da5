namespace SkatteberakningMain
{
    public partial class Skatteberakning
    {
        /// <summary>
        /// The main form (return) numbers that decide which tax calculation the window shows: the
        /// individual's INK1, INK2 for companies, INK3 for foundations, INK4 for partnerships, each
        /// with its N3A variant.
        /// </summary>
        public enum Global_MainForms : long
        {
            SKATT_2013_01_INKOMSTDEKLARATION_FYSIKER = 102,
            SKATT_2013_01_INKOMSTDEKLARATION_AKTIEBOLAG = 135,
            SKATT_2013_01_INKOMSTDEKLARATION_AKTIEBOLAG_N3A = 182,
            SKATT_2013_01_INKOMSTDEKLARATION_STIFTELSE = 190,
            SKATT_2013_01_INKOMSTDEKLARATION_STIFTELSE_N3A = 214,
            SKATT_2013_05_INKOMSTDEKLARATION_HANDELSABOLAG = 140,
            SKATT_2013_05_INKOMSTDEKLARATION_HANDELSABOLAG_N3A = 217,
        }
    }
}
