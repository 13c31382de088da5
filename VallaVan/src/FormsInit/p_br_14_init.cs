/*
 * Creates and tears down the P_BR_14 worksheet form when its canvas loads and unloads.
 * CanvasLoaded acts only when a root tab exists and the selected sub-tab's tag is 586065. It
 * derives the form ID, instance number and last focused element, then passes them to
 * WorksheetInit.GeneralFunctions, first to create the form and then to set it up. The form and
 * model fields are static, so every instance of this class shares them.
 */
namespace FormsInit
{
    #region Using Directives

    using System.Windows;
    using VerktygInstallningar = WinSkatt.Guides.VerktygInstallningar;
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
    using WinSkatt.Guides;
    
    #endregion

    /// <summary> Namnrymdsklass för formuläret: P_BR_14 </summary>
    public partial class P_BR_14_Init
    {
        #region Member Variables

        /// <summary> Referensen till formuläret </summary>
        private static P_BR_14 form = null;
        /// <summary>
        /// Static like the form field, so a model set through one instance is seen by all of them.
        /// </summary>
        private static FormModel model;

        #endregion

        #region Properties
        
        /// <summary> Access to current active form. </summary>
        public P_BR_14 ActiveForm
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
            if (root != null && Int64.Parse(subTabItem.Tag.ToString()) == 586065)
            {
                long wsNo = ApplicationInfo.FormInfo.GetWorksheetNo(root.Name);
                // Worksheet number times 1000 plus this form's offset, e.g. worksheet 7 gives 7 *
                // 1000 + 65 = 7065.
                long formID = wsNo * 1000 + 65;
                // The unboxing cast needs root.Tag to hold a long; an untagged root counts as
                // instance 0.
                long instansNo = (root.Tag != null) ? (long)root.Tag : 0;

                long lastFocusedElement = EventManager.Instance.GetLastFocusedElement(wsNo, instansNo, formID);

                // The as-cast leaves null for any result that is not a P_BR_14, and a null form
                // skips OnLoaded below.
                form = WorksheetInit.GeneralFunctions.OnLoadedCreateInstance(formID, instansNo, form, sender) as P_BR_14;
                if (form != null)
                {
                    form = WorksheetInit.GeneralFunctions.OnLoaded(formID, instansNo, lastFocusedElement, form, sender, e)
                           as P_BR_14;
                }
            }
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // While a guide dialog is open the unload is ignored, and the static form keeps its
            // reference.
            if (!VerktygInstallningar.GuideInstallningar.isDialogOpen)
            {
                form = WorksheetInit.GeneralFunctions.OnUnloaded(form) as P_BR_14;
            }
        }

        #endregion
    }
}
