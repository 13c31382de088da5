namespace CoreFormMode
{
    /// <summary>
    /// The form mode the program works in. A field keeps one value per mode, and a control that
    /// differs between modes carries the mode after its name; the empty mode is the default.
    /// </summary>
    public class FormMode
    {
        private static readonly FormMode staticInstance = new FormMode();
        private string currentFormMode = "";

        public static FormMode StaticInstance
        {
            get { return staticInstance; }
        }

        public string CurrentFormMode
        {
            get { return currentFormMode; }
            set { currentFormMode = value ?? ""; }
        }
    }
}
