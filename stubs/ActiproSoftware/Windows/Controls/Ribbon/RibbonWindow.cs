// Stand-in for the Actipro ribbon window: a plain WPF Window whose application name is its title.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Ribbon
{
    public class RibbonWindow : Window
    {
        public string ApplicationName
        {
            get { return Title; }
            set { Title = value; }
        }
    }
}
