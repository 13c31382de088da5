/*
 * Routes the main window's keyboard and mouse input to shortcuts, form navigation, zoom,
 * drag-scrolling and a context menu. Key presses go through several independent sections in a
 * fixed order: ribbon buttons matched by Tag, Ctrl+Shift form stepping, F2–F5 popup-menu editing,
 * Ctrl shortcuts, then arrow and page keys on the active form. Most handlers end by forwarding the
 * event to both CoreBotManager instances. Mouse-down, mouse-move and mouse-up share the mousePosX,
 * mousePosY and mouseMove fields to drag-scroll the active form's canvas. The right-click handler
 * rebuilds tabGrid's context menu, whose items call QuickCreateNewForm and PrintForm.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon;
using CoreInfo;
using CoreMain;
using CoreSharedResources.Dialogs;

namespace WinSkatt
{
    public partial class WinSkattMainWindow : RibbonWindow
    {
        /// <summary>
        /// No section returns early except the PageUp/PageDown one, and e.Handled is never checked,
        /// so one key press can act in several sections. For example, Ctrl+Down first looks for a
        /// ribbon button tagged "Down", then changes tab through ChangeFlik, and then, if a TextBox
        /// has focus, also moves focus to the next field.
        /// </summary>
        public void App_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            #region RibbonPopup Buttons

            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // The context panel is looked up by name on the main window of the singleton, not
                // on this instance.
                var stack = WinSkattMainClass.WinSkattMain.Instance.MainWindow.FindName("rspContextPanel") as ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;
                // This is the Key enum name, so the digit 1 gives "D1" and not "1". Button tags
                // must equal it exactly, with case-sensitive string comparison.
                var Keyvalue = e.Key.ToString();
                if (stack != null && stack.Children.Count != 0)
                {
                    // Only the first child of the panel is searched. It is expected to be the
                    // WrapPanel that holds the buttons and popup buttons.
                    var wt = stack.Children[0] as WrapPanel;
                    for (int j = 0; j < wt.Children.Count; j++)
                    {
                        // GetType equality matches only that exact class, so subclasses of Button
                        // are not matched here. PopupButton is handled by the separate check
                        // below.
                        if (wt.Children[j].GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                        {
                            var button = wt.Children[j] as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

                            if (button.Visibility != Visibility.Visible || button.Tag == null)
                            {
                                continue;
                            }
                            var tag = button.Tag.ToString();
                            if (tag != Keyvalue)
                            {
                                continue;
                            }

                            // Raising the click runs the button's normal handler. The break means
                            // that when two visible buttons share a tag, only the first in panel
                            // order fires.
                            button.RaiseClickEvent(new ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs(ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteReason.Click));
                            break;
                        }

                        // A Button that did not match falls through to here, fails this type test,
                        // and continues.
                        if (wt.Children[j].GetType() != typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton))
                        {
                            continue;
                        }

                        var popup = wt.Children[j] as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;
                        // A popup is searched only when it is visible and its content is exactly a
                        // ribbon Menu. Other popup content is ignored.
                        if (popup.Visibility != Visibility.Visible ||
                            popup.PopupContent == null ||
                            popup.PopupContent.GetType() != typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu))
                        {
                            continue;
                        }

                        var menu = popup.PopupContent as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
                        // The inner break leaves only the menu loop. This flag lets the outer loop
                        // stop too, so a key fires at most one button.
                        bool found = false;
                        for (int i = 0; i < menu.Items.Count; i++)
                        {
                            if (menu.Items[i].GetType() != typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
                            {
                                continue;
                            }

                            var button = menu.Items[i] as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                            if (button.Visibility != Visibility.Visible || button.Tag == null)
                            {
                                continue;
                            }

                            var tag = button.Tag.ToString();
                            if (tag != Keyvalue)
                            {
                                continue;
                            }

                            button.RaiseClickEvent(new ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs(ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteReason.Click));

                            found = true;
                            break;
                        }

                        if (found)
                        {
                            break;
                        }
                    }
                }
            }

            #endregion

            #region InputposChooser

            // The four pairs amount to "either Ctrl key plus either Shift key".
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftShift)) ||
                (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.RightShift)) ||
                (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.RightShift)) ||
                (Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.LeftShift)))
            {
                // Other keys are ignored here. Handled is not set, so the later sections still see
                // Left and Right.
                switch (e.Key)
                {
                    case Key.Left:
                        if (CoreEventManager.EventManager.Instance != null)
                        {
                            CoreEventManager.EventManager.Instance.PreviousForm();
                        }

                        break;
                    case Key.Right:
                        if (CoreEventManager.EventManager.Instance != null)
                        {
                            CoreEventManager.EventManager.Instance.NextForm();
                        }

                        break;
                }
            }

            #endregion

            #region New ribbon add popup button menu

            // F2 to F5 are tested with Keyboard.IsKeyDown, not e.Key, so holding one of them while
            // pressing another key also triggers the action. Because of the else-if chain, only
            // the first held key among F2, F3, F4, F5 acts.
            if (Keyboard.IsKeyDown(Key.F2))
            {
                var form = WinSkattMainClass.WinSkattMain.Instance.FormModel.GetForm(WinSkattMainClass.WinSkattMain.Instance.FormNo, WinSkattMainClass.WinSkattMain.Instance.MultNo);
                // The current form is found from the singleton's FormNo and MultNo, and the action
                // runs only for serie 1 forms.
                if (form != null && form.SerieNo == 1)
                {
                    // This is a direct cast, so ActiveForm has to be a WinSkattFormWorksheet
                    // whenever the current form is serie 1.
                    var ws = (CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.ActiveForm;
                    // F2, F3 and F4 differ only in the two flags passed: false/false, false/true
                    // and true/false. F5 calls CreatePopupMenuString instead.
                    ws.AddElementToPopupMenuString(false, false);
                }
            }
            else if (Keyboard.IsKeyDown(Key.F3))
            {
                var form = WinSkattMainClass.WinSkattMain.Instance.FormModel.GetForm(WinSkattMainClass.WinSkattMain.Instance.FormNo, WinSkattMainClass.WinSkattMain.Instance.MultNo);
                if (form != null && form.SerieNo == 1)
                {
                    var ws = (CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.ActiveForm;
                    ws.AddElementToPopupMenuString(false, true);
                }
            }
            else if (Keyboard.IsKeyDown(Key.F4))
            {
                var form = WinSkattMainClass.WinSkattMain.Instance.FormModel.GetForm(WinSkattMainClass.WinSkattMain.Instance.FormNo, WinSkattMainClass.WinSkattMain.Instance.MultNo);
                if (form != null && form.SerieNo == 1)
                {
                    var ws = (CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.ActiveForm;
                    ws.AddElementToPopupMenuString(true, false);
                }
            }
            else if (Keyboard.IsKeyDown(Key.F5))
            {
                var form = WinSkattMainClass.WinSkattMain.Instance.FormModel.GetForm(WinSkattMainClass.WinSkattMain.Instance.FormNo, WinSkattMainClass.WinSkattMain.Instance.MultNo);
                if (form != null && form.SerieNo == 1)
                {
                    var ws = (CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.ActiveForm;
                    ws.CreatePopupMenuString();
                }
            }

            #endregion

            #region Generall Keyboard functions; CTRL + KEY
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                switch (e.Key)
                {
                    // This is the same handler the "Öppna ny bilaga (Ctrl+G)" context-menu item
                    // uses. It passes nulls because that handler ignores its arguments.
                    case Key.G:
                        QuickCreateNewForm(null, null);
                        e.Handled = true;
                        break;
                    case Key.K:
                        Calc(null, null);
                        e.Handled = true;
                        break;
                    case Key.B:
                        // A minimized tax calculation window is restored. In every other case,
                        // including no window yet, the click handler runs to open it.
                        if (WinSkattMainClass.WinSkattMain.Instance.SkatteBerakning != null && WinSkattMainClass.WinSkattMain.Instance.SkatteBerakning.WindowState == WindowState.Minimized)
                        {
                            WinSkattMainClass.WinSkattMain.Instance.SkatteBerakning.WindowState = WindowState.Normal;
                        }
                        else
                        {
                            this.Skatteberakning_Click(null, null);
                        }

                        e.Handled = true;
                        break;
                    case Key.L:
                        // The dialog warns that the check can be slow with many declarations. The
                        // export check runs only on OK.
                        var result = QuickMessage.Show("Detta kan ta tid om du har väldigt många deklarationer.\nVill du ändå fortsätta?", "Kontrollera filer för SRU export", QuickMessage.Type.OkAvbryt, QuickMessage.Image.Question);
                        if (result == QuickMessage.ReturnValue.OK)
                        {
                            WinSkattMainClass.WinSkattMain.Instance.CheckExportSruElda(true);
                        }

                        e.Handled = true;
                        break;
                    case Key.I:
                        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        {
                            e.Handled = true;
                        }

                        break;
                    case Key.Left:
                    case Key.Right:
                    case Key.Up:
                    case Key.Down:
                        // With Shift held, the Ctrl+Shift section above has already handled Left
                        // and Right, so tab changing is limited to Ctrl alone.
                        if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                        {
                            WinSkattMainClass.WinSkattMain.Instance.ChangeFlik(sender, e);
                            // Setting Handled does not stop the sections below in this method.
                            // Ctrl+Up and Ctrl+Down can still move focus between text boxes.
                            e.Handled = true;
                        }
                        break;
                    case Key.S:
                        this.Save(null, null);
                        e.Handled = true;
                        break;
                    // Undo and redo leave the event unhandled, so the focused control still
                    // receives the key as well.
                    case Key.Z:
                        if (CoreEventManager.EventManager.Instance != null)
                        {
                            CoreEventManager.EventManager.Instance.Undo();
                        }

                        break;
                    case Key.Y:
                        if (CoreEventManager.EventManager.Instance != null)
                        {
                            CoreEventManager.EventManager.Instance.Redo();
                        }

                        break;
                    case Key.F11:
                        // F11 exits quietly unless an active company and its
                        // "FaabUtdelningsBerakning" table both exist. Otherwise it writes that
                        // table as XML to a fixed file path.
                        if (WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB == null)
                        {
                            break;
                        }

                        DataTable dtsave = WinSkattMainClass.WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable("FaabUtdelningsBerakning");
                        if (dtsave == null)
                        {
                            break;
                        }

                        dtsave.WriteXml("c:\\utdberakning.xml");
                        break;
                    case Key.F12:
                        // This toggles debug info by passing the inverse of the current
                        // MainCore.showDebugInfo value.
                        WinSkattMainClass.WinSkattMain.Instance.SetShowDebugInfo(!MainCore.showDebugInfo, true, null);
                        break;
                }
            }

            #endregion

            #region FokusNextCtrl or PageUp / PageDown (KEY's)
            // Arrow and page keys here do not depend on modifiers. They act on the active form
            // with or without Ctrl.
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null)
            {
                switch (e.Key)
                {
                    case Key.Down:

                        var keyboardObj = Keyboard.FocusedElement;
                        // The exact type check means only a plain TextBox hands Up and Down to
                        // FocusNextCtrl. Other controls keep their own arrow handling.
                        if (keyboardObj != null && keyboardObj.GetType() == typeof(TextBox))
                        {
                            FocusNextCtrl(FocusNavigationDirection.Next);
                            e.Handled = true;
                        }

                        break;
                    case Key.Up:

                        var keyboardObj2 = Keyboard.FocusedElement;
                        if (keyboardObj2 != null && keyboardObj2.GetType() == typeof(TextBox))
                        {
                            FocusNextCtrl(FocusNavigationDirection.Previous);
                            e.Handled = true;
                        }

                        break;
                    case Key.PageUp:
                    case Key.PageDown:
                        TabItem root = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
                        // The page keys scroll the content of the selected sub-tab under the root
                        // tab item, but only when that content is a ScrollViewer.
                        var subTabControl = root.Content as TabControl;
                        ScrollViewer scroll = subTabControl.SelectedContent as ScrollViewer;
                        if (scroll == null)
                        {
                            // This return also skips the bot manager forwarding at the end of the
                            // method for this key.
                            return;
                        }

                        if (e.Key == Key.PageUp)
                        {
                            scroll.PageUp();
                        }
                        else
                        {
                            scroll.PageDown();
                        }

                        break;
                }
            }

            #endregion
            // Every key press that gets this far reaches both the silent and the normal bot
            // manager, after all shortcut handling.
            CoreBotManager.CoreBotManager.SilentInstance.HandleKeyboardEvent(e);
            CoreBotManager.CoreBotManager.Instance.HandleKeyboardEvent(e);
        }

        /// <summary>
        /// Key releases have no shortcut logic. They are only forwarded to both bot managers.
        /// </summary>
        private void App_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            CoreBotManager.CoreBotManager.SilentInstance.HandleKeyboardEvent(e);
            CoreBotManager.CoreBotManager.Instance.HandleKeyboardEvent(e);
        }

        /// <summary>
        /// Ctrl plus the wheel zooms through the "scaleSliderForm" slider. The wheel event is not
        /// marked handled, so the normal scrolling below it still takes place.
        /// </summary>
        private void App_PreviewMouseScroll(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                Slider s = FindName("scaleSliderForm") as Slider;
                if (s != null && s.Visibility == Visibility.Visible)
                {
                    double scaleValue = s.Value;
                    // Each wheel event steps the value by 0.1 in the wheel's direction, whatever
                    // the size of Delta. The limit is checked before the step, so with a Maximum
                    // of 2.0 a value of 1.95 becomes 2.05, which the slider then coerces back to
                    // 2.0.
                    if (e.Delta > 0)
                    {
                        if (scaleValue < s.Maximum)
                        {
                            s.Value = scaleValue + 0.1;
                        }
                    }
                    else
                    {
                        if (scaleValue > s.Minimum)
                        {
                            s.Value = scaleValue - 0.1;
                        }
                    }
                    // The zoom is refreshed after every Ctrl+wheel event while the slider is
                    // visible, even when the value is already at a limit and did not change.
                    WinSkattMainClass.WinSkattMain.Instance.UpdateZoom();
                }
            }
            CoreBotManager.CoreBotManager.SilentInstance.HandleMouseScrollEvent(e);
            CoreBotManager.CoreBotManager.Instance.HandleMouseScrollEvent(e);
        }

        /// <summary>
        /// A left press on an empty part of the active form's canvas starts drag-scrolling. A press
        /// on a Button or CheckBox does not.
        /// </summary>
        private void App_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed &&
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null)
            {
                Button b = null;
                CheckBox cb = null;
                bool found = false;
                // Only direct children of the canvas are checked, and only the Button and CheckBox
                // types.
                for (int i = 0; i < WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Children.Count; i++)
                {
                    b = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Children[i] as Button;
                    cb = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Children[i] as CheckBox;
                    if (b != null && b.IsMouseOver)
                    {
                        found = true;
                        break;
                    }
                    else
                    {
                        if (cb != null && cb.IsMouseOver)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found && WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.IsMouseOver)
                {
                    TabItem root = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
                    var subTabControl = root.Content as TabControl;
                    ScrollViewer scroll = subTabControl.SelectedContent as ScrollViewer;
                    // No drag starts without vertical scroll room, even if horizontal room exists.
                    // This return also skips the bot manager forwarding.
                    if (scroll == null || scroll.ScrollableHeight == 0.0)
                    {
                        return;
                    }

                    // The cursor shows the directions the drag can scroll: all directions when
                    // horizontal room also exists, otherwise vertical only.
                    if (scroll.ScrollableWidth > 0.0)
                    {
                        WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Cursor = Cursors.ScrollAll;
                    }
                    else
                    {
                        WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Cursor = Cursors.ScrollNS;
                    }
                    // The start point is stored in canvas coordinates. App_MouseMove compares
                    // against it, and App_PreviewMouseUp clears mouseMove.
                    mousePosY = e.GetPosition(WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas).Y;
                    mousePosX = e.GetPosition(WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas).X;
                    mouseMove = true;
                }
            }
            CoreBotManager.CoreBotManager.SilentInstance.HandleMouseEvent(e);
            CoreBotManager.CoreBotManager.Instance.HandleMouseEvent(e);
        }

        private void App_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse-up is forwarded to the bot managers first, so they see it even when the
            // drag-ending part below returns early.
            CoreBotManager.CoreBotManager.SilentInstance.HandleMouseEvent(e);
            CoreBotManager.CoreBotManager.Instance.HandleMouseEvent(e);
            // The drag ends only once the left button is released. Releasing another button while
            // the left one is still held keeps the drag going.
            if (e.LeftButton != MouseButtonState.Released ||
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm == null ||
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas == null)
            {
                return;
            }

            mouseMove = false;
            WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Drag-scrolls while the left button is held and a drag was started on mouse-down.
        /// Otherwise it restores the normal cursor.
        /// </summary>
        private void App_MouseMove(object sender, MouseEventArgs e)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm == null ||
                WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas == null)
            {
                return;
            }

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (mouseMove)
                {
                    TabItem root = WinSkattMainClass.WinSkattMain.Instance.GetRootTabItem();
                    var subTabControl = root.Content as TabControl;
                    ScrollViewer scroll = subTabControl.SelectedContent as ScrollViewer;
                    if (scroll == null)
                    {
                        return;
                    }

                    // The offset is the start point minus the current pointer position. For
                    // example, pressing at canvas Y 300 and moving the pointer to Y 280 gives
                    // offsetY 20, so the vertical offset grows by 20 and the content scrolls down.
                    double offsetY = mousePosY - Mouse.GetPosition(WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas).Y;
                    double offsetX = mousePosX - Mouse.GetPosition(WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas).X;
                    scroll.ScrollToVerticalOffset(scroll.VerticalOffset + offsetY);
                    scroll.ScrollToHorizontalOffset(scroll.HorizontalOffset + offsetX);
                }
            }
            else
            {
                // Any drag cursor that is still showing after the button came up is reset on the
                // next move.
                if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Cursor != Cursors.Arrow)
                {
                    WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// On serie 1 forms numbered above 2, and on forms 750, 840 and 846, tabGrid's context menu
        /// is rebuilt on every right click. On all other forms it is removed.
        /// </summary>
        private void WinSkatt_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm == null)
            {
                return;
            }

            long formno = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo;

            if ((CoreInfo.ApplicationInfo.FormInfo.GetSerie(formno) == 1 &&
                 formno > 2) || // Inkomstdeklarationer
                formno == 750 ||
                formno == 840 ||
                formno == 846)
            {
                if (tabGrid.ContextMenu == null)
                {
                    tabGrid.ContextMenu = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu();
                }
                else
                {
                    // The handler on the old first item is detached before the items are dropped.
                    // For forms 750, 840 and 846 that first item is the print item, and removing a
                    // handler it never had does nothing.
                    var menuitemclear1 = tabGrid.ContextMenu.Items[0] as MenuItem;
                    menuitemclear1.Click -= this.QuickCreateNewForm;
                    tabGrid.ContextMenu.Items.Clear();
                }

                MenuItem menuitemclear = null;

                // The Ctrl+G item is added only for the serie 1 forms. All four form groups get
                // the print item.
                if (formno != 750 && formno != 840 && formno != 846)
                {
                    menuitemclear = new MenuItem();
                    menuitemclear.Header = "Öppna ny bilaga (Ctrl+G)";
                    menuitemclear.Click += this.QuickCreateNewForm;
                    tabGrid.ContextMenu.Items.Add(menuitemclear);
                }

                menuitemclear = new MenuItem();
                menuitemclear.Header = "Skriv ut denna sida";
                menuitemclear.Click += this.PrintForm;
                tabGrid.ContextMenu.Items.Add(menuitemclear);

                return;
            }

            // The menu always holds at least one item when it exists, because every build above
            // adds the print item, so Items[0] is present here.
            if (tabGrid.ContextMenu != null)
            {
                var menuitemclear2 = tabGrid.ContextMenu.Items[0] as MenuItem;
                menuitemclear2.Click -= this.QuickCreateNewForm;
                tabGrid.ContextMenu.Items.Clear();
                tabGrid.ContextMenu = null;
            }
        }

        /// <summary>
        /// Asks for a form number and opens that form. If no number is chosen (0 is returned),
        /// nothing happens. The form must pass three checks in order: listed in
        /// ListBilagorInMenues, not reported by TempMenuItemList, and allowed by IsValidCombo. Each
        /// failure shows its own error message.
        /// </summary>
        private void QuickCreateNewForm(object sender, RoutedEventArgs e)
        {
            var win = new QuickCreateFormDlg();
            win.ShowDialog();
            if (win.formNo != 0)
            {
                // The name is "P_" followed by the visual form name. The menu list check uses this
                // exact case, while the later checks use the upper-case form.
                string bilaga = "P_" + ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(win.formNo));
                if (WinSkattMainClass.WinSkattMain.Instance.ListBilagorInMenues.Contains(bilaga))
                {
                    if (!this.TempMenuItemList(bilaga.ToUpper(), true))
                    {
                        if (this.IsValidCombo(bilaga.ToUpper()))
                        {
                            // The form counts as existing when an instance with its first multiple
                            // number exists. In that case the user is taken to that instance
                            // rather than a new one being created.
                            if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(win.formNo, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(win.formNo)))
                            {
                                long reqMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(win.formNo);

                                // When the first and last multiple numbers differ, there are
                                // several instances, so the user picks one. If the dialog is
                                // cancelled, the first instance is kept.
                                if (reqMultNo != WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetLastMultNoInForm(win.formNo))
                                {
                                    WinSkattDialogs.AskForMultiple.Open(win.formNo, "Välj multipel att gå till");
                                    if (!WinSkattDialogs.AskForMultiple.Cancel)
                                    {

                                        reqMultNo = WinSkattDialogs.AskForMultiple.GetMultNo();
                                    }
                                }

                                WinSkattMainClass.WinSkattMain.Instance.ShowForm(win.formNo, reqMultNo);
                                return;

                            }

                            // When no instance exists yet, a new one is opened at the first free
                            // multiple number.
                            WinSkattMainClass.WinSkattMain.Instance.ShowForm(win.formNo, WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetFirstFreeMultNoInForm(win.formNo));
                        }
                        else
                        {
                            QuickMessage.Show("Denna blankett är inte tillåten i denna deklaration.",
                                   "Fel", QuickMessage.Type.Ok, QuickMessage.Image.Error);
                        }
                    }
                    else
                    {
                        QuickMessage.Show("Denna blankett är ännu inte tillåten i programmet.",
                                   "Fel", QuickMessage.Type.Ok, QuickMessage.Image.Error);
                    }
                }
                else
                {
                    QuickMessage.Show("Denna blankett är inte tillåten.",
                               "Fel", QuickMessage.Type.Ok, QuickMessage.Image.Error);
                }
            }
        }

        /// <summary>
        /// Returns false when the named form clashes with forms already present. Form existence is
        /// tested only for multiple number 1, and any name not listed below is allowed.
        /// </summary>
        private bool IsValidCombo(string formName)
        {

            // Mer lämnade skatteavdrag får endast finnas på en av R3, 3S, R3P4
            // 3SP4
            switch (formName)
            {
                case "P_R3":
                case "P_3S":
                case "P_R3P4":
                case "P_3SP4":
                    if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(135, 1) ||
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(203, 1) ||
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(213, 1))
                    {
                        return false;
                    }

                    break;

                case "P_R2":
                case "P_2S":
                    // For P_R2 and P_2S, any instance of form 604 blocks the new form, because
                    // GetFirstMultNo returns something other than 0. Otherwise, when form 190
                    // exists, the form is allowed only if form 214 is absent.
                    if (WinSkattMainClass.WinSkattMain.Instance.FormModel.GetFirstMultNo(604) != 0)
                    {
                        return false;
                    }

                    if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(190, 1))
                    {
                        return !WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(214, 1);
                    }

                    break;

                case "P_2":
                case "P_2005":
                    if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(190, 1))
                    {
                        return !WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(214, 1);
                    }

                    break;

                case "P_3K":
                case "P_3KP4":
                    if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(135, 1) ||
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(202, 1) ||
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(191, 1) ||
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(212, 1) ||
                        WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(194, 1))
                    {
                        return false;
                    }

                    break;

                // P_3 and P_3SU depend on form 135 alone: they are allowed exactly when it is
                // absent.
                case "P_3":
                case "P_3SU":
                    return !WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(135, 1);

                case "P_4313":
                    if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(410, 1) ||
                      WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(415, 1) ||
                      WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(411, 1))
                    {
                        return false;
                    }

                    break;

                case "P_4301":
                case "P_4302":
                case "P_4314":
                    if (WinSkattMainClass.WinSkattMain.Instance.AnyForm.FormExist(409, 1))
                    {
                        return false;
                    }

                    break;

            }

            return true;
        }

        /// <summary>
        /// Uses the same form groups as the right-click menu and does nothing for other forms. Form
        /// 750 prints through the preview dialog with "Innehav", while the others print the active
        /// form's current page.
        /// </summary>
        private void PrintForm(object sender, RoutedEventArgs e)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm == null)
            {
                return;
            }

            long formno = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo;

            if ((CoreInfo.ApplicationInfo.FormInfo.GetSerie(formno) == 1 &&
               formno > 2) || // Inkomstdeklarationer
              formno == 750 ||
              formno == 840 ||
              formno == 846)
            {
                if (formno != 750)
                {
                    WinSkattMainClass.WinSkattMain.Instance.PrintCurrentForm(false, WinSkattMainClass.WinSkattMain.Instance.ActiveForm.PageNo);
                }
                else
                {
                    WinSkattDialogs.PreviewDialog.Print("Innehav");
                }
            }

        }


        /// <summary>
        /// Moves keyboard focus one step at a time in the given direction until it lands on an
        /// editable plain TextBox. If focus leaves the active canvas, it wraps to the first or last
        /// open field. A RichTextBox also ends the search.
        /// </summary>
        public static void FocusNextCtrl(FocusNavigationDirection direction)
        {
            if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm.GetType() == typeof(Int64))
            {
                return;
            }

            // The starting element is kept, because the wrap helpers take it as their reference
            // point.
            UIElement uielement = Keyboard.FocusedElement as UIElement;
            FocusNavigationDirection fnd = direction;
            TraversalRequest tr = new TraversalRequest(fnd);
            UIElement curr = null;
            do
            {
                // A Hyperlink is a ContentElement rather than a UIElement, so it gets its own
                // MoveFocus call to avoid stalling the loop.
                curr = Keyboard.FocusedElement as UIElement;
                if (curr != null)
                {
                    curr.MoveFocus(tr);
                }
                else
                {
                    if (Keyboard.FocusedElement.GetType() == typeof(Hyperlink))
                    {
                        (Keyboard.FocusedElement as Hyperlink).MoveFocus(tr);
                    }
                }

                // && binds tighter than ||. The wrap happens when focus is on an exact
                // ContentControl, or on a UIElement outside the active canvas.
                if (Keyboard.FocusedElement.GetType() == typeof(ContentControl) ||
                    Keyboard.FocusedElement is UIElement &&
                    !WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.IsAncestorOf(Keyboard.FocusedElement as UIElement))
                {
                    if (direction == FocusNavigationDirection.Next)
                    {
                        SetFocusOnFirstOpenField(uielement);
                    }
                    else
                    {
                        SetFocusOnLastOpenField(uielement);
                    }

                    return;
                }

                // A RichTextBox counts as a target. It is focused and returned without any text
                // selection.
                if (Keyboard.FocusedElement.GetType() == typeof(RichTextBox))
                {
                    (Keyboard.FocusedElement as RichTextBox).Focus();
                    return;
                }
            }
            // Read-only text boxes and TextBox subclasses are skipped. For example, with a
            // read-only box A followed by an editable box B, the first step lands on A and the
            // loop goes on, and the next step lands on B and the loop ends.
            while (Keyboard.FocusedElement.GetType() != typeof(TextBox) ||
                   (Keyboard.FocusedElement as TextBox).IsReadOnly);

            if (Keyboard.FocusedElement.GetType() == typeof(TextBox))
            {
                TextBox tb = (TextBox)(Keyboard.FocusedElement as UIElement);
                tb.Focus();
                // All text is selected so that typing replaces the field's old value.
                tb.SelectAll();
            }
        }
    }
}
