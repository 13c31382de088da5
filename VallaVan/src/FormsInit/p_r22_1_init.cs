/*
 * Creates and tears down the P_R22_1 worksheet form when its canvas loads and unloads.
 * CanvasLoaded acts only when a root tab exists and the selected sub-tab's tag is 192000. It
 * derives the form ID, instance number and last focused element, then passes them to
 * WorksheetInit.GeneralFunctions, first to create the form and then to set it up. The form and
 * model fields are static, so every instance of this class shares them.
 */
namespace FormsInit
{
    #region Using Directives

    using System.Windows;
    using System.Windows.Controls;
    using CoreFormModel;
    using System;
    using WinSkattMainClass;
    using Forms;
    using CoreInfo;
    using System.Windows.Controls.Primitives;
    using CoreBotManager;
    using CoreEventManager;
    using EventManager = CoreEventManager.EventManager;
    using CoreMainForm;
    using CoreFormMode;
    using CoreUtilities;
    using CoreDataBase;
    using CoreCommonTypes;
    
    #endregion

    /// <summary> Namnrymdsklass för formuläret: P_R22_1 </summary>
    public partial class P_R22_1_Init
    {
        #region Member Variables

        /// <summary> Referensen till formuläret </summary>
        private static P_R22_1 form = null;
        /// <summary>
        /// Static like the form field, so a model set through one instance is seen by all of them.
        /// </summary>
        private static FormModel model;

        #endregion

        #region Properties
        
        /// <summary> Access to current active form. </summary>
        public P_R22_1 ActiveForm
        {
            get
            {
                return form;
            }
            set
            {
                form = value;
            }
        }

        public FormModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rendera editerbart formulär
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            var root = WinSkattMain.Instance.GetRootTabItem();
            var subTabItem = WinSkattMain.Instance.GetSubTabItem();

            // A missing root skips the parse entirely; otherwise Int64.Parse throws a
            // FormatException if the sub-tab's tag text is not an integer.
            if (root != null && Int64.Parse(subTabItem.Tag.ToString()) == 192000)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
                // No offset is added here, so worksheet 7 gives form ID 7 * 1000 = 7000.
                long formID = wsNo * 1000;
                // The unboxing cast needs root.Tag to hold a long; an untagged root counts as
                // instance 0.
                long instansNo = (root.Tag != null) ? (long)root.Tag : 0;

                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, instansNo, formID);

                // The as-cast leaves null for any result that is not a P_R22_1, and a null form
                // skips OnLoaded below.
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instansNo, form, sender) as P_R22_1;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instansNo, lastFocusedElement, form, sender, e)
                           as P_R22_1;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // Returning early while a guide dialog is open leaves the static form reference in
            // place.
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen) { return; }
            form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as P_R22_1;
        }

        #endregion
    }
}
