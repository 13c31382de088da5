/*
 * Gives each page template a pair of canvas event handlers that route to the shared
 * PageTemplateInit helper. On load, a handler passes its page's fixed number, the page object it
 * holds from before and the event arguments to PageTemplateInit.Loaded, and keeps what comes back,
 * cast to its own page class. On unload it passes the held object to PageTemplateInit.Unloaded and
 * keeps that result instead. Each class keeps its page object in its own static field, so that
 * state outlives each handler instance and links the load and unload calls.
 */
using System.Windows;
using WorksheetInit;

// The canvas handlers of the page templates whose Init code was missing: each page creates its
// page class when its tab is shown and lets it go when the page unloads.
namespace SkatteberakningsInit
{
    public partial class P_SHCU_1_Init
    {
        /// <summary>
        /// Static, so every instance of this handler class shares one page object; it is the only
        /// state carried from CanvasLoaded to CanvasUnloaded and on to the next CanvasLoaded.
        /// </summary>
        private static Forms.P_SHCU_1 form = null;

        /// <summary>
        /// The current value of form goes into Loaded, so a load after an unload hands over
        /// whatever Unloaded returned, and a second load with no unload between hands over the page
        /// already held.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // The cast uses as, so a result that is not a P_SHCU_1 leaves form null instead of
            // throwing; the number 370000 is used by no other class here.
            form = PageTemplateInit.Loaded(370000, form, sender, e) as Forms.P_SHCU_1;
        }

        /// <summary>
        /// Runs after CanvasLoaded for the same page; if it never runs, the old page object is
        /// still in the field at the next load.
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // The field takes Unloaded's result rather than being set to null here, so what the
            // class holds after unloading is decided by PageTemplateInit.
            form = PageTemplateInit.Unloaded(form) as Forms.P_SHCU_1;
        }
    }

    public partial class P_SHNE_1_Init
    {
        private static Forms.P_SHNE_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // The number and the cast type must both belong to P_SHNE_1; if Loaded returns a
            // different page class, the cast gives null and the page object is lost.
            form = PageTemplateInit.Loaded(375000, form, sender, e) as Forms.P_SHNE_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SHNE_1;
        }
    }

    public partial class P_SBNE_1_Init
    {
        private static Forms.P_SBNE_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // The three P_SBNE pages pass 910000, 910005 and 910010, rising by five; each class
            // here passes a number no other class uses.
            form = PageTemplateInit.Loaded(910000, form, sender, e) as Forms.P_SBNE_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNE_1;
        }
    }

    public partial class P_SBNE_2_Init
    {
        private static Forms.P_SBNE_2 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // Only the number and the page class differ from P_SBNE_1_Init; the load and unload
            // steps are the same.
            form = PageTemplateInit.Loaded(910005, form, sender, e) as Forms.P_SBNE_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNE_2;
        }
    }

    public partial class P_SBNE_3_Init
    {
        private static Forms.P_SBNE_3 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(910010, form, sender, e) as Forms.P_SBNE_3;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNE_3;
        }
    }

    public partial class P_SBD_5_Init
    {
        private static Forms.P_SBD_5 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // The P_SBD pages 5 to 8 pass 931020 to 931035 in steps of five, in the same order as
            // their page numbers.
            form = PageTemplateInit.Loaded(931020, form, sender, e) as Forms.P_SBD_5;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBD_5;
        }
    }

    public partial class P_SBD_6_Init
    {
        private static Forms.P_SBD_6 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(931025, form, sender, e) as Forms.P_SBD_6;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBD_6;
        }
    }

    public partial class P_SBD_7_Init
    {
        private static Forms.P_SBD_7 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(931030, form, sender, e) as Forms.P_SBD_7;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBD_7;
        }
    }

    public partial class P_SBD_8_Init
    {
        private static Forms.P_SBD_8 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(931035, form, sender, e) as Forms.P_SBD_8;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBD_8;
        }
    }

    public partial class P_SBNYD_1_Init
    {
        private static Forms.P_SBNYD_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // The P_SBNYD pages 1 to 8 pass 933000 to 933035 in steps of five; for example, page 4
            // passes 933000 + 3 × 5 = 933015.
            form = PageTemplateInit.Loaded(933000, form, sender, e) as Forms.P_SBNYD_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_1;
        }
    }

    public partial class P_SBNYD_2_Init
    {
        private static Forms.P_SBNYD_2 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933005, form, sender, e) as Forms.P_SBNYD_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_2;
        }
    }

    public partial class P_SBNYD_3_Init
    {
        private static Forms.P_SBNYD_3 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933010, form, sender, e) as Forms.P_SBNYD_3;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_3;
        }
    }

    public partial class P_SBNYD_4_Init
    {
        private static Forms.P_SBNYD_4 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933015, form, sender, e) as Forms.P_SBNYD_4;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_4;
        }
    }

    public partial class P_SBNYD_5_Init
    {
        private static Forms.P_SBNYD_5 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933020, form, sender, e) as Forms.P_SBNYD_5;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_5;
        }
    }

    public partial class P_SBNYD_6_Init
    {
        private static Forms.P_SBNYD_6 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933025, form, sender, e) as Forms.P_SBNYD_6;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // Each P_SBNYD class has its own static field, so unloading this page leaves the state
            // of the other seven pages unchanged.
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_6;
        }
    }

    public partial class P_SBNYD_7_Init
    {
        private static Forms.P_SBNYD_7 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933030, form, sender, e) as Forms.P_SBNYD_7;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_7;
        }
    }

    public partial class P_SBNYD_8_Init
    {
        private static Forms.P_SBNYD_8 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(933035, form, sender, e) as Forms.P_SBNYD_8;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBNYD_8;
        }
    }

    public partial class P_SBKAPITAL_1_Init
    {
        private static Forms.P_SBKAPITAL_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // Passes 987000, a number outside the three runs of steps of five above.
            form = PageTemplateInit.Loaded(987000, form, sender, e) as Forms.P_SBKAPITAL_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_SBKAPITAL_1;
        }
    }

    public partial class P_BRFAVG_1_Init
    {
        private static Forms.P_BRFAVG_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // Like every handler here, it hands sender and e to Loaded unchanged.
            form = PageTemplateInit.Loaded(988000, form, sender, e) as Forms.P_BRFAVG_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // As in every class here, the result replaces the static field, so the next
            // CanvasLoaded starts from it.
            form = PageTemplateInit.Unloaded(form) as Forms.P_BRFAVG_1;
        }
    }
}
