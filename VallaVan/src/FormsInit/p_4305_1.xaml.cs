using System;
using System.Windows;
using System.Windows.Controls;
using CoreMainForm;
using CoreInfo;
using CoreEventManager;
using EventManager = CoreEventManager.EventManager;
using CorePrintEngine;
using WorksheetInit;

using Forms;
using CoreFormModel;

namespace FormsInit
{
    /// <summary>
    /// Interaction logic for p_4305_1.xaml
    /// </summary>
    public partial class P_4305_1_Init : ResourceDictionary
    {
        /// <summary>
        /// Static, so every instance of this dictionary shares one form; loading the page again
        /// passes this same reference back in, so the instance is reused rather than rebuilt.
        /// </summary>
        static private P_4305_1 form = null;
        static FormModel model;

        public P_4305_1_Init()
        {
        }

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            TabItem rootTabItem = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
            TabItem subTabItem = WinSkattMainClass.WinSkattMain.Instance.GetSubTabItem();

            // Only runs when a root tab exists and the sub tab's Tag parses to this page's number,
            // 400000; the sub tab's Tag must hold a numeric string.
            if (rootTabItem != null && Int64.Parse(subTabItem.Tag.ToString()) == 400000)
            {
                long currentWS = ApplicationInfo.FormInfo.GetWorksheetNo(rootTabItem.Name);
                // This page has no offset, so the form number is the worksheet number times 1000;
                // worksheet 400 gives 400000.
                long formNo = currentWS * 1000;

                // A root tab without a Tag counts as mult number 0; otherwise the Tag must be a
                // boxed long for this cast.
                long multNo = rootTabItem.Tag != null ? (long)rootTabItem.Tag : 0;

                long lastInForm = EventManager.Instance.GetLastFocusedElement(currentWS, multNo, formNo);

                form = GeneralFunctions.OnLoadedCreateInstance(formNo, multNo, form, sender) as P_4305_1;

                // Sets the values and function classes
                if (form != null)
                {
                    // Runs only when an instance exists; it receives the focus position read above
                    // so focus can be restored.
                    form = GeneralFunctions.OnLoaded(formNo, multNo, lastInForm, form, sender, e) as P_4305_1;
                }
            }
        }


        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // It takes some time to move focus from the Canvas/ResourceDictionary,
            // this shold not lead to an on lost focus-action...
            if (WinSkatt.Guides.VerktygInstallningar.GuideInstallningar.isDialogOpen)
                return;

            // The result replaces the stored form, so a later load works from whatever OnUnloaded
            // returns.
            form = GeneralFunctions.OnUnloaded(form) as P_4305_1;
        }

        public P_4305_1 ActiveForm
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

    }
}
