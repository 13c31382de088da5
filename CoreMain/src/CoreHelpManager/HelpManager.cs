/*
 * Opens a named topic in one compiled help file whose path is shared by every caller and must be
 * set before Show runs.
 */
using System.Windows.Forms;

namespace CoreHelpManager
{
    public class HelpManager
    {
		static private string chmFilePath;
		static public string ChmFilePath {
			get {
				return chmFilePath;
			}
			set {
				chmFilePath = value;
			}
		}

		static public void Show(string item)
		{
			Help.ShowHelp(null, chmFilePath, HelpNavigator.Topic, item);
		}
    }
}
