using System;
using System.Collections.Generic;

namespace DocumentSettings
{
    /// <summary>
    /// The settings a return file carries besides its data (element 3 of the save list), kept as
    /// "name=value" lines between block signs like the other parts of the file, so values written
    /// by another version load as they are.
    /// </summary>
    [Serializable]
    public class WinSkattDocSettings
    {
        private const string PRINT_FORM = "_printForm_";

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Keeps the return's print marks (MainCore.PrintMarks, which hold every mark these
        /// settings were opened with).
        /// </summary>
        public void SetPrintForms(Dictionary<string, bool> printForms)
        {
            foreach (KeyValuePair<string, bool> pair in printForms)
            {
                values[PRINT_FORM + pair.Key] = CoreFileSerializer.FileSerializer.Constants.BoolToString(pair.Value);
            }
        }

        /// <summary>
        /// Puts the kept print marks into printForms; settings saved without marks add none.
        /// </summary>
        public void GetPrintForms(Dictionary<string, bool> printForms)
        {
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (pair.Key.StartsWith(PRINT_FORM, StringComparison.Ordinal))
                {
                    printForms[pair.Key.Substring(PRINT_FORM.Length)] = CoreFileSerializer.FileSerializer.Constants.StringToBool(pair.Value);
                }
            }
        }

        public List<object> GetAsSaveList()
        {
            List<object> saveList = new List<object>();
            saveList.Add(CoreFileSerializer.FileSerializer.Constants.SIGN_START_BLOCK);
            foreach (KeyValuePair<string, string> pair in values)
            {
                saveList.Add(pair.Key + "=" + pair.Value);
            }
            saveList.Add(CoreFileSerializer.FileSerializer.Constants.SIGN_END_BLOCK);
            return saveList;
        }

        /// <summary>
        /// Takes the lines of a loaded block; block signs and lines without '=' are skipped.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            values.Clear();
            if (saveList == null)
            {
                return;
            }
            foreach (object item in saveList)
            {
                string line = item as string;
                int split = line == null ? -1 : line.IndexOf('=');
                if (split > 0)
                {
                    values[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }
    }
}
