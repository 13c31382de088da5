namespace WinSkattMainClass
{
    /// <summary>
    /// One entry of a form menu: the text shown (form code, a tab and the title), the form's page
    /// name ("P_" and the form code), the icon path and whether the entry can be chosen. The
    /// window's menu template shows it as a button whose Tag is the page name.
    /// </summary>
    public class MenuItemDescription
    {
        public MenuItemDescription(string label, string name, string imagePath, bool isEnabled)
        {
            Label = label;
            Name = name;
            ImagePath = imagePath;
            IsEnabled = isEnabled;
        }

        public string Label { get; set; }

        public string Name { get; set; }

        public string ImagePath { get; set; }

        public bool IsEnabled { get; set; }

        public override string ToString()
        {
            return Label;
        }
    }
}
