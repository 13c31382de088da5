/*
 * Connects the Skatteberakning window's XAML elements to fields and event handlers. WPF's XAML
 * loader calls Connect with a numeric id and the object it has just created. The switch then
 * stores that object in a field, attaches handlers to it, or does both. Ids 1 to 320 cover the
 * window, its TabControl, eight tab pages built on a similar pattern (Fysiker, FysikerNY,
 * Aktiebolag, AktieBolag_NY, SS, Stiftelse_NY, HB_Item, HB_ItemNY) and the OK button. Most
 * handlers are shared by the matching control on every tab, so they receive many different
 * senders, and each field or handler exists only once loading has passed its id.
 */
namespace SkatteberakningMain {
    
    
    /// <summary>
    /// Skatteberakning
    /// </summary>
    public partial class Skatteberakning : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// EditorBrowsable(Never) keeps this member out of IntelliSense lists. DebuggerNonUserCode
        /// makes the debugger treat it as external code under Just My Code, so stepping passes over
        /// this switch. To watch the hookups work, set breakpoints in the handlers it attaches.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            // Every case ends in return, so one call runs at most one case. Ids are grouped tab by
            // tab: the window and TabControl come first, then each tab page's own elements in a
            // block, with the OK button last at 320. Nothing outside a case runs for a matched id.
            switch (connectionId)
            {
            // Id 1 is the window itself, since target is cast to Skatteberakning.
            // SkatteberakningDialog and this are therefore the same object, and the six handlers
            // below sit on the root of the element tree rather than on any tab.
            case 1:
            this.SkatteberakningDialog = ((SkatteberakningMain.Skatteberakning)(target));
            // Loaded is raised after the element tree has been loaded and laid out. By then
            // Connect has run for every id, so WindowLoaded can use any field assigned in this
            // switch without meeting an unconnected control.
            this.SkatteberakningDialog.Loaded += new System.Windows.RoutedEventHandler(this.WindowLoaded);
            // Initialized is raised earlier than Loaded, when the window's initialization ends.
            // WindowInitialized therefore runs before the first layout pass, so actual sizes and
            // rendered state are not yet available there.
            this.SkatteberakningDialog.Initialized += new System.EventHandler(this.WindowInitialized);
            // Unloaded is separate from the close sequence: it reports the window leaving the
            // element tree. It is attached only to the root here, not to individual tabs, so tab
            // switches do not reach SkatteberakningDialog_Unloaded through this wiring.
            this.SkatteberakningDialog.Unloaded += new System.Windows.RoutedEventHandler(this.SkatteberakningDialog_Unloaded);
            this.SkatteberakningDialog.Closed += new System.EventHandler(this.WindowClosed);
            // Closing comes before Closed. SkatteberakningDialog_Closing receives a
            // CancelEventArgs, and setting Cancel to true keeps the window open; in that case
            // WindowClosed, attached just above, is not raised for that close attempt.
            this.SkatteberakningDialog.Closing += new System.ComponentModel.CancelEventHandler(this.SkatteberakningDialog_Closing);
            // PreviewKeyDown tunnels from the window down to the focused element. AppKeyDown
            // therefore sees each key press before any TextBox_KeyDown attached further down this
            // switch. Setting e.Handled in AppKeyDown stops those inner preview handlers from
            // receiving that key.
            this.SkatteberakningDialog.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.AppKeyDown);
            return;
            case 2:
            // Main_Canvas is stored only and gets no events, so code reaches it solely through
            // this field.
            this.Main_Canvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 3:
            // SelectionChanged is a bubbling routed event. tabControl_SelectionChanged can
            // therefore also receive the SelectionChanged raised by the ChooseBilaga ComboBoxes
            // inside the tabs, with e.OriginalSource naming the ComboBox, unless
            // Combobox_SelectionChanged marks the event handled first.
            this.tabControl = ((System.Windows.Controls.TabControl)(target));
            this.tabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tabControl_SelectionChanged);
            return;
            case 4:
            // Fysiker (ids 4 to 57) and FysikerNY (ids 58 to 111) carry near-identical controls,
            // but their ids do not differ by a fixed offset. The first print button moves from 7
            // to 61 (+54), while Debiteringsforteckning moves from 9 to 109. TabItem_Focus serves
            // all eight tab items, so its sender is what tells them apart.
            this.Fysiker = ((System.Windows.Controls.TabItem)(target));
            this.Fysiker.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 5:
            // Fysiker_Header and Fysiker_Header2 (id 10) are TextBlocks kept as fields with no
            // handler, so their text can be set from code after loading.
            this.Fysiker_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.Fysiker_Canvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 7:
            this.Fysiker_Utskrift_kund = ((System.Windows.Controls.Button)(target));
            // Both Fysiker print buttons, ids 7 and 8, call Print_Clicked, as do the print buttons
            // of every other tab: ten buttons in all. The handler signature carries only the
            // sender and the routed-event arguments, so telling the kund and Komplett buttons
            // apart depends on those two values.
            this.Fysiker_Utskrift_kund.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 8:
            this.Fysiker_Utskrift_Komplett = ((System.Windows.Controls.Button)(target));
            // Fysiker_Utskrift_Komplett gets exactly the same delegate as Fysiker_Utskrift_kund.
            // Splitting the two printouts into separate handlers would mean changing this hookup
            // as well as adding a method.
            this.Fysiker_Utskrift_Komplett.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 9:
            this.Fysiker_Debiteringsforteckning = ((System.Windows.Controls.Button)(target));
            // Debiteringsforteckning_Click is shared by one button on each of the eight tabs: ids
            // 9, 109, 142, 176, 212, 247, 281 and 315.
            this.Fysiker_Debiteringsforteckning.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 10:
            // Fysiker_Header2 has no events. Like the header at id 5, it is stored so its text can
            // be changed after loading.
            this.Fysiker_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            // Ids 11 to 20 are Hyperlinks given a Click handler but no field, so nothing in the
            // class can refer to them by name later. Their handler names match the text boxes at
            // ids 26 to 34 and 36; Summa_Skatter at 35 has no link.
            case 11:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.KommunalskattINK1_Click);
            return;
            // StatligSkattINK1_Click and the other INK1 handlers in ids 11 to 20 are shared only
            // between the two Fysiker tabs. The company and HB tabs use Inkmstskatt_Click,
            // Loneskatt_Click and other handlers without the INK1 suffix for their rows.
            case 12:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.StatligSkattINK1_Click);
            return;
            case 13:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.KapitalSkattINK1_Click);
            return;
            case 14:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.EgenavgifterINK1_Click);
            return;
            case 15:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.LoneskattINK1_Click);
            return;
            // The Fysiker tab sends this link to ExpansionsfondNewINK1_Click, while the matching
            // link on FysikerNY (id 69) goes to ExpansionsfondINK1_Click. The two Fysiker tabs
            // therefore run different code for this row, and a change to one of these handlers
            // reaches only one tab.
            case 16:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.ExpansionsfondNewINK1_Click);
            return;
            // Fastighetsskatt_Click and, at id 18, Avkastningsskatt_Click are attached on all
            // eight tabs, as are Komp_Clicked and Ranta_Click further down. Every other row link
            // is specific either to the Fysiker tabs or to the company and HB tabs.
            case 17:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 18:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            // PensionsavgiftINK1_Click and SkattereduktionerINK1_Click (id 20) have no counterpart
            // on the company or HB tabs, whose rows carry no pension or reduction entries.
            case 19:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.PensionsavgiftINK1_Click);
            return;
            case 20:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.SkattereduktionerINK1_Click);
            return;
            // FYSIKER_PRELIMINAR_HL is the only Fysiker link kept in a field, so code can change
            // it after loading. It routes to SkatteavdragINK1_Click, whereas the PRELIMINAR links
            // on the company and HB tabs route to PreliminarSkatt_Click.
            case 21:
            this.FYSIKER_PRELIMINAR_HL = ((System.Windows.Documents.Hyperlink)(target));
            this.FYSIKER_PRELIMINAR_HL.Click += new System.Windows.RoutedEventHandler(this.SkatteavdragINK1_Click);
            return;
            // Komp_Clicked is attached to one link on every tab (ids 22, 75, 122, 156, 192, 227,
            // 261, 295), so it sees eight possible senders. None of these links is stored, so the
            // sender is the only handle on them.
            case 22:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            // Fysiker_Overskjutande_kvarstaende_skattBlock and Fysiker_AttFa_AttBetalaBlock (id
            // 25) are TextBlocks stored with no events, so their text can be set from code after
            // loading.
            case 23:
            this.Fysiker_Overskjutande_kvarstaende_skattBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            // Ranta_Click is likewise attached on every tab. On SS it is reached through the
            // stored RANTA_HYPERLINK_SS; on the other tabs it is reached through an unnamed link
            // like this one.
            case 24:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 25:
            this.Fysiker_AttFa_AttBetalaBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            // Ids 26 to 40, 42 and 44 are TextBoxes that receive no handler here. On the Fysiker
            // tabs only Forseningsavgift (41) and Ranta (43) get key and focus handlers, so no
            // handler in this switch reacts to edits in the other boxes.
            case 26:
            this.Fysiker_Kommunalskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 27:
            this.Fysiker_Statlig_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 28:
            this.Fysiker_Kapital_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 29:
            this.Fysiker_Egenavgifter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 30:
            this.Fysiker_Loneskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 31:
            this.Fysiker_Expansionsfond = ((System.Windows.Controls.TextBox)(target));
            return;
            case 32:
            this.Fysiker_Fatstighetsavgift = ((System.Windows.Controls.TextBox)(target));
            return;
            case 33:
            this.Fysiker_Avkastningskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 34:
            this.Fysiker_Pensionsavgift = ((System.Windows.Controls.TextBox)(target));
            return;
            case 35:
            // Fysiker_Summa_Skatter is the one row box in ids 26 to 36 with no matching hyperlink.
            // Code that walks the links row by row will find no link for it.
            this.Fysiker_Summa_Skatter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 36:
            this.Fysiker_Skattereduktioner = ((System.Windows.Controls.TextBox)(target));
            return;
            case 37:
            this.Fysiker_Slutlig_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 38:
            this.Fysiker_Prelskattereduktion = ((System.Windows.Controls.TextBox)(target));
            return;
            case 39:
            // Fysiker_Skatteavdrag gets no input handlers on the Fysiker tabs. By contrast, the
            // Skatteavdrag boxes on the company and HB tabs are wired to TextBox_KeyDown and
            // TextBox_LostFocus.
            this.Fysiker_Skatteavdrag = ((System.Windows.Controls.TextBox)(target));
            return;
            case 40:
            this.Fysiker_Kompletteringsbetalning = ((System.Windows.Controls.TextBox)(target));
            return;
            case 41:
            this.Fysiker_Forseningsavgift = ((System.Windows.Controls.TextBox)(target));
            // TextBox_KeyDown is a preview handler, so it runs before the TextBox processes the
            // key itself. The same method serves every box wired this way across all tabs, and it
            // also serves the RichTextBoxes at ids 179 and 250, so its sender is not always a
            // TextBox.
            this.Fysiker_Forseningsavgift.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            // LostFocus tracks logical focus. Switching to another application leaves the box's
            // logical focus in place, so TextBox_LostFocus does not run then; it runs when focus
            // moves to another element within the window.
            this.Fysiker_Forseningsavgift.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 42:
            this.Fysiker_Overskjutande_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 43:
            this.Fysiker_Ranta = ((System.Windows.Controls.TextBox)(target));
            // Fysiker_Ranta takes the same pair of handlers as id 41. On every tab, the Ranta and
            // Forseningsavgift boxes carry both handlers, and on the company and HB tabs
            // Skatteavdrag joins them.
            this.Fysiker_Ranta.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Fysiker_Ranta.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 44:
            // Fysiker_ATT_aterfa_betala and Fysiker_Overskjutande_skatt (id 42) are stored without
            // handlers, so any value shown in them is written by code rather than reported back to
            // it through events.
            this.Fysiker_ATT_aterfa_betala = ((System.Windows.Controls.TextBox)(target));
            return;
            case 45:
            this.Fysiker_Auto = ((System.Windows.Controls.RadioButton)(target));
            // Fysiker_Auto and Fysiker_Manuellt form this tab's pair of radio buttons.
            // RadionButton_Clicked handles all sixteen radio buttons on the eight tabs. It is tied
            // to Click rather than Checked, so it also runs when the user clicks the button that
            // is already selected.
            this.Fysiker_Auto.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 46:
            this.Fysiker_Manuellt = ((System.Windows.Controls.RadioButton)(target));
            this.Fysiker_Manuellt.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 47:
            this.Fysiker_Transfer = ((System.Windows.Controls.Button)(target));
            // TransferValues serves one Transfer button per tab, eight in all. Any tab-specific
            // behaviour therefore has to come from its sender or from other state, such as which
            // tab is selected.
            this.Fysiker_Transfer.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 48:
            this.Fysiker_Inkomster = ((System.Windows.Controls.Button)(target));
            // The Inkomster, Grundavdrag, Basuppgifter, Utlandsk_skatt and Ackumulerad_inkomst
            // buttons (ids 48 to 52) exist only on the two Fysiker tabs. The company and HB tabs
            // each have a single Utlandsk_skatt button.
            this.Fysiker_Inkomster.Click += new System.Windows.RoutedEventHandler(this.InkomsterINK1_Click);
            return;
            case 49:
            this.Fysiker_Grundavdrag = ((System.Windows.Controls.Button)(target));
            // Fysiker uses GrundavdragINK1_Click here, while FysikerNY's Grundavdrag button at id
            // 102 uses GrundavdragNYINK1_Click. This is the one button handler that differs
            // between the two Fysiker tabs.
            this.Fysiker_Grundavdrag.Click += new System.Windows.RoutedEventHandler(this.GrundavdragINK1_Click);
            return;
            case 50:
            this.Fysiker_Basuppgifter = ((System.Windows.Controls.Button)(target));
            // BasuppgifterINK1_Click is attached to the Basuppgifter button on both Fysiker tabs
            // (ids 50 and 103) and nowhere else.
            this.Fysiker_Basuppgifter.Click += new System.Windows.RoutedEventHandler(this.BasuppgifterINK1_Click);
            return;
            case 51:
            this.Fysiker_Utlandsk_skatt = ((System.Windows.Controls.Button)(target));
            // UtlandskSkattINK1_Click serves only the Fysiker tabs. The Utlandsk_skatt buttons on
            // the company and HB tabs go to Utlandsk_skatt_Click instead.
            this.Fysiker_Utlandsk_skatt.Click += new System.Windows.RoutedEventHandler(this.UtlandskSkattINK1_Click);
            return;
            case 52:
            this.Fysiker_Ackumulerad_inkomst = ((System.Windows.Controls.Button)(target));
            // AckumuleradInkomst_Click is bound to id 52 here and id 105 on FysikerNY; no other
            // tab has an Ackumulerad_inkomst button.
            this.Fysiker_Ackumulerad_inkomst.Click += new System.Windows.RoutedEventHandler(this.AckumuleradInkomst_Click);
            return;
            case 53:
            this.Fysiker_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            // CheckBox_Click is shared by the eight Visa_pa_utskrift boxes. A CheckBox raises
            // Click after it has toggled IsChecked, so the handler reads the new state.
            this.Fysiker_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 54:
            // FysikerGetFromPreliminarText is a TextBlock with no event, stored so code can update
            // it. Each tab has one: ids 54, 107, 143, 177, 213, 248, 283 and 317.
            this.FysikerGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 55:
            this.FysikerChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            // Combobox_SelectionChanged serves the eight ChooseBilaga boxes. SelectionChanged
            // fires for selections set from code as well as by the user, and e.AddedItems is empty
            // when the selection is cleared.
            this.FysikerChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 56:
            this.Fysiker_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            // Kommentarer_LostFocus is attached to both LostFocus and LostKeyboardFocus, so one
            // move of focus away from the RichTextBox can call it once or twice. Because it is
            // bound to both a RoutedEventHandler and a KeyboardFocusChangedEventHandler, its
            // second parameter is typed RoutedEventArgs or a base of it.
            this.Fysiker_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.Fysiker_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 57:
            this.Fysiker_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            // Forhandsgranska_Click is shared by the eight forhandsgranska check boxes. Like
            // CheckBox_Click, it sees IsChecked already toggled when it runs.
            this.Fysiker_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 58:
            // FysikerNY repeats the Fysiker wiring with three differences: the expansionsfond link
            // at id 69, the Grundavdrag button at id 102, and the Debiteringsforteckning button,
            // which comes later in this tab's id sequence at 109.
            this.FysikerNY = ((System.Windows.Controls.TabItem)(target));
            this.FysikerNY.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 59:
            this.FysikerNY_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 60:
            this.FysikerNY_Canvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 61:
            this.FysikerNY_Utskrift_kund = ((System.Windows.Controls.Button)(target));
            // FysikerNY_Utskrift_kund and FysikerNY_Utskrift_Komplett (id 62) produce the same
            // Print_Clicked call as the Fysiker pair. Only the sender, or state such as the
            // selected tab, separates a FysikerNY print from a Fysiker one.
            this.FysikerNY_Utskrift_kund.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 62:
            this.FysikerNY_Utskrift_Komplett = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Utskrift_Komplett.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 63:
            this.FysikerNY_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 64:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.KommunalskattINK1_Click);
            return;
            case 65:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.StatligSkattINK1_Click);
            return;
            case 66:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.KapitalSkattINK1_Click);
            return;
            case 67:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.EgenavgifterINK1_Click);
            return;
            case 68:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.LoneskattINK1_Click);
            return;
            case 69:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.ExpansionsfondINK1_Click);
            return;
            case 70:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 71:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 72:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.PensionsavgiftINK1_Click);
            return;
            case 73:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.SkattereduktionerINK1_Click);
            return;
            case 74:
            // FYSIKERNY_PRELIMINAR_HL shares SkatteavdragINK1_Click with FYSIKER_PRELIMINAR_HL.
            // That handler is therefore reached from two stored links, and their separate fields
            // let other code change either one on its own.
            this.FYSIKERNY_PRELIMINAR_HL = ((System.Windows.Documents.Hyperlink)(target));
            this.FYSIKERNY_PRELIMINAR_HL.Click += new System.Windows.RoutedEventHandler(this.SkatteavdragINK1_Click);
            return;
            case 75:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 76:
            this.FysikerNY_Overskjutande_kvarstaende_skattBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 77:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 78:
            this.FysikerNY_AttFa_AttBetalaBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 79:
            // FysikerNY_Kommunalskatt through FysikerNY_Kompletteringsbetalning (ids 79 to 93),
            // plus ids 95 and 97, get no handlers, as on the Fysiker tab.
            this.FysikerNY_Kommunalskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 80:
            this.FysikerNY_Statlig_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 81:
            this.FysikerNY_Kapital_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 82:
            this.FysikerNY_Egenavgifter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 83:
            this.FysikerNY_Loneskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 84:
            this.FysikerNY_Expansionsfond = ((System.Windows.Controls.TextBox)(target));
            return;
            case 85:
            this.FysikerNY_Fatstighetsavgift = ((System.Windows.Controls.TextBox)(target));
            return;
            case 86:
            this.FysikerNY_Avkastningskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 87:
            this.FysikerNY_Pensionsavgift = ((System.Windows.Controls.TextBox)(target));
            return;
            case 88:
            this.FysikerNY_Summa_Skatter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 89:
            this.FysikerNY_Skattereduktioner = ((System.Windows.Controls.TextBox)(target));
            return;
            case 90:
            this.FysikerNY_Slutlig_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 91:
            this.FysikerNY_Prelskattereduktion = ((System.Windows.Controls.TextBox)(target));
            return;
            case 92:
            this.FysikerNY_Skatteavdrag = ((System.Windows.Controls.TextBox)(target));
            return;
            case 93:
            this.FysikerNY_Kompletteringsbetalning = ((System.Windows.Controls.TextBox)(target));
            return;
            case 94:
            this.FysikerNY_Forseningsavgift = ((System.Windows.Controls.TextBox)(target));
            // The FysikerNY Forseningsavgift and Ranta boxes (ids 94 and 96) get the same shared
            // key and focus handlers as their Fysiker counterparts. A change to those handlers
            // affects both tabs at once.
            this.FysikerNY_Forseningsavgift.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.FysikerNY_Forseningsavgift.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 95:
            this.FysikerNY_Overskjutande_skatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 96:
            this.FysikerNY_Ranta = ((System.Windows.Controls.TextBox)(target));
            this.FysikerNY_Ranta.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.FysikerNY_Ranta.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 97:
            this.FysikerNY_ATT_aterfa_betala = ((System.Windows.Controls.TextBox)(target));
            return;
            case 98:
            this.FysikerNY_Auto = ((System.Windows.Controls.RadioButton)(target));
            // FysikerNY_Auto and FysikerNY_Manuellt (id 99) join the same RadionButton_Clicked
            // used by every other pair.
            this.FysikerNY_Auto.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 99:
            this.FysikerNY_Manuellt = ((System.Windows.Controls.RadioButton)(target));
            this.FysikerNY_Manuellt.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 100:
            this.FysikerNY_Transfer = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Transfer.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 101:
            this.FysikerNY_Inkomster = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Inkomster.Click += new System.Windows.RoutedEventHandler(this.InkomsterINK1_Click);
            return;
            // GrundavdragNYINK1_Click is attached only here. Every other button on this tab uses
            // the same handler as its Fysiker counterpart.
            case 102:
            this.FysikerNY_Grundavdrag = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Grundavdrag.Click += new System.Windows.RoutedEventHandler(this.GrundavdragNYINK1_Click);
            return;
            case 103:
            this.FysikerNY_Basuppgifter = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Basuppgifter.Click += new System.Windows.RoutedEventHandler(this.BasuppgifterINK1_Click);
            return;
            case 104:
            this.FysikerNY_Utlandsk_skatt = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Utlandsk_skatt.Click += new System.Windows.RoutedEventHandler(this.UtlandskSkattINK1_Click);
            return;
            case 105:
            this.FysikerNY_Ackumulerad_inkomst = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Ackumulerad_inkomst.Click += new System.Windows.RoutedEventHandler(this.AckumuleradInkomst_Click);
            return;
            case 106:
            this.FysikerNY_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            this.FysikerNY_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 107:
            this.FysikerNYGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 108:
            this.FysikerNYChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.FysikerNYChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 109:
            // FysikerNY_Debiteringsforteckning uses the same Debiteringsforteckning_Click as the
            // Fysiker button at id 9, even though their ids are not a fixed distance apart.
            this.FysikerNY_Debiteringsforteckning = ((System.Windows.Controls.Button)(target));
            this.FysikerNY_Debiteringsforteckning.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 110:
            this.FysikerNY_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            // FysikerNY_Kommentarer gets the same double focus wiring as Fysiker_Kommentarer and,
            // unlike the NY company tabs' comment boxes, no key handler.
            this.FysikerNY_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.FysikerNY_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 111:
            this.FysikerNY_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.FysikerNY_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 112:
            // Aktiebolag (ids 112 to 146) is the first company tab. It has a single print button,
            // no Inkomster or Grundavdrag buttons, and rows starting with Bolagsskatt. The TabItem
            // field Aktiebolag and the Canvas field AktieBolag at id 114 differ only in letter
            // case.
            this.Aktiebolag = ((System.Windows.Controls.TabItem)(target));
            this.Aktiebolag.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 113:
            this.Aktiebloag_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 114:
            this.AktieBolag = ((System.Windows.Controls.Canvas)(target));
            return;
            case 115:
            // Aktiebolag_skriv_ut is this tab's only print button. It shares Print_Clicked with
            // the two-button Fysiker tabs.
            this.Aktiebolag_skriv_ut = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_skriv_ut.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 116:
            this.Aktiebloag_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            // Inkmstskatt_Click, attached at id 117, appears on the Aktiebolag, AktieBolag_NY, SS
            // and Stiftelse_NY tabs but not on the HB tabs, whose first link is the Loneskatt one.
            case 117:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Inkmstskatt_Click);
            return;
            // Loneskatt_Click is the company and HB counterpart of LoneskattINK1_Click and is
            // attached on six tabs: ids 118, 153, 188, 224, 257 and 291.
            case 118:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Loneskatt_Click);
            return;
            case 119:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 120:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            // PRELIMINARSKATT_HYPERLINK is kept in a field, unlike the other links on this tab,
            // and calls PreliminarSkatt_Click. That handler also serves the SS tab and both HB
            // tabs, four links in all; AktieBolag_NY and Stiftelse_NY have no such link in this
            // switch.
            case 121:
            this.PRELIMINARSKATT_HYPERLINK = ((System.Windows.Documents.Hyperlink)(target));
            this.PRELIMINARSKATT_HYPERLINK.Click += new System.Windows.RoutedEventHandler(this.PreliminarSkatt_Click);
            return;
            case 122:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 123:
            // Overskjutande_KvarSkatt and AttFa_AttBetalaBlock (id 125) are this tab's stored
            // TextBlocks. Unlike the Fysiker equivalents, their names carry no tab prefix.
            this.Overskjutande_KvarSkatt = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 124:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 125:
            this.AttFa_AttBetalaBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            // Ids 126 to 130 hold the company tab's tax rows: Bolagsskatt, Loneskatt,
            // Avkastningsskatt, Fastighetsskatt and Summa_skatter. None of them has a handler.
            case 126:
            this.Aktiebolag_Bolagsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 127:
            this.Aktiebolag_Loneskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 128:
            this.Aktiebolag_Avkastningsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 129:
            this.Aktiebolag_Fastighetsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 130:
            this.Aktiebolag_Summa_skatter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 131:
            // On the company and HB tabs, Skatteavdrag also takes input handlers, unlike
            // Fysiker_Skatteavdrag at id 39. TextBox_KeyDown and TextBox_LostFocus therefore also
            // receive this box as sender.
            this.Aktiebolag_Skatteavdrag = ((System.Windows.Controls.TextBox)(target));
            this.Aktiebolag_Skatteavdrag.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Aktiebolag_Skatteavdrag.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 132:
            this.Aktiebolag_Kompletteringsbetalning = ((System.Windows.Controls.TextBox)(target));
            return;
            case 133:
            this.Aktiebolag_Forseningsavgift = ((System.Windows.Controls.TextBox)(target));
            this.Aktiebolag_Forseningsavgift.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Aktiebolag_Forseningsavgift.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 134:
            // Aktiebolag_overskjutandeskatt and Aktiebolag_ATT_fa_betala (id 136) are stored
            // without handlers, like their Fysiker equivalents.
            this.Aktiebolag_overskjutandeskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 135:
            this.Aktiebolag_Ranta = ((System.Windows.Controls.TextBox)(target));
            this.Aktiebolag_Ranta.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Aktiebolag_Ranta.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 136:
            this.Aktiebolag_ATT_fa_betala = ((System.Windows.Controls.TextBox)(target));
            return;
            case 137:
            // Aktiebolag_Auto and Aktiebolag_Manuellt (id 138) join the shared
            // RadionButton_Clicked.
            this.Aktiebolag_Auto = ((System.Windows.Controls.RadioButton)(target));
            this.Aktiebolag_Auto.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 138:
            this.Aktiebolag_Manuellt = ((System.Windows.Controls.RadioButton)(target));
            this.Aktiebolag_Manuellt.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 139:
            this.Aktiebolag_Transfer = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_Transfer.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 140:
            // Aktiebolag_Utlandsk_skatt goes to Utlandsk_skatt_Click, which serves this button on
            // the six company and HB tabs.
            this.Aktiebolag_Utlandsk_skatt = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_Utlandsk_skatt.Click += new System.Windows.RoutedEventHandler(this.Utlandsk_skatt_Click);
            return;
            case 141:
            this.Aktiebolag_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            this.Aktiebolag_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 142:
            this.Aktiebolag_Debiteringsforteckning = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_Debiteringsforteckning.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 143:
            this.ABGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 144:
            // ABChooseBilaga feeds the shared Combobox_SelectionChanged, and its events can bubble
            // on to tabControl_SelectionChanged as described at id 3.
            this.ABChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.ABChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 145:
            this.Aktiebolag_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            this.Aktiebolag_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.Aktiebolag_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 146:
            this.AB_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.AB_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 147:
            // AktieBolag_NY (ids 147 to 180) mirrors Aktiebolag but has no PRELIMINAR link; its
            // links are Inkmstskatt, Loneskatt, Avkastningsskatt, Fastighetsskatt, Komp and Ranta.
            // Its Canvas field is AktieBolagNY, distinct from the TabItem field AktieBolag_NY.
            this.AktieBolag_NY = ((System.Windows.Controls.TabItem)(target));
            this.AktieBolag_NY.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 148:
            this.AktiebolagNY_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 149:
            this.AktieBolagNY = ((System.Windows.Controls.Canvas)(target));
            return;
            case 150:
            this.Aktiebolag_skriv_utNY = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_skriv_utNY.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 151:
            this.AktiebolagNY_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 152:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Inkmstskatt_Click);
            return;
            case 153:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Loneskatt_Click);
            return;
            case 154:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 155:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 156:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 157:
            this.Overskjutande_KvarSkattNY = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 158:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 159:
            this.AttFa_AttBetalaBlockNY = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 160:
            // Ids 160 to 164 are the NY company tax rows, stored without handlers like ids 126 to
            // 130.
            this.Aktiebolag_BolagsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 161:
            this.Aktiebolag_LoneskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 162:
            this.Aktiebolag_AvkastningsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 163:
            this.Aktiebolag_FastighetsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 164:
            this.Aktiebolag_Summa_skatterNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 165:
            // Aktiebolag_SkatteavdragNY, Aktiebolag_ForseningsavgiftNY (167) and
            // Aktiebolag_RantaNY (169) are this tab's boxes with key and focus handlers.
            this.Aktiebolag_SkatteavdragNY = ((System.Windows.Controls.TextBox)(target));
            this.Aktiebolag_SkatteavdragNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Aktiebolag_SkatteavdragNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 166:
            // Field names on this tab do not follow the first company tab letter for letter:
            // compare Aktiebolag_KompletteringbetalningNY with Aktiebolag_Kompletteringsbetalning,
            // and Aktiebolag_ATT_aterfa_betalaNY with Aktiebolag_ATT_fa_betala. Code shared
            // between the two tabs needs each exact name.
            this.Aktiebolag_KompletteringbetalningNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 167:
            this.Aktiebolag_ForseningsavgiftNY = ((System.Windows.Controls.TextBox)(target));
            this.Aktiebolag_ForseningsavgiftNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Aktiebolag_ForseningsavgiftNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 168:
            this.Aktiebolag_OverskjutandeskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 169:
            this.Aktiebolag_RantaNY = ((System.Windows.Controls.TextBox)(target));
            this.Aktiebolag_RantaNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Aktiebolag_RantaNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 170:
            this.Aktiebolag_ATT_aterfa_betalaNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 171:
            this.Aktiebolag_AutoNY = ((System.Windows.Controls.RadioButton)(target));
            this.Aktiebolag_AutoNY.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 172:
            this.Aktiebolag_ManuelltNY = ((System.Windows.Controls.RadioButton)(target));
            this.Aktiebolag_ManuelltNY.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 173:
            // Aktiebolag_TransferNY is the fourth of the eight Transfer buttons wired to
            // TransferValues.
            this.Aktiebolag_TransferNY = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_TransferNY.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 174:
            this.Aktiebolag_Utlandsk_skattNY = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_Utlandsk_skattNY.Click += new System.Windows.RoutedEventHandler(this.Utlandsk_skatt_Click);
            return;
            case 175:
            this.AktiebolagNY_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            this.AktiebolagNY_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 176:
            this.Aktiebolag_DebiteringsforteckningNY = ((System.Windows.Controls.Button)(target));
            this.Aktiebolag_DebiteringsforteckningNY.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 177:
            this.ABNYGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 178:
            this.ABNYChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.ABNYChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 179:
            // AktiebolagNY_Kommentarer is one of two RichTextBoxes that also get TextBox_KeyDown;
            // the other is StiftelseNY_Kommentarer at id 250. Its three handlers are attached in
            // the order LostFocus, PreviewKeyDown, LostKeyboardFocus, which does not decide the
            // order they fire, since they belong to different events.
            this.AktiebolagNY_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            this.AktiebolagNY_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.AktiebolagNY_Kommentarer.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.AktiebolagNY_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 180:
            this.AktiebolagNY_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.AktiebolagNY_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 181:
            // SS (ids 181 to 216) is the TabItem of the Stiftelse tab, whose Canvas field is
            // Stiftelse. It carries the company rows plus a Stiftelse_IdeelForening check box.
            this.SS = ((System.Windows.Controls.TabItem)(target));
            this.SS.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 182:
            this.Stiftelse_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 183:
            this.Stiftelse = ((System.Windows.Controls.Canvas)(target));
            return;
            case 184:
            this.Stiftelse_skriv_ut = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_skriv_ut.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 185:
            // Stiftelse_IdeelForening and Stiftelse_IdeelForeningNY (id 221) both call
            // IdeelForening on Click, which WPF raises after the box has toggled.
            this.Stiftelse_IdeelForening = ((System.Windows.Controls.CheckBox)(target));
            this.Stiftelse_IdeelForening.Click += new System.Windows.RoutedEventHandler(this.IdeelForening);
            return;
            case 186:
            this.Stiftelse_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 187:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Inkmstskatt_Click);
            return;
            case 188:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Loneskatt_Click);
            return;
            case 189:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 190:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 191:
            // PRELIMINARSKATT_HYPERLINK_SS is stored like the Aktiebolag link at id 121 and uses
            // the same PreliminarSkatt_Click.
            this.PRELIMINARSKATT_HYPERLINK_SS = ((System.Windows.Documents.Hyperlink)(target));
            this.PRELIMINARSKATT_HYPERLINK_SS.Click += new System.Windows.RoutedEventHandler(this.PreliminarSkatt_Click);
            return;
            case 192:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 193:
            this.Overskjutande_KvarSkattSS = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 194:
            // RANTA_HYPERLINK_SS is the only Ranta link kept in a field; on every other tab the
            // Ranta link is unnamed.
            this.RANTA_HYPERLINK_SS = ((System.Windows.Documents.Hyperlink)(target));
            this.RANTA_HYPERLINK_SS.Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 195:
            this.AttFa_AttBetalaBlockSS = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 196:
            // Ids 196 to 200 are the SS tax rows, named after the company rows and stored without
            // handlers.
            this.Stiftelse_Bolagsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 197:
            this.Stiftelse_Loneskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 198:
            this.Stiftelse_Avkastningsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 199:
            this.Stiftelse_Fastighetsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 200:
            this.Stiftelse_Summa_skatter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 201:
            // Stiftelse_Skatteavdrag, Stiftelse_Forseningsavgift (203) and Stiftelse_Ranta (205)
            // are this tab's boxes with key and focus handlers, wired as on Aktiebolag.
            this.Stiftelse_Skatteavdrag = ((System.Windows.Controls.TextBox)(target));
            this.Stiftelse_Skatteavdrag.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Stiftelse_Skatteavdrag.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 202:
            this.Stiftelse_Kompletteringsbetalning = ((System.Windows.Controls.TextBox)(target));
            return;
            case 203:
            this.Stiftelse_Forseningsavgift = ((System.Windows.Controls.TextBox)(target));
            this.Stiftelse_Forseningsavgift.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Stiftelse_Forseningsavgift.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 204:
            this.Stiftelse_overskjutandeskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 205:
            this.Stiftelse_Ranta = ((System.Windows.Controls.TextBox)(target));
            this.Stiftelse_Ranta.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Stiftelse_Ranta.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 206:
            this.Stiftelse_ATT_fa_betala = ((System.Windows.Controls.TextBox)(target));
            return;
            case 207:
            this.Stiftelse_Auto = ((System.Windows.Controls.RadioButton)(target));
            this.Stiftelse_Auto.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 208:
            this.Stiftelse_Manuellt = ((System.Windows.Controls.RadioButton)(target));
            this.Stiftelse_Manuellt.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 209:
            // Stiftelse_Transfer uses the shared TransferValues, so nothing in the delegate itself
            // marks it as the Stiftelse button.
            this.Stiftelse_Transfer = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_Transfer.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 210:
            this.Stiftelse_Utlandsk_skatt = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_Utlandsk_skatt.Click += new System.Windows.RoutedEventHandler(this.Utlandsk_skatt_Click);
            return;
            case 211:
            this.Stiftelse_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            this.Stiftelse_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 212:
            this.Stiftelse_Debiteringsforteckning = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_Debiteringsforteckning.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 213:
            this.StiftelseGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 214:
            this.StiftelseChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.StiftelseChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 215:
            // Stiftelse_Kommentarer attaches LostKeyboardFocus before LostFocus, the reverse of
            // the other tabs. The order of attachment does not change which event is raised first.
            this.Stiftelse_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            this.Stiftelse_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            this.Stiftelse_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 216:
            this.Stiftelse_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.Stiftelse_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 217:
            // Stiftelse_NY (ids 217 to 251), like AktieBolag_NY, has no PRELIMINAR link, and its
            // Canvas field is StiftelseNY.
            this.Stiftelse_NY = ((System.Windows.Controls.TabItem)(target));
            this.Stiftelse_NY.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 218:
            this.StiftelseNY_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 219:
            this.StiftelseNY = ((System.Windows.Controls.Canvas)(target));
            return;
            case 220:
            this.Stiftelse_skriv_utNY = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_skriv_utNY.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 221:
            this.Stiftelse_IdeelForeningNY = ((System.Windows.Controls.CheckBox)(target));
            this.Stiftelse_IdeelForeningNY.Click += new System.Windows.RoutedEventHandler(this.IdeelForening);
            return;
            case 222:
            this.StiftelseNY_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 223:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Inkmstskatt_Click);
            return;
            case 224:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Loneskatt_Click);
            return;
            case 225:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 226:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 227:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 228:
            this.Overskjutande_KvarSkattNYSS = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 229:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 230:
            this.AttFa_AttBetalaBlockNYSS = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 231:
            this.Stiftelse_BolagsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 232:
            this.Stiftelse_LoneskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 233:
            this.Stiftelse_AvkastningsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 234:
            this.Stiftelse_FastighetsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 235:
            this.Stiftelse_Summa_skatterNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 236:
            this.Stiftelse_SkatteavdragNY = ((System.Windows.Controls.TextBox)(target));
            this.Stiftelse_SkatteavdragNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Stiftelse_SkatteavdragNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 237:
            // Stiftelse_KompletteringbetalningNY follows the NY company naming rather than
            // Stiftelse_Kompletteringsbetalning at id 202.
            this.Stiftelse_KompletteringbetalningNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 238:
            this.Stiftelse_ForseningsavgiftNY = ((System.Windows.Controls.TextBox)(target));
            this.Stiftelse_ForseningsavgiftNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Stiftelse_ForseningsavgiftNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 239:
            this.Stiftelse_OverskjutandeskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 240:
            this.Stiftelse_RantaNY = ((System.Windows.Controls.TextBox)(target));
            this.Stiftelse_RantaNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.Stiftelse_RantaNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 241:
            this.Stiftelse_ATT_aterfa_betalaNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 242:
            this.Stiftelse_AutoNY = ((System.Windows.Controls.RadioButton)(target));
            this.Stiftelse_AutoNY.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 243:
            this.Stiftelse_ManuelltNY = ((System.Windows.Controls.RadioButton)(target));
            this.Stiftelse_ManuelltNY.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 244:
            this.Stiftelse_TransferNY = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_TransferNY.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 245:
            this.Stiftelse_Utlandsk_skattNY = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_Utlandsk_skattNY.Click += new System.Windows.RoutedEventHandler(this.Utlandsk_skatt_Click);
            return;
            case 246:
            this.StiftelseNY_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            this.StiftelseNY_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 247:
            this.Stiftelse_DebiteringsforteckningNY = ((System.Windows.Controls.Button)(target));
            this.Stiftelse_DebiteringsforteckningNY.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 248:
            this.StiftelseNYGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 249:
            this.StiftelseNYChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.StiftelseNYChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 250:
            // StiftelseNY_Kommentarer also takes TextBox_KeyDown, so that handler can receive a
            // RichTextBox from this tab as well as from AktieBolag_NY.
            this.StiftelseNY_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            this.StiftelseNY_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.StiftelseNY_Kommentarer.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.StiftelseNY_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 251:
            this.StiftelseNY_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.StiftelseNY_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 252:
            // HB_Item (ids 252 to 285) has no Inkmstskatt link and no Bolagsskatt box; its rows
            // start at HB_Loneskatt (id 266). It adds HB_RantaBlock, a stored TextBlock next to
            // the Ranta link.
            this.HB_Item = ((System.Windows.Controls.TabItem)(target));
            this.HB_Item.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 253:
            this.HB_Header = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 254:
            this.HB_Canvas = ((System.Windows.Controls.Canvas)(target));
            return;
            case 255:
            this.HB_skriv_ut = ((System.Windows.Controls.Button)(target));
            this.HB_skriv_ut.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 256:
            this.HB_Header2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 257:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Loneskatt_Click);
            return;
            case 258:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 259:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 260:
            this.HBPRELIMINAR_HL = ((System.Windows.Documents.Hyperlink)(target));
            this.HBPRELIMINAR_HL.Click += new System.Windows.RoutedEventHandler(this.PreliminarSkatt_Click);
            return;
            case 261:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 262:
            this.HB_Overskjutande_KvarSkatt = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 263:
            // HB_RantaBlock and HB_RantaBlockNY (id 297) exist only on the HB tabs. They are
            // stored without events so code can set their text.
            this.HB_RantaBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 264:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 265:
            this.HB_AttFa_AttBetalaBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 266:
            // HB_Loneskatt to HB_Summa_skatter (ids 266 to 269) are the four HB tax rows, all
            // without handlers.
            this.HB_Loneskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 267:
            this.HB_Avkastningsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 268:
            this.HB_Fastighetsskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 269:
            this.HB_Summa_skatter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 270:
            // HB_Skatteavdrag, HB_Forseningsavgift (272) and HB_Ranta (274) take the shared key
            // and focus handlers, as on the company tabs.
            this.HB_Skatteavdrag = ((System.Windows.Controls.TextBox)(target));
            this.HB_Skatteavdrag.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.HB_Skatteavdrag.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 271:
            this.HB_Kompletteringsbetalning = ((System.Windows.Controls.TextBox)(target));
            return;
            case 272:
            this.HB_Forseningsavgift = ((System.Windows.Controls.TextBox)(target));
            this.HB_Forseningsavgift.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.HB_Forseningsavgift.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 273:
            this.HB_overskjutandeskatt = ((System.Windows.Controls.TextBox)(target));
            return;
            case 274:
            this.HB_Ranta = ((System.Windows.Controls.TextBox)(target));
            this.HB_Ranta.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.HB_Ranta.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 275:
            this.HB_ATT_fa_betala = ((System.Windows.Controls.TextBox)(target));
            return;
            case 276:
            this.HB_Auto = ((System.Windows.Controls.RadioButton)(target));
            this.HB_Auto.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 277:
            this.HB_Manuellt = ((System.Windows.Controls.RadioButton)(target));
            this.HB_Manuellt.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 278:
            this.HB_Transfer = ((System.Windows.Controls.Button)(target));
            this.HB_Transfer.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 279:
            this.HB_Utlandsk_skatt = ((System.Windows.Controls.Button)(target));
            this.HB_Utlandsk_skatt.Click += new System.Windows.RoutedEventHandler(this.Utlandsk_skatt_Click);
            return;
            case 280:
            this.HB_Visa_pa_utskrift = ((System.Windows.Controls.CheckBox)(target));
            this.HB_Visa_pa_utskrift.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 281:
            this.HB_Debiteringsforteckning = ((System.Windows.Controls.Button)(target));
            this.HB_Debiteringsforteckning.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 282:
            // On the HB tabs the Kommentarer box comes before ChooseBilaga in id order (282 before
            // 284), the reverse of the other tabs. Position within a tab's block therefore does
            // not line up across tabs.
            this.HB_Kommentarer = ((System.Windows.Controls.RichTextBox)(target));
            this.HB_Kommentarer.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.HB_Kommentarer.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 283:
            this.HBGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 284:
            this.HBChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.HBChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 285:
            this.HB_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.HB_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 286:
            // HB_ItemNY (ids 286 to 319) mirrors HB_Item, including its own PRELIMINAR link
            // HBPRELIMINAR_HLNY, unlike the other NY company tabs.
            this.HB_ItemNY = ((System.Windows.Controls.TabItem)(target));
            this.HB_ItemNY.GotFocus += new System.Windows.RoutedEventHandler(this.TabItem_Focus);
            return;
            case 287:
            this.HB_HeaderNY = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 288:
            this.HB_CanvasNY = ((System.Windows.Controls.Canvas)(target));
            return;
            case 289:
            this.HB_skriv_utNY = ((System.Windows.Controls.Button)(target));
            this.HB_skriv_utNY.Click += new System.Windows.RoutedEventHandler(this.Print_Clicked);
            return;
            case 290:
            this.HB_HeaderNY2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 291:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Loneskatt_Click);
            return;
            case 292:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Avkastningsskatt_Click);
            return;
            case 293:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Fastighetsskatt_Click);
            return;
            case 294:
            // HBPRELIMINAR_HLNY is the fourth and last stored link routed to
            // PreliminarSkatt_Click.
            this.HBPRELIMINAR_HLNY = ((System.Windows.Documents.Hyperlink)(target));
            this.HBPRELIMINAR_HLNY.Click += new System.Windows.RoutedEventHandler(this.PreliminarSkatt_Click);
            return;
            case 295:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Komp_Clicked);
            return;
            case 296:
            this.HB_Overskjutande_KvarSkattNY = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 297:
            this.HB_RantaBlockNY = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 298:
            ((System.Windows.Documents.Hyperlink)(target)).Click += new System.Windows.RoutedEventHandler(this.Ranta_Click);
            return;
            case 299:
            this.HB_AttFa_AttBetalaBlockNY = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 300:
            this.HB_LoneskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 301:
            this.HB_AvkastningsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 302:
            this.HB_FastighetsskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 303:
            this.HB_Summa_skatterNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 304:
            // HB_SkatteavdragNY, HB_ForseningsavgiftNY (306) and HB_RantaNY (308) repeat the
            // HB_Item input wiring.
            this.HB_SkatteavdragNY = ((System.Windows.Controls.TextBox)(target));
            this.HB_SkatteavdragNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.HB_SkatteavdragNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 305:
            this.HB_KompletteringsbetalningNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 306:
            this.HB_ForseningsavgiftNY = ((System.Windows.Controls.TextBox)(target));
            this.HB_ForseningsavgiftNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.HB_ForseningsavgiftNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 307:
            this.HB_overskjutandeskattNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 308:
            this.HB_RantaNY = ((System.Windows.Controls.TextBox)(target));
            this.HB_RantaNY.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.TextBox_KeyDown);
            this.HB_RantaNY.LostFocus += new System.Windows.RoutedEventHandler(this.TextBox_LostFocus);
            return;
            case 309:
            this.HB_ATT_fa_betalaNY = ((System.Windows.Controls.TextBox)(target));
            return;
            case 310:
            this.HB_AutoNY = ((System.Windows.Controls.RadioButton)(target));
            this.HB_AutoNY.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 311:
            this.HB_ManuelltNY = ((System.Windows.Controls.RadioButton)(target));
            this.HB_ManuelltNY.Click += new System.Windows.RoutedEventHandler(this.RadionButton_Clicked);
            return;
            case 312:
            this.HB_TransferNY = ((System.Windows.Controls.Button)(target));
            this.HB_TransferNY.Click += new System.Windows.RoutedEventHandler(this.TransferValues);
            return;
            case 313:
            this.HB_Utlandsk_skattNY = ((System.Windows.Controls.Button)(target));
            this.HB_Utlandsk_skattNY.Click += new System.Windows.RoutedEventHandler(this.Utlandsk_skatt_Click);
            return;
            case 314:
            this.HB_Visa_pa_utskriftNY = ((System.Windows.Controls.CheckBox)(target));
            this.HB_Visa_pa_utskriftNY.Click += new System.Windows.RoutedEventHandler(this.CheckBox_Click);
            return;
            case 315:
            this.HB_DebiteringsforteckningNY = ((System.Windows.Controls.Button)(target));
            this.HB_DebiteringsforteckningNY.Click += new System.Windows.RoutedEventHandler(this.Debiteringsforteckning_Click);
            return;
            case 316:
            // HB_KommentarerNY gets the two focus handlers but, unlike the NY company and
            // Stiftelse comment boxes, no TextBox_KeyDown.
            this.HB_KommentarerNY = ((System.Windows.Controls.RichTextBox)(target));
            this.HB_KommentarerNY.LostFocus += new System.Windows.RoutedEventHandler(this.Kommentarer_LostFocus);
            this.HB_KommentarerNY.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.Kommentarer_LostFocus);
            return;
            case 317:
            this.HBNYGetFromPreliminarText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 318:
            this.HBNYChooseBilaga = ((System.Windows.Controls.ComboBox)(target));
            this.HBNYChooseBilaga.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Combobox_SelectionChanged);
            return;
            case 319:
            this.HBNY_forhandsgranska = ((System.Windows.Controls.CheckBox)(target));
            this.HBNY_forhandsgranska.Click += new System.Windows.RoutedEventHandler(this.Forhandsgranska_Click);
            return;
            case 320:
            // Ok_Button (id 320) is the one control outside the tabs, and its Click goes to Ok. A
            // Button does not close a window by itself, so whether the window closes, and with it
            // whether the Closing and Closed handlers from id 1 run, depends on Ok.
            this.Ok_Button = ((System.Windows.Controls.Button)(target));
            this.Ok_Button.Click += new System.Windows.RoutedEventHandler(this.Ok);
            return;
            }
            // This line is reached only when connectionId matches no case, because every case
            // returns first; it then sets _contentLoaded to true.
            this._contentLoaded = true;
        }
    }
}
