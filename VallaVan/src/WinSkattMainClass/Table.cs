/*
 * Holds table names as string constants, nested in the partial WinSkattMain class so its other
 * parts can refer to them as Table.Name; each constant's value is the same text as its name.
 */
namespace WinSkattMainClass
{
    public partial class WinSkattMain
    {
        /// <summary>
        /// Only constants live here, and C# const values are compiled into the code that uses them.
        /// </summary>
        public static class Table
        {
            public const string SruKontroll = "SruKontroll";
            public const string SruIndelning = "SruIndelning";
            public const string Berakningshjalp = "Berakningshjalp";
            public const string Vardepapper = "Vardepapper";
            public const string Transaktioner = "Transaktioner";
            public const string Depa = "Depa";

            public const string TransaktionerHistorik = "TransaktionerHistorik";
            public const string FaabForandring = "FaabForandring";
            public const string FaabUttagenUtdelning = "FaabUttagenUtdelning";
            public const string FaabLoneunderlag = "FaabLoneunderlag";
            public const string FaabIndexUppraknat = "FaabIndexUppraknat";
            public const string FaabUtdelningsBerakning = "FaabUtdelningsBerakning";
            public const string FaabBesk93 = "FaabBesk93";
        }
    }
}
