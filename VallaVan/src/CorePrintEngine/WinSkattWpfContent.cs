/*
 * Hooks a print-time step into the WPFContent base class. Setup stores a new instance of this
 * subclass in the inherited instance field, and SetupForPrint passes each print canvas and its
 * page to WinSkattMain.CCrossOverLineUIElementManager.Setup, with null as the first argument and
 * true as the last.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Markup;
using CommonWinSkattFunctions;
using CoreCommonTypes;
using CoreFileSerializer;
using CoreFormModel;
using CoreInfo;
using CoreMain;
using CorePrintEngine;
using CoreSharedResources;
using CoreTableModel;
using WinSkattDialogs;
using WinSkattMainClass;
using CoreUtilities;

namespace CorePrintEngine
{
    class WinSkattWpfContent : WPFContent
    {
        public static void Setup()
        {
            instance = new WinSkattWpfContent();
        }

        public override void SetupForPrint(System.Windows.Controls.Canvas canvas, CoreFormModel.Page page)
        {
            //WINSKATT BEGIN 
            WinSkattMain.CCrossOverLineUIElementManager.Setup(null, canvas, page, true);
            //WINSKATT END
        }
    }
}
