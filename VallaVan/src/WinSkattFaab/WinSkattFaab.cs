using WinSkattMainClass;

namespace WinSkattFaab
{
    /// <summary>
    /// Calculation steps of the FÅAB module.
    /// </summary>
    public static class WinSkattFaab
    {
        /// <summary>
        /// The forms of a company, whose page classes compute the dividend and capital gain
        /// figures from the company's tables.
        /// </summary>
        private static readonly long[] FaabForms = { 772, 773, 774, 775, 786, 787 };

        /// <summary>
        /// Recomputes the active company: every page of its forms that exists runs SumAll, so the
        /// next form shown reflects the current values. Nothing happens without an active company.
        /// </summary>
        public static void Sum()
        {
            WinSkattMain main = WinSkattMain.Instance;
            ForetagFAAB ftg = main.ActiveForetagFAAB;
            if (ftg == null)
            {
                return;
            }
            foreach (long formNo in FaabForms)
            {
                if (!main.AnyForm.FormExist(formNo, ftg.MultNo))
                {
                    continue;
                }
                // Pages of a form are numbered formNo * 1000, then in steps of 5.
                for (long pageNo = formNo * 1000; ; pageNo += 5)
                {
                    CommonWinSkattFunctions.WinSkattForm page = main.CreateTemplateForm(pageNo, ftg.MultNo);
                    if (page == null)
                    {
                        break;
                    }
                    page.SumAll();
                }
            }
        }
    }
}
