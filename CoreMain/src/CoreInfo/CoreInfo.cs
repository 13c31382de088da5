using System.Collections.Generic;

namespace CoreInfo
{
    /// <summary>
    /// What the core needs to know about the forms of one program: names and numbers of the
    /// worksheets, their series, pages and tabs. The program supplies the answers by deriving
    /// from this class and placing its instance in ApplicationInfo.FormInfo.
    /// </summary>
    public abstract class CoreInfo
    {
        public abstract bool IsXBRL(long formNo);

        /// <summary>
        /// The name shown for a worksheet name, such as "K10" for "P_K10".
        /// </summary>
        public abstract string GetVisualFormName(string name);

        public abstract List<string> GetWorksheetNameList();

        public abstract void InitializeWorksheetList();

        /// <summary>
        /// The form number of a worksheet name, or 0 for an unknown name.
        /// </summary>
        public abstract long GetWorksheetNo(string name);

        public abstract string GetWorksheetName(long formNo);

        public abstract string GetWorkSheetBarCode(long formNo, string page = "1");

        public abstract long GetPeriodFormNo(long formNo, string period);

        public abstract int GetWorksheetIndex(long formNo);

        public abstract bool LandscapeOrientation(long formNo);

        /// <summary>
        /// Replaces refFormNo with the number of the form it belongs under, for the given main
        /// form; false when it has none.
        /// </summary>
        public abstract bool GetFatherFormNo(ref long refFormNo, long mainForm = 0);

        public abstract string GetGeneralFormContextPanelName(long formNo);

        public abstract bool MultOK(long formNo);

        public abstract bool IsMultiple(long formNo);

        public abstract long GetSerie(long formNo);

        public abstract string GetPageName(long formNo, int page);

        public abstract bool IsMainForm(long formNo);

        public abstract bool IsTabHidden(long formNo);

        public abstract bool IsRootTabHidden(string tabName);

        public abstract string GetMainTabCtrl_ID(long formNo);

        public abstract string GetTabCtrl_ID(long formNo);

        public abstract bool IsFormValid(long formNo);

        public abstract void CreateCalculatedMacros();

        public abstract List<string> GetMacroList();

        public abstract string GetMacroText(string macro);
    }
}
