/*
 * Fills a second worksheet page with its barcode, the two hyphen-separated parts of RakenAr and
 * the person number, and keeps two total fields current. Each control change first runs the base
 * handler. After that, the percent field is validated and every other control recomputes both
 * totals through UpdatePage2.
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
    public class P_3SUP4_2 : WinSkattFormWorksheet
    {        
        //================================================================//
        //Metoder som ärvs ner
        #region Constructor
        /// <summary>
        /// Constructor catches default data
        /// </summary>
        public P_3SUP4_2(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }
        #endregion Constructor
        //================================================================//
        #region public override int PreProcessForm()
        public override int PreProcessForm()
        {
            base.PreProcessForm();
            
            // "2" marks this page; the first page passes "1" for its barcode.
            SetField(215005799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(215, "2"));
            // With an empty RakenAr the year fields are left untouched. "A-B" writes "A" and "B",
            // and a value without a hyphen writes only the first field.
            if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
            {
                string[] raknearConvert = WinSkattMain.Instance.AppData.RakenAr.Split(new char[] { '-' });                
                SetField(215005002, raknearConvert[0]);
                if (raknearConvert.Length > 1)
                    SetField(215005003, raknearConvert[1]);
            }

            // The person number is written on every open, so any edit to this field is replaced
            // the next time the page is processed.
            SetField(215005020, WinSkattMain.Instance.BasInfo.PersonNo);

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
              // Only this field is passed to CheckPercent. It does not trigger UpdatePage2, so the
              // totals are not recomputed on this change.
              case 215005060:
                CheckPercent(controlNo);
                break;
              default:
                // Any other control, including the total fields themselves, recomputes both
                // totals.
                UpdatePage2();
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

        #region UpdatePage2()

        private void UpdatePage2()
        {
            // Each total is built with GetLoopValues over a range of control numbers: 215005070
            // through 215005076 into 215005077, and 215005080 through 215005086 into 215005087.
            SetField(215005077, GetLoopValues(215005070, 215005076, 1));
            SetField(215005087, GetLoopValues(215005080, 215005086, 1));
        }
        #endregion
    }
}
