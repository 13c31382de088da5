namespace CoreSharedConstants
{
    /// <summary>
    /// The backup intervals the settings guide offers, stored as their display text, in
    /// milliseconds for the backup timers. The callers check "Ingen kopiering" themselves; a text
    /// that is not one of the choices gives the default choice, as a timer needs an interval.
    /// </summary>
    public static class Constants
    {
        private const double Minute = 60000;

        /// <summary>
        /// The interval of the backups in the program's own folder: 5, 15 or 30 minutes, 1, 4 or
        /// 8 hours.
        /// </summary>
        public static double GetInternInterval(string interval)
        {
            switch (interval)
            {
                case "5 minuter": return 5 * Minute;
                case "15 minuter": return 15 * Minute;
                case "30 minuter": return 30 * Minute;
                case "1 timme": return 60 * Minute;
                case "4 timmar": return 4 * 60 * Minute;
                case "8 timmar": return 8 * 60 * Minute;
                default: return 5 * Minute;
            }
        }

        /// <summary>
        /// The interval of the backups to the external folder: 8 hours, one day or two days.
        /// </summary>
        public static double GetExternInterval(string interval)
        {
            switch (interval)
            {
                case "8 timmar": return 8 * 60 * Minute;
                case "1 dygn": return 24 * 60 * Minute;
                case "2 dygn": return 48 * 60 * Minute;
                default: return 8 * 60 * Minute;
            }
        }
    }
}
