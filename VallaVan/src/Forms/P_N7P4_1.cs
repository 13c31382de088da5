/*
 * Fills a worksheet page's barcode and financial-year fields when it opens, then checks edits to
 * them. The start and end year fields go through CheckRYear and have their user-changed mark kept
 * in step with whether they hold a value. The two person-number fields go through
 * CheckPersonNumber. Right-clicks are passed on as button clicks.
 */
using System;
using CoreCommonTypes;
using CoreMainForm;
using CoreFormModel;
using CoreMain;
using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreInfo;

namespace Forms
{
    public class P_N7P4_1 : WinSkattFormWorksheet
    {        
        //================================================================//
        //Metoder som ärvs ner
        #region Constructor
        /// <summary>
        /// Constructor catches default data
        /// </summary>
        public P_N7P4_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }
        #endregion Constructor
        //================================================================//
        #region public override int PreProcessForm()
        public override int PreProcessForm()
        {
            base.PreProcessForm();
            // Barcode for worksheet 222, page "1".
            SetField(222000799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(222, "1"));
                        
            // RakenAr is split on '-' into start and end. A value without a hyphen only sets the
            // start.
            if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
            {
                // Split always returns at least one element, so index 0 is safe. For example,
                // "A-B" gives start "A" and end "B", and "A" alone gives only a start.
                string[] raknearConvert = WinSkattMain.Instance.AppData.RakenAr.Split(new char[] { '-' });
                SetField(222000003, raknearConvert[0]);
                if (raknearConvert.Length > 1)
                    SetField(222000004, raknearConvert[1]);
            }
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
            // Controls without a case here get only the base processing, and the method returns 0
            // either way.
            switch (controlNo) 
            {
              case 222000003:
              case 222000004:
                // Both year fields are checked against the end field 222000004. Clearing a field
                // drops its user-changed mark so automatic values can return.
                CheckRYear(controlNo, 222000004);
                // The mark is set after CheckRYear has run, so it follows the field's state after
                // the check rather than before it.
                if (EmptyField(controlNo))
                    SetUserChangedField(controlNo, false);
                else
                    SetUserChangedField(controlNo, true);
                break;
              case 222000011:
              case 222000021:
                // Both person-number fields go through the same validation.
                CheckPersonNumber(controlNo);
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
            // A right-click is handled exactly like a button click on the same control, because
            // the switch below has no cases.
            ProcessButtonClicked(controlNo);
            switch (controlNo)
            {
                default:
                    break;
            }
            return 0;
        }
        #endregion
    }
}
