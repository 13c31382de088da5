using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.CodeDom.Compiler;
using WinSkattDialogs;
using CoreInfo;
using CoreMain;
using WinSkattMainClass;
using GeneralFormsInit;
using System.ComponentModel;
using ActiproSoftware.Windows.Controls.Navigation;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class Skatteberakning : Window
    {
        #region Global properties
        public static Skatteberakning Instance;
        public static bool Cancel;
        public static bool UpdateBerakning;
        public static bool Update_Layout;
        public static bool UpdateComboBoxItems;
        public static bool UpdateDialogBerakning;
        public TypeOfBerakning typeOfBerakning = TypeOfBerakning.None;
        bool CanChangefocus;
        public static DebiteringsForteckning typeOfdebitering;
        MainCore.WorksheetAppearanceEnum lastWorsheetAppearance = MainCore.WorksheetAppearanceEnum.None;
        #endregion

        #region Constructor
        public Skatteberakning()
        {
            InitializeComponent();
            GeneralDialogFunctions.UpdateWindowFromRegistry(GeneralDialogFunctions.Registry.SKATTEBERAKNING, this, true);
        }
        #endregion

        #region Events
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            Instance = sender as Skatteberakning;
            GeneralDialogFunctions.DialogInitializeManager.Add(this);
        }

        private void WindowInitialized(object sender, EventArgs e)
        {
            WinSkattMain.Instance.SkatteberakningDialogOpen = true;
        }

        private void SkatteberakningDialog_Closing(object sender, CancelEventArgs e)
        {
            ((UIElement)WinSkattMain.Instance.MainWindow).Focus();
        }

        private void SkatteberakningDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            Instance = null;
            Window w = sender as Window;
            GeneralDialogFunctions.UpdateWindowToRegistry(GeneralDialogFunctions.Registry.SKATTEBERAKNING, w);
            if(WinSkattMain.Instance.ActiveForm == null)
            {
                return;
            }
            if (WinSkattMain.Instance.ActiveForm.FormNo == 1)
            {
                GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm().CreateDeklarationskontroll();
            }
            if (lastWorsheetAppearance != MainCore.WorksheetAppearanceEnum.None)
            {
                WinSkattMain.Instance.SetWorksheetAppearanceStatus(lastWorsheetAppearance);
            }
            WinSkattMain.Instance.IsOtherWindowOpen = false;
            NavigationBar nnbRight = ((FrameworkElement)WinSkattMain.Instance.MainWindow).FindName("nnbRight") as ActiproSoftware.Windows.Controls.Navigation.NavigationBar;
            nnbRight.IsPopupEnabled = true;

            System.Windows.Media.CompositionTarget.Rendering -= this.Update_Rendering;
        }
        #endregion
    }
}
