/*
 * Adjusts the Skatteberakning window's headers, enabled controls, debitering panels and tab
 * selection to match the current typeOfBerakning and whether a preliminary form is in play.
 * UpdateForPD4313 handles the Aktiebolag, Stiftelse and Handelsbolag variants and UpdateForPD4XXX
 * the Fysiker pair. When enabling, each puts the first dash-separated part of a form field into
 * the headers, writes reset values into form data through AnyForm, and records the debitering mode
 * in typeOfdebitering. SetVisibleElements recomputes panel visibility from the given years. When
 * focus is requested, it uses GetYearFromActivePrelForm to switch tabs or pick a matching
 * ChooseBilaga entry. All shared state lives in WinSkattMain.Instance and the window's own
 * controls and fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CoreMainForm;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

using CoreBotManager;
using CoreCommonTypes;
using System.Windows.Threading;

namespace SkatteberakningMain
{
    /// <summary>
    /// Interaction logic for Skatteberakning.xaml
    /// </summary>

    public partial class Skatteberakning : Window
    {
        /// <summary>
        /// Switches one calculation type's headers between a PD title and the plain INK title. With
        /// enable true, the section matching typeOfBerakning (the base type for 2013, the NY type
        /// for 2014) gets "PD" plus the form field's first dash-separated part. Some of that
        /// section's controls are disabled, and typeOfdebitering becomes DebiteringThisYear or
        /// DebiteringNextYear. With enable false, both sections get INK titles and typeOfdebitering
        /// becomes None. Types not listed, such as Fysiker, leave the window unchanged.
        /// </summary>
        void UpdateForPD4313( bool enable )
        {
            // Every case writes all four headers of both its 2013 and 2014 sections, so the result
            // does not depend on which header text was shown before the call.
            switch ( this.typeOfBerakning )
            {
                case TypeOfBerakning.Aktiebolag:
                    if ( enable )
                    {
                        // Split on '-' keeps the text before the first dash in element 0. For a
                        // non-null field with no dash, element 0 is the whole text. An empty field
                        // gives a single empty string, so the header then reads "Skatteberäkning
                        // PD  besk.år 2013" with two spaces.
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 905010003, 1 ).Split( '-' );

                        // The 2014 headers are rewritten to INK2 as well, which replaces a PD
                        // title that an earlier AktiebolagNY enable may have put there.
                        this.Aktiebloag_Header.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2013";
                        this.AktiebolagNY_Header.Text = "Skatteberäkning INK2 besk.år 2014";
                        this.Aktiebloag_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2013";
                        this.AktiebolagNY_Header2.Text = "Skatteberäkning INK2 besk.år 2014";
                        this.Aktiebolag_Skatteavdrag.IsEnabled = false;
                        this.PRELIMINARSKATT_HYPERLINK.IsEnabled = false;

                        // The write into form data only happens when FormExist(905, 1) reports the
                        // form; otherwise only the window controls change.
                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 905, 1 ) )
                        {
                            // SetField receives the value 0, written as 00, for field 905000015;
                            // the final 1 sits in the same argument position that GetXField above
                            // uses.
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 905000015, 00, 1 );
                        }
                        // typeOfdebitering and the panel visibility are set together so they
                        // agree: DebiteringThisYear with Visible here, None with Collapsed in the
                        // else branch.
                        typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
                        this.Aktiebolag_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        // Disabling puts INK2 titles back on both sections and re-enables
                        // PRELIMINARSKATT_HYPERLINK; no form field is written on this path.
                        this.Aktiebloag_Header.Text = "Skatteberäkning INK2 besk.år 2013";
                        this.AktiebolagNY_Header.Text = "Skatteberäkning INK2 besk.år 2014";
                        this.Aktiebloag_Header2.Text = "Skatteberäkning INK2 besk.år 2013";
                        this.AktiebolagNY_Header2.Text = "Skatteberäkning INK2 besk.år 2014";
                        this.Aktiebolag_Skatteavdrag.IsEnabled = false;
                        this.PRELIMINARSKATT_HYPERLINK.IsEnabled = true;

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.Aktiebolag_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                // Same steps as the Aktiebolag case, using field 920010003 for the header text,
                // FormExist(920, 1) and field 920000015 for the reset, and the Stiftelse controls
                // with INK3 titles.
                case TypeOfBerakning.Stiftelse:
                    if ( enable )
                    {
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 920010003, 1 ).Split( '-' );

                        this.Stiftelse_Header.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2013";
                        this.StiftelseNY_Header.Text = "Skatteberäkning INK3 besk.år 2014";
                        this.Stiftelse_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2013";
                        this.StiftelseNY_Header2.Text = "Skatteberäkning INK3 besk.år 2014";
                        this.Stiftelse_Skatteavdrag.IsEnabled = false;
                        this.PRELIMINARSKATT_HYPERLINK_SS.IsEnabled = false;

                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 920, 1 ) )
                        {
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 920000015, 00, 1 );
                        }
                        typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
                        this.Stiftelse_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.Stiftelse_Header.Text = "Skatteberäkning INK3 besk.år 2013";
                        this.StiftelseNY_Header.Text = "Skatteberäkning INK3 besk.år 2014";
                        this.Stiftelse_Header2.Text = "Skatteberäkning INK3 besk.år 2013";
                        this.StiftelseNY_Header2.Text = "Skatteberäkning INK3 besk.år 2014";
                        this.Stiftelse_Skatteavdrag.IsEnabled = false;
                        this.PRELIMINARSKATT_HYPERLINK_SS.IsEnabled = true;

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.Stiftelse_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                // Same pattern with form 370 and INK4 titles, but here the reset field is
                // 370000032 rather than one ending in 000015.
                case TypeOfBerakning.Handelsbolag:
                    if ( enable )
                    {
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 370000003, 1 ).Split( '-' );

                        this.HB_Header.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2013";
                        this.HB_HeaderNY.Text = "Skatteberäkning INK4 besk.år 2014";
                        this.HB_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2013";
                        this.HB_HeaderNY2.Text = "Skatteberäkning INK4 besk.år 2014";
                        this.HBPRELIMINAR_HL.IsEnabled = false;
                        this.HB_Skatteavdrag.IsEnabled = false;

                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 370, 1 ) )
                        {
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 370000032, 00, 1 );
                        }
                        typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
                        this.HB_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.HB_Header.Text = "Skatteberäkning INK4 besk.år 2013";
                        this.HB_HeaderNY.Text = "Skatteberäkning INK4 besk.år 2014";
                        this.HB_Header2.Text = "Skatteberäkning INK4 besk.år 2013";
                        this.HB_HeaderNY2.Text = "Skatteberäkning INK4 besk.år 2014";
                        this.HB_Skatteavdrag.IsEnabled = false;
                        this.HBPRELIMINAR_HL.IsEnabled = true;

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.HB_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                // This NY case puts the PD title on the 2014 headers and keeps INK2 on the 2013
                // ones. It writes no form field and leaves PRELIMINARSKATT_HYPERLINK as it is; it
                // only toggles Aktiebolag_SkatteavdragNY and sets DebiteringNextYear.
                case TypeOfBerakning.AktiebolagNY:
                    if ( enable )
                    {
                        // The header text comes from field 915010003 rather than 905010003, which
                        // the base case uses.
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 915010003, 1 ).Split( '-' );

                        this.Aktiebolag_SkatteavdragNY.IsEnabled = false;
                        this.Aktiebloag_Header.Text = "Skatteberäkning INK2 besk.år 2013";
                        this.AktiebolagNY_Header.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2014";
                        this.Aktiebloag_Header2.Text = "Skatteberäkning INK2 besk.år 2013";
                        this.AktiebolagNY_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2014";

                        typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;
                        this.Aktiebolag_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        // Disabling re-enables Aktiebolag_SkatteavdragNY, which the enable branch
                        // turned off.
                        this.Aktiebolag_SkatteavdragNY.IsEnabled = true;
                        this.Aktiebloag_Header.Text = "Skatteberäkning INK2 besk.år 2013";
                        this.AktiebolagNY_Header.Text = "Skatteberäkning INK2 besk.år 2014";
                        this.Aktiebloag_Header2.Text = "Skatteberäkning INK2 besk.år 2013";
                        this.AktiebolagNY_Header2.Text = "Skatteberäkning INK2 besk.år 2014";

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.Aktiebolag_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                // Mirrors AktiebolagNY for the Stiftelse controls, with field 925010003 and INK3
                // titles.
                case TypeOfBerakning.StiftelseNY:
                    if ( enable )
                    {
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 925010003, 1 ).Split( '-' );

                        this.Stiftelse_Header.Text = "Skatteberäkning INK3 besk.år 2013";
                        this.StiftelseNY_Header.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2014";
                        this.Stiftelse_Header2.Text = "Skatteberäkning INK3 besk.år 2013";
                        this.StiftelseNY_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2014";
                        this.Stiftelse_SkatteavdragNY.IsEnabled = false;

                        typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;
                        this.Stiftelse_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.Stiftelse_SkatteavdragNY.IsEnabled = true;
                        this.Stiftelse_Header.Text = "Skatteberäkning INK3 besk.år 2013";
                        this.StiftelseNY_Header.Text = "Skatteberäkning INK3 besk.år 2014";
                        this.Stiftelse_Header2.Text = "Skatteberäkning INK3 besk.år 2013";
                        this.StiftelseNY_Header2.Text = "Skatteberäkning INK3 besk.år 2014";

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.Stiftelse_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
                // Mirrors the other NY cases, but HBPRELIMINAR_HLNY is toggled along with
                // HB_SkatteavdragNY: both are disabled on enable and re-enabled on disable.
                case TypeOfBerakning.HandelsbolagNY:
                    if ( enable )
                    {
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 375000003, 1 ).Split( '-' );

                        this.HB_Header.Text = "Skatteberäkning INK4 besk.år 2013";
                        this.HB_HeaderNY.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2014";
                        this.HB_Header2.Text = "Skatteberäkning INK4 besk.år 2013";
                        this.HB_HeaderNY2.Text = "Skatteberäkning PD " + valuePair[0] + " besk.år 2014";

                        typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;
                        this.HB_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Visible;
                        this.HBPRELIMINAR_HLNY.IsEnabled = false;
                        this.HB_SkatteavdragNY.IsEnabled = false;
                    }
                    else
                    {
                        this.HBPRELIMINAR_HLNY.IsEnabled = true;
                        this.HB_SkatteavdragNY.IsEnabled = true;
                        this.HB_Header.Text = "Skatteberäkning INK4 besk.år 2013";
                        this.HB_HeaderNY.Text = "Skatteberäkning INK4 besk.år 2014";
                        this.HB_Header2.Text = "Skatteberäkning INK4 besk.år 2013";
                        this.HB_HeaderNY2.Text = "Skatteberäkning INK4 besk.år 2014";

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.HB_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    break;
            }
        }
        /// <summary>
        /// Handles the Fysiker pair the way UpdateForPD4313 handles the other types, but with
        /// "ink.år" titles and with form field writes on both enable and disable. The debitering
        /// panel is shown only when the field's first part is neither 4301 nor 4302. Any other
        /// typeOfBerakning leaves the window unchanged.
        /// </summary>
        void UpdateForPD4XXX( bool enable )
        {
            // Only Fysiker and FysikerNY are handled here; the other types are handled by
            // UpdateForPD4313.
            switch ( this.typeOfBerakning )
            {
                case TypeOfBerakning.Fysiker:
                    if ( enable )
                    {
                        // Field 900010037 supplies the text whose first dash-separated part goes
                        // into the PD headers and into the 4301/4302 test below.
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 900010037, 1 ).Split( '-' );

                        this.Fysiker_Header.Text = "Skatteberäkning PD " + valuePair[0] + " ink.år 2013";
                        this.FysikerNY_Header.Text = "Skatteberäkning INK1 ink.år 2014";
                        this.Fysiker_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " ink.år 2013";
                        this.FysikerNY_Header2.Text = "Skatteberäkning INK1 ink.år 2014";
                        this.FYSIKER_PRELIMINAR_HL.IsEnabled = false;
                        // The Fysiker_Prelskattereduktion text box is emptied when enabling; the
                        // disable branch does not refill it.
                        this.Fysiker_Prelskattereduktion.Text = "";
                    

                        // These writes need form 900 to exist. The GetField check must run before
                        // 900010012 is set to 1: it clears 900005019 only when the flag is still
                        // 0.0, as it is after the disable branch reset it. If the set ran first,
                        // the check could never be true.
                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 900, 1 ) )
                        {
                            if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField( 900010012, 1 ) == 0.0 )
                            {
                                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 900005019, 00, 1 );
                            }
                            // After this step, 900010012 stays at 1 while enabled, and 900000027
                            // and 900000159 are cleared to 0. A disable followed by another enable
                            // clears 900005019 again, because disabling puts the flag back to 0.
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 900010012, 01, 1 );
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 900000027, 00, 1 );
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 900000159, 00, 1 );
                        }
                        // Trim makes the test ignore surrounding spaces. A field holding " 4301
                        // -x" gives valuePair[0] " 4301 ", which trims to "4301" and collapses the
                        // panel, while "4305-x" shows it. typeOfdebitering is set to
                        // DebiteringThisYear either way.
                        if ( valuePair[0].Trim() != "4301" && valuePair[0].Trim() != "4302" )
                        {
                            this.Fysiker_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.Fysiker_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
                    }
                    else
                    {
                        this.Fysiker_Header.Text = "Skatteberäkning INK1 ink.år 2013";
                        this.FysikerNY_Header.Text = "Skatteberäkning INK1 ink.år 2014";
                        this.Fysiker_Header2.Text = "Skatteberäkning INK1 ink.år 2013";
                        this.FysikerNY_Header2.Text = "Skatteberäkning INK1 ink.år 2014";
                        this.FYSIKER_PRELIMINAR_HL.IsEnabled = true;

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.Fysiker_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        // Disabling writes only 900010012 back to 0; 900005019, 900000027 and
                        // 900000159 keep whatever the enable branch put there.
                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 900, 1 ) )
                        {
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 900010012, 00, 1 );
                        }
                    }
                    break;
                // Same steps for the 2014 section with form 910 and its fields. Here
                // typeOfdebitering becomes DebiteringNextYear and is assigned before the panel
                // test, which does not depend on it.
                case TypeOfBerakning.FysikerNY:
                    if ( enable )
                    {
                        // Field 910010037 feeds both the 2014 PD headers and the 4301/4302 test,
                        // as 900010037 does for the 2013 section.
                        string[] valuePair = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 910010037, 1 ).Split( '-' );

                        this.Fysiker_Header.Text = "Skatteberäkning INK1 ink.år 2013";
                        this.FysikerNY_Header.Text = "Skatteberäkning PD " + valuePair[0] + " ink.år 2014";
                        this.Fysiker_Header2.Text = "Skatteberäkning INK1 ink.år 2013";
                        this.FysikerNY_Header2.Text = "Skatteberäkning PD " + valuePair[0] + " ink.år 2014";
                        this.FYSIKERNY_PRELIMINAR_HL.IsEnabled = false;
                        this.FysikerNY_Prelskattereduktion.Text = "";
                        

                        // Same guarded sequence as for form 900: the 910010012 check runs before
                        // that field is set to 1, so 910005019 is cleared only when the flag was
                        // 0.0.
                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 910, 1 ) )
                        {
                            if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetField( 910010012, 1 ) == 0.0 )
                            {
                                WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 910005019, 00, 1 );
                            }
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 910010012, 01, 1 );
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 910000027, 00, 1 );
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 910000159, 00, 1 );
                        }
                        typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;
                        if ( valuePair[0].Trim() != "4301" && valuePair[0].Trim() != "4302" )
                        {
                            this.FysikerNY_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.FysikerNY_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.Fysiker_Header.Text = "Skatteberäkning INK1 ink.år 2013";
                        this.FysikerNY_Header.Text = "Skatteberäkning INK1 ink.år 2014";
                        this.Fysiker_Header2.Text = "Skatteberäkning INK1 ink.år 2013";
                        this.FysikerNY_Header2.Text = "Skatteberäkning INK1 ink.år 2014";
                        this.FYSIKERNY_PRELIMINAR_HL.IsEnabled = true;

                        typeOfdebitering = DebiteringsForteckning.None;
                        this.FysikerNY_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        // As in the base case, only the flag field 910010012 is reset, and only
                        // when form 910 exists.
                        if ( WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist( 910, 1 ) )
                        {
                            WinSkattMainClass.WinSkattMain.Instance.AnyForm.SetField( 910010012, 00, 1 );
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// year1 is checked by the base types (against 2013) and year2 by the NY types. prelxist
        /// must be true for any debitering panel to show, and the panel is visible only when the
        /// form's id field lacks that type's INK marker (for Fysiker, also 4301 and 4302). With
        /// focus true, the method may also switch tabs or pick a ChooseBilaga entry. A
        /// typeOfBerakning not in the switch goes straight to UpdateLayout.
        /// </summary>
        void SetVisibleElements( long year1, long year2, bool prelxist, bool focus = false )
        {
            // Each case first sets its own debitering panel and then, if focus is true, handles
            // tab and ComboBox selection; the focus part does not depend on the panel outcome.
            switch ( this.typeOfBerakning )
            {
                case TypeOfBerakning.Aktiebolag:
                    // Example: with prelxist true, year1 2013 and a field text without "INK2", the
                    // panel shows; with year1 2014 it collapses whatever the field holds.
                    if ( prelxist && year1 == 2013 )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 905010003, 1 );
                        // Contains scans the whole field, so "INK2" anywhere in the text hides the
                        // panel; this differs from the first-part equality test in
                        // UpdateForPD4XXX.
                        if ( !formId.Contains( "INK2" ) )
                        {
                            this.Aktiebolag_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.Aktiebolag_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.Aktiebolag_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    // Focus handling needs both prelxist and a non-null ActiveForm, since
                    // GetYearFromActivePrelForm reads the active form's number.
                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            // A 2014 or 2015 year from the active form moves the window to tab
                            // index 3. Any other year keeps the current tab and selects the
                            // matching ChooseBilaga entry instead; this includes the 0 that
                            // GetYearFromActivePrelForm returns for unmapped forms.
                            if ( yearFromForm == 2014 || yearFromForm == ( 2014 + 1 ) )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                // ResetCurrentTab runs while the old tab is still selected, and
                                // CanChangefocus is already true when SelectedIndex changes.
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 3;
                            }
                            else
                            {
                                // The id is read again here because the visibility block's formId
                                // only exists when year1 is 2013, while this branch runs for any
                                // year1.
                                string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 905010003, 1 );
                                bool foundId = false;
                                // The loop compares the id exactly, case-sensitively, against each
                                // item's Content and stops at the first match. Every item must be
                                // a ComboBoxItem, or the cast throws. With no match the first item
                                // is chosen; with an empty ComboBox the selection stays as it was.
                                for ( int i = 0; i < this.ABChooseBilaga.Items.Count; i++ )
                                {
                                    if ( formId == ( ( ComboBoxItem )this.ABChooseBilaga.Items[i] ).Content.ToString() )
                                    {
                                        this.ABChooseBilaga.SelectedIndex = i;
                                        foundId = true;
                                        break;
                                    }
                                }
                                if ( !foundId && this.ABChooseBilaga.Items.Count > 0 )
                                {
                                    this.ABChooseBilaga.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    break;
                case TypeOfBerakning.AktiebolagNY:
                    // NY types test year2 and accept 2014 or 2015, written as 2014 + 1.
                    if ( prelxist && ( year2 == 2014 || year2 == ( 2014 + 1 ) ) )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 915010003, 1 );
                        if ( !formId.Contains( "INK2" ) )
                        {
                            this.Aktiebolag_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.Aktiebolag_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.Aktiebolag_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    if ( focus )
                    {
                        // As in the base case, a null ActiveForm skips all focus handling even
                        // when focus is true.
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            // The direction is reversed here: only a 2013 form leads to another
                            // tab, index 2; other years select an ABNYChooseBilaga entry from
                            // field 915010003.
                            if ( yearFromForm == 2013 )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 2;
                            }
                            else
                            {
                                string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 915010003, 1 );
                                bool foundId = false;
                                for ( int i = 0; i < this.ABNYChooseBilaga.Items.Count; i++ )
                                {
                                    if ( formId == ( ( ComboBoxItem )this.ABNYChooseBilaga.Items[i] ).Content.ToString() )
                                    {
                                        this.ABNYChooseBilaga.SelectedIndex = i;
                                        foundId = true;
                                        break;
                                    }
                                }
                                if ( !foundId && this.ABNYChooseBilaga.Items.Count > 0 )
                                {
                                    this.ABNYChooseBilaga.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    break;
                case TypeOfBerakning.Fysiker:
                    // Besides "INK1", the texts "4301" and "4302" anywhere in the field also
                    // collapse the panel, so ids starting with those numbers behave as they do in
                    // UpdateForPD4XXX.
                    if ( prelxist && year1 == 2013 )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 900010037, 1 );
                        if ( !formId.Contains( "INK1" ) && !formId.Contains( "4301" ) && !formId.Contains( "4302" ) )
                        {
                            this.Fysiker_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.Fysiker_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.Fysiker_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            // Fysiker accepts only 2014, not 2015, before switching to tab index
                            // 1.
                            if ( yearFromForm == 2014 )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 1;
                            }
                            else
                            {
                                string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 900010037, 1 );
                                bool foundId = false;
                                for ( int i = 0; i < this.FysikerChooseBilaga.Items.Count; i++ )
                                {
                                    if ( formId == ( ( ComboBoxItem )this.FysikerChooseBilaga.Items[i] ).Content.ToString() )
                                    {
                                        this.FysikerChooseBilaga.SelectedIndex = i;
                                        foundId = true;
                                        break;
                                    }
                                }
                                if ( !foundId && this.FysikerChooseBilaga.Items.Count > 0 )
                                {
                                    this.FysikerChooseBilaga.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    break;
                case TypeOfBerakning.FysikerNY:
                    // FysikerNY likewise checks year2 against 2014 only; 2015 collapses the panel.
                    if ( prelxist && year2 == 2014 )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 910010037, 1 );
                        if ( !formId.Contains( "INK1" ) && !formId.Contains( "4301" ) && !formId.Contains( "4302" ) )
                        {
                            this.FysikerNY_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.FysikerNY_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.FysikerNY_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            // A 2013 form switches to tab index 0; otherwise FysikerNYChooseBilaga
                            // is matched against field 910010037.
                            if ( yearFromForm == 2013 )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 0;
                            }
                            else
                            {
                                string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 910010037, 1 );
                                bool foundId = false;
                                for ( int i = 0; i < this.FysikerNYChooseBilaga.Items.Count; i++ )
                                {
                                    if ( formId == ( ( ComboBoxItem )this.FysikerNYChooseBilaga.Items[i] ).Content.ToString() )
                                    {
                                        this.FysikerNYChooseBilaga.SelectedIndex = i;
                                        foundId = true;
                                        break;
                                    }
                                }
                                if ( !foundId && this.FysikerNYChooseBilaga.Items.Count > 0 )
                                {
                                    this.FysikerNYChooseBilaga.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    break;
                // Visibility follows the Aktiebolag rule, keyed on "INK4" in field 370000003.
                case TypeOfBerakning.Handelsbolag:
                    if ( prelxist && year1 == 2013 )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 370000003, 1 );
                        if ( !formId.Contains( "INK4" ) )
                        {
                            this.HB_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.HB_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.HB_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    // Handelsbolag switches to tab index 7 for a 2014 or 2015 form; any other year
                    // leaves both the tab and the ComboBox selections as they are.
                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            if ( yearFromForm == 2014 || yearFromForm == ( 2014 + 1 ) )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 7;
                            }
                        }
                    }
                    break;
                // HandelsbolagNY reads field 375000003 and switches to tab index 6 only for a 2013
                // form.
                case TypeOfBerakning.HandelsbolagNY:
                    if ( prelxist && ( year2 == 2014 || year2 == ( 2014 + 1 ) ) )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 375000003, 1 );
                        if ( !formId.Contains( "INK4" ) )
                        {
                            this.HB_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.HB_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.HB_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            if ( yearFromForm == 2013 )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 6;
                            }
                        }
                    }
                    break;
                // Same structure as Aktiebolag, with field 920010003, "INK3" and tab index 5.
                case TypeOfBerakning.Stiftelse:
                    if ( prelxist && year1 == 2013 )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 920010003, 1 );
                        if ( !formId.Contains( "INK3" ) )
                        {
                            this.Stiftelse_Debiteringsforteckning.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.Stiftelse_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.Stiftelse_Debiteringsforteckning.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            if ( yearFromForm == 2014 || yearFromForm == ( 2014 + 1 ) )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 5;
                            }
                            else
                            {
                                string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 920010003, 1 );
                                bool foundId = false;
                                for ( int i = 0; i < this.StiftelseChooseBilaga.Items.Count; i++ )
                                {
                                    if ( formId == ( ( ComboBoxItem )this.StiftelseChooseBilaga.Items[i] ).Content.ToString() )
                                    {
                                        this.StiftelseChooseBilaga.SelectedIndex = i;
                                        foundId = true;
                                        break;
                                    }
                                }
                                if ( !foundId && this.StiftelseChooseBilaga.Items.Count > 0 )
                                {
                                    this.StiftelseChooseBilaga.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    break;
                // Same structure as AktiebolagNY, with field 925010003, "INK3" and tab index 4.
                case TypeOfBerakning.StiftelseNY:
                    if ( prelxist && ( year2 == 2014 || year2 == ( 2014 + 1 ) ) )
                    {
                        string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 925010003, 1 );
                        if ( !formId.Contains( "INK3" ) )
                        {
                            this.Stiftelse_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.Stiftelse_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.Stiftelse_DebiteringsforteckningNY.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    if ( focus )
                    {
                        if ( prelxist && WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
                        {
                            long yearFromForm = this.GetYearFromActivePrelForm();
                            if ( yearFromForm == 2013 )
                            {
                                this.ResetCurrentTab();
                                this.Focus();
                                this.CanChangefocus = true;
                                this.tabControl.SelectedIndex = 4;
                            }
                            else
                            {
                                string formId = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 925010003, 1 );
                                bool foundId = false;
                                for ( int i = 0; i < this.StiftelseNYChooseBilaga.Items.Count; i++ )
                                {
                                    if ( formId == ( ( ComboBoxItem )this.StiftelseNYChooseBilaga.Items[i] ).Content.ToString() )
                                    {
                                        this.StiftelseNYChooseBilaga.SelectedIndex = i;
                                        foundId = true;
                                        break;
                                    }
                                }
                                if ( !foundId && this.StiftelseNYChooseBilaga.Items.Count > 0 )
                                {
                                    this.StiftelseNYChooseBilaga.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                    break;
            }

            // UpdateLayout forces a synchronous layout pass, so the visibility changes above are
            // measured and arranged before the method returns.
            this.UpdateLayout();
        }

        /// <summary>
        /// Maps the active form's number to a year read from one of its fields, returning 0 when
        /// there is no active form or no mapping. Only 409, 410, 411 and 415 have cases; 412 to 414
        /// fall out of the switch with 0. Example: for active form 415, 415 - 409 = 6, so field
        /// 415000050 is read with argument 1 and converted by FormatString.StringToLong.
        /// </summary>
        long GetYearFromActivePrelForm()
        {
            if ( WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null )
            {
                // FormNo is read once, so the range test and the switch work on the same value.
                long formnumber = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo;
                // The range test keeps formnumber - 409 between 0 and 6 before it picks a case.
                if ( formnumber <= 415 && formnumber >= 409 )
                {
                    switch ( formnumber - 409 )
                    {
                        // For form 409 the year is read as the four characters starting at index 9
                        // of that field; a field shorter than 13 characters gives 0.
                        case 0: return FormatString.StringToLong( GetYearOf409( ( ( FormControlEvent )WinSkattMainClass.WinSkattMain.Instance.ActiveForm ).MultNo ) );
                        // Form 410 reads field 410000001 at the active form's MultNo, which
                        // requires ActiveForm to be a FormControlEvent; 411 and 415 pass 1 in that
                        // position instead.
                        case 1: return FormatString.StringToLong( WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 410000001, ( ( FormControlEvent )WinSkattMainClass.WinSkattMain.Instance.ActiveForm ).MultNo ) );
                        case 6: return FormatString.StringToLong( WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 415000050, 1 ) );
                        case 2: return FormatString.StringToLong( WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetXField( 411000001, 1 ) );
                    }
                }
                // Numbers from 409 to 415 without a case end here with 0, written as 00.
                return 00;
            }
            // A null ActiveForm also gives 0, which SetVisibleElements treats like any other
            // non-matching year.
            return 00;
        }
    }
}
