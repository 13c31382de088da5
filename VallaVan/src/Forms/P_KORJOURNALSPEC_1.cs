/*
 * A worksheet page that keeps each row's difference field and a column total in step as controls
 * change, and can fill control 850000003 from form 700. PreProcessForm unlocks the editable
 * controls and locks 850000003 while status rbHamtaVardenFranBilaga is 1 or 2. Every
 * ProcessControl call recomputes the affected row and then SumAll. GetValueFromForm chooses a form
 * 700 instance, asking the user only when more than one exists.
 */
using System;

using CommonWinSkattFunctions;
using CoreFormModel;
using WinSkattDialogs;

namespace Forms
{
    public class P_KORJOURNALSPEC_1 : WinSkattFormWorksheet
    {
        public P_KORJOURNALSPEC_1(Int64 pageNo, Int64 multNo) : base(pageNo, multNo) { }

        public override int PreProcessForm()
        {
            base.PreProcessForm();
            EnableControls(true, new Int64[] { 850000001, 850000002, 850000004 });
            SetReadOnlyOnControl(850000001, false);
            SetReadOnlyOnControl(850000002, false);
            if (IsStatusChanged("rbHamtaVardenFranBilaga", 1) || IsStatusChanged("rbHamtaVardenFranBilaga", 2))
                SetReadOnlyOnControl(850000003, true, true);
            else
                SetReadOnlyOnControl(850000003, false);

            return 0;
        }
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }
        public override int ProcessControl(Int64 controlNo)
        {
            base.ProcessControl(controlNo);
            // The last digit picks the column. For a control ending in 4 or 5, the row's field
            // ending in 6 is set to the 5-field minus the 4-field. For example, editing 850000014
            // sets 850000016 = 850000015 − 850000014.
            Int64 digit = controlNo % 10;
            switch (controlNo)
            {
                // 850000004 ends in 4 but is caught here, so it never reaches the difference rule.
                case 850000004:
                    WinSkattForm.UpdateBilBilagor(GetXField(controlNo, MultNo));
                    break;
                default:
                    if (digit == 4)
                        SetField(controlNo + 2, GetField(controlNo + 1) - GetField(controlNo));

                    if (digit == 5 && controlNo != 850000005)
                        SetField(controlNo + 1, GetField(controlNo) - GetField(controlNo - 1));
                    break;
            }
            SumAll();
            return 0;
        }
        public override int ProcessRightMouseButtonDown(Int64 controlNo, Int64 choice)
        {
            ProcessButtonClicked(controlNo);
            switch (controlNo)
            {
                case 0:
                    break;
                default:
                    ProcessRightMouseButtonDown_External(controlNo, choice, this);
                    break;
            }
            return 0;
        }

        public override void SumAll()
        {
            // Writes GetLoopValues over the difference fields 850000016 to 850000226, step 10,
            // into 850000236. These are the fields filled by ProcessControl.
            SetField(850000236, GetLoopValues(850000016, 850000226, 10));
        }

        public override void GetValueFromForm(Int64 index)
        {
            Int64 firstMultNo = GetFirstMultNoInForm(700);
            Int64 lastMultNo = GetLastMultNoInForm(700);
            Int64 multNo = 1;

            // Only indexes 1 and 2 read form 700, so only they need an instance chosen. Cancelling
            // returns before any field or lock changes.
            if (index < 3)
            {
                if (firstMultNo == lastMultNo)
                    multNo = firstMultNo;
                else
                {
                    ChooseMultNo.Open(index);
                    multNo = ChooseMultNo.choosenMult;
                    if (ChooseMultNo.Cancel == true)
                        return;
                }
            }
            // Index 1 copies field 700000002 and index 2 copies 700000044 into this page's
            // 850000003, then locks it. Any other index unlocks it.
            if (index == 1)
            {
                SetField(850000003, GetXField(700000002, multNo), GetMultNo());
                SetReadOnlyOnControl(850000003, true, true);
            }
            else if (index == 2)
            {
                SetField(850000003, GetXField(700000044, multNo), GetMultNo());
                SetReadOnlyOnControl(850000003, true, true);
            }
            else
                SetReadOnlyOnControl(850000003, false);

            UpdateCtrls();
        }

        public override string[] GetContextButtonPopupItems()
        {
            string[] popup = { "Bil 1 från BBF", "Bil 2 från BBF", "Inget" };
            return popup;
        }
    }
}
