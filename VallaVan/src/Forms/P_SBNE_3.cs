/*
 * A worksheet page with no logic of its own: every override runs the matching base worksheet
 * handler, except the right click, which is handled as a button click. Each one returns 0.
 */
using CoreCommonTypes;
using CoreMainForm;
using CoreFormModel;
using CoreMain;
using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreInfo;

namespace Forms
{
    public class P_SBNE_3 : WinSkattFormWorksheet
    {
        //================================================================//
        //Metoder som ärvs ner
        #region Constructor
        /// <summary>
        /// Constructor catches default data
        /// </summary>
        public P_SBNE_3(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }
        #endregion Constructor
        //================================================================//
        #region public override int PreProcessForm()
        public override int PreProcessForm()
        {
            // Opening the page only runs the base preparation; no fields are set here.
            base.PreProcessForm();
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
            // Control changes cause no page-specific recalculation.
            base.ProcessControl(controlNo);
            return 0;
        }
        #endregion
        //================================================================//
        #region public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            // The right click goes through normal button-click handling, and the switch below has
            // only an empty default case.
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
