/*
 * Five worksheet page classes, numbered 1 to 5, that add no behaviour of their own: each override
 * calls the matching WinSkattFormWorksheet method and then returns 0. The constructors hand the
 * page and mult numbers straight to the base, so every rule for loading, editing and leaving these
 * pages comes from the shared base class.
 */
namespace Forms
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;
    using CoreConversionManager;
    using WinSkattMainClass;
    using CommonWinSkattFunctions;

    /// <summary>
    /// Page 1 of the set; it inherits all worksheet handling and overrides the hooks only to call
    /// through to the base.
    /// </summary>
    public class P_SSNYD_1 : CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        #region Constructor

        /// <summary>
        /// Page and mult numbers are not stored here; the base constructor takes both.
        /// </summary>
        public P_SSNYD_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        #endregion
        /// <summary>
        /// The base result is not passed on: this override returns 0 whatever the base
        /// preprocessing returned.
        /// </summary>
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            // Do generic stuff for all controls
            base.ProcessControl(controlNo);

            return 0;
        }

        /// <summary>
        /// A right-button press goes to the base button-click handling with only the control
        /// number, so it acts like a click on that control; the choice value does not reach the
        /// base.
        /// </summary>
        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {

            base.ProcessButtonClicked(controlNo);

            return 0;
        }

    }

    /// <summary>
    /// Page 2 follows the same pass-through pattern as page 1, including sending right-button
    /// presses to the click handling.
    /// </summary>
    public class P_SSNYD_2 : CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        #region Constructor

        public P_SSNYD_2(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        #endregion
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            // Do generic stuff for all controls
            base.ProcessControl(controlNo);

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {

            base.ProcessButtonClicked(controlNo);

            return 0;
        }

    }

    /// <summary>
    /// Page 3 behaves exactly like the other pages in this set.
    /// </summary>
    public class P_SSNYD_3 : CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        #region Constructor

        public P_SSNYD_3(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        #endregion
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            // Do generic stuff for all controls
            base.ProcessControl(controlNo);

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {

            base.ProcessButtonClicked(controlNo);

            return 0;
        }

    }

    /// <summary>
    /// Page 4 has the same pass-through overrides.
    /// </summary>
    public class P_SSNYD_4 : CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        #region Constructor

        public P_SSNYD_4(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        #endregion
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            // Do generic stuff for all controls
            base.ProcessControl(controlNo);

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {

            base.ProcessButtonClicked(controlNo);

            return 0;
        }

    }

    /// <summary>
    /// Page 5: every control, form and mouse event handled here ends in a base worksheet method.
    /// </summary>
    public class P_SSNYD_5 : CommonWinSkattFunctions.WinSkattFormWorksheet
    {
        #region Constructor

        public P_SSNYD_5(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        #endregion
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();

            return 0;
        }

        /// <summary>
        /// Control processing is done entirely by the base, and the 0 returned does not reflect
        /// what the base did.
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            // Do generic stuff for all controls
            base.ProcessControl(controlNo);

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {

            base.ProcessButtonClicked(controlNo);

            return 0;
        }

    }
}
