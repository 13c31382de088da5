namespace WinSkattDialogs
{
    /// <summary>
    /// The choice of which car (form 700) a mileage log takes its vehicle from: the multiple
    /// choice of AskForMultiple for that form. choosenMult holds the chosen multiple and Cancel
    /// whether the user cancelled.
    /// </summary>
    public static class ChooseMultNo
    {
        public static bool Cancel
        {
            get { return AskForMultiple.Cancel; }
        }

        public static long choosenMult
        {
            get { return AskForMultiple.GetMultNo(); }
        }

        public static void Open(long index)
        {
            AskForMultiple.Open(700, "Välj bil " + index);
        }
    }
}
