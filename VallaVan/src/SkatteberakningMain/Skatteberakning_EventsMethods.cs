/*
 * Drives recalculation of the tax calculation dialog from WPF's per-frame rendering event and
 * handles focus and debit-list radio button changes. The static flags UpdateBerakning and
 * UpdateDialogBerakning, shared by every instance, decide when a frame recalculates.
 */
using System;
using System.Windows.Controls;
using CoreMain;
using CoreInfoLib.StandardClasses;
using WinSkattMainClass;
using SkatteberakningMain;
using GeneralFormsInit;
using WinSkattDialogs;
using CoreInfo;
using System.Windows;
using CoreConversionManager;
using ActiproSoftware.Windows.Controls.Navigation;
using CoreSharedResources;
using CoreConversionManager.Tables;
using CoreInfoLib;
using CoreDataBase.Shared;

namespace SkatteberakningMain
{
    public partial class Skatteberakning
    {
        #region Events
        /// <summary>
        /// Runs on every frame while subscribed to CompositionTarget.Rendering, and keeps firing
        /// while the worksheet is null.
        /// </summary>
        private void Update_Rendering(object sender, EventArgs e)
        {
            if ((UpdateBerakning == true)
                || (WinSkattMain.Instance.typeOfWorkSheet == null))
            {
                // A pending request recalculates only if UpdateDialogBerakning is already set and
                // the type is Skatteberakning; otherwise this frame just sets the flag, so the
                // next request recalculates.
                if(UpdateDialogBerakning == true && typeOfBerakning == TypeOfBerakning.Skatteberakning)
                {
                    UpdateSkatteberakning();
                    UpdateHB_Berakning();
                    UpdateStiftelseOchSamfallighetsforeningBerakning();
                    UpdateAktiebolagBerakning();
                    
                }
                else
                {
                    UpdateDialogBerakning = true;
                }
                UpdateBerakning = false;
            }
        }
        private void FocusChangedEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CanChangefocus == true)
            {
                // Clears any pending request before reinitializing the calculation.
                UpdateBerakning = false;
                WinSkattMain.Instance.typeOfWorkSheet.InitializeSkatteberakning(false);

                // On Linux the flag is cleared, so later focus changes do nothing.
                if (IsLinuxSystem)
                {
                    CanChangefocus = false;
                }
            }
        }
        #endregion

        #region DebType :Radio buttons events
        /// <summary>
        /// For Debiteringsforteckning is Automatic or Manual
        /// </summary>
        private void Auto_CheckedAll(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both handlers make the same call, and neither passes the selected mode.
            carregar_dados_UI_Debeteringsforteckning(WinSkattMain.Instance.typeOfWorkSheet.Skatteberakning_);
        }

        private void Manuell_CheckedAll(object sender, System.Windows.RoutedEventArgs e)
        {
            carregar_dados_UI_Debeteringsforteckning(WinSkattMain.Instance.typeOfWorkSheet.Skatteberakning_);
        }
        #endregion
    }
}
