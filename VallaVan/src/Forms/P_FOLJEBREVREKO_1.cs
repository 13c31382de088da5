/*
 * Prepares a letter page when it opens. It sets the name and a default date, copies five text
 * lines from the current user's registry when the auto_transfer value holds an "X", and builds a
 * footer with logo, date, time, version and page number from the print settings. User edits to the
 * five lines are flagged, so later registry passes skip them. SumAll repeats only the registry
 * pass.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

using CoreCommonTypes;
using CoreMainForm;
using CoreInfo;
using CoreConversionManager;
using CorePrintEngine;
using CoreFormModel;
using CoreTableModel;
using CoreWarningManager;
using CoreMain;
using CoreSharedResources;
using CoreUtilities;
using CoreEventManager;

using WinSkattMainClass;
using CommonWinSkattFunctions;
using static WinSkattDialogs.PreviewDialog;

namespace Forms
{
    /// <summary>
    /// The reg field is created anew by UpdateFoljebrev and then shared by GetifAutoTransfer and
    /// SetFromReg, so those two must only be called after it.
    /// </summary>
    public class P_FOLJEBREVREKO_1 : WinSkattFormWorksheet
    {
        #region Global Variables

        /// <summary>
        /// A reference to the registry
        /// </summary>
        ModifyRegistry reg;
        #endregion Global Variables

        #region Constructor
        /// <summary>
        /// Constructor catches default data
        /// </summary>
        public P_FOLJEBREVREKO_1(long pageNo, long multNo)
            : base(pageNo, multNo)        
        {
            
        }
        #endregion Constructor
        //================================================================// 
        #region public override int PreProcessForm()
        public override int PreProcessForm()
        {
            base.PreProcessForm();
            
            //339
            SetField(142000010, WinSkattMain.Instance.BasInfo.Name);

            //340
            if (EmptyField(142000011))
                SetField(142000011, DateTime.Today.Date.ToShortDateString());//Return default value

            // Runs after the name and date are set, and before the footer, which does not depend
            // on it.
            UpdateFoljebrev();

            SetFootNote();

            return 0;
        }
        #endregion
        //================================================================//
        #region public override int PostProcessForm()
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }
        #endregion
        //================================================================// 
        #region public override int ProcessControl(long controlNo)
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);
            switch (controlNo)
            {
                // Editing any of the five letter lines marks it as user-changed, so SetFromReg
                // never overwrites that line again.
                case 142000030:
                case 142000040:
                case 142000050:
                case 142000060:
                case 142000070:
                    SetUserChangedField(controlNo, true);
                    break;
                default:
                    break;
            }
            return 0;
        }
        #endregion
        //================================================================// 
        #region public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            ProcessButtonClicked(controlNo);
            switch (controlNo)
            {
                default:
                    break;
            }
            return 0;
        }
        #endregion
        //================================================================// 
        #region Summering

        public override void SumAll()
        {
            // Recalculation only refreshes the registry lines; unflagged lines pick up any new
            // registry values.
            UpdateFoljebrev();
        }

        #endregion Summering

        //================================================================//
        #region Methods

        /// <summary>
        /// Sets a value from the registry
        /// </summary>
        /// <param name="controlNo"></param>
        /// <param name="key">The key to read</param>
        /// <param name="generell">Generella uppgifter</param>
        private void SetFromReg(long controlNo, string key, Boolean generell = false)
        {
            // Fields flagged by ProcessControl are skipped and keep the user's text.
            if (!IsUserChangedField(controlNo))
            {
                //It's a person or company program
                this.reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\anvandarinfo";

                // A null or empty registry value leaves the field unchanged rather than clearing
                // it.
                string tmpValue = this.reg.Read(key);
                if (tmpValue != null && tmpValue.Length > 0)
                    SetField(controlNo, tmpValue);
            }
        }

        /// <summary>
        /// Updates the foljebrev-field
        /// </summary>
        private void UpdateFoljebrev()
        {
            // A fresh reader rooted at HKEY_CURRENT_USER on every call; GetifAutoTransfer and
            // SetFromReg set its SubKey before each read.
            this.reg = new ModifyRegistry();
            this.reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;

            if (GetifAutoTransfer())
            {
                SetFromReg(142000030, "folje1");
                SetFromReg(142000040, "folje2");
                SetFromReg(142000050, "folje3");
                SetFromReg(142000060, "folje4");
                SetFromReg(142000070, "folje5");
            }
        }

        /// <summary>
        /// Tells you if auto_transfer is set to "X" or not
        /// </summary>
        /// <returns>If True then auto_transfer = X, if False then auto_transfer != X</returns>
        private Boolean GetifAutoTransfer()
        {
            this.reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\anvandarinfo";
            string tmpValue = this.reg.Read("auto_transfer");
            // Contains is case-sensitive, so "x" gives false, while any value that holds "X", such
            // as "XY", gives true.
            if (tmpValue != null && tmpValue.Length > 0 && tmpValue.Contains("X"))
                return true;
            return false;
        }

        private void SetFootNote()
        {

            // The footer options are read once, and every branch below works from this copy.
            WinSkattMain.CPrintSettingsManager.FootNoteVariables tmpFootNote = WinSkattMain.CPrintSettingsManager.GetFootNoteVariables();

            if (tmpFootNote.foljebrev)
            {
                // The logo is placed only outside IsFarProcess, where the canvas image is touched.
                if (tmpFootNote.showLogotyp && (!IsFarProcess))
                {
                    ImageObject tmpImageObject = new ImageObject();
                    tmpImageObject.FileName = tmpFootNote.logoPath;
                    // The image is limited to 50 units in height; the height and width that
                    // ValidateImage leaves on the object are then copied to the canvas image.
                    tmpImageObject.MaxSizeY = 50;
                    tmpImageObject.ValidateImage();
                    if (tmpImageObject.IsValid())
                    {
                        Image img1 = (Canvas.FindName("P_FOLJEBREVREKO_1_100") as Image);
                        img1.Visibility = System.Windows.Visibility.Visible;
                        img1.Tag = tmpImageObject;
                        ImageSourceConverter c = new ImageSourceConverter();
                        ImageSource imgSource = c.ConvertFromString(tmpImageObject.FileName) as ImageSource;
                        img1.Source = imgSource;
                        img1.Height = tmpImageObject.Height;
                        img1.Width = tmpImageObject.Width;
                    }
                }

                // All four footer fields are cleared first, so any option that is now off leaves
                // its field empty.
                SetField(142000116, null);
                SetField(142000103, null);
                SetField(142000108, null);
                SetField(142000109, null);

                if (tmpFootNote.showClock || tmpFootNote.showDate)
                {
                    // With both options on, the field holds the date, a space and the time; with
                    // only one option, it holds just that part.
                    if (tmpFootNote.showClock && tmpFootNote.showDate)
                        SetField(142000116, DateTime.Today.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                    else if (tmpFootNote.showClock)
                        SetField(142000116, DateTime.Now.ToShortTimeString());
                    else if (tmpFootNote.showDate)
                        SetField(142000116, DateTime.Today.ToShortDateString());
                }

                if (tmpFootNote.showVersion)
                    SetField(142000109, "BL Skatt 2013.13.106");
                if (tmpFootNote.showPageNr)
                {
                    // The page count is fixed at "1(1)".
                    SetField(142000108, "1(1)");
                }
            }
            else
            {
                // With the footer option off, the footer fields are cleared.
                if (!IsFarProcess)
                {
                    // The image is hidden, not removed, so turning the footer option back on can
                    // show it again through the branch above.
                    Image img1 = (Canvas.FindName("P_FOLJEBREVREKO_1_100") as Image);
                    img1.Visibility = System.Windows.Visibility.Hidden;
                }
                SetField(142000103, null);
                SetField(142000108, null);
                SetField(142000109, null);
                SetField(142000116, null);
            }
        }

        #endregion Methods
    }
}
