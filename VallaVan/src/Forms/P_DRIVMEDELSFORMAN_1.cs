/*
 * Handles the worksheet page holding control 855000004: preprocessing enables that control, and
 * each change to it passes its value for this instance to WinSkattForm.UpdateBilBilagor.
 */
using SYSTEM = System;
using IO = System.IO;
using WIN = System.Windows;
using WPF = System.Windows.Controls;
using WINFORM = System.Windows.Forms;
using DIAG = System.Diagnostics;

using CoreFileSerializer;
using CoreSharedResources.Dialogs;

using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;

namespace Forms
{
    public class P_DRIVMEDELSFORMAN_1 : CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        public P_DRIVMEDELSFORMAN_1(long pageNo, long multNo) : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // The control is enabled again each time the page is preprocessed.
            EnableControl(855000004, true);

            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                case 855000004:
                    // GetXField reads the control's value for this instance's multiple number.
                    CommonWinSkattFunctions.WinSkattForm.UpdateBilBilagor(GetXField(controlNo, MultNo, null));
                    break;
            }
            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // The choice argument is ignored and the control is handled as an ordinary button
            // click.
            ProcessButtonClicked(controlNo);

            return 0;
        }
    }
}
