/*
 * Each partial class keeps one static page object of its own Forms type and routes two canvas
 * events through PageTemplateInit. CanvasLoaded gives Loaded a fixed number, the page held now and
 * the event's sender and args, and stores the result cast with as, so a result of another type
 * leaves the field null. CanvasUnloaded gives Unloaded the held page and stores its result the
 * same way. Being static, the field is shared by all instances of one Init class. Later pages of a
 * template sit 5 above the one before, as 595000, 595005 and 595010 for P_BLS_1 to P_BLS_3.
 */
using System.Windows;
using WorksheetInit;

// The canvas handlers of the page templates whose Init code was missing: each page creates its
// page class when its tab is shown and lets it go when the page unloads.
namespace FormsInit
{
    public partial class P_ANVANDARINFO_1_Init
    {
        /// <summary>
        /// Null until the first load; between events it holds whatever object the last Loaded or
        /// Unloaded call returned.
        /// </summary>
        private static Forms.P_ANVANDARINFO_1 form = null;

        /// <summary>
        /// Passes 125000 together with the page held from any earlier load, which is null the first
        /// time.
        /// </summary>
        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(125000, form, sender, e) as Forms.P_ANVANDARINFO_1;
        }

        /// <summary>
        /// Whatever Unloaded returns replaces the field, and the next CanvasLoaded starts from that
        /// value.
        /// </summary>
        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_ANVANDARINFO_1;
        }
    }

    public partial class P_1110J_1_Init
    {
        /// <summary>
        /// Same shape as P_ANVANDARINFO_1_Init but with its own static field, so the two classes
        /// never share a page object.
        /// </summary>
        private static Forms.P_1110J_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // The number is written out per class, not computed; 510000 here is followed by 515000
            // for P_1110R_1 below.
            form = PageTemplateInit.Loaded(510000, form, sender, e) as Forms.P_1110J_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_1110J_1;
        }
    }

    public partial class P_1110R_1_Init
    {
        private static Forms.P_1110R_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(515000, form, sender, e) as Forms.P_1110R_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_1110R_1;
        }
    }

    public partial class P_BN6_1_Init
    {
        private static Forms.P_BN6_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // First of the two BN6 pages: this passes 585000 and P_BN6_2_Init passes 585005.
            form = PageTemplateInit.Loaded(585000, form, sender, e) as Forms.P_BN6_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BN6_1;
        }
    }

    public partial class P_BN6_2_Init
    {
        /// <summary>
        /// P_BN6_2_Init has its own static field, so each BN6 page keeps a separate page object.
        /// </summary>
        private static Forms.P_BN6_2 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 585000 + 5 = 585005, the step between a template's consecutive pages throughout this
            // file.
            form = PageTemplateInit.Loaded(585005, form, sender, e) as Forms.P_BN6_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BN6_2;
        }
    }

    public partial class P_BLS_1_Init
    {
        private static Forms.P_BLS_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(595000, form, sender, e) as Forms.P_BLS_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BLS_1;
        }
    }

    public partial class P_BLS_2_Init
    {
        private static Forms.P_BLS_2 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(595005, form, sender, e) as Forms.P_BLS_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BLS_2;
        }
    }

    public partial class P_BLS_3_Init
    {
        private static Forms.P_BLS_3 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // Third BLS page: 595000 + 2 × 5 = 595010.
            form = PageTemplateInit.Loaded(595010, form, sender, e) as Forms.P_BLS_3;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BLS_3;
        }
    }

    public partial class P_BPBF_1_Init
    {
        private static Forms.P_BPBF_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 604000; P_BPBF has only this one page here, so nothing sits at 604005.
            form = PageTemplateInit.Loaded(604000, form, sender, e) as Forms.P_BPBF_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BPBF_1;
        }
    }

    public partial class P_BK10_1_Init
    {
        private static Forms.P_BK10_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(620000, form, sender, e) as Forms.P_BK10_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BK10_1;
        }
    }

    public partial class P_BK10_2_Init
    {
        private static Forms.P_BK10_2 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // P_BK10_2 passes 620005, five above the 620000 of P_BK10_1.
            form = PageTemplateInit.Loaded(620005, form, sender, e) as Forms.P_BK10_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BK10_2;
        }
    }

    public partial class P_BNE_1_Init
    {
        private static Forms.P_BNE_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(647000, form, sender, e) as Forms.P_BNE_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_BNE_1;
        }
    }

    public partial class P_AKTUELLPORTFOLJ_1_Init
    {
        /// <summary>
        /// Static like every other field here; a second instance of this class would see the page
        /// the first one loaded.
        /// </summary>
        private static Forms.P_AKTUELLPORTFOLJ_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(750000, form, sender, e) as Forms.P_AKTUELLPORTFOLJ_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_AKTUELLPORTFOLJ_1;
        }
    }

    public partial class P_LONEKRAV_1_Init
    {
        private static Forms.P_LONEKRAV_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(770000, form, sender, e) as Forms.P_LONEKRAV_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_LONEKRAV_1;
        }
    }

    public partial class P_UTD_1_Init
    {
        /// <summary>
        /// Forms.P_UTD_1 adds nothing to WinSkattFormWorksheet, so everything the loaded page does
        /// comes from that base.
        /// </summary>
        private static Forms.P_UTD_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 772000 is the number this page goes to Loaded with.
            form = PageTemplateInit.Loaded(772000, form, sender, e) as Forms.P_UTD_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_UTD_1;
        }
    }

    public partial class P_UTD2_1_Init
    {
        private static Forms.P_UTD2_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 775000 for P_UTD2_1, whose Forms class is likewise an empty WinSkattFormWorksheet
            // subclass.
            form = PageTemplateInit.Loaded(775000, form, sender, e) as Forms.P_UTD2_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_UTD2_1;
        }
    }

    public partial class P_UTDELUTRYMME_1_Init
    {
        private static Forms.P_UTDELUTRYMME_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 780000 for the first page; P_UTDELUTRYMME_2_Init below continues at 780005.
            form = PageTemplateInit.Loaded(780000, form, sender, e) as Forms.P_UTDELUTRYMME_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_UTDELUTRYMME_1;
        }
    }

    public partial class P_UTDELUTRYMME_2_Init
    {
        private static Forms.P_UTDELUTRYMME_2 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // Second page of the same template: 780000 + 5.
            form = PageTemplateInit.Loaded(780005, form, sender, e) as Forms.P_UTDELUTRYMME_2;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_UTDELUTRYMME_2;
        }
    }

    public partial class P_UTDELUTRYMME2_1_Init
    {
        private static Forms.P_UTDELUTRYMME2_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 784000 for P_UTDELUTRYMME2_1, again a page class with nothing beyond its base.
            form = PageTemplateInit.Loaded(784000, form, sender, e) as Forms.P_UTDELUTRYMME2_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_UTDELUTRYMME2_1;
        }
    }

    public partial class P_UTD2005_1_Init
    {
        private static Forms.P_UTD2005_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 785000; Forms.P_UTD2005_1 also adds nothing to its base.
            form = PageTemplateInit.Loaded(785000, form, sender, e) as Forms.P_UTD2005_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_UTD2005_1;
        }
    }

    public partial class P_KAPITALVINSTFAAB_1_Init
    {
        private static Forms.P_KAPITALVINSTFAAB_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(786000, form, sender, e) as Forms.P_KAPITALVINSTFAAB_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_KAPITALVINSTFAAB_1;
        }
    }

    public partial class P_KAPITALVINSTFAABNY_1_Init
    {
        private static Forms.P_KAPITALVINSTFAABNY_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 787000, following the 786000 of P_KAPITALVINSTFAAB_1 above.
            form = PageTemplateInit.Loaded(787000, form, sender, e) as Forms.P_KAPITALVINSTFAABNY_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_KAPITALVINSTFAABNY_1;
        }
    }

    public partial class P_ANTECKNINGAR_1_Init
    {
        private static Forms.P_ANTECKNINGAR_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Loaded(801000, form, sender, e) as Forms.P_ANTECKNINGAR_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            form = PageTemplateInit.Unloaded(form) as Forms.P_ANTECKNINGAR_1;
        }
    }

    public partial class P_SLUTLIGSKATT_1_Init
    {
        private static Forms.P_SLUTLIGSKATT_1 form = null;

        public void CanvasLoaded(object sender, RoutedEventArgs e)
        {
            // 989000, the highest number passed in this file.
            form = PageTemplateInit.Loaded(989000, form, sender, e) as Forms.P_SLUTLIGSKATT_1;
        }

        public void CanvasUnloaded(object sender, RoutedEventArgs e)
        {
            // As in every class here, the field takes Unloaded's return value even when the cast
            // yields null.
            form = PageTemplateInit.Unloaded(form) as Forms.P_SLUTLIGSKATT_1;
        }
    }
}
