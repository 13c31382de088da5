/*
 * Builds the entry lists behind two menus and picks the entries by the declaration type that
 * GetTypeOfDeclaration reports when each method runs. Both methods follow one pattern. They assign
 * fresh ArrayList fields, fill inner lists with MenuItemDescription entries in a switch over
 * CoreMain.TypeOfDeclaration, and then add the inner lists, in a fixed order, to an outer
 * ArrayList. InitMenuBerakningsbilagor produces nine groups and InitMenuForberedandeDeklaration
 * produces one. The type is read only at call time, so a method must run again after the type
 * changes for its lists to match. In each switch the default branch holds every entry that any of
 * the named cases offers.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO.Compression;
using CoreMain;
using CoreInfo;
using CoreWarningManager;
using CoreSharedResources;
using CoreTableModel;
using CoreUtilities;
using CoreEventManager;
using CoreMainForm;
using CoreFormModel;
using CoreConversionManager;
using CoreCommonTypes;
using CorePrintEngine;
using ActiproSoftware.Windows.Controls.Navigation;



namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Rebuilds the nine Berakningsbilagor groups for the current declaration type and nests
        /// them in _arrayBerakningsbilagor. Each MenuItemDescription gets a label string, an
        /// identifier that is P_ followed by the form code (with the exceptions noted below), an
        /// icon resource path and the flag true. Within each group, the order of the Add calls sets
        /// the order of the entries.
        /// </summary>
        public void InitMenuBerakningsbilagor()
        {
            // Every field gets a new list, so a second call starts from empty groups instead of
            // appending duplicates to the previous entries. Any code that still holds the old list
            // objects keeps seeing the old contents.
            _arrayBerakningsbilagor = new ArrayList();
            _arrayBerakningsbilagor1 = new ArrayList();
            _arrayBerakningsbilagor2 = new ArrayList();
            _arrayBerakningsbilagor3 = new ArrayList();
            _arrayBerakningsbilagor4 = new ArrayList();
            _arrayBerakningsbilagor5 = new ArrayList();
            _arrayBerakningsbilagor6 = new ArrayList();
            _arrayBerakningsbilagor7 = new ArrayList();
            _arrayBerakningsbilagor8 = new ArrayList();
            _arrayBerakningsbilagor9 = new ArrayList();

            // The type is read once and cast to the enum. Any value that matches none of the four
            // Naringsbilaga members falls to the default branch, which offers the fullest set of
            // entries.
            switch ((CoreMain.TypeOfDeclaration)GetTypeOfDeclaration())
            {
                // Naringsbilaga_1 gives at least one entry to every group from 1 to 8. Its groups
                // 2 and 4 to 8 equal the default branch entry for entry, and groups 1 and 3 are
                // subsets of the default lists.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_1:
                    // Label format: the short code, a tab, the description and a trailing tab.
                    // Changing the tabs changes the label text itself, because they are part of
                    // the string.
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAT" + "\t" + "Aktietransaktioner" + "\t", "P_BAT", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    // BSA carries a different description here than in the other branches. Only
                    // its identifier, P_BSA, is shared across them.
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BSA" + "\t" + "Sammanställning försäljning av marknadsnoterade aktier" + "\t", "P_BSA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAR" + "\t" + "Avyttring av räntebärande värdepapper" + "\t", "P_BAR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BSU" + "\t" + "Sammanställning över uppskovsbelopp på aktier" + "\t", "P_BSU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BK10" + "\t" + "Underbilaga till blankett K10" + "\t", "P_BK10", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BFU" + "\t" + "Förmögenhet och utdelning" + "\t", "P_BFU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // The BNE label ends without the trailing tab that the other labels in this
                    // group carry.
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BNE" + "\t" + "Beräkningsbilaga till NE/NEA (Resultaträkning - Förenklat årsb.)", "P_BNE", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BRE" + "\t" + "Räntefördelning och expansionsfond" + "\t", "P_BRE", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("FN6" + "\t" + "Fastighetsbilaga N6 - Anläggningsfastigheter" + "\t", "P_FN6", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BN6" + "\t" + "Räntefördelning och expansionsfond" + "\t", "P_BN6", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BR" + "\t" + "Räntefördelning från tax 1995" + "\t", "P_BR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BJA" + "\t" + "Justerad anskaffningsutgift för handelsbolag" + "\t", "P_BJA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BRN" + "\t" + "Räntor i näringsverksamhet och privat" + "\t", "P_BRN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 3 for this type runs from BPF to BPR. It leaves out BPFAB and BPBF,
                    // which the default branch includes.
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPF" + "\t" + "Periodiseringsfond" + "\t", "P_BPF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BLS" + "\t" + "Löne- och avkastningsskatt" + "\t", "P_BLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPN" + "\t" + "Avdrag för pensionspremier i näring" + "\t", "P_BPN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BBLS" + "\t" + "Latent skatteskuld" + "\t", "P_BBLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPR" + "\t" + "Privata kostnader och uttag i rörelsen" + "\t", "P_BPR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Groups 4 to 7 get BJB and BPJ, then BSK and BSKA, then BBF, then BDF, each
                    // matching the default branch exactly.
                    _arrayBerakningsbilagor4.Add(new MenuItemDescription("BJB" + "\t" + "Lager i jordbruk" + "\t", "P_BJB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor4.Add(new MenuItemDescription("BPJ" + "\t" + "Privata kostnader och uttag i jordbruk" + "\t", "P_BPJ", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSK" + "\t" + "Skogskonto/skogsskadekonto" + "\t", "P_BSK", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSKA" + "\t" + "Skogsavdrag" + "\t", "P_BSKA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor6.Add(new MenuItemDescription("BBF" + "\t" + "Bilförmånsvärde" + "\t", "P_BBF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor7.Add(new MenuItemDescription("BDF" + "\t" + "Delavyttring vid fastighetsförsäljning" + "\t", "P_BDF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 8 holds the same four entries, in the same order, in every branch of
                    // the switch. The EGEN and MOMSD labels end with two tabs rather than one.
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB1" + "\t" + "Summeringsbilaga med en beloppskolumn" + "\t", "P_SB1", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB2" + "\t" + "Summeringsbilaga med två beloppskolumner" + "\t", "P_SB2", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("EGEN" + "\t" + "Egen bilaga" + "\t\t", "P_EGEN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    // The identifier of MOMSD is P_ARSMOMS rather than P_ plus its code, so a
                    // search by the code alone will not find it.
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("MOMSD" + "\t" + "Momsdeklarationsunderlag" + "\t\t", "P_ARSMOMS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;


                // Naringsbilaga_2 fills only groups 1, 3 and 8. Groups 2 and 4 to 7 stay empty but
                // are still nested below, which keeps every group at its fixed position in the
                // outer list.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_2:
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAA" + "\t" + "Avyttring av kapitalplaceringar m.m." + "\t", "P_BAA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    // The label keeps the lower-case b of BAAb, but the identifier is written
                    // P_BAAB.
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAAb" + "\t" + "Underbilaga till BAA och BAAHB" + "\t", "P_BAAB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAAHB" + "\t" + "Avyttring av kapitalplaceringar i HB" + "\t", "P_BAAHB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAR" + "\t" + "Avyttring av räntebärande värdepapper" + "\t", "P_BAR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 3 here is BPFAB, BPBF and BLS. Apart from the default branch, this is
                    // the only branch that includes BPFAB and BPBF.
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPFAB" + "\t" + "Periodiseringsfond - Aktiebolag" + "\t", "P_BPFAB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPBF" + "\t" + "Privatbostadsrättsförening överskott/underskott" + "\t", "P_BPBF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BLS" + "\t" + "Löne- och avkastningsskatt" + "\t", "P_BLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 8 is the same shared set of four as in every other branch.
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB1" + "\t" + "Summeringsbilaga med en beloppskolumn" + "\t", "P_SB1", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB2" + "\t" + "Summeringsbilaga med två beloppskolumner" + "\t", "P_SB2", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("EGEN" + "\t" + "Egen bilaga" + "\t\t", "P_EGEN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("MOMSD" + "\t" + "Momsdeklarationsunderlag" + "\t\t", "P_ARSMOMS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;


                // Naringsbilaga_3 fills groups 1, 3, 5, 6, 7 and 8 and leaves groups 2 and 4
                // empty. Its group 1 is the default set without BSU and BK10, giving seven
                // entries.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_3:
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAA" + "\t" + "Avyttring av kapitalplaceringar m.m." + "\t", "P_BAA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAAb" + "\t" + "Underbilaga till BAA och BAAHB" + "\t", "P_BAAB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAAHB" + "\t" + "Avyttring av kapitalplaceringar i HB" + "\t", "P_BAAHB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAT" + "\t" + "Aktietransaktioner" + "\t", "P_BAT", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BSA" + "\t" + "Sammanställning	aktieförsäljning, marknadsnoterade aktier" + "\t", "P_BSA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAR" + "\t" + "Avyttring av räntebärande värdepapper" + "\t", "P_BAR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BFU" + "\t" + "Förmögenhet och utdelning" + "\t", "P_BFU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 3 keeps BPF, BLS, BPN and BBLS. That is the default set without BPFAB,
                    // BPBF and BPR.
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPF" + "\t" + "Periodiseringsfond" + "\t", "P_BPF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BLS" + "\t" + "Löne- och avkastningsskatt" + "\t", "P_BLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPN" + "\t" + "Avdrag för pensionspremier i näring" + "\t", "P_BPN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BBLS" + "\t" + "Latent skatteskuld" + "\t", "P_BBLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Groups 5 to 7 match the default branch exactly: BSK and BSKA, then BBF, then
                    // BDF.
                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSK" + "\t" + "Skogskonto/skogsskadekonto" + "\t", "P_BSK", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSKA" + "\t" + "Skogsavdrag" + "\t", "P_BSKA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor6.Add(new MenuItemDescription("BBF" + "\t" + "Bilförmånsvärde" + "\t", "P_BBF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor7.Add(new MenuItemDescription("BDF" + "\t" + "Delavyttring vid fastighetsförsäljning" + "\t", "P_BDF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB1" + "\t" + "Summeringsbilaga med en beloppskolumn" + "\t", "P_SB1", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB2" + "\t" + "Summeringsbilaga med två beloppskolumner" + "\t", "P_SB2", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("EGEN" + "\t" + "Egen bilaga" + "\t\t", "P_EGEN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("MOMSD" + "\t" + "Momsdeklarationsunderlag" + "\t\t", "P_ARSMOMS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;


                // Naringsbilaga_4 puts one entry in each of groups 1, 3, 4, 5, 6 and 7, plus the
                // shared four of group 8. Only group 2 stays empty, but it still takes index 1 in
                // the outer list.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_4:
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BSA" + "\t" + "Sammanställning	aktieförsäljning, marknadsnoterade aktier" + "\t", "P_BSA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BLS" + "\t" + "Löne- och avkastningsskatt" + "\t", "P_BLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor4.Add(new MenuItemDescription("BJB" + "\t" + "Lager i jordbruk" + "\t", "P_BJB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSKA" + "\t" + "Skogsavdrag" + "\t", "P_BSKA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor6.Add(new MenuItemDescription("BBF" + "\t" + "Bilförmånsvärde" + "\t", "P_BBF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor7.Add(new MenuItemDescription("BDF" + "\t" + "Delavyttring vid fastighetsförsäljning" + "\t", "P_BDF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB1" + "\t" + "Summeringsbilaga med en beloppskolumn" + "\t", "P_SB1", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB2" + "\t" + "Summeringsbilaga med två beloppskolumner" + "\t", "P_SB2", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("EGEN" + "\t" + "Egen bilaga" + "\t\t", "P_EGEN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("MOMSD" + "\t" + "Momsdeklarationsunderlag" + "\t\t", "P_ARSMOMS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;


                // The default branch offers every entry that appears in any of the four named
                // cases, one list per group. For example, group 1 gets nine entries, BAA to BFU,
                // by combining the group 1 entries of Naringsbilaga_1, _2, _3 and _4 without
                // repeats.
                default:
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAA" + "\t" + "Avyttring av kapitalplaceringar m.m." + "\t", "P_BAA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAAb" + "\t" + "Underbilaga till BAA och BAAHB" + "\t", "P_BAAB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAAHB" + "\t" + "Avyttring av kapitalplaceringar i HB" + "\t", "P_BAAHB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAT" + "\t" + "Aktietransaktioner" + "\t", "P_BAT", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BSA" + "\t" + "Sammanställning	aktieförsäljning, marknadsnoterade aktier" + "\t", "P_BSA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BAR" + "\t" + "Avyttring av räntebärande värdepapper" + "\t", "P_BAR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BSU" + "\t" + "Sammanställning över uppskovsbelopp på aktier" + "\t", "P_BSU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BK10" + "\t" + "Underbilaga till blankett K10" + "\t", "P_BK10", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor1.Add(new MenuItemDescription("BFU" + "\t" + "Förmögenhet och utdelning" + "\t", "P_BFU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 2 has the same seven entries, in the same order, as the
                    // Naringsbilaga_1 branch. No other branch fills this group.
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BNE" + "\t" + "Beräkningsbilaga till NE/NEA (Resultaträkning - Förenklat årsb.)", "P_BNE", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BRE" + "\t" + "Räntefördelning och expansionsfond" + "\t", "P_BRE", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("FN6" + "\t" + "Fastighetsbilaga N6 - Anläggningsfastigheter" + "\t", "P_FN6", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BN6" + "\t" + "Räntefördelning och expansionsfond" + "\t", "P_BN6", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BR" + "\t" + "Räntefördelning från tax 1995" + "\t", "P_BR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BJA" + "\t" + "Justerad anskaffningsutgift för handelsbolag" + "\t", "P_BJA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor2.Add(new MenuItemDescription("BRN" + "\t" + "Räntor i näringsverksamhet och privat" + "\t", "P_BRN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // Group 3 has seven entries: BPF, BPFAB, BPBF, BLS, BPN, BBLS and BPR. That is
                    // the union of the group 3 lists of the named cases, in the order shown.
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPF" + "\t" + "Periodiseringsfond" + "\t", "P_BPF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPFAB" + "\t" + "Periodiseringsfond - Aktiebolag" + "\t", "P_BPFAB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPBF" + "\t" + "Privatbostadsrättsförening överskott/underskott" + "\t", "P_BPBF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BLS" + "\t" + "Löne- och avkastningsskatt" + "\t", "P_BLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPN" + "\t" + "Avdrag för pensionspremier i näring" + "\t", "P_BPN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BBLS" + "\t" + "Latent skatteskuld" + "\t", "P_BBLS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor3.Add(new MenuItemDescription("BPR" + "\t" + "Privata kostnader och uttag i rörelsen" + "\t", "P_BPR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor4.Add(new MenuItemDescription("BJB" + "\t" + "Lager i jordbruk" + "\t", "P_BJB", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor4.Add(new MenuItemDescription("BPJ" + "\t" + "Privata kostnader och uttag i jordbruk" + "\t", "P_BPJ", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSK" + "\t" + "Skogskonto/skogsskadekonto" + "\t", "P_BSK", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor5.Add(new MenuItemDescription("BSKA" + "\t" + "Skogsavdrag" + "\t", "P_BSKA", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor6.Add(new MenuItemDescription("BBF" + "\t" + "Bilförmånsvärde" + "\t", "P_BBF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    _arrayBerakningsbilagor7.Add(new MenuItemDescription("BDF" + "\t" + "Delavyttring vid fastighetsförsäljning" + "\t", "P_BDF", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

                    // The shared group 8 set closes the default branch, just as it closes every
                    // named case.
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB1" + "\t" + "Summeringsbilaga med en beloppskolumn" + "\t", "P_SB1", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("SB2" + "\t" + "Summeringsbilaga med två beloppskolumner" + "\t", "P_SB2", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("EGEN" + "\t" + "Egen bilaga" + "\t\t", "P_EGEN", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayBerakningsbilagor8.Add(new MenuItemDescription("MOMSD" + "\t" + "Momsdeklarationsunderlag" + "\t\t", "P_ARSMOMS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
            }

            // Group 9 is filled after the switch, so every declaration type gets the same four BUF
            // entries. Unlike the other groups, these labels join code and description with a
            // space and pad with trailing tabs or spaces.
            _arrayBerakningsbilagor9.Add(new MenuItemDescription("BUFH Hyreshusenhet, bostad" + "\t\t", "P_BUFH", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
            // BUFI pads its label with spaces instead of tabs. The appended empty string adds
            // nothing to the label.
            _arrayBerakningsbilagor9.Add(new MenuItemDescription("BUFI Industrienhet           " + "", "P_BUFI", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
            _arrayBerakningsbilagor9.Add(new MenuItemDescription("BUFL Hyreshusenhet, lokal" + "\t\t " + "", "P_BUFL", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
            _arrayBerakningsbilagor9.Add(new MenuItemDescription("BUFS Småhusenhet" + "\t\t\t", "P_BUFS", "/Resources/Images/Bilaga_blankett_vit_16.png", true));

            // The outer list takes the nine groups in order 1 to 9, so a group's zero-based index
            // is its number minus one; group 8, for example, sits at index 7. Empty groups are
            // added too. With Naringsbilaga_2, indexes 1 and 3 to 6 hold empty lists, and index 8
            // still holds the BUF group.
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor1);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor2);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor3);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor4);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor5);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor6);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor7);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor8);
            _arrayBerakningsbilagor.Add(_arrayBerakningsbilagor9);
        }

        /// <summary>
        /// Builds the single Forberedande group for the current declaration type and wraps it in
        /// _arrayForberedandeDeklaration. The outer list always ends up with exactly one element,
        /// even when that group is empty.
        /// </summary>
        public void InitMenuForberedandeDeklaration()
        {
            // Fresh lists are created on each call, so repeated calls do not pile up entries.
            _arrayForberedandeDeklaration = new ArrayList();
            _arrayForberedandeDeklaration1 = new ArrayList();

            // Uses the same declaration-type switch as InitMenuBerakningsbilagor, with its own
            // choice of entries per type and the same fall to default for any unmatched value.
            switch ((CoreMain.TypeOfDeclaration)GetTypeOfDeclaration())
            {
                case CoreMain.TypeOfDeclaration.Naringsbilaga_1:
                    // These labels separate the code and the description with three spaces and
                    // have no trailing tab, a different format from the Berakningsbilagor labels.
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("KL" + "   " + "Kontrolluppgifter, inkomst av tjänst", "P_KL", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("FR" + "   " + "Förmögenhet, räntor och utdelningar", "P_FR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("RU" + "   " + "Räntor och utdelningar", "P_RU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;

                // Naringsbilaga_3 offers only FR.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_3:
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("FR" + "   " + "Förmögenhet, räntor och utdelningar", "P_FR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;

                // Naringsbilaga_2 adds nothing, so the inner list stays empty. It is still added
                // to the outer list below.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_2:
                    break;

                // Naringsbilaga_4 also adds nothing and leaves the inner list empty.
                case CoreMain.TypeOfDeclaration.Naringsbilaga_4:
                    break;

                // The default branch gives KL, FR and RU, the same three entries as
                // Naringsbilaga_1 and the union of all the named cases.
                default:
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("KL" + "   " + "Kontrolluppgifter, inkomst av tjänst", "P_KL", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("FR" + "   " + "Förmögenhet, räntor och utdelningar", "P_FR", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayForberedandeDeklaration1.Add(new MenuItemDescription("RU" + "   " + "Räntor och utdelningar", "P_RU", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
            }//End switch

           // The group is added unconditionally, so index 0 of the outer list holds it even when
           // it has no entries.
           _arrayForberedandeDeklaration.Add(_arrayForberedandeDeklaration1);
        }
    }
}
