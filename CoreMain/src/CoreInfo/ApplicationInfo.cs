namespace CoreInfo
{
    /// <summary>
    /// Process-wide facts about the running program, set by the program at start.
    /// </summary>
    public static class ApplicationInfo
    {
        /// <summary>
        /// The program's form information.
        /// </summary>
        public static CoreInfo FormInfo;

        public static string PROGRAM_NAME = "";

        /// <summary>
        /// The organisation or personal number of the return in hand.
        /// </summary>
        public static string ORGNR = "";
    }
}
