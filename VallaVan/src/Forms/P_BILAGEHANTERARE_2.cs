/*
 * Shows the model's forms as buttons in two WPF tree views and lets the user select, link, unlink,
 * mark, print and delete them. The first tree holds forms that CheckLinkedForms accepts, and the
 * second holds the rest. PreProcessForm builds the trees on the first visit and reconciles them
 * with the form model on later visits. It then attaches handlers, redraws the connector lines and
 * refreshes the context panel, and PostProcessForm detaches the handlers and stores the scroll
 * offset. Every control reference sits in static fields shared by all instances until ResetPage2
 * clears them. Most tree-changing commands record before and after snapshots for the undo manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

using CoreCommonTypes;
using CommonWinSkattFunctions;
using CoreDataBase;
using CoreFormModel;
using CoreInfo;
using CoreFileSerializer;
using CoreFormMode;
using CoreSharedResources.Dialogs;
using CoreTableModel;
using CoreWarningManager;
using CoreEventManager;
using WinSkattEventManager;
using WinSkattMainClass;
using Action = CoreEventManager.Action;

namespace Forms
{
    /// <summary>
    /// Page class whose work starts in PreProcessForm. The constructor only forwards its numbers,
    /// so none of the static controls exist until the first PreProcessForm call.
    /// </summary>
    public class P_BILAGEHANTERARE_2 : P_BILAGEHANTERARE
    {
        #region static variables

        /// <summary>
        /// True from the end of the first tree build until ResetPage2 runs. PostProcessForm,
        /// ResetPage2 and the drag, focus and layout handlers check it and do nothing while it is
        /// false.
        /// </summary>
        public static bool initialized = false;
        /// <summary>
        /// Holds the scroll position saved by PostProcessForm. It starts at 0 and ResetPage2 sets
        /// it back to 0, so a freshly built tree opens scrolled to the top.
        /// </summary>
        public static double startupVerticalOffset;
        /// <summary>
        /// Found by walking up from the page canvas through its templated parent, that parent's
        /// Canvas and a Viewbox. It is scrolled by the wheel handlers and by the automatic
        /// scrolling during a drag.
        /// </summary>
        public static ScrollViewer MainScreen_Scroller;
        /// <summary>
        /// Tree view for the linked forms. Its item 0 is LineCanvas1 and its item 1 is the root
        /// TreeViewItem_Forms1.
        /// </summary>
        public static TreeView TreeView1;
        /// <summary>
        /// Tree view for the unlinked forms, laid out the same way as TreeView1 with its line
        /// canvas first and its root second.
        /// </summary>
        public static TreeView TreeView2;
        /// <summary>
        /// Root of the linked tree. GetCanBeChild refuses it as a direct drop target, but
        /// DisconnectChild and DisconnectChildren insert linked forms straight into it.
        /// </summary>
        public static TreeViewItem TreeViewItem_Forms1;
        /// <summary>
        /// Root of the unlinked tree. Any form except the main form may be dropped on it, and forms
        /// without a link end up here.
        /// </summary>
        public static TreeViewItem TreeViewItem_Forms2;
        /// <summary>
        /// Template element taken out of the tree on the first build. CreateNewElement and
        /// CreateNewDragElement copy its style, margin, header layout and button template.
        /// </summary>
        public static TreeViewItem TreeViewItem_DefaultElement;
        /// <summary>
        /// Canvas that holds the connector Path objects of the linked tree. DestroyLines removes
        /// only Path children from it.
        /// </summary>
        public static Canvas LineCanvas1;
        public static Canvas LineCanvas2;
        /// <summary>
        /// Template connector line, detached from the page canvas. CreateNewLine copies its
        /// geometry, stroke and caps into every new line.
        /// </summary>
        public static Path Path_DefaultElement;
        /// <summary>
        /// Outer canvas that contains the page. UpdateCanvasHeight sizes it together with the
        /// page's own canvas.
        /// </summary>
        public static Canvas MainScreen_Canvas;

        #endregion

        #region constructors

        /// <summary>
        /// Passes the page and mult numbers to the base class and does nothing else. All control
        /// lookup is deferred to PreProcessForm, because the visual parents are needed and are not
        /// known yet.
        /// </summary>
        public P_BILAGEHANTERARE_2(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        #endregion

        #region public functions

        /// <summary>
        /// Prepares the page each time it is shown and returns 0. The base class runs first, then
        /// either the one-time build or the refresh, and then the steps shared by both paths in a
        /// fixed order: restore scroll, reattach events, reconnect, sort, lay out, resize, redraw
        /// lines, update the panel.
        /// </summary>
        public override int PreProcessForm()
        {
            // The base processing runs before anything here, so inherited members such as Canvas
            // and FormModel are ready for the lookups below.
            base.PreProcessForm();


            // The tree is built only once per session and kept in static fields. On later visits
            // it is brought up to date with the form model instead.
            if (initialized == false)
            {
                #region New Window Setup

                // The casts assume the page is hosted in a Canvas inside a Viewbox inside a
                // ScrollViewer. If the host is different, one of these references becomes null and
                // the next member access throws.
                ContentControl templatedParent = Canvas.TemplatedParent as ContentControl;
                
                Canvas mainCanvas = templatedParent.Parent as Canvas;
                Viewbox BilageHanterareViewbox = mainCanvas.Parent as Viewbox;
                MainScreen_Scroller = BilageHanterareViewbox.Parent as ScrollViewer;
                // Left and top alignment keeps the scaled content pinned to the scroller's
                // top-left corner, so the vertical offsets saved and restored later refer to the
                // same origin.
                BilageHanterareViewbox.HorizontalAlignment = HorizontalAlignment.Left;
                BilageHanterareViewbox.VerticalAlignment = VerticalAlignment.Top;

                MainScreen_Canvas = mainCanvas;

                // FindName searches the XAML namescope of the page canvas. The names used must
                // match the element names declared in the page markup.
                TreeView1 = Canvas.FindName("MyTreeView") as TreeView;
                TreeView2 = Canvas.FindName("MyTreeView2") as TreeView;
                Path_DefaultElement = Canvas.FindName("DefaultPath") as Path;
                // This relies on the XAML layout: each tree view holds the line canvas at index 0
                // and the form root at index 1.
                LineCanvas1 = TreeView1.Items[0] as Canvas;
                LineCanvas2 = TreeView2.Items[0] as Canvas;
                TreeViewItem_Forms1 = TreeView1.Items[1] as TreeViewItem;
                TreeViewItem_Forms2 = TreeView2.Items[1] as TreeViewItem;
                // The first child of the linked root in the markup is the template element, not a
                // real form.
                TreeViewItem_DefaultElement = TreeViewItem_Forms1.Items[0] as TreeViewItem;

                // The template element and the template path stay referenced but are taken out of
                // the tree, so new elements and lines can copy their templates without showing
                // them.
                RemoveElement(TreeViewItem_DefaultElement);
                Canvas.Children.Remove(Path_DefaultElement);

                SetImages();

                // At tier 0 the scroller gets a plain solid brush. Any other tier gets a vertical
                // gradient brush parsed from inline XAML text.
                if (WinSkattMain.Instance.RenderingTier == 0)
                {
                    MainScreen_Scroller.Background = new SolidColorBrush(Colors.WhiteSmoke);
                }
                else
                {
                    // The brush is parsed from the XAML string at runtime. Its gradient stops run
                    // from the top edge (offset 0) to the bottom edge (offset 1).
                    MainScreen_Scroller.Background = GetLinearGradientBrushFromString
                    ("<LinearGradientBrush EndPoint=\"0.5,1\" StartPoint=\"0.5,0\"><GradientStop Color=\"#CCD0D0FF\" Offset=\"1\"/><GradientStop Color=\"#00000000\" Offset=\"0\"/></LinearGradientBrush>");
                }

                // This must run after the templates are detached, because every new element copies
                // the template's properties.
                CreateTreeFromForms();

                #endregion

                // The flag is set only after the build has finished, so if the build throws, the
                // next visit tries the full setup again.
                initialized = true;
            }
            else
            {
                #region Update

                // Adding and removing elements comes first, so the message, text and selection
                // updates that follow see the final set of items. Selections are cleared so each
                // visit starts with nothing selected.
                UpdateTree();
                UpdateMessages(TreeViewItem_Forms1);
                UpdateMessages(TreeViewItem_Forms2);
                UpdateText(TreeViewItem_Forms1);
                UpdateText(TreeViewItem_Forms2);
                ClearAllSelectedElements(TreeViewItem_Forms1);
                ClearAllSelectedElements(TreeViewItem_Forms2);

                #endregion
            }



            #region Common init

            // The saved offset puts the view back to the scroll position it had when the page was
            // last left.
            MainScreen_Scroller.ScrollToVerticalOffset(startupVerticalOffset);
            // The layout pass applies the scroll offset before the measurements further down,
            // which read positions relative to the scrolled content.
            MainScreen_Scroller.UpdateLayout();

            // Events are attached on every visit and detached in PostProcessForm. Those calls must
            // stay paired, or the handlers will run more than once. A new element's button already
            // has them, so they are taken off first.
            RemoveEvents();
            AddEvents();

            // Connections are refreshed and items sorted before the layout pass below, so the
            // canvas height and the lines are measured on the final order.
            UpdateConnections(TreeViewItem_Forms1);
            UpdateConnections(TreeViewItem_Forms2);
            SortByIndex(TreeViewItem_Forms1);
            SortByIndex(TreeViewItem_Forms2);

            // Layout has to run before measuring, because the canvas height and the line positions
            // depend on where the elements actually are.
            Canvas.UpdateLayout();
            UpdateCanvasHeight();
            // UpdateLines only adds paths, so the old ones must be removed first or the lines
            // would pile up on every visit.
            DestroyLines();
            UpdateLines();

            // On a revisit the selection has just been cleared, so the panel shows the
            // no-selection button set.
            UpdateContextPanels();
            #endregion

            return 0;
        }

        /// <summary>
        /// Cleans up when the page is left and returns 0. The base class runs first, and the rest
        /// is skipped if the page was never built.
        /// </summary>
        public override int PostProcessForm()
        {
            base.PostProcessForm();

            // If the page was never set up, there are no events or static controls to clean up.
            if (initialized == false)
            {
                return 0;
            }

            // This pairs with the AddEvents call in PreProcessForm. Without it, the page's
            // handlers would stay on the main window and the frame-rendering event after the page
            // is left.
            RemoveEvents();

            // The scroll offset is stored before leaving so the next PreProcessForm can go back to
            // it.
            startupVerticalOffset = MainScreen_Scroller.VerticalOffset;

            WriteToRegristry();
            SetOldWorksheetAppearance();

            // The drag list is emptied so a drag cannot carry over into the next visit. This
            // clears only the list and does not take any ghost panels off the canvas.
            DragElements.Clear();

            return 0;
        }

        /// <summary>
        /// Forwards the control number to the base class and always returns 0. This page adds no
        /// handling of its own.
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);
            return 0;
        }

        /// <summary>
        /// Returns false only when exactly one element is selected and it holds the main form. With
        /// no selection, or with several selected even if one is the main form, it returns true.
        /// DeleteSelectedElements skips main forms on its own.
        /// </summary>
        public bool CanRemove()
        {
            int noSelected = GetNumberOfElementsSelected();

            if (noSelected == 1)
            {
                List<TreeViewItem> selected = new List<TreeViewItem>();
                // Both trees are searched, so with a count of 1 the single selected element is at
                // index 0 whichever tree it is in.
                GetSelectedElements(TreeViewItem_Forms1, ref selected);
                GetSelectedElements(TreeViewItem_Forms2, ref selected);
                CoreFormModel.Form form = GetElementObject(GetButton(selected[0])).Form;

                if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(form.FormNo))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region private functions

        /// <summary>
        /// Decides whether possibleChild's form may be linked under possibleParent. The two roots
        /// are recognised by identity. Any other parent is accepted only if its FormNo appears in
        /// the list of possible father form numbers for the child, taken from the main form.
        /// </summary>
        private bool GetCanBeChild(TreeViewItem possibleChild, TreeViewItem possibleParent)
        {
            CoreFormModel.Form form = GetElementObject(GetButton(possibleChild)).Form;
            CoreFormModel.Form parent = GetElementObject(GetButton(possibleParent)).Form;

            // Nothing can be put directly under the linked root, and the main form cannot be put
            // under the unlinked root. Any other form may be dropped on the unlinked root.
            if (TreeViewItem_Forms1 == possibleParent ||
                (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(form.FormNo) && TreeViewItem_Forms2 == possibleParent))
            {
                return false;
            }

            if (TreeViewItem_Forms2 == possibleParent)
            {
                return true;
            }

            // The list holds every form number the child may hang under. For example, with a list
            // of 100 and 200 and a parent FormNo of 200, the loop returns true on the second
            // entry. With a list holding only 0, the method returns false at once.
            ArrayList formFathers = GetFatherFormNo(
                WinSkattMain.Instance.AnyForm.GetMainForm(null),
                form.FormNo);

            for (int i = 0; i < formFathers.Count; i++)
            {
                // A single father of 0 means the form has no possible parent, so it cannot be
                // linked anywhere.
                if (FormatString.StringToLong(formFathers[i].ToString()) == 0 && formFathers.Count == 1)
                {
                    return false;
                }

                // The list items are unboxed straight to long. This needs GetFatherFormNo to store
                // boxed longs, or the cast throws.
                if ((long)formFathers[i] == parent.FormNo)
                {
                    return true;
                }
            }

            // No entry in the father list matched the parent's form number.
            return false;
        }

        /// <summary>
        /// Static teardown that lets the next PreProcessForm rebuild the page from scratch. It does
        /// nothing if the page was never built.
        /// </summary>
        public static void ResetPage2()
        {
            if (initialized == false)
            {
                return;
            }

            // The page is closed properly only when it is the active form, so its events are
            // removed before the static controls are cleared.
            if (GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm() != null &&
                WinSkattMain.Instance.ActiveForm != null &&
                WinSkattMain.Instance.ActiveForm.FormNo == 1)
            {
                // PostProcessForm runs while initialized is still true, so it detaches the
                // handlers and writes the scroll offset. That offset is then set back to 0 at the
                // end of this method.
                GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm().PostProcessForm();
            }

            // The flag is reset before the trees are cleared, so handlers still attached see the
            // page as not initialized and return early.
            initialized = false;

            // The item collections are cleared before their references are nulled, so no tree
            // keeps elements or event subscriptions from the old session.
            TreeViewItem_Forms1.Items.Clear();
            TreeViewItem_Forms2.Items.Clear();
            TreeView1.Items.Clear();
            TreeView2.Items.Clear();
            TreeViewItem_DefaultElement.Items.Clear();
            TreeView1 = null;
            TreeView2 = null;
            TreeViewItem_Forms1 = null;
            TreeViewItem_Forms2 = null;
            TreeViewItem_DefaultElement = null;
            Path_DefaultElement = null;
            MainScreen_Scroller = null;
            // DestroyLines reads the static line canvases, so it has to run here, before they are
            // set to null.
            DestroyLines();
            LineCanvas1 = null;
            LineCanvas2 = null;
            MainScreen_Canvas = null;

            startupVerticalOffset = 0;
        }

        /// <summary>
        /// Attaches the page's handlers to both tree views, the root headers, the main window, the
        /// scroller and the per-frame rendering event, and then to every element button in both
        /// trees.
        /// </summary>
        private void AddEvents()
        {
            // LayoutUpdated is used to redraw the lines when NeedLineUpdate has been set.
            TreeView1.LayoutUpdated += new EventHandler(TreeViewLayoutUpdated);
            TreeView2.LayoutUpdated += new EventHandler(TreeViewLayoutUpdated);

            // Wheel input over either tree is passed to the same handler as the scroller, so
            // scrolling works the same wherever the cursor is.
            TreeView1.PreviewMouseWheel += new MouseWheelEventHandler(TreeView_PreviewMouseWheel);
            TreeView2.PreviewMouseWheel += new MouseWheelEventHandler(TreeView_PreviewMouseWheel);

            ((Button)TreeViewItem_Forms1.Header).MouseDoubleClick += new MouseButtonEventHandler(ToggleExpanded);
            ((Button)TreeViewItem_Forms2.Header).MouseDoubleClick += new MouseButtonEventHandler(ToggleExpanded);

            (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).IsKeyboardFocusWithinChanged += new DependencyPropertyChangedEventHandler(DragWasInterrupted);
            (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).PreviewMouseRightButtonDown += new MouseButtonEventHandler(DragWasInterrupted_RightClick);
            // The scroller's own wheel handler moves the offset directly instead of by the
            // ScrollViewer's default step.
            MainScreen_Scroller.PreviewMouseWheel += new MouseWheelEventHandler(MainScreen_Scroller_PreviewMouseWheel);
            // CompositionTarget.Rendering is raised once per rendered frame. Update_Rendering uses
            // it to scroll automatically while a drag is near the top or bottom edge.
            CompositionTarget.Rendering += new EventHandler(Update_Rendering);

            // Handlers go on every existing element, recursively. A newly created element already
            // has them, which is why PreProcessForm calls RemoveEvents first.
            AddEvents(TreeViewItem_Forms1);
            AddEvents(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Mirror of AddEvents. A handler can be removed through a new delegate because delegates
        /// for the same method on the same instance compare equal, and removing a handler that was
        /// never attached does nothing.
        /// </summary>
        private void RemoveEvents()
        {
            TreeView1.LayoutUpdated -= new EventHandler(TreeViewLayoutUpdated);
            TreeView2.LayoutUpdated -= new EventHandler(TreeViewLayoutUpdated);

            ((Button)TreeViewItem_Forms1.Header).MouseDoubleClick -= new MouseButtonEventHandler(ToggleExpanded);
            ((Button)TreeViewItem_Forms2.Header).MouseDoubleClick -= new MouseButtonEventHandler(ToggleExpanded);

            TreeView1.PreviewMouseWheel -= new MouseWheelEventHandler(TreeView_PreviewMouseWheel);
            TreeView2.PreviewMouseWheel -= new MouseWheelEventHandler(TreeView_PreviewMouseWheel);

            (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).IsKeyboardFocusWithinChanged -= new DependencyPropertyChangedEventHandler(DragWasInterrupted);
            (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).PreviewMouseRightButtonDown -= new MouseButtonEventHandler(DragWasInterrupted_RightClick);
            MainScreen_Scroller.PreviewMouseWheel -= new MouseWheelEventHandler(MainScreen_Scroller_PreviewMouseWheel);
            CompositionTarget.Rendering -= new EventHandler(Update_Rendering);

            // Each element button is detached recursively, in the same walk AddEvents uses.
            RemoveEvents(TreeViewItem_Forms1);
            RemoveEvents(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Adds the five button handlers to every element under item, depth first. Every child must
        /// be a TreeViewItem with a button header, because each one is cast and passed to
        /// GetButton.
        /// </summary>
        private void AddEvents(TreeViewItem item)
        {
            if (item == null)
            {
                return;
            }

            Button button;
            for (int i = 0; i < item.Items.Count; i++)
            {
                button = GetButton(item.Items[i]);
                button.MouseDoubleClick += new MouseButtonEventHandler(GoToForm);
                button.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(StartDrag);
                button.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(EndDrag);
                button.Click += new RoutedEventHandler(Element_Click);
                button.ContextMenuOpening += new ContextMenuEventHandler(ContextMenuInitialize);

                // The method recurses only into items that have children, so leaf items do not
                // cause an empty call.
                if (((TreeViewItem)item.Items[i]).Items.Count > 0)
                {
                    AddEvents((TreeViewItem)item.Items[i]);
                }
            }
        }

        /// <summary>
        /// Removes the same five button handlers that AddEvents(TreeViewItem) adds, over the same
        /// recursive walk.
        /// </summary>
        private void RemoveEvents(TreeViewItem item)
        {
            if (item == null)
            {
                return;
            }

            Button button;
            for (int i = 0; i < item.Items.Count; i++)
            {
                button = GetButton(item.Items[i]);
                button.MouseDoubleClick -= new MouseButtonEventHandler(GoToForm);
                button.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(StartDrag);
                button.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(EndDrag);
                button.Click -= new RoutedEventHandler(Element_Click);
                button.ContextMenuOpening -= new ContextMenuEventHandler(ContextMenuInitialize);

                if (((TreeViewItem)item.Items[i]).Items.Count > 0)
                {
                    RemoveEvents((TreeViewItem)item.Items[i]);
                }
            }
        }

        /// <summary>
        /// Brings the trees in line with the form model. It adds an element for each qualifying
        /// form that appears in neither tree, then removes elements whose forms no longer qualify.
        /// Elements that already exist keep their place and nesting.
        /// </summary>
        private void UpdateTree()
        {
            #region Create missing elements in tree

            bool found = false;

            // The filter is the same one CreateTreeFromForms uses, so a refresh and a fresh build
            // agree on which forms are shown.
            for (int f = 0; f < FormModel.Formlist.Count; f++)
            {
                Form form = FormModel.Formlist[f] as Form;

                if (CoreInfo.ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 &&
                    IncludeInFormManager(form.FormNo) &&
                    IncludeInTree(form.FormNo))
                {
                    // A form already present in either tree is left alone. Only forms from the
                    // model that are not shown yet get a new element.
                    found = CheckForMissingForms(form, TreeViewItem_Forms1);

                    if (found == false)
                    {
                        found = CheckForMissingForms(form, TreeViewItem_Forms2);
                    }

                    if (found == false)
                    {
                        found = false;
                        string text = GetText(form);
                        // The displayed string is the text followed by the name suffix for this
                        // form and mult number. It goes in as CreateNewElement's first argument,
                        // which is the text the button shows.
                        string name = text + GetNameFromForm(form.FormNo, form.MultNo, FormModel);

                        // The element's print mark comes from the stored print flag for the form's
                        // FormNo and EnclNoInternal.
                        TreeViewItem newitem = CreateNewElement(
                            name,
                            text,
                            WinSkattMain.Instance.GetPrintForm(
                                form.FormNo,
                                form.EnclNoInternal),
                            form);

                        // New forms go to the linked or the unlinked tree depending on their link
                        // state.
                        if (CheckLinkedForms(form))
                        {
                            TreeViewItem_Forms1.Items.Add(newitem);
                        }
                        else
                        {
                            TreeViewItem_Forms2.Items.Add(newitem);
                        }
                    }
                }
            }

            #endregion

            // Removal runs after the additions, so a form that was added just now is found again
            // and kept.
            RemoveInvalidItems(TreeViewItem_Forms1);
            RemoveInvalidItems(TreeViewItem_Forms2);

        }

        /// <summary>
        /// Removes from parent every element whose FormNo and MultNo pair no longer matches a
        /// qualifying model form, after moving its children out. Kept items are searched
        /// recursively.
        /// </summary>
        private void RemoveInvalidItems(TreeViewItem parent)
        {
            bool found2 = false;
            bool done = false;

            // After a removal, i is stepped back by one, so the item that slid into the freed slot
            // is checked on the next pass.
            for (int i = 0; i < parent.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];

                // A match needs both FormNo and MultNo to be equal. For example, an element for
                // mult 2 is removed when the model holds only mults 1 and 3 of that form.
                for (int f = 0; f < FormModel.Formlist.Count; f++)
                {
                    Form form = FormModel.Formlist[f] as Form;

                    if (CoreInfo.ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 &&
                        IncludeInFormManager(form.FormNo) &&
                        IncludeInTree(form.FormNo) &&
                        GetElementObject(GetButton(item)).Form.FormNo == form.FormNo &&
                        GetElementObject(GetButton(item)).Form.MultNo == form.MultNo)
                    {
                        found2 = true;
                        break;
                    }
                }

                // An element whose form is no longer in the model is removed. Its children are
                // first moved out to the root trees.
                if (found2 == false)
                {
                    // DisconnectChildren can leave siblings behind in one call, so it is called
                    // again until the item is empty.
                    while (item.Items.Count > 0)
                    {
                        DisconnectChildren(item, 0);
                    }
                    RemoveElement(item);
                    done = true;
                    // This assumes RemoveElement takes the item out of parent.Items. The decrement
                    // offsets the loop's increment, so index i is checked again.
                    i--;
                }
                else
                {
                    // The flag is reset for the next item. Only items that were kept are searched
                    // recursively.
                    found2 = false;
                    done = false;
                }

                // The done flag keeps the method from recursing into an item that was just
                // removed.
                if (item.Items.Count > 0 && done == false)
                {
                    RemoveInvalidItems(item);
                }

            }
        }

        /// <summary>
        /// Returns true if an element with the same FormNo and MultNo exists anywhere under parent,
        /// searching depth first. An empty parent returns false.
        /// </summary>
        private bool CheckForMissingForms(Form form, TreeViewItem parent)
        {
            bool foundform = false;

            for (int j = 0; j < parent.Items.Count; j++)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[j];
                if (GetElementObject(GetButton(item)).Form.FormNo == form.FormNo &&
                    GetElementObject(GetButton(item)).Form.MultNo == form.MultNo)
                {
                    foundform = true;
                    break;
                }
                else if (item.Items.Count > 0)
                {
                    // The loop stops as soon as a child subtree contains the form.
                    foundform = CheckForMissingForms(form, item);
                    if (foundform == true)
                    {
                        break;
                    }
                }
            }

            return foundform;
        }

        /// <summary>
        /// Sets the context panel's button visibility and labels from the current selection. Each
        /// of the three cases sends the same 16 button names with 16 visibility flags, and the two
        /// arrays are matched by index, so they must stay the same length and in the same order.
        /// </summary>
        public void UpdateContextPanels()
        {
            List<TreeViewItem> selected = new List<TreeViewItem>();
            GetSelectedElements(TreeViewItem_Forms1, ref selected);
            GetSelectedElements(TreeViewItem_Forms2, ref selected);
            List<Form> forms = new List<Form>();

            // True if at least one element in either tree carries a print mark. This controls the
            // two print-marked buttons in every case.
            bool isPrintMarked = CheckIfMarkedToPrint();
            bool isSummaryWindowBlankett = false;
            // SIE import is hidden whenever either of these forms exists.
            if (WinSkattMain.Instance.AnyForm.FormExist(203, 1) == true ||
                WinSkattMain.Instance.AnyForm.FormExist(604, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(604)) == true)
            {
                isSummaryWindowBlankett = true;
            }

            // Exactly one element is selected, so its form drives the label and the per-form
            // flags.
            if (selected.Count == 1)
            {
                CoreFormModel.Form form = GetElementObject(GetButton(selected[0])).Form;
                string multStr = "";
                forms.Add(form);

                // The name order fixes the index of each button. Index 1 is New, 13 and 14 are the
                // print-marked pair and 15 is the import button.
                string[] contextPanelButtonNames = new string[]{"rbFormManager_Element_GoTo", 
                                                                "rbFormManager_Element_New", 
                                                                "rbFormManager_Elements_Del", 
                                                                "rbFormManager_Elements_MarkDone", 
                                                                "rbFormManager_Elements_MarkPrint", 
                                                                "rbFormManager_Elements_RemoveLink", 
                                                                "rbFormManager_Elements_UnMarkDone", 
                                                                "rbFormManager_Elements_UnMarkPrint",

                                                                "rpbFormManager_Elements_Mark",
                                                                "rbAngra_Bilagehanterare",
                                                                "rbGorOm_Bilagehanterare",
                                                                "rbFormManager_Print_Selected",
                                                                "rbFormManager_Print_Selected_PDF",
                                                                "rbFormManager_Print_Marked",
                                                                "rbFormManager_Print_Marked_PDF",
                                                                "rbContextImportSIE2"
                                                                };
                // MainForm and IsMultiple are set by Element_Click or SetElementsSelected. A
                // main-form selection hides New, Delete and Remove Link. Entries 9 and 10 are
                // hidden in all three cases.
                bool[] contextPanelButtonVisiblities = new bool[] { true, /*goto*/
                                                                    !MainForm, /*ny*/ 
                                                                    !MainForm, /*del*/
                                                                    true, /*markdone*/
                                                                    true, /*markprint*/
                                                                    !MainForm, /*removelink*/
                                                                    true, /*unmarkdone*/
                                                                    true,  /*unmarkprint*/

                                                                    true, /*mark*/
                                                                    false, /*angra*/
                                                                    false, /*gör om*/
                                                                    true, /*print selected*/
                                                                    true, /*print selected PDF*/
                                                                    isPrintMarked,  /*tryck markerade blanketter*/
                                                                    isPrintMarked,  /*tryck markerade blanketter till PDF*/
                                                                    !isSummaryWindowBlankett /*import SIE*/
                                                                    };

                // "New" is offered only for forms that allow more than one instance.
                if (IsMultiple == false)
                {
                    contextPanelButtonVisiblities[1] = false;
                }

                #region Update labels

                // Visibility is sent before the label, which is built next.
                WinSkattMain.Instance.UpdateContextPanelButtonsVisibility(contextPanelButtonNames, contextPanelButtonVisiblities);

                // For forms with several instances, the label shows this instance's position
                // counted from 1. For example, mult numbers 2, 5, 9 with MultNo 5 give " - 2".
                if (WinSkattMain.Instance.FormModel.GetNoOfFormMults(form.FormNo) > 1)
                {
                    long counter = 0;
                    long multno = FormModel.GetFirstMultNo(form.FormNo);
                    // GetNextMultNo returns 0 after the last mult, which ends the loop. If MultNo
                    // is never found, counter ends up equal to the number of mults.
                    while (multno != 0)
                    {
                        counter++;
                        if (multno == form.MultNo)
                        {
                            break;
                        }

                        multno = FormModel.GetNextMultNo(form.FormNo, multno);
                    }

                    multStr = " - " + counter;
                }


                // The label joins the general panel name, a hyphen, the visual name of the form's
                // worksheet and the optional position suffix.
                WinSkattMain.Instance.UpdateContextPanelLabel(CoreInfo.ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(1) + "-" + CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(form.FormNo)) + multStr);

                // The button labels are based on the one-element list holding this form.
                WinSkattMain.Instance.UpdateContextPanelButtonLabel(forms);
                #endregion
            }
            else if (selected.Count > 1)
            {
                // More than one element is selected. The names are the same as in the single case,
                // so the flags below line up by index.
                string[] contextPanelButtonNames = new string[]{"rbFormManager_Element_GoTo", 
                                                                "rbFormManager_Element_New", 
                                                                "rbFormManager_Elements_Del", 
                                                                "rbFormManager_Elements_MarkDone", 
                                                                "rbFormManager_Elements_MarkPrint", 
                                                                "rbFormManager_Elements_RemoveLink", 
                                                                "rbFormManager_Elements_UnMarkDone", 
                                                                "rbFormManager_Elements_UnMarkPrint",

                                                                "rpbFormManager_Elements_Mark",
                                                                "rbAngra_Bilagehanterare",
                                                                "rbGorOm_Bilagehanterare",
                                                                "rbFormManager_Print_Selected",
                                                                "rbFormManager_Print_Selected_PDF",
                                                                "rbFormManager_Print_Marked",
                                                                "rbFormManager_Print_Marked_PDF",
                                                                "rbContextImportSIE2"
                                                                };
                // Go To and New are hidden because they act on a single form. MainForm here comes
                // from the last click or the ends of a shift-range, not from every selected form.
                bool[] contextPanelButtonVisiblities = new bool[] { false, /*goto*/
                                                                    false, /*ny*/
                                                                    !MainForm, /*del*/
                                                                    true, /*markdone*/
                                                                    true, /*markprint*/
                                                                    !MainForm, /*removelink*/
                                                                    true, /*unmarkdone*/
                                                                    true,  /*unmarkprint*/

                                                                    true, /*mark*/
                                                                    false, /*angra*/
                                                                    false, /*gör om*/
                                                                    true, /*print selected*/
                                                                    true, /*print selected PDF*/
                                                                    isPrintMarked,  /* Skriv ut markerade blanketterna */
                                                                    isPrintMarked,  /* Skriv ut markerade blanketterna till PDF */
                                                                    !isSummaryWindowBlankett /*import SIE*/
                };

                // Every selected form is collected, in tree order with the linked tree first, for
                // the button label update.
                for (int i = 0; i < selected.Count; i++)
                {
                    forms.Add(GetElementObject(GetButton(selected[i])).Form);
                }

                WinSkattMain.Instance.UpdateContextPanelButtonLabel(forms);
                WinSkattMain.Instance.UpdateContextPanelButtonsVisibility(contextPanelButtonNames, contextPanelButtonVisiblities);
                WinSkattMain.Instance.UpdateContextPanelLabel(CoreInfo.ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(1));
            }
            else
            {
                // No element is selected. The label shows only the general panel name.
                string[] contextPanelButtonNames = new string[]{"rbFormManager_Element_GoTo", 
                                                                "rbFormManager_Element_New", 
                                                                "rbFormManager_Elements_Del", 
                                                                "rbFormManager_Elements_MarkDone", 
                                                                "rbFormManager_Elements_MarkPrint", 
                                                                "rbFormManager_Elements_RemoveLink", 
                                                                "rbFormManager_Elements_UnMarkDone", 
                                                                "rbFormManager_Elements_UnMarkPrint",

                                                                "rpbFormManager_Elements_Mark",
                                                                "rbAngra_Bilagehanterare",
                                                                "rbGorOm_Bilagehanterare",
                                                                "rbFormManager_Print_Selected",
                                                                "rbFormManager_Print_Selected_PDF",
                                                                "rbFormManager_Print_Marked",
                                                                "rbFormManager_Print_Marked_PDF",
                                                                "rbContextImportSIE2"
                                                                };
                // No selection hides every button except the two print-marked options and SIE
                // import.
                bool[] contextPanelButtonVisiblities = new bool[16];

                contextPanelButtonVisiblities[13] = isPrintMarked;
                contextPanelButtonVisiblities[14] = isPrintMarked;
                contextPanelButtonVisiblities[15] = !isSummaryWindowBlankett;

                WinSkattMain.Instance.UpdateContextPanelButtonsVisibility(contextPanelButtonNames, contextPanelButtonVisiblities);
                WinSkattMain.Instance.UpdateContextPanelLabel(CoreInfo.ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(1));
            }
        }

        /// <summary>
        /// Picks the cursor for the point, given in page-canvas coordinates. 0 means arrow, 1 means
        /// hand (valid target) and 2 means no. A root's elements are tested only if the point lies
        /// inside that root's bounds, and a later hit overwrites an earlier one.
        /// </summary>
        public void UpdateDragCursor(Point cursorPoint)
        {
            // Stays 0 when there is no drag or nothing is hit, which gives the arrow cursor.
            int changeCursor = 0;
            if (Dragging == true)
            {
                bool canMoveToElement = false;
                // Transforming the origin to the page canvas gives the root's top-left corner in
                // the same coordinates as the cursor.
                GeneralTransform trans = TreeViewItem_Forms1.TransformToAncestor(Canvas);
                Point relativeLocation = trans.Transform(new Point(0, 0));

                // The comparisons are strict, so a point exactly on an edge counts as outside.
                if (relativeLocation.X < cursorPoint.X &&
                    relativeLocation.X + TreeViewItem_Forms1.ActualWidth > cursorPoint.X &&
                    relativeLocation.Y < cursorPoint.Y &&
                    relativeLocation.Y + TreeViewItem_Forms1.ActualHeight > cursorPoint.Y)
                {
                    UpdateDragCursorElement(TreeViewItem_Forms1, cursorPoint, ref changeCursor, ref canMoveToElement);
                }

                trans = TreeViewItem_Forms2.TransformToAncestor(Canvas);
                relativeLocation = trans.Transform(new Point(0, 0));
                if (relativeLocation.X < cursorPoint.X &&
                    relativeLocation.X + TreeViewItem_Forms2.ActualWidth > cursorPoint.X &&
                    relativeLocation.Y < cursorPoint.Y &&
                    relativeLocation.Y + TreeViewItem_Forms2.ActualHeight > cursorPoint.Y)
                {
                    UpdateDragCursorElement(TreeViewItem_Forms2, cursorPoint, ref changeCursor, ref canMoveToElement);
                }

                // If neither tree gave a valid target, the last one is cleared. Otherwise a stale
                // target would take the drop on release.
                if (canMoveToElement == false)
                {
                    LastValidDraggingElement = null;
                }
            }

            if (changeCursor == 0)
            {
                // Checking OverrideCursor first avoids calling SetCursor again on every mouse move
                // when the cursor already matches.
                if (Mouse.OverrideCursor != Cursors.Arrow)
                {
                    Mouse.SetCursor(Cursors.Arrow);
                }
            }
            else if (changeCursor == 1)
            {
                if (Mouse.OverrideCursor != Cursors.Hand)
                {
                    Mouse.SetCursor(Cursors.Hand);
                }
            }
            else
            {
                if (Mouse.OverrideCursor != Cursors.No)
                {
                    Mouse.SetCursor(Cursors.No);
                }
            }
        }

        /// <summary>
        /// Recursively hit-tests the header of treeViewItem and the generated children under it
        /// against the cursor. The first header hit sets the cursor code and the valid-target flag,
        /// and the search ends there.
        /// </summary>
        private void UpdateDragCursorElement(TreeViewItem treeViewItem, Point cursorPoint, ref int changeCursor, ref bool canMoveToElement)
        {
            // The linked root's header is never a target, because GetCanBeChild refuses anything
            // placed directly under it.
            if (treeViewItem == TreeViewItem_Forms1)
            {
                GeneralTransform trans = ((Button)TreeViewItem_Forms1.Header).TransformToAncestor(Canvas);
                Point relativeLocation = trans.Transform(new Point(0, 0));

                // A header that has scrolled below the canvas's visible height is ignored, so
                // hidden items are never hit-tested.
                if (relativeLocation.Y < Canvas.ActualHeight &&
                    cursorPoint.X > relativeLocation.X &&
                    cursorPoint.X < relativeLocation.X + ((Button)TreeViewItem_Forms1.Header).ActualWidth &&
                    cursorPoint.Y > relativeLocation.Y &&
                    cursorPoint.Y < relativeLocation.Y + ((Button)TreeViewItem_Forms1.Header).ActualHeight)
                {
                    // The return stops the walk, so no child below the linked root is tested once
                    // its header has been hit.
                    changeCursor = 2;
                    canMoveToElement = false;
                    return;
                }
            }
            else if (treeViewItem == TreeViewItem_Forms2)
            {
                GeneralTransform trans = ((Button)TreeViewItem_Forms2.Header).TransformToAncestor(Canvas);
                Point relativeLocation = trans.Transform(new Point(0, 0));

                if (relativeLocation.Y < Canvas.ActualHeight &&
                    cursorPoint.X > relativeLocation.X &&
                    cursorPoint.X < relativeLocation.X + ((Button)TreeViewItem_Forms2.Header).ActualWidth &&
                    cursorPoint.Y > relativeLocation.Y &&
                    cursorPoint.Y < relativeLocation.Y + ((Button)TreeViewItem_Forms2.Header).ActualHeight)
                {
                    // The main form cannot be dropped on the unlinked root, so the cursor shows
                    // "No" for it. Any other form gets the hand cursor and a valid target.
                    if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(GetElementObject(CurrentDragButton).Form.FormNo) == true)
                    {
                        changeCursor = 2;
                        canMoveToElement = false;
                        return;
                    }
                    else
                    {
                        // This branch does not set LastValidDraggingElement. A drop on the
                        // unlinked root is resolved in EndDrag by checking the root's bounds.
                        changeCursor = 1;
                        canMoveToElement = true;
                        return;
                    }
                }
            }
            else
            {
                // An ordinary element's header is a StackPanel whose first child is the form
                // button, so the hit test uses that button's position and size.
                GeneralTransform trans = ((Button)((StackPanel)treeViewItem.Header).Children[0]).TransformToAncestor(Canvas);
                Point relativeLocation = trans.Transform(new Point(0, 0));

                if (relativeLocation.Y < Canvas.ActualHeight &&
                    cursorPoint.X > relativeLocation.X &&
                    cursorPoint.X < relativeLocation.X + GetButton(treeViewItem).ActualWidth &&
                    cursorPoint.Y > relativeLocation.Y &&
                    cursorPoint.Y < relativeLocation.Y + GetButton(treeViewItem).ActualHeight)
                {
                    // The cursor starts as No and is raised to Hand only if at least one dragged
                    // element may become a child of this element.
                    changeCursor = 2;
                    canMoveToElement = false;

                    // A target is accepted if at least one of the dragged elements may become its
                    // child. EndDrag later moves only the elements that pass the same check.
                    for (int i = 0; i < DragElements.Count; i++)
                    {
                        if (GetCanBeChild(
                            (TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent,
                            treeViewItem) == true)
                        {
                            changeCursor = 1;
                            LastValidDraggingElement = treeViewItem;
                            canMoveToElement = true;
                            return;
                        }
                    }

                    // A header hit without a valid drop still ends the search, so the children
                    // under this element are not tested.
                    return;
                }
            }

            // Only containers that have been generated are visited. ContainerFromIndex returns
            // null for items whose container does not exist yet, so those items are skipped.
            if (treeViewItem.IsExpanded == true)
            {
                int count = treeViewItem.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    // Each container is fetched from the generator instead of from Items, because
                    // the hit test needs the generated TreeViewItem and its position.
                    var child = treeViewItem.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem;
                    if (child != null)
                    {
                        UpdateDragCursorElement(child, cursorPoint, ref changeCursor, ref canMoveToElement);
                    }
                }
            }
        }

        /// <summary>
        /// Resizes the outer canvas and the page canvas so the scrollable area ends just below the
        /// last visible element of the unlinked tree.
        /// </summary>
        private void UpdateCanvasHeight()
        {
            // A FormNo of 0 skips resizing, so this step runs only while a form is bound.
            if (FormNo == 0)
            {
                return;
            }

            // Only the unlinked root is measured, so the height follows where that tree ends.
            TreeViewItem lastVisible = null;
            TreeViewItem formsRoot = TreeViewItem_Forms2;
            P_BILAGEHANTERARE.GetLastVisibleElementOfParent(formsRoot, ref lastVisible);

            // An empty unlinked tree falls back to measuring the root itself.
            if (lastVisible == null)
            {
                lastVisible = formsRoot;
            }
            
            // The position is measured against the outer canvas first, then laid out and measured
            // again against the page canvas, because the two canvases use different coordinate
            // spaces.
            GeneralTransform trans = lastVisible.TransformToAncestor(MainScreen_Canvas);
            Point relativeLocation = trans.Transform(new Point(0, 0));

            // The canvas is sized to the bottom of the last visible unlinked item plus a 25-pixel
            // margin, and never below resizeYMinimum. For example, Y 800 plus a height of 30 gives
            // 855.
            MainScreen_Canvas.Height = Math.Max(relativeLocation.Y + lastVisible.ActualHeight + 25, resizeYMinimum);
            // Layout is updated here so the second transform sees the outer canvas at its new
            // size.
            MainScreen_Canvas.UpdateLayout();

            trans = lastVisible.TransformToAncestor(Canvas);
            relativeLocation = trans.Transform(new Point(0, 0));
            // The page canvas gets the same formula, margin and minimum, measured in its own
            // coordinates.
            Canvas.Height = Math.Max(relativeLocation.Y + lastVisible.ActualHeight + 25, resizeYMinimum);
            Canvas.UpdateLayout();
        }

        /// <summary>
        /// Adds one element for each qualifying form in model order, putting it in the linked or
        /// unlinked root by CheckLinkedForms. Every element is added at root level. This method
        /// creates no nesting.
        /// </summary>
        private void CreateTreeFromForms()
        {
            TreeViewItem newitem;

            for (int f = 0; f < FormModel.Formlist.Count; f++)
            {
                Form form = FormModel.Formlist[f] as Form;

                if (CoreInfo.ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 &&
                    IncludeInFormManager(form.FormNo) &&
                    IncludeInTree(form.FormNo))
                {
                    string text = GetText(form);
                    string name = text + GetNameFromForm(form.FormNo, form.MultNo, FormModel);

                    newitem = CreateNewElement(
                        name,
                        text,
                        WinSkattMain.Instance.GetPrintForm(
                            form.FormNo,
                            form.EnclNoInternal),
                        form);

                    if (CheckLinkedForms(form))
                    {
                        TreeViewItem_Forms1.Items.Add(newitem);
                    }
                    else
                    {
                        TreeViewItem_Forms2.Items.Add(newitem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for the form numbers listed. Every other number, including 0, is left
        /// out of both trees, and this static check is also used during refresh and removal.
        /// </summary>
        public static bool IncludeInTree(long formNo)
        {
            switch (formNo)
            {
                case 335:
                case 337:
                case 338:
                case 339:
                case 380:
                case 400:
                case 409:
                case 410:
                case 411:
                case 412:
                case 414:
                case 415:
                case 416:
                case 417:
                case 420:
                case 421:
                case 422:
                case 423:
                case 424:
                case 426:
                case 430:
                case 440:
                case 661:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds a tree element by copying properties from the detached template. The first
        /// argument is the text shown on the button and sets its width, and the second is stored in
        /// ElementObject.Name. The button gets its handlers here, and its Tag holds the form and
        /// the print flag.
        /// </summary>
        private TreeViewItem CreateNewElement(string text, string name, bool print, CoreFormModel.Form form)
        {
            // The template button supplies the control template, size and content layout that
            // every element copies.
            Button relElement = ((StackPanel)TreeViewItem_DefaultElement.Header).Children[0] as Button;
            TreeViewItem newitem = new TreeViewItem();
            newitem.ItemContainerStyle = TreeViewItem_DefaultElement.ItemContainerStyle;
            newitem.Margin = TreeViewItem_DefaultElement.Margin;
            // New elements start expanded, because UpdateLines draws lines only under expanded
            // items that have children.
            newitem.IsExpanded = true;

            // The header is a StackPanel holding one button. GetButton, the hit tests and the drag
            // code all rely on this header → button layout.
            newitem.Header = new StackPanel();
            StackPanel itemHeader = ((StackPanel)newitem.Header);
            itemHeader.Children.Add(new Button());
            itemHeader.Orientation = ((StackPanel)TreeViewItem_DefaultElement.Header).Orientation;
            itemHeader.HorizontalAlignment = ((StackPanel)TreeViewItem_DefaultElement.Header).HorizontalAlignment;
            itemHeader.Height = ((StackPanel)TreeViewItem_DefaultElement.Header).Height;
            itemHeader.Width = ((StackPanel)TreeViewItem_DefaultElement.Header).Width;

            ((Button)itemHeader.Children[0]).Tag = new ElementObject();
            ((Button)itemHeader.Children[0]).Template = relElement.Template;
            ((Button)itemHeader.Children[0]).Height = relElement.Height;
            ((Button)itemHeader.Children[0]).Width = relElement.Width;
            ((Button)itemHeader.Children[0]).MouseDoubleClick += new MouseButtonEventHandler(GoToForm);
            ((Button)itemHeader.Children[0]).PreviewMouseLeftButtonDown += new MouseButtonEventHandler(StartDrag);
            ((Button)itemHeader.Children[0]).PreviewMouseLeftButtonUp += new MouseButtonEventHandler(EndDrag);
            ((Button)itemHeader.Children[0]).Click += new RoutedEventHandler(Element_Click);
            ((Button)itemHeader.Children[0]).ContextMenu = new ContextMenu();
            ((Button)itemHeader.Children[0]).ContextMenuOpening += new ContextMenuEventHandler(ContextMenuInitialize);

            ((ElementObject)((Button)itemHeader.Children[0]).Tag).Type = relElement.Tag.ToString();
            ((ElementObject)((Button)itemHeader.Children[0]).Tag).Name = name;
            ((ElementObject)((Button)itemHeader.Children[0]).Tag).Mark_Print = print;
            ((ElementObject)((Button)itemHeader.Children[0]).Tag).Form = form;
            ((ElementObject)((Button)itemHeader.Children[0]).Tag).Is_Selected = false;

            ((Button)itemHeader.Children[0]).Content = new StackPanel();
            ((StackPanel)((Button)itemHeader.Children[0]).Content).Background = ((StackPanel)relElement.Content).Background;
            ((StackPanel)((Button)itemHeader.Children[0]).Content).Orientation = ((StackPanel)relElement.Content).Orientation;
            ((StackPanel)((Button)itemHeader.Children[0]).Content).Height = ((StackPanel)relElement.Content).Height;
            // Text under 30 characters gets a fixed width of 200. Longer text uses the template's
            // width.
            if (text.Length < 30)
            {
                ((StackPanel)((Button)itemHeader.Children[0]).Content).Width = 200;
            }
            else
            {
                ((StackPanel)((Button)itemHeader.Children[0]).Content).Width = ((StackPanel)relElement.Content).Width;
            }
            ((StackPanel)((Button)itemHeader.Children[0]).Content).HorizontalAlignment = ((StackPanel)relElement.Content).HorizontalAlignment;

            // The template's content panel must hold a TextBlock as its first child. Its alignment
            // and margin are copied onto the new text.
            TextBlock templateText = ((StackPanel)relElement.Content).Children[0] as TextBlock;
            TextBlock defaultText = new TextBlock();
            defaultText.Text = text;
            // The font is set to Arial here and not copied from the template.
            defaultText.FontFamily = new FontFamily("Arial");
            defaultText.HorizontalAlignment = templateText.HorizontalAlignment;
            defaultText.VerticalAlignment = templateText.VerticalAlignment;
            defaultText.Margin = templateText.Margin;
            ((StackPanel)((Button)itemHeader.Children[0]).Content).Children.Add(defaultText);
            ((Button)itemHeader.Children[0]).Cursor = Cursors.Hand;

            // Messages are set up after the Tag is filled, because they read the ElementObject.
            InitializeMessages(((Button)((StackPanel)newitem.Header).Children[0]));

            return newitem;
        }

        /// <summary>
        /// Makes a half-transparent ghost of templateButton on the page canvas and adds it to
        /// DragElements. The ghost keeps a link to the real button, which EndDrag uses to find the
        /// real tree item.
        /// </summary>
        private void CreateNewDragElement(Button templateButton, MouseEventArgs e)
        {
            // The ghost's panel copies the template element's header layout, so it matches the
            // size of a real element.
            DragElement newelement = new DragElement();
            newelement.stackPanel = new StackPanel();
            StackPanel dragStackPanel = newelement.stackPanel;
            dragStackPanel.Children.Add(new Button());
            dragStackPanel.Orientation = ((StackPanel)TreeViewItem_DefaultElement.Header).Orientation;
            dragStackPanel.HorizontalAlignment = ((StackPanel)TreeViewItem_DefaultElement.Header).HorizontalAlignment;
            dragStackPanel.Height = ((StackPanel)TreeViewItem_DefaultElement.Header).Height;
            dragStackPanel.Width = ((StackPanel)TreeViewItem_DefaultElement.Header).Width;

            // realbutton is the real button in the tree. Its Parent.Parent is the TreeViewItem
            // that EndDrag moves.
            newelement.realbutton = templateButton;
            newelement.button = (Button)dragStackPanel.Children[0];
            newelement.button.Template = templateButton.Template;
            // The ghost is not focusable, so creating it cannot change keyboard focus. A change in
            // focus would fire the main window's IsKeyboardFocusWithinChanged handler and cancel
            // the drag.
            newelement.button.Focusable = false;
            // Only the form is copied into the new Tag. InitializeMessages below reads the form
            // through it.
            newelement.button.Tag = new ElementObject();
            newelement.button.Height = templateButton.Height;
            newelement.button.Width = templateButton.Width;
            ((ElementObject)newelement.button.Tag).Form = ((ElementObject)templateButton.Tag).Form;

            newelement.button.Content = new StackPanel();
            ((StackPanel)newelement.button.Content).Background = ((StackPanel)templateButton.Content).Background;
            ((StackPanel)newelement.button.Content).Orientation = ((StackPanel)templateButton.Content).Orientation;
            ((StackPanel)newelement.button.Content).Height = ((StackPanel)templateButton.Content).Height;
            ((StackPanel)newelement.button.Content).Width = ((StackPanel)templateButton.Content).Width;
            ((StackPanel)newelement.button.Content).HorizontalAlignment = ((StackPanel)templateButton.Content).HorizontalAlignment;

            TextBlock templateText = ((StackPanel)templateButton.Content).Children[0] as TextBlock;
            TextBlock defaultText = new TextBlock();
            // The ghost shows the same text as the real button, but its font is not set to Arial
            // here.
            defaultText.Text = templateText.Text;
            defaultText.HorizontalAlignment = templateText.HorizontalAlignment;
            defaultText.VerticalAlignment = templateText.VerticalAlignment;
            defaultText.Margin = templateText.Margin;
            ((StackPanel)newelement.button.Content).Children.Add(defaultText);

            // The ghost button must not take hit tests. If it did, it would catch the mouse-up and
            // any hover checks that should reach the tree underneath.
            newelement.button.IsHitTestVisible = false;

            // The ghost gets the same message setup as the real button, so it looks like the
            // element being dragged.
            InitializeMessages(newelement.button);

            // The panel holds only the button at this point, so the loop gives it 0.5 opacity. The
            // Image branch applies only if the panel holds an image.
            for (int i = 0; i < newelement.stackPanel.Children.Count; i++)
            {
                object element = newelement.stackPanel.Children[i];
                if (element.GetType() == typeof(Button))
                {
                    ((Button)newelement.stackPanel.Children[i]).Opacity = 0.5;
                }
                else if (element.GetType() == typeof(Image))
                {
                    ((Image)newelement.stackPanel.Children[i]).Opacity = 0.5;
                }
            }

            
            // The ghost is added to the canvas before the offset is computed below.
            Canvas.Children.Add(newelement.stackPanel);

            // The offset is each selected button's distance from the pressed button, so a
            // multi-element drag keeps the same layout as in the tree.
            GeneralTransform trans = CurrentDragButton.TransformToAncestor(Canvas);
            Point relativeLocation = trans.Transform(new Point(0, 0));
            trans = templateButton.TransformToAncestor(Canvas);
            Point relativeLocation2 = trans.Transform(new Point(0, 0));

            newelement.offset = new Point(relativeLocation2.X - relativeLocation.X, relativeLocation2.Y - relativeLocation.Y);

            // The position is the cursor, plus StartDragMousePosition, plus this ghost's offset.
            // For example, a cursor at (300, 200), a StartDragMousePosition of (-20, -10) and an
            // offset of (0, 40) put the ghost at left 280 and top 230.
            Canvas.SetLeft(newelement.stackPanel, e.GetPosition(Canvas).X + StartDragMousePosition.X + newelement.offset.X);
            Canvas.SetTop(newelement.stackPanel, e.GetPosition(Canvas).Y + StartDragMousePosition.Y + newelement.offset.Y);

            // UpdateDrag moves every entry in this list on each mouse move, and EndDrag reads the
            // same list.
            DragElements.Add(newelement);
        }

        /// <summary>
        /// Marks every element under parent as not selected, recursively. A null parent is ignored,
        /// so it can be called before a root exists.
        /// </summary>
        private void ClearAllSelectedElements(TreeViewItem parent)
        {
            if (parent != null)
            {
                for (int i = 0; i < parent.Items.Count; i++)
                {
                    TreeViewItem item = (TreeViewItem)parent.Items[i];

                    // Deselecting clears both the Is_Selected flag and the button's Uid.
                    SetElementSelected(item, false);

                    // This repeats the same recursive call once for each child. The result is the
                    // same as a single call, only slower.
                    for (int j = 0; j < item.Items.Count; j++)
                    {
                        ClearAllSelectedElements(item);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every selected form except main forms, adding one undo entry for each form. No
        /// confirmation is asked here, because the Mul_Del command asks before calling this.
        /// </summary>
        public void DeleteSelectedElements()
        {
            // The selected list is built in tree order, with the linked tree first.
            List<TreeViewItem> selected = new List<TreeViewItem>();
            GetSelectedElements(TreeViewItem_Forms1, ref selected);
            GetSelectedElements(TreeViewItem_Forms2, ref selected);
            // Deleting in reverse order handles deeper or later elements first, so the earlier
            // entries in the list are still in place when their turn comes.
            selected.Reverse();

            for (int i = 0; i < selected.Count; i++)
            {

                ElementObject element = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(selected[i]));
                CoreFormModel.Form form = element.Form;

                // Main forms are skipped without a message, so a mixed selection deletes only the
                // other forms.
                if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(form.FormNo))
                {
                    continue;
                }

                // All fields of every page are copied before deleting, so the undo entry can
                // rebuild the form's contents.
                object currentCommand = new List<WinSkattEventManager.SavedPageOfForm>();

                // save all pages in the form;
                long currentPage = form.GetFirstPageNo();
                CoreFormModel.Page p;
                WinSkattEventManager.SavedPageOfForm tmpPage;
                // Pages are walked through GetNextPageNo until it returns 0. A page number that
                // has no page still gets an entry with no fields, so its page number is kept.
                while (currentPage != 0)
                {
                    p = form.GetPage(currentPage);

                    tmpPage = new WinSkattEventManager.SavedPageOfForm();

                    if (p != null)
                    {
                        for (int f = 0; f < p.FieldList.Count; f++)
                        {
                            // Each saved field is a new Field built from the model's field.
                            tmpPage.fields.Add(new CoreFormModel.Field(p.FieldList[f] as CoreFormModel.Field));
                        }
                    }
                    tmpPage.pageNo = currentPage;

                    currentPage = form.GetNextPageNo(currentPage);

                    ((List<WinSkattEventManager.SavedPageOfForm>)currentCommand).Add(tmpPage);
                }


                // The tree object records the form number, done state, link, mult number, both
                // enclosure numbers and print flag. Together with the saved pages, these make up
                // the Tree_Delete undo entry.
                FormTree_Object t = new FormTree_Object(form.FormNo, form.Finished, form.Link, form.MultNo, form.EnclNoInternal, form.EnclNoExternal, (bool)WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal));
                WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Delete, new TreeDelete_Value(t,
                (List<WinSkattEventManager.SavedPageOfForm>)currentCommand)));

                // The undo entry is added before the form is deleted, while its data can still be
                // read.
                WinSkattMain.Instance.DeleteForm(
                    P_BILAGEHANTERARE.GetElementObject(
                        P_BILAGEHANTERARE.GetButton(
                            selected[i])).Form.FormNo,
                            P_BILAGEHANTERARE.GetElementObject(
                        P_BILAGEHANTERARE.GetButton(
                            selected[i])).Form.MultNo,
                            false);


                // The worksheet tab for this form and mult is removed along with the form.
                WinSkattMain.Instance.DeleteTabItemToWorksheet(
                    form.FormNo,
                    form.MultNo);

                // Children are moved out of the element until it is empty, so deleting a parent
                // returns its children to the root trees instead of deleting them with it.
                while (((TreeViewItem)((StackPanel)P_BILAGEHANTERARE.GetButton(
                    selected[i]).Parent).Parent).Items.Count > 0)
                {
                    DisconnectChildren(
                        (TreeViewItem)((StackPanel)P_BILAGEHANTERARE.GetButton(
                        selected[i]).Parent).Parent,
                        selected[i].Items.IndexOf(
                        GetFirstParentOfItem(
                        (TreeViewItem)((StackPanel)P_BILAGEHANTERARE.GetButton(
                        selected[i]).Parent).Parent)));
                }

                // The element is removed only once it is empty, so none of its children are
                // removed with it.
                RemoveElement(
                    (TreeViewItem)((StackPanel)P_BILAGEHANTERARE.GetButton(
                    selected[i]).Parent).Parent);
            }

            selected.Clear();

            // Layout is updated first, so the text and line updates after it read the new
            // positions.
            Canvas.UpdateLayout();
            UpdateText(TreeViewItem_Forms1);
            UpdateText(TreeViewItem_Forms2);
            DestroyLines();
            UpdateLines();

            UpdateContextPanels();
        }

        /// <summary>
        /// Moves one element out of its parent into a root, with its subtree going along with it.
        /// Linked forms go to preferedPlace in the linked root, and others go to the end of the
        /// unlinked root.
        /// </summary>
        public void DisconnectChild(TreeViewItem child, int preferedPlace)
        {
            // As in DisconnectChildren, an index not found (-1) puts the form at the top.
            if (preferedPlace == -1)
            {
                preferedPlace = 0;
            }

            // All links are removed first, so CheckLinkedForms sends the child to the unlinked
            // tree unless it still counts as linked some other way.
            GetElementObject(GetButton(child)).Form.RemoveAllLinks();
            ((TreeViewItem)child.Parent).Items.Remove(child);
            // The form is read after its links were removed, so CheckLinkedForms sees the state
            // without links.
            ElementObject target = GetElementObject(GetButton(child));
            CoreFormModel.Form form = target.Form;

            if (CheckLinkedForms(form))
            {
                // Linked forms are inserted at the preferred index, which keeps them near their
                // old place. Unlinked forms are added at the end.
                TreeViewItem_Forms1.Items.Insert(preferedPlace, child);
            }
            else
            {
                TreeViewItem_Forms2.Items.Add(child);
            }

            // Messages are refreshed in both trees, because the move can change which tree the
            // element is in.
            UpdateMessages(TreeViewItem_Forms1);
            UpdateMessages(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Moves the children of parent into the roots, with their own subtrees flattened first.
        /// For example, with children A, B and C, one call moves A and C and leaves B, and the next
        /// call moves B.
        /// </summary>
        public void DisconnectChildren(TreeViewItem parent, int preferedPlace)
        {
            // If IndexOf found nothing it returns -1, which is changed to 0 so Insert does not
            // throw.
            if (preferedPlace == -1)
            {
                preferedPlace = 0;
            }

            for (int i = 0; i < parent.Items.Count; i++)
            {
                // Each child must be a TreeViewItem with an element button, because its form is
                // read through GetButton.
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                GetElementObject(GetButton(item)).Form.RemoveAllLinks();

                // Grandchildren are disconnected before this item is removed, so the whole subtree
                // ends up flattened into the root trees.
                DisconnectChildren(item, preferedPlace);
                // Removing the current item shifts the ones after it down, so the next sibling
                // moves to index i and the increment skips it. Callers loop until the parent is
                // empty.
                parent.Items.Remove(item);
                CoreFormModel.Form form = GetElementObject(GetButton(item)).Form;

                if (CheckLinkedForms(form))
                {
                    // Every linked item goes in at the same index, so items moved later end up
                    // above the ones moved earlier. preferedPlace must not be larger than the
                    // root's item count, or Insert throws.
                    TreeViewItem_Forms1.Items.Insert(preferedPlace, item);
                }
                else
                {
                    TreeViewItem_Forms2.Items.Add(item);
                }

                // SortObjects runs after each single move, so it runs once per moved item.
                SortObjects();

                UpdateMessages(TreeViewItem_Forms1);
                UpdateMessages(TreeViewItem_Forms2);
            }
        }

        /// <summary>
        /// Sets or clears the selection mark on one element. Passing one of the two roots clears
        /// the whole tree under it instead.
        /// </summary>
        public void SetElementSelected(TreeViewItem element, bool selected = true)
        {
            if (selected == true)
            {
                // Root items have a plain Button header with no ElementObject, so only form
                // elements can be marked selected. Selecting a root instead clears every item
                // under it.
                if (element.Header.GetType() != typeof(Button) &&
                    GetButton(element).Tag.GetType() == typeof(ElementObject))
                {
                    GetElementObject(GetButton(element)).Is_Selected = selected;
                    // The Uid is set to "selected" alongside Is_Selected, which suggests the
                    // button template reads it to draw the selection.
                    GetButton(element).Uid = "selected";
                }
            }
            else
            {
                if (element.Header.GetType() != typeof(Button) &&
                    GetButton(element).Tag.GetType() == typeof(ElementObject))
                {
                    GetElementObject(GetButton(element)).Is_Selected = selected;
                    // Clearing the selection also empties the Uid, which is the value set when the
                    // element is selected.
                    GetButton(element).Uid = "";
                }
            }

            if (TreeViewItem_Forms1 == element)
            {
                ClearAllSelectedElements(TreeViewItem_Forms1);
            }
            if (TreeViewItem_Forms2 == element)
            {
                ClearAllSelectedElements(TreeViewItem_Forms2);
            }
        }

        /// <summary>
        /// Selects every element between from and to in tree order, and sets MainForm if either end
        /// holds the main form. Existing selections are kept, so callers clear them first when
        /// needed.
        /// </summary>
        public void SetElementsSelected(TreeViewItem from, TreeViewItem to)
        {
            bool foundFrom = false;
            bool foundTo = false;

            // Both found flags are reset before the second tree, so a range is looked up within
            // each tree on its own.
            SetElementsSelected(from, to, TreeViewItem_Forms1, ref foundFrom, ref foundTo);
            foundFrom = false;
            foundTo = false;
            SetElementsSelected(from, to, TreeViewItem_Forms2, ref foundFrom, ref foundTo);

            // Only the two ends decide MainForm. A main form in the middle of the range does not
            // set it.
            if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(
                GetElementObject(GetButton(from)).Form.FormNo) ||
                CoreInfo.ApplicationInfo.FormInfo.IsMainForm(
                GetElementObject(GetButton(to)).Form.FormNo))
            {
                MainForm = true;
            }
            else
            {
                MainForm = false;
            }
        }

        /// <summary>
        /// Walks parent in pre-order and selects items from the first endpoint seen until both
        /// endpoints have been met. It returns true when the range is complete, and every recursion
        /// level stops. For example, with order A, B, C, D, from C and to A, it selects A, B and C.
        /// </summary>
        private bool SetElementsSelected(TreeViewItem from, TreeViewItem to, TreeViewItem parent, ref bool foundFrom, ref bool foundTo)
        {
            if (parent != null)
            {
                if (from == parent)
                {
                    foundFrom = true;
                }
                if (to == parent)
                {
                    foundTo = true;
                }

                for (int i = 0; i < parent.Items.Count; i++)
                {
                    TreeViewItem item = (TreeViewItem)parent.Items[i];

                    if (from == item)
                    {
                        foundFrom = true;
                    }
                    if (to == item)
                    {
                        foundTo = true;
                    }
                    // Items are selected from the first endpoint found until both endpoints have
                    // been seen, in tree order, so the range works whichever end was clicked
                    // first.
                    if (foundFrom == true || foundTo == true)
                    {
                        SetElementSelected(item);
                    }

                    if (to == item || from == item)
                    {
                        if (foundFrom == true)
                        {
                            if (foundTo == true)
                            {
                                return true;
                            }
                        }
                    }

                    // Children are visited right after their parent item, so selected descendants
                    // fall inside the range in the same order they are shown.
                    bool quit = SetElementsSelected(from, to, item, ref foundFrom, ref foundTo);
                    if (quit == true)
                    {
                        return true;
                    }
                }
            }
            // Both endpoints were not met under this parent, so the caller keeps walking.
            return false;
        }

        /// <summary>
        /// Adds the counts from both trees, so a selection spread across the two trees is counted
        /// in full.
        /// </summary>
        public int GetNumberOfElementsSelected()
        {
            int num = 0;
            GetNumberOfElementsSelected(TreeViewItem_Forms1, ref num);
            GetNumberOfElementsSelected(TreeViewItem_Forms2, ref num);
            return num;
        }

        /// <summary>
        /// Static, so ResetPage2 can call it. Both line canvases must still be set, because both
        /// are read without a null check.
        /// </summary>
        public static void DestroyLines()
        {
            // The index is stepped back after each removal so the element that slides into slot i
            // is still checked. Only Path children are removed, and the canvas's other children
            // stay.
            for (int i = 0; i < LineCanvas1.Children.Count; i++)
            {
                // The exact type is compared, so only Path objects are removed. Other elements in
                // the line canvas stay.
                if (LineCanvas1.Children[i].GetType() == typeof(Path))
                {
                    LineCanvas1.Children.RemoveAt(i--);
                }
            }
            for (int i = 0; i < LineCanvas2.Children.Count; i++)
            {
                if (LineCanvas2.Children[i].GetType() == typeof(Path))
                {
                    LineCanvas2.Children.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Draws the connector lines for both trees. Each tree gets its own shift, computed from
        /// how far its root has moved since startup.
        /// </summary>
        public void UpdateLines()
        {
            // The root's position inside its own tree view is compared with the saved startup
            // position.
            GeneralTransform trans = TreeViewItem_Forms1.TransformToAncestor(TreeView1);
            Point relativeLocation = trans.Transform(new Point(0, 0));
            Point offset = new Point();
            // StartupFirstElementOffset minus the current position of the root gives how far the
            // tree has moved since startup. Every line is drawn shifted by this amount so it stays
            // aligned with the buttons.
            offset.X = StartupFirstElementOffset.X - relativeLocation.X;
            offset.Y = StartupFirstElementOffset.Y - relativeLocation.Y;
            // The linked tree's lines go on LineCanvas1. The unlinked tree is drawn next with its
            // own offset onto LineCanvas2.
            UpdateLines(TreeViewItem_Forms1, offset, BlanketTree.Kopplade);

            trans = TreeViewItem_Forms2.TransformToAncestor(TreeView2);
            relativeLocation = trans.Transform(new Point(0, 0));
            offset.X = StartupFirstElementOffset.X - relativeLocation.X;
            offset.Y = StartupFirstElementOffset.Y - relativeLocation.Y;
            UpdateLines(TreeViewItem_Forms2, offset, BlanketTree.Okopplade);
        }

        /// <summary>
        /// Draws the connector lines below the given element and its expanded children
        /// </summary>
        private void UpdateLines(TreeViewItem rootElement, Point offset, BlanketTree tree)
        {
            // trans stays null only if the tree value is neither of the two enum values. Each
            // known case either assigns it or returns.
            GeneralTransform trans = null;

            if (tree == BlanketTree.Kopplade)
            {
                // IsAncestorOf tests the visual tree, so an element that is not in its tree view's
                // visual tree gets no lines.
                if (TreeView1.IsAncestorOf(rootElement) == true)
                {
                    trans = rootElement.TransformToAncestor(TreeView1);
                }
                else if (TreeViewItem_Forms1.IsAncestorOf(rootElement) == true)
                {
                    trans = rootElement.TransformToAncestor(TreeViewItem_Forms1);
                }
                else
                {
                    return;
                }
            }
            else if (tree == BlanketTree.Okopplade)
            {
                if (TreeView2.IsAncestorOf(rootElement) == true)
                {
                    trans = rootElement.TransformToAncestor(TreeView2);

                }
                else if (TreeViewItem_Forms2.IsAncestorOf(rootElement) == true)
                {
                    trans = rootElement.TransformToAncestor(TreeViewItem_Forms2);

                }
                else
                {
                    return;
                }
            }

            // OuterLineTranslate moves the point from the element's top-left to where the vertical
            // connector starts.
            Point relativeLocation = trans.Transform(new Point(0, 0));
            relativeLocation.X += OuterLineTranslate.X;
            relativeLocation.Y += OuterLineTranslate.Y;

            // A collapsed element draws nothing, and none of its descendants draw lines either,
            // because this method does not recurse into it.
            if (rootElement.IsExpanded && rootElement.Items.Count > 0)
            {
                CreateLines(relativeLocation, rootElement, offset, tree);

                for (int i = 0; i < rootElement.Items.Count; i++)
                {
                    TreeViewItem item = (TreeViewItem)rootElement.Items[i];

                    // The recursion follows only expanded children that have children of their
                    // own.
                    if (item.IsExpanded && item.Items.Count > 0)
                    {
                        UpdateLines(item, offset, tree);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one vertical line from parentPoint down to the row of the last child, then one
        /// horizontal stub to each child. Every path is added to the line canvas of the given tree,
        /// shifted by offset.
        /// </summary>
        private void CreateLines(Point parentPoint, TreeViewItem parentElement, Point offset, BlanketTree tree)
        {
            Path item = CreateNewLine();

            GeneralTransform trans = null;
            // The last child fixes how long the vertical line is. parentElement must have at least
            // one child, which UpdateLines checks before calling.
            TreeViewItem parentTarget = ((TreeViewItem)parentElement.Items[parentElement.Items.Count - 1]);
            if(tree == BlanketTree.Kopplade)
            {
                if(TreeView1.IsAncestorOf(parentTarget) == true)
                {
                    trans = parentTarget.TransformToAncestor(TreeView1);
                }
                else if(TreeViewItem_Forms1.IsAncestorOf(parentTarget) == true)
                {
                    trans = parentTarget.TransformToAncestor(TreeViewItem_Forms1);
                }
                else
                {
                    return;
                }
            }
            else if(tree == BlanketTree.Okopplade)
            {
                if(TreeView2.IsAncestorOf(parentTarget) == true)
                {
                    trans = parentTarget.TransformToAncestor(TreeView2);
                }
                else if(TreeViewItem_Forms2.IsAncestorOf(parentTarget) == true)
                {
                    trans = parentTarget.TransformToAncestor(TreeViewItem_Forms2);
                }
                else
                {
                    return;
                }
            }

            // InnerLineTranslate moves the point from the child's top-left to where its stub meets
            // it.
            Point relativeLocation = trans.Transform(new Point(0, 0));
            relativeLocation.X += InnerLineTranslate.X;
            relativeLocation.Y += InnerLineTranslate.Y;

            item.Width = item.StrokeThickness;
            // The vertical line is shifted left by half its thickness so it is centred on the
            // parent's X. Its height reaches to the last child's row plus half a thickness, so it
            // meets that child's horizontal stub.
            relativeLocation.X -= item.Width * 0.5;
            // For example, with a parent Y of 10, a last-child Y of 130 and a thickness of 2, the
            // height is 130 - 10 + 1 = 121.
            item.Height = relativeLocation.Y - parentPoint.Y + (item.Width * 0.5);

            if (tree == BlanketTree.Kopplade)
            {
                LineCanvas1.Children.Add(item);
                // Adding offset keeps the lines aligned with buttons that have moved since the
                // startup position was recorded.
                Canvas.SetLeft(item, parentPoint.X + offset.X);
                Canvas.SetTop(item, parentPoint.Y + offset.Y);
                // The line is removed and added again so it ends up last among the canvas
                // children, after the Canvas.SetLeft and SetTop values are already set.
                LineCanvas1.Children.Remove(item);
                LineCanvas1.Children.Add(item);
            }
            else if (tree == BlanketTree.Okopplade)
            {
                LineCanvas2.Children.Add(item);
                Canvas.SetLeft(item, parentPoint.X + offset.X);
                Canvas.SetTop(item, parentPoint.Y + offset.Y);
                LineCanvas2.Children.Remove(item);
                LineCanvas2.Children.Add(item);
            }

            // Each child gets its own stub. Its position is measured against the whole tree view,
            // with no ancestor check.
            for (int i = 0; i < parentElement.Items.Count; i++)
            {
                if (tree == BlanketTree.Kopplade)
                {
                    trans = ((TreeViewItem)parentElement.Items[i]).TransformToAncestor(TreeView1);
                }
                else if (tree == BlanketTree.Okopplade)
                {
                    trans = ((TreeViewItem)parentElement.Items[i]).TransformToAncestor(TreeView2);
                }
                relativeLocation = trans.Transform(new Point(0, 0));
                relativeLocation.X += InnerLineTranslate.X;
                relativeLocation.Y += InnerLineTranslate.Y;

                item = CreateNewLine();
                // The horizontal stub spans from the parent's connector to the child's inner
                // translate point, so its width is the X difference. For example, a parent at X 10
                // and a child point at X 30 give a 20-wide stub.
                item.Width = relativeLocation.X - parentPoint.X;
                item.Height = item.StrokeThickness;
                // The stub's left edge is moved back by its width so it starts at the parent's
                // vertical line, and it is moved up by half its thickness so it is centred on the
                // child's row.
                relativeLocation.X -= item.Width;
                relativeLocation.Y -= (item.Height * 0.5);

                if (tree == BlanketTree.Kopplade)
                {
                    LineCanvas1.Children.Add(item);
                    // The stub's left and top, like the vertical line's, include the offset.
                    Canvas.SetLeft(item, relativeLocation.X + offset.X);
                    Canvas.SetTop(item, relativeLocation.Y + offset.Y);
                    LineCanvas1.Children.Remove(item);
                    LineCanvas1.Children.Add(item);
                }
                else if (tree == BlanketTree.Okopplade)
                {
                    LineCanvas2.Children.Add(item);
                    Canvas.SetLeft(item, relativeLocation.X + offset.X);
                    Canvas.SetTop(item, relativeLocation.Y + offset.Y);
                    LineCanvas2.Children.Remove(item);
                    LineCanvas2.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// Makes a connector path styled like the template. Data is assigned the template's
        /// geometry object, and the width and height set by the caller decide how large the line is
        /// drawn.
        /// </summary>
        private Path CreateNewLine()
        {
            Path newpath = new Path();
            newpath.Data = Path_DefaultElement.Data;
            newpath.Fill = Path_DefaultElement.Fill;
            newpath.Stretch = Path_DefaultElement.Stretch;
            newpath.Stroke = Path_DefaultElement.Stroke;
            newpath.StrokeThickness = Path_DefaultElement.StrokeThickness;
            newpath.StrokeEndLineCap = Path_DefaultElement.StrokeEndLineCap;
            newpath.StrokeStartLineCap = Path_DefaultElement.StrokeStartLineCap;
            // A z-index of -1 keeps the connector lines behind the form buttons.
            newpath.SetValue(Canvas.ZIndexProperty, -1);
            return newpath;
        }

        /// <summary>
        /// Returns true if either tree has at least one element marked for printing. Both trees are
        /// searched even when the first one already has a mark.
        /// </summary>
        private bool CheckIfMarkedToPrint()
        {
            bool forms1Marked = CheckIfMarkedToPrint(TreeViewItem_Forms1);
            bool forms2Marked = CheckIfMarkedToPrint(TreeViewItem_Forms2);

            if(forms1Marked == true || forms2Marked == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets markerade blanketter from tree
        /// </summary>
        public List<CoreFormModel.Form> GetFormsToPrint(bool getAllForms)
        {
            // The linked tree is collected first and then the unlinked tree, so forms are printed
            // in that order. getAllForms is passed on to the tree walk unchanged.
            List<CoreFormModel.Form> returnList = new List<CoreFormModel.Form>();

            GetTreeViewFormsToPrint(TreeViewItem_Forms1, ref returnList, getAllForms);
            GetTreeViewFormsToPrint(TreeViewItem_Forms2, ref returnList, getAllForms);
            return returnList;
        }

        /// <summary>
        /// Prints the marked forms on paper.
        /// </summary>
        public void PrintMarkedForms()
        {
            PrintMarkedForms(true);
        }

        /// <summary>
        /// Collects only the marked forms and prints them, on paper or not as printToPaper says.
        /// </summary>
        public void PrintMarkedForms(bool printToPaper)
        {
            List<CoreFormModel.Form> forms = new List<CoreFormModel.Form>();
            bool getAllForms = false;
            forms = GetFormsToPrint(getAllForms);
            WinSkattMain.Instance.Print(forms, printToPaper, false, false);
            // The list passed to Print is emptied afterwards.
            forms.Clear();
        }

        /// <summary>
        /// Prints every form in both trees on paper.
        /// </summary>
        public void PrintAllForms()
        {
            PrintAllForms(true);
        }

        /// <summary>
        /// Same as PrintMarkedForms except that getAllForms is true.
        /// </summary>
        public void PrintAllForms(bool printToPaper)
        {
            List<CoreFormModel.Form> forms = new List<CoreFormModel.Form>();
            bool getAllForms = true;
            forms = GetFormsToPrint(getAllForms);
            WinSkattMain.Instance.Print(forms, printToPaper, false, false);
            forms.Clear();
        }

        /// <summary>
        /// Prints the selected forms on paper.
        /// </summary>
        public void PrintSelectedForms()
        {
            PrintSelectedForms(true);
        }

        /// <summary>
        /// Prints the forms of the selected elements, in tree order with the linked tree first. An
        /// empty selection passes an empty list to Print.
        /// </summary>
        public void PrintSelectedForms(bool printToPaper)
        {
            List<CoreFormModel.Form> forms = new List<CoreFormModel.Form>();
            List<TreeViewItem> selected = new List<TreeViewItem>();

            GetSelectedElements(TreeViewItem_Forms1, ref selected);
            GetSelectedElements(TreeViewItem_Forms2, ref selected);

            for (int i = 0; i < selected.Count; i++)
            {
                forms.Add(GetElementObject(GetButton(selected[i])).Form);
            }
            WinSkattMain.Instance.Print(forms, printToPaper, false, false);
            forms.Clear();
        }

        #endregion

        #region events

        /// <summary>
        /// The menu is built again each time it opens, so its items match the form's state at that
        /// moment.
        /// </summary>
        private void ContextMenuInitialize(object sender, ContextMenuEventArgs e)
        {
            CreatePopupMenuOnForm(sender as Button);
        }

        /// <summary>
        /// Fills the button's context menu. A multi-selection menu runs batch commands, and the
        /// single menu adds one Koppla item for each possible link target. Each item's Name is the
        /// command key for HandleMenuItemPressed, and its Tag holds either the button or a
        /// Connection.
        /// </summary>
        private void CreatePopupMenuOnForm(Button button)
        {
            // Items from the last opening are removed, so commands do not pile up.
            button.ContextMenu.Items.Clear();
            MenuItem menuItem;

            

            // The menu covers all selected items only when the right-clicked item is part of a
            // selection of more than one. Otherwise it applies just to this item.
            if (GetElementIsSelected((TreeViewItem)((StackPanel)button.Parent).Parent) == true &&
                GetNumberOfElementsSelected() > 1)
            {
                menuItem = new MenuItem();
                menuItem.Name = "Goto";
                menuItem.Header = "Gå till blankett";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);

                // In the batch menu, whether an entry is offered and which label it gets depend
                // only on the right-clicked form, but the chosen command acts on every selected
                // element.
                if (CoreInfo.ApplicationInfo.FormInfo.IsMultiple(GetElementObject(button).Form.FormNo))
                {
                    menuItem = new MenuItem();
                    menuItem.Name = "New";
                    menuItem.Header = "Ny blankett";
                    menuItem.Tag = button;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }

                // The print entry switches direction based on the right-clicked form's mark. For
                // example, if that form is marked, all selected forms are unmarked.
                if (WinSkattMain.Instance.GetPrintForm(
                    GetElementObject(button).Form.FormNo,
                    GetElementObject(button).Form.EnclNoInternal) == true)
                {
                    menuItem = new MenuItem();
                    menuItem.Name = "Mul_UnMarkPrint";
                    menuItem.Header = "Markera dessa ej utskrift";
                    menuItem.Tag = button;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }
                else
                {
                    menuItem = new MenuItem();
                    menuItem.Name = "Mul_MarkPrint";
                    menuItem.Header = "Markera dessa utskrift";
                    menuItem.Tag = button;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }

                if (GetElementObject(button).Form.Finished == true)
                {
                    menuItem = new MenuItem();
                    menuItem.Name = "Mul_UnMarkDone";
                    menuItem.Header = "Markera dessa som ej klara";
                    menuItem.Tag = button;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }
                else
                {
                    menuItem = new MenuItem();
                    menuItem.Name = "Mul_MarkDone";
                    menuItem.Header = "Markera dessa som klara";
                    menuItem.Tag = button;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }
                
                menuItem = new MenuItem();
                menuItem.Name = "Mul_Print";
                menuItem.Header = "Skriv ut markerade blanketter";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);

                // Remove Link is offered only if the right-clicked form has a link, even when
                // other selected forms do.
                if (GetElementObject(button).Form.HasLink() == true)
                {
                    menuItem = new MenuItem();
                    menuItem.Name = "Mul_RemoveLink";
                    menuItem.Header = "Ta bort alla kopplingar från markerade blanketter";
                    menuItem.Tag = button;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }

                // Delete is always offered in the batch menu, and DeleteSelectedElements skips any
                // main forms in the selection.
                menuItem = new MenuItem();
                menuItem.Name = "Mul_Del";
                menuItem.Header = "Ta bort markerade blanketter";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);

                // The batch menu ends here and has no link targets.
                return;
            }
            // Single menu for an element that is not part of a multi-selection.
            menuItem = new MenuItem();
            menuItem.Name = "Goto";
            menuItem.Header = "Gå till blankett";
            menuItem.Tag = button;
            menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
            button.ContextMenu.Items.Add(menuItem);

            if (CoreInfo.ApplicationInfo.FormInfo.IsMultiple(GetElementObject(button).Form.FormNo))
            {
                menuItem = new MenuItem();
                menuItem.Name = "New";
                menuItem.Header = "Ny blankett";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }

            if (WinSkattMain.Instance.GetPrintForm(
                GetElementObject(button).Form.FormNo,
                GetElementObject(button).Form.EnclNoInternal) == true)
            {
                menuItem = new MenuItem();
                menuItem.Name = "UnMarkPrint";
                menuItem.Header = "Markera ej utskrift";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }
            else
            {
                menuItem = new MenuItem();
                menuItem.Name = "MarkPrint";
                menuItem.Header = "Markera utskrift";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }

            if (GetElementObject(button).Form.Finished == true)
            {
                menuItem = new MenuItem();
                menuItem.Name = "UnMarkDone";
                menuItem.Header = "Markera som ej klar";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }
            else
            {
                menuItem = new MenuItem();
                menuItem.Name = "MarkDone";
                menuItem.Header = "Markera som klar";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }
            
            menuItem = new MenuItem();
            menuItem.Name = "Print";
            menuItem.Header = "Skriv ut blankett";
            menuItem.Tag = button;
            menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
            button.ContextMenu.Items.Add(menuItem);

            if (GetElementObject(button).Form.HasLink() == true)
            {
                menuItem = new MenuItem();
                menuItem.Name = "RemoveLink";
                menuItem.Header = "Ta bort alla kopplingar";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }


            // Delete is left out for the main form, which matches CanRemove.
            if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(GetElementObject(button).Form.FormNo) == false)
            {
                menuItem = new MenuItem();
                menuItem.Name = "Del";
                menuItem.Header = "Ta bort blankett";
                menuItem.Tag = button;
                menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                button.ContextMenu.Items.Add(menuItem);
            }

            // Link targets are offered only for forms that are not linked yet.
            if (GetElementObject(button).Form.HasLink() == false)
            {
                List<string> list = new List<string>();
                // Each entry in the list is a string holding a form number and a mult number.
                list = GetAvalibleFormsToConnectTo(GetElementObject(button).Form.FormNo);

                for (int i = 0; i < list.Count; i++)
                {
                    // Each entry holds a form number and a mult number separated by ';'.
                    string[] bilagaInfo = list[i].Split(';');
                    // The Connection carries the source button and the target's numbers to
                    // HandleMenuItemPressed.
                    Connection connection = new Connection();
                    connection.button = button;
                    connection.formNo = FormatString.StringToLong(bilagaInfo[0]);
                    connection.multNo = FormatString.StringToLong(bilagaInfo[1]);
                    // The label is the worksheet name with "P_" removed, plus the mult number. For
                    // example, "P_X" with mult 2 gives "X - 2".
                    string str = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(FormatString.StringToLong(bilagaInfo[0])).Replace("P_", "") + " - " + bilagaInfo[1];
                    
                    // A main-form target gets a fixed prefix and no mult number.
                    if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(connection.formNo))
                    {
                        str = "INK" + CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(FormatString.StringToLong(bilagaInfo[0])).Replace("P_", "");
                    }
                    
                    menuItem = new MenuItem();
                    // Every link item has the same Name, and the Tag is what tells the targets
                    // apart.
                    menuItem.Name = "Koppla";
                    menuItem.Header = "Koppla till " + str;
                    menuItem.Tag = connection;
                    menuItem.Click += new RoutedEventHandler(PopUpMenuClick);
                    button.ContextMenu.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Sends a menu click to one of the two HandleMenuItemPressed overloads, depending on what
        /// the item's Tag holds.
        /// </summary>
        public void PopUpMenuClick(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            // Menu items for connections carry a Connection in Tag, and all others carry the
            // element's button.
            if (menuItem.Tag.GetType() == typeof(Button))
            {
                HandleMenuItemPressed(menuItem.Name, (Button)menuItem.Tag);
            }
            else
            {
                HandleMenuItemPressed(menuItem.Name, (Connection)menuItem.Tag);
            }

            // UpdateCtrls runs after every command. Marking the event handled stops it from
            // routing further.
            UpdateCtrls();
            e.Handled = true;
        }

        /// <summary>
        /// Runs the command named by choice for the element button. A name that matches no case
        /// does nothing. Commands that change state take a snapshot before and after the change for
        /// the undo manager.
        /// </summary>
        public void HandleMenuItemPressed(string choice, Button button)
        {
            switch (choice)
            {
                // Marks one form as done, writes 1 to its field in the main form and updates its
                // worksheet tab status.
                case "MarkDone":
                    {
                        #region eventmanager start

                        // A snapshot is taken before and after the change, so the undo manager
                        // stores both states.
                        object prev = GetCurrentForms();

                        #endregion

                        GetElementObject(button).Form.Finished = true;

                        #region eventmanager end

                        object current = GetCurrentForms();
                        // Each Tree_Change entry holds the snapshot from before and after the
                        // change, so undo and redo can switch between them.
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        // The button's visuals are refreshed from the changed form.
                        InitializeMessages(button);
                        // The done state is also written to a field in the main form, 1 for done
                        // and 0 for not done.
                        SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(button).Form.FormNo, 1, 888), 1, GetElementObject(button).Form.MultNo);
                        WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(button).Form);
                        break;
                    }
                // Reverses MarkDone, writing 0 to the main form's field.
                case "UnMarkDone":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();

                        #endregion

                        GetElementObject(button).Form.Finished = false;

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        InitializeMessages(button);
                        SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(button).Form.FormNo, 1, 888), 0, GetElementObject(button).Form.MultNo);
                        WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(button).Form);
                        break;
                    }
                // The print flag is stored by FormNo and EnclNoInternal and not kept on the
                // element.
                case "MarkPrint":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();

                        #endregion

                        WinSkattMain.Instance.SetPrintForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.EnclNoInternal, true);

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        InitializeMessages(button);
                        // The panel's print-marked buttons depend on whether any form is marked,
                        // so the panel is refreshed.
                        UpdateContextPanels();
                        break;
                    }
                case "UnMarkPrint":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();

                        #endregion

                        WinSkattMain.Instance.SetPrintForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.EnclNoInternal, false);

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        InitializeMessages(button);
                        UpdateContextPanels();
                        break;
                    }
                // Opens the form. No undo entry is recorded.
                case "Goto":
                    WinSkattMain.Instance.ShowForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo);
                    break;
                // Deletes one form after asking for confirmation. Its pages are saved into a
                // Tree_Delete undo entry first, and its children are moved out to the roots.
                case "Del":
                    {
                        string question = "Är du säker på att du vill ta bort blanketten?";
                        // Any answer other than Yes ends the command before anything is changed or
                        // recorded.
                        CoreSharedResources.Dialogs.QuickMessage.ReturnValue svar = CoreSharedResources.Dialogs.QuickMessage.Show(question, question, CoreSharedResources.Dialogs.QuickMessage.Type.YesNo, CoreSharedResources.Dialogs.QuickMessage.Image.Normal);

                        if (svar != CoreSharedResources.Dialogs.QuickMessage.ReturnValue.YesSelected)
                        {
                            break;
                        }

                        #region eventmanager start

                        Form form = GetElementObject(button).Form;

                        object currentCommand = new List<WinSkattEventManager.SavedPageOfForm>();

                        // save all pages in the form;
                        long currentPage = form.GetFirstPageNo();
                        CoreFormModel.Page p;
                        WinSkattEventManager.SavedPageOfForm tmpPage;
                        // Pages are saved the same way as in DeleteSelectedElements.
                        while (currentPage != 0)
                        {
                            p = form.GetPage(currentPage);

                            tmpPage = new WinSkattEventManager.SavedPageOfForm();

                            if (p != null)
                            {
                                for (int i = 0; i < p.FieldList.Count; i++)
                                {
                                    tmpPage.fields.Add(new CoreFormModel.Field(p.FieldList[i] as CoreFormModel.Field));
                                }
                            }
                            tmpPage.pageNo = currentPage;

                            currentPage = form.GetNextPageNo(currentPage);

                            ((List<WinSkattEventManager.SavedPageOfForm>)currentCommand).Add(tmpPage);
                        }


                        FormTree_Object t = new FormTree_Object(form.FormNo, form.Finished, form.Link, form.MultNo,
                            form.EnclNoInternal, form.EnclNoExternal, 
                            (bool)WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal));
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Delete, new TreeDelete_Value(t,
                        (List<WinSkattEventManager.SavedPageOfForm>)currentCommand)));

                        #endregion

                        TreeViewItem item;
                        // The reinsertion index is looked up in the first child of the root that
                        // the form belongs to.
                        if (CheckLinkedForms(GetElementObject(button).Form))
                        {
                            // The lookup list is the first child of the root this form belongs to,
                            // so that root must have at least one child here.
                            item = ((TreeViewItem)TreeViewItem_Forms1.Items[0]);
                        }
                        else
                        {
                            item = ((TreeViewItem)TreeViewItem_Forms2.Items[0]);
                        }


                        // The form and its tab are deleted before the tree is changed.
                        WinSkattMain.Instance.DeleteForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo, false);
                        WinSkattMain.Instance.DeleteTabItemToWorksheet(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo);

                        // DisconnectChildren is called again until the element is empty, because
                        // one call can leave some children behind.
                        while (((TreeViewItem)((StackPanel)button.Parent).Parent).Items.Count > 0)
                        {
                            DisconnectChildren(
                                (TreeViewItem)((StackPanel)button.Parent).Parent,
                                item.Items.IndexOf(
                                GetFirstParentOfItem(
                                (TreeViewItem)((StackPanel)button.Parent).Parent)));
                        }

                        RemoveElement((TreeViewItem)((StackPanel)button.Parent).Parent);

                        // Texts are refreshed and layout updated before the lines are redrawn.
                        UpdateText(TreeViewItem_Forms1);
                        UpdateText(TreeViewItem_Forms2);
                        Canvas.UpdateLayout();

                        DestroyLines();
                        UpdateLines();

                        UpdateContextPanels();
                        break;
                    }
                // Creates one more instance of a form that allows several instances. For example,
                // with mults 1, 2 and 4 the new instance gets 5. No undo entry is recorded.
                case "New":
                    {
                        Form newForm = null;
                        if (CoreInfo.ApplicationInfo.FormInfo.IsMultiple(GetElementObject(button).Form.FormNo) == true)
                        {
                            long newFormNo = GetElementObject(button).Form.FormNo;
                            // The new instance takes the next number after the highest existing
                            // one and gets the same link as the source.
                            long newMultNo = FormModel.GetLastMultNo(newFormNo) + 1;
                            newForm = WinSkattMain.Instance.CreateForm(newFormNo, newMultNo);
                            // The link is copied before the new form is shown.
                            newForm.Link = GetElementObject(button).Form.Link;

                            WinSkattMain.Instance.ShowForm(newFormNo, newMultNo);
                        }
                        break;
                    }
                // Removes the form's link and moves its element out. The snapshot from before is
                // used only if the removal succeeds.
                case "RemoveLink":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();

                        #endregion

                        TreeViewItem item;
                        if (CheckLinkedForms(GetElementObject(button).Form))
                        {
                            item = ((TreeViewItem)TreeViewItem_Forms1.Items[0]);
                        }
                        else
                        {
                            item = ((TreeViewItem)TreeViewItem_Forms2.Items[0]);
                        }

                        // The tree is changed and an undo entry added only when the link was
                        // actually removed.
                        if (RemoveLinkOfForm(GetElementObject(button).Form, false, false) == true)
                        {
                            // The element is moved together with its subtree.
                            DisconnectChild((TreeViewItem)((StackPanel)button.Parent).Parent, item.Items.IndexOf(GetFirstParentOfItem((TreeViewItem)((StackPanel)button.Parent).Parent)));

                            #region eventmanager end

                            object current = GetCurrentForms();
                            WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                            #endregion

                            // The layout pass runs before the lines are drawn, so they follow the
                            // new positions.
                            Canvas.UpdateLayout();
                            DestroyLines();
                            UpdateLines();
                        }
                    }
                    break;
                // Prints just this form, on paper.
                case "Print":
                    {
                        List<CoreFormModel.Form> list = new List<CoreFormModel.Form>();
                        list.Add(GetElementObject(button).Form);
                        WinSkattMain.Instance.Print(list, true, false, false);
                        list.Clear();
                        break;
                    }
                // Prints every selected element, not only the one that was right-clicked.
                case "Mul_Print":
                    PrintSelectedForms();
                    break;
                // Marks every selected form as done. The whole batch is recorded as a single undo
                // entry.
                case "Mul_MarkDone":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();
                        List<TreeViewItem> list = new List<TreeViewItem>();

                        #endregion
                        GetSelectedElements(TreeViewItem_Forms1, ref list);
                        GetSelectedElements(TreeViewItem_Forms2, ref list);

                        // Each form gets the same per-form steps as MarkDone, without a separate
                        // snapshot of its own.
                        for (int i = 0; i < list.Count; i++)
                        {
                            Button selectedButton = GetButton(list[i]);

                            GetElementObject(selectedButton).Form.Finished = true;
                            InitializeMessages(selectedButton);
                            SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(selectedButton).Form.FormNo, 1, 888), 1, GetElementObject(selectedButton).Form.MultNo);
                            WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(selectedButton).Form);
                        }
                        list.Clear();

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        break;
                    }
                // Batch version of UnMarkDone, recorded as a single undo entry.
                case "Mul_UnMarkDone":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();
                        List<TreeViewItem> list = new List<TreeViewItem>();

                        #endregion
                        GetSelectedElements(TreeViewItem_Forms1, ref list);
                        GetSelectedElements(TreeViewItem_Forms2, ref list);

                        for (int i = 0; i < list.Count; i++)
                        {
                            Button selectedButton = GetButton(list[i]);

                            GetElementObject(selectedButton).Form.Finished = false;
                            InitializeMessages(selectedButton);
                            SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(selectedButton).Form.FormNo, 1, 888), 0, GetElementObject(selectedButton).Form.MultNo);
                            WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(selectedButton).Form);
                        }
                        list.Clear();

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        break;
                    }
                // Marks every selected form for printing, recorded as a single undo entry.
                case "Mul_MarkPrint":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();
                        List<TreeViewItem> list = new List<TreeViewItem>();

                        #endregion

                        GetSelectedElements(TreeViewItem_Forms1, ref list);
                        GetSelectedElements(TreeViewItem_Forms2, ref list);

                        for (int i = 0; i < list.Count; i++)
                        {
                            WinSkattMain.Instance.SetPrintForm(GetElementObject(GetButton(list[i])).Form.FormNo, GetElementObject(GetButton(list[i])).Form.EnclNoInternal, true);
                            InitializeMessages(GetButton(list[i]));
                        }
                        list.Clear();

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        UpdateContextPanels();
                        break;
                    }
                // Removes the print mark from every selected form, recorded as a single undo
                // entry.
                case "Mul_UnMarkPrint":
                    {
                        #region eventmanager start

                        object prev = GetCurrentForms();
                        List<TreeViewItem> list = new List<TreeViewItem>();

                        #endregion

                        GetSelectedElements(TreeViewItem_Forms1, ref list);
                        GetSelectedElements(TreeViewItem_Forms2, ref list);

                        for (int i = 0; i < list.Count; i++)
                        {
                            WinSkattMain.Instance.SetPrintForm(GetElementObject(GetButton(list[i])).Form.FormNo, GetElementObject(GetButton(list[i])).Form.EnclNoInternal, false);
                            InitializeMessages(GetButton(list[i]));
                        }
                        list.Clear();

                        #region eventmanager end

                        object current = GetCurrentForms();
                        WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));

                        #endregion

                        UpdateContextPanels();
                        break;
                    }
                // Asks once for the whole selection, then DeleteSelectedElements records a
                // separate entry for each deleted form.
                case "Mul_Del":
                    {
                        string question = "Är du säker på att du vill ta bort de markerade blanketterna?";
                        CoreSharedResources.Dialogs.QuickMessage.ReturnValue svar = CoreSharedResources.Dialogs.QuickMessage.Show(question, question, CoreSharedResources.Dialogs.QuickMessage.Type.YesNo, CoreSharedResources.Dialogs.QuickMessage.Image.Normal);

                        if (svar != CoreSharedResources.Dialogs.QuickMessage.ReturnValue.YesSelected)
                        {
                            break;
                        }

                        DeleteSelectedElements();
                    }
                    break;
                // Removes the link from every selected form that has one. The lines are redrawn
                // and an entry recorded only if at least one removal succeeded.
                case "Mul_RemoveLink":
                    {

                        #region eventmanager start

                        object prev = GetCurrentForms();
                        List<TreeViewItem> list = new List<TreeViewItem>();

                        #endregion

                        GetSelectedElements(TreeViewItem_Forms1, ref list);
                        GetSelectedElements(TreeViewItem_Forms2, ref list);
                        bool foundOne = false;

                        // Forms whose removal returns false stay where they are.
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (RemoveLinkOfForm(GetElementObject(GetButton(list[i])).Form, false, false) == true)
                            {
                                foundOne = true;
                                DisconnectChild(list[i], list[i].Items.IndexOf(GetFirstParentOfItem(list[i])));
                            }
                        }
                        list.Clear();

                        if (foundOne == true)
                        {
                            Canvas.UpdateLayout();
                            DestroyLines();
                            UpdateLines();

                            #region eventmanager end

                            object current = GetCurrentForms();
                            WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));
                            #endregion
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs a link command from the context menu. Only "Koppla" is handled, and any other name
        /// does nothing.
        /// </summary>
        public void HandleMenuItemPressed(string choice, Connection con)
        {
            switch (choice)
            {
                case "Koppla":
                    Form form = GetElementObject(con.button).Form;

                    // Any existing link is removed first, so after this the form is linked only to
                    // the chosen target.
                    form.RemoveAllLinks();
                    // The target form is found by the FormNo and MultNo taken from the menu entry.
                    CoreFormModel.Form target = WinSkattMain.Instance.FormModel.GetForm(con.formNo, con.multNo);
                    form.AddLink(target);

                    // CheckLinkedForms decides, after the new link is added, which root the
                    // element is moved into.
                    if (CheckLinkedForms(form) == true)
                    {
                        MoveElement(0, (TreeViewItem)((StackPanel)con.button.Parent).Parent, TreeViewItem_Forms1);
                    }
                    else
                    {
                        MoveElement(0, (TreeViewItem)((StackPanel)con.button.Parent).Parent, TreeViewItem_Forms2);
                    }
                    // No undo entry is recorded for this command.
                    UpdateConnections(TreeViewItem_Forms1);
                    UpdateConnections(TreeViewItem_Forms2);
                    UpdateMessages(TreeViewItem_Forms1);
                    UpdateMessages(TreeViewItem_Forms2);

                    // Layout comes first so the lines are drawn from the new positions. The
                    // sorting runs after the lines are drawn.
                    Canvas.UpdateLayout();
                    DestroyLines();
                    UpdateLines();

                    SortByIndex(TreeViewItem_Forms1);
                    SortByIndex(TreeViewItem_Forms2);

                    break;
            }
        }

        /// <summary>
        /// Updates the selection after a click on an element button and remembers it as the anchor
        /// for Shift. MainForm and IsMultiple are taken from the clicked form, for use by
        /// UpdateContextPanels.
        /// </summary>
        public void Element_Click(object sender, RoutedEventArgs e)
        {
            MainForm = CoreInfo.ApplicationInfo.FormInfo.IsMainForm(GetElementObject(sender).Form.FormNo);
            IsMultiple = CoreInfo.ApplicationInfo.FormInfo.IsMultiple(GetElementObject(sender).Form.FormNo);

            // Ctrl toggles the item and Shift selects the range from the last click. A plain click
            // selects only this item.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (GetElementIsSelected(GetTreeViewItem(sender)) == true)
                {
                    SetElementSelected(GetTreeViewItem(sender), false);
                }
                else
                {
                    SetElementSelected(GetTreeViewItem(sender));
                }
            }
            else if (Keyboard.IsKeyDown(Key.LeftShift) ||
                Keyboard.IsKeyDown(Key.RightShift))
            {
                // Shift with no earlier click changes nothing, but the element is still recorded
                // as the anchor below.
                if (LastClickedElement != null)
                {
                    ClearAllSelectedElements(TreeViewItem_Forms1);
                    ClearAllSelectedElements(TreeViewItem_Forms2);
                    SetElementsSelected(LastClickedElement, GetTreeViewItem(sender));
                }
            }
            else
            {
                ClearAllSelectedElements(TreeViewItem_Forms1);
                ClearAllSelectedElements(TreeViewItem_Forms2);
                SetElementSelected(GetTreeViewItem(sender));
            }

            // The anchor moves on every click, including Ctrl and Shift clicks, so the next range
            // starts from here.
            LastClickedElement = GetTreeViewItem(sender);

            UpdateContextPanels();
        }

        /// <summary>
        /// A right-click anywhere in the main window cancels a drag that is in progress.
        /// </summary>
        private void DragWasInterrupted_RightClick(object sender, MouseButtonEventArgs e)
        {
            if (initialized == false)
            {
                return;
            }

            InterruptDrag();
            return;
        }

        /// <summary>
        /// A change in keyboard focus within the main window cancels the drag as well.
        /// </summary>
        private void DragWasInterrupted(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (initialized == false)
            {
                return;
            }

            InterruptDrag();
        }

        /// <summary>
        /// Removes all ghosts and resets the drag state without changing the tree or recording an
        /// undo entry.
        /// </summary>
        private void InterruptDrag()
        {
            for (int i = 0; i < DragElements.Count; i++)
            {
                Canvas.Children.Remove(DragElements[i].stackPanel);
            }
            Dragging = false;
            DragElements.Clear();
            Canvas.UpdateLayout();

            LastValidDraggingElement = null;
        }

        /// <summary>
        /// When the pressed element is selected, a ghost is made for every selected element.
        /// Otherwise only the pressed element gets one.
        /// </summary>
        private void SetupDragElements(object sender, MouseEventArgs e)
        {
            if (GetElementIsSelected((TreeViewItem)((StackPanel)CurrentDragButton.Parent).Parent))
            {
                List<TreeViewItem> selected = new List<TreeViewItem>();
                GetSelectedElements(TreeViewItem_Forms1, ref selected);
                GetSelectedElements(TreeViewItem_Forms2, ref selected);
                for (int i = 0; i < selected.Count; i++)
                {
                    CreateNewDragElement(GetButton(selected[i]), e);
                }
                selected.Clear();
            }
            else
            {
                CreateNewDragElement(CurrentDragButton, e);
            }

            // Layout runs so the new ghosts are positioned before the next hit test.
            Canvas.UpdateLayout();
        }

        /// <summary>
        /// Records the mouse position on every move, and moves the ghosts while a drag is active.
        /// LastMousePosition is in tab-control coordinates for automatic scrolling, and
        /// LastMousePosition2 is in page-canvas coordinates for EndDrag's bounds check.
        /// </summary>
        public void UpdateDrag(object sender, MouseEventArgs e)
        {
            LastMousePosition = e.GetPosition(WinSkattMain.Instance.GetActiveTabCtrl());

            LastMousePosition2 = e.GetPosition(Canvas);
            // Outside a drag, the timestamp is reset so automatic scrolling does not start with a
            // large time step.
            if (Dragging == false)
            {
                deltaTimeHelper = DateTime.Now;
                return;
            }

            // No ghosts yet. The pressed button's bounds decide whether the drag becomes visible.
            if (DragElements.Count == 0)
            {
                Point cursorPoint = e.GetPosition(Canvas);
                GeneralTransform trans = CurrentDragButton.TransformToAncestor(Canvas);
                Point relativeLocation = trans.Transform(new Point(0, 0));

                // Ghost elements are made only once the cursor leaves the pressed button. A click
                // that stays inside the button never starts a visual drag.
                if (relativeLocation.X <= cursorPoint.X &&
                    relativeLocation.X + CurrentDragButton.ActualWidth >= cursorPoint.X &&
                    relativeLocation.Y <= cursorPoint.Y &&
                    relativeLocation.Y + CurrentDragButton.ActualHeight >= cursorPoint.Y)
                {
                }
                else
                {
                    SetupDragElements(sender, e);
                }
            }
            else
            {
                // Every ghost follows the cursor and keeps its own offset from the pressed button.
                for (int i = 0; i < DragElements.Count; i++)
                {
                    Canvas.SetLeft(DragElements[i].stackPanel, e.GetPosition(Canvas).X + StartDragMousePosition.X + DragElements[i].offset.X);
                    Canvas.SetTop(DragElements[i].stackPanel, e.GetPosition(Canvas).Y + StartDragMousePosition.Y + DragElements[i].offset.Y);

                }

                // Once dragging, and unless CanDropToSort is set, the cursor feedback below is
                // skipped.
                if (CanDropToSort == false)
                {
                    return;
                }
            }

            // The cursor is updated on the move that creates the ghosts, and on later moves only
            // if CanDropToSort is true.
            if (Dragging == true && DragElements.Count > 0)
            {
                Point cursorPoint = e.GetPosition(Canvas);
                UpdateDragCursor(cursorPoint);
            }
        }

        /// <summary>
        /// Finishes a drag when the mouse button is released over an element. It links the dragged
        /// forms to a valid target, or unlinks them when they are dropped on the unlinked root. It
        /// then removes the ghosts and redraws everything. sender and e are not read, which is why
        /// GoToForm can pass null for both.
        /// </summary>
        private void EndDrag(object sender, MouseButtonEventArgs e)
        {
            Mouse.SetCursor(Cursors.Arrow);

            // With no ghosts, the press was a click, so the drag state is just cleared.
            if (DragElements.Count == 0)
            {
                Dragging = false;
                return;
            }

            bool somethingChanged = false;

            #region eventmanager start

            // The snapshot is taken before any move. It is discarded below if nothing changed.
            object prev = GetCurrentForms();

            #endregion

            // A drop onto a valid element is handled first. When there is no valid target, the
            // drop counts as unlinking only if it lands inside the unlinked root's bounds.
            if (Dragging == true && DragElements.Count > 0)
            {
                if (LastValidDraggingElement != null)
                {
                    // Each dragged element is checked against the target separately. Elements that
                    // fail the check stay where they are.
                    for (int i = 0; i < DragElements.Count; i++)
                    {
                        if (GetCanBeChild(
                            (TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent,
                            LastValidDraggingElement) == true)
                        {
                            // The element is moved before its links change, so the tree and the
                            // link state change together.
                            MoveElement(0, (TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent, LastValidDraggingElement);
                            // All old links are removed before the new parent is linked, so a form
                            // ends up with at most one link after a drop.
                            GetElementObject(
                                GetButton(
                                ((StackPanel)DragElements[i].realbutton.Parent).Parent)).Form.RemoveAllLinks();

                            // The target's Tag is checked so only real elements, which carry an
                            // ElementObject, add a link.
                            if (((Button)((StackPanel)LastValidDraggingElement.Header).Children[0]).Tag.GetType() == typeof(ElementObject))
                            {
                                CoreFormModel.Form form = ((ElementObject)((Button)((StackPanel)LastValidDraggingElement.Header).Children[0]).Tag).Form;
                                GetElementObject(
                                GetButton(
                                ((StackPanel)DragElements[i].realbutton.Parent).Parent)).Form.AddLink(
                                form);

                                // After a link is made, the parent form's worksheet is built and
                                // summed again so its totals include the newly attached form.
                                WinSkattFormWorksheet WS = (WinSkattFormWorksheet)WinSkattMain.Instance.CreateTemplateForm(form.GetFirstPageNo(), form.MultNo);
                                WS.FarPreProcessForm();
                                WS.FarSumAll();
                            }



                            somethingChanged = true;
                        }
                    }
                }
                else
                {
                    // No valid target, so the drop is tested against the unlinked root's bounds
                    // using the last recorded canvas position.
                    GeneralTransform trans = TreeViewItem_Forms2.TransformToAncestor(Canvas);
                    Point relativeLocation = trans.Transform(new Point(0, 0));

                    if (relativeLocation.X < LastMousePosition2.X &&
                        relativeLocation.X + TreeViewItem_Forms2.ActualWidth > LastMousePosition2.X &&
                        relativeLocation.Y < LastMousePosition2.Y &&
                        relativeLocation.Y + TreeViewItem_Forms2.ActualHeight > LastMousePosition2.Y)
                    {
                        for (int i = 0; i < DragElements.Count; i++)
                        {
                            Form form = GetElementObject(GetButton(((StackPanel)DragElements[i].realbutton.Parent).Parent)).Form;

                            // The main form cannot be dropped into the unlinked tree, so main-form
                            // elements are skipped here.
                            if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(form.FormNo) == false)
                            {
                                (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).IsKeyboardFocusWithinChanged -= new DependencyPropertyChangedEventHandler(DragWasInterrupted);
                                (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).PreviewMouseRightButtonDown -= new MouseButtonEventHandler(DragWasInterrupted_RightClick);
                                // The handlers are detached just around this call. If
                                // RemoveLinkOfForm changes keyboard focus, InterruptDrag cannot
                                // run and clear DragElements while this loop is reading it.
                                if (RemoveLinkOfForm(form, false, false) == true)
                                {
                                    MoveElement(0, (TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent, TreeViewItem_Forms2);
                                    somethingChanged = true;
                                }
                                (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).IsKeyboardFocusWithinChanged += new DependencyPropertyChangedEventHandler(DragWasInterrupted);
                                (WinSkattMain.Instance.MainWindow as WinSkatt.WinSkattMainWindow).PreviewMouseRightButtonDown += new MouseButtonEventHandler(DragWasInterrupted_RightClick);
                            }
                        }
                    }
                }
            }

            // Every dragged element's messages are refreshed, whether it moved or not, and its
            // ghost is removed.
            for (int i = 0; i < DragElements.Count; i++)
            {
                InitializeMessages(GetButton(((StackPanel)DragElements[i].realbutton.Parent).Parent));
                Canvas.Children.Remove(DragElements[i].stackPanel);
            }



            #region eventmanager end

            // An undo entry is added only when the tree changed. Otherwise the snapshot taken
            // before the drop is discarded.
            if (somethingChanged == true)
            {
                object current = GetCurrentForms();
                WinSkattEventManager.WinSkattEventManager.Instance.Add(new Action(ActionType.Tree_Change, new FormTreeChange_Value(prev, current)));
            }
            else
            {
                ((List<FormTree_Object>)prev).Clear();
            }

            #endregion

            // The drag ends and layout is updated before connections, messages and lines are
            // rebuilt from the new tree.
            Dragging = false;
            Canvas.UpdateLayout();

            UpdateConnections(TreeViewItem_Forms1);
            UpdateConnections(TreeViewItem_Forms2);
            LastValidDraggingElement = null;
            UpdateMessages(TreeViewItem_Forms1);
            UpdateMessages(TreeViewItem_Forms2);
            DestroyLines();
            UpdateLines();

            SortByIndex(TreeViewItem_Forms1);
            SortByIndex(TreeViewItem_Forms2);
            // The list is cleared last, because every loop above reads it.
            DragElements.Clear();
        }

        /// <summary>
        /// A press outside a root clears the selection in that tree. The tree under the mouse keeps
        /// its selection for the click that follows.
        /// </summary>
        public void MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (TreeViewItem_Forms1.IsMouseOver == false)
            {
                ClearAllSelectedElements(TreeViewItem_Forms1);
            }
            if (TreeViewItem_Forms2.IsMouseOver == false)
            {
                ClearAllSelectedElements(TreeViewItem_Forms2);
            }
            UpdateContextPanels();
        }

        /// <summary>
        /// LayoutUpdated fires often, so the lines are redrawn only when NeedLineUpdate has been
        /// set, and the flag is then cleared.
        /// </summary>
        public void TreeViewLayoutUpdated(object sender, EventArgs e)
        {
            if (initialized == true && NeedLineUpdate == true)
            {
                DestroyLines();
                UpdateLines();
                NeedLineUpdate = false;
            }
        }

        /// <summary>
        /// Runs once per frame. While a drag has ghosts, it scrolls the view when the cursor is
        /// near the top or bottom edge, at a speed scaled by the frame time.
        /// </summary>
        private void Update_Rendering(object sender, EventArgs e)
        {
            // A position of (-1, -1) means no mouse position has been recorded. Whenever there is
            // no drag, the timestamp is reset so the next drag does not start with one large jump.
            if (LastMousePosition.X == -1 && LastMousePosition.Y == -1 ||
                DragElements.Count == 0)
            {
                deltaTimeHelper = DateTime.Now;
                return;
            }

            

            // deltaTime is the number of seconds since the last frame that had elapsed time. It
            // multiplies scrollSpeed, so the scroll speed does not depend on the frame rate.
            DateTime currentTime = DateTime.Now;
            double deltaTime = (currentTime - deltaTimeHelper).TotalSeconds;
            double heightOfHover = LastMousePosition.Y;
            // Width in pixels of the band at each edge where scrolling starts.
            double area = 75;

            #region up
            if (heightOfHover < area)
            {
                // Inside the top 75-pixel band the scroll speed grows as the cursor nears the
                // edge. A cursor at Y 15 gives 1 - 15/75 = 0.8 of scrollSpeed per second, scaled
                // by the frame time.
                heightOfHover = 1 - (heightOfHover / area);
                MainScreen_Scroller.ScrollToVerticalOffset(MainScreen_Scroller.VerticalOffset - (scrollSpeed * deltaTime * heightOfHover));
            }
            #endregion

            #region down

            // The bottom band works the same way, measured against the active tab control's
            // height. With a height of 600 and a cursor at Y 570, the value is (570 + 75 - 600) /
            // 75 = 0.6.
            heightOfHover = LastMousePosition.Y + area;
            // Both edge checks run every frame, so a very short tab control can scroll up and down
            // in the same frame.
            if (heightOfHover > WinSkattMain.Instance.GetActiveTabCtrl().ActualHeight)
            {
                heightOfHover = (heightOfHover - WinSkattMain.Instance.GetActiveTabCtrl().ActualHeight) / area;
                MainScreen_Scroller.ScrollToVerticalOffset(MainScreen_Scroller.VerticalOffset + (scrollSpeed * deltaTime * heightOfHover));
            }
            #endregion

            // The timestamp is updated only when time has moved on, so frames that come in the
            // same clock tick do not reset the time base and lose the elapsed time.
            if (deltaTime != 0)
            {
                deltaTimeHelper = currentTime;
            }
        }

        /// <summary>
        /// Wheel input over a tree view uses the scroller's handler. The event is not marked
        /// handled.
        /// </summary>
        private void TreeView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MainScreen_Scroller_PreviewMouseWheel(sender, e);
        }

        /// <summary>
        /// Scrolls by a quarter of the wheel delta instead of using the ScrollViewer's default
        /// step.
        /// </summary>
        private void MainScreen_Scroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A standard wheel notch has a Delta of 120, so one notch scrolls 30 pixels. Scrolling
            // up gives a positive Delta, which lowers the offset.
            MainScreen_Scroller.ScrollToVerticalOffset(MainScreen_Scroller.VerticalOffset - (e.Delta * 0.25));
        }

        /// <summary>
        /// Opens the form of a double-clicked element. The drag is ended first, so no ghost stays
        /// on the canvas after the view switches to that form.
        /// </summary>
        private void GoToForm(object sender, MouseButtonEventArgs e)
        {
            Button button = sender as Button;
            // A double-click also raises the mouse-up that ends a drag. Ending the drag first
            // removes any ghost elements before the view changes form.
            EndDrag(null, null);
            WinSkattMain.Instance.ShowForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo);
        }

        #endregion
    }
}
