namespace WinSkattDialogs
{
    /// <summary>
    /// The choice of which K10 (form 205) values are fetched from: the multiple choice of
    /// AskForMultiple for that form.
    /// </summary>
    public static class ChooseK10
    {
        public static bool Cancel
        {
            get { return AskForMultiple.Cancel; }
        }

        public static void Open()
        {
            AskForMultiple.Open(205, "Välj K10");
        }

        public static long GetMultNo()
        {
            return AskForMultiple.GetMultNo();
        }
    }
}
