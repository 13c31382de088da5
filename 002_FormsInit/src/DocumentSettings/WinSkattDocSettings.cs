using System;
using System.Collections.Generic;

namespace DocumentSettings
{
    /// <summary>
    /// The settings a return file carries besides its data (element 3 of the save list). They are
    /// kept as name and value pairs, so values written by another version load as they are.
    /// </summary>
    [Serializable]
    public class WinSkattDocSettings
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public List<object> GetAsSaveList()
        {
            List<object> saveList = new List<object>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                saveList.Add(pair.Key);
                saveList.Add(pair.Value);
            }
            return saveList;
        }

        public void FromSaveList(List<object> saveList)
        {
            values.Clear();
            if (saveList == null)
            {
                return;
            }
            for (int i = 0; i + 1 < saveList.Count; i += 2)
            {
                string name = saveList[i] as string;
                if (name != null)
                {
                    values[name] = saveList[i + 1];
                }
            }
        }
    }
}
