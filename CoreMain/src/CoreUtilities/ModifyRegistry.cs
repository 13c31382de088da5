using Microsoft.Win32;

namespace CoreUtilities
{
    /// <summary>
    /// Reads and writes the string values of one registry key: SubKey under BaseRegistryKey
    /// (HKEY_CURRENT_USER unless set otherwise). A value or key that is missing, or a registry
    /// that cannot be reached, reads as null.
    /// </summary>
    public class ModifyRegistry
    {
        private string subKey = "";
        private RegistryKey baseRegistryKey = Registry.CurrentUser;

        public string SubKey
        {
            get { return subKey; }
            set { subKey = value; }
        }

        public RegistryKey BaseRegistryKey
        {
            get { return baseRegistryKey; }
            set { baseRegistryKey = value; }
        }

        /// <summary>
        /// The value as text, or null when the key or the value does not exist.
        /// </summary>
        public string Read(string keyName)
        {
            try
            {
                using (RegistryKey key = baseRegistryKey.OpenSubKey(subKey))
                {
                    if (key == null)
                    {
                        return null;
                    }
                    object value = key.GetValue(keyName);
                    return value == null ? null : value.ToString();
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the value under SubKey, creating the key when it is missing. Returns false when
        /// the registry could not be written.
        /// </summary>
        public bool Write(string keyName, object value)
        {
            try
            {
                using (RegistryKey key = baseRegistryKey.CreateSubKey(subKey))
                {
                    key.SetValue(keyName, value == null ? "" : value.ToString());
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Puts fileName first in the list of recent files kept under SubKey as filnamn1 to
        /// filnamn4; a name already in the list moves up instead of standing twice, and the oldest
        /// falls off.
        /// </summary>
        public void SetFileName(string fileName)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            names.Add(fileName);
            for (int i = 1; i <= 4; i++)
            {
                string name = Read("filnamn" + i);
                if (!string.IsNullOrEmpty(name) && !string.Equals(name, fileName, System.StringComparison.OrdinalIgnoreCase))
                {
                    names.Add(name);
                }
            }
            for (int i = 1; i <= 4; i++)
            {
                Write("filnamn" + i, i <= names.Count ? names[i - 1] : null);
            }
        }

        /// <summary>
        /// Gives the value in target a default when target does not have it yet: the value of the
        /// same name in source (the sister product or the shared key), or else defaultValue. A
        /// value the user already has, even an empty one, is left as it is.
        /// </summary>
        public static void SetDefaultKeyInRegistry(ModifyRegistry target, ModifyRegistry source, string keyName, string defaultValue)
        {
            if (target.Read(keyName) != null)
            {
                return;
            }
            string value = source == null ? null : source.Read(keyName);
            target.Write(keyName, value ?? defaultValue);
        }
    }
}
