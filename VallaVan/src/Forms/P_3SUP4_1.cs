/*
 * Fills a worksheet page when it opens: a barcode field, then the two hyphen-separated parts of
 * the application's RakenAr string, which go into this page's pair of fields and also into the
 * pair that P_3SUP4_2 fills. The other overrides only call the base worksheet handlers and return
 * 0.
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
    public class P_3SUP4_1 : WinSkattFormWorksheet
    {        
        //================================================================//
        //Metoder som ärvs ner
        #region Constructor
        /// <summary>
        /// Constructor catches default data
        /// </summary>
        public P_3SUP4_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }
        #endregion Constructor
        //================================================================//
        #region public override int PreProcessForm()
        public override int PreProcessForm()
        {
            base.PreProcessForm();
            // The second argument is "1" here; P_3SUP4_2 passes "2" for its own barcode field, so
            // each page gets its own code.
            SetField(215000799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(215, "1"));
                        
            // An empty RakenAr skips every year field, and nothing is cleared, so values already
            // in those fields stay as they were.
            if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
            {
                // RakenAr is split at the hyphen; without one only the start fields are set.
                string[] raknearConvert = WinSkattMain.Instance.AppData.RakenAr.Split(new char[] { '-' });
                SetField(215000002, raknearConvert[0]);
                if (raknearConvert.Length > 1)
                    SetField(215000003, raknearConvert[1]);

                // For "A-B" both pairs get "A" and "B"; for "A-B-C" the "C" part is dropped,
                // because only indexes 0 and 1 are read.
                SetField(215005002, raknearConvert[0]);
                if (raknearConvert.Length > 1)
                    SetField(215005003, raknearConvert[1]);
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
            
            return 0;
        }
        #endregion
        //================================================================//
        #region public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // A right click goes through the normal button-click handling; the switch has only an
            // empty default case.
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
