/*
 * Shows the declaration's forms as two trees, one for forms that have links and one for the rest,
 * next to a panel that lists check messages in two more tree views. PreProcessForm finds the XAML
 * controls once, keeps them in static fields and builds the trees. Later visits only refresh them,
 * and each visit attaches handlers that PostProcessForm detaches. Clicks, menus, drag and drop and
 * deletion change Form links, move nodes between roots and mostly record undo actions. After a
 * tree change, layout is updated before DestroyLines and UpdateLines redraw the connectors from
 * measured positions.
 */
namespace Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using CommonWinSkattFunctions;
    using CoreBotManager;
    using CoreCommonTypes;
    using CoreDataBase;
    using CoreEventManager;
    using CoreFormModel;
    using CoreInfo;
    using CoreMainForm;
    using CoreSharedResources;
    using CoreSharedResources.Dialogs;
    using CoreUtilities;
    using CoreWarningManager;
    using FormInformation;
    using GeneralFormsInit;
    using SkatteberakningDialogs;
    using SkatteberakningMain;
    using WinSkattDialogs;
    using WinSkattEventManager;
    using WinSkattMainClass;
    using Action = CoreEventManager.Action;

    /// <summary>
    /// Members such as DragElements, MessageList, DeklarationStatus, Dragging, MainForm and the
    /// Show flags, and helpers such as GetButton and GetElementObject, are inherited from
    /// P_BILAGEHANTERARE. Most control references below are static, so every instance of this page
    /// works on the same controls. They stay valid only while initialized is true.
    /// </summary>
    public class P_BILAGEHANTERARE_1 : P_BILAGEHANTERARE
    {
        // Main variables
        public static bool initialized = false;
        /// <summary>
        /// Holds the main scroller's vertical offset between visits. Because it is static, it is
        /// shared by every instance and outlives a new page object. ResetPage1 sets it back to 0,
        /// so a rebuilt page starts at the top.
        /// </summary>
        public static double startupVerticalOffset = 0;

        // Window GUI
        public static ScrollViewer MainScreen_Scroller;

        // Declaration GUI
        private static ScrollViewer DeklarationScroller;

        // Treeview focus
        public static TreeView TreeView1;
        /// <summary>
        /// TreeView1 and TreeView2 hold the linked and unlinked form trees, each with a line canvas
        /// at item 0 and its root node at item 1. TreeView4 lists check messages that have no form
        /// and TreeView5 lists those tied to a form. CreateDeklarationskontroll empties and refills
        /// both.
        /// </summary>
        public static TreeView TreeView2;
        public static TreeView TreeView4;
        public static TreeView TreeView5;
        /// <summary>
        /// Collapsed on the first build when the basic information has no comment text.
        /// UpdateCommentTreeView shows or hides it again on later visits.
        /// </summary>
        public static TreeView Kommentar_TreeView;

        // TreeViewItems
        public static TreeViewItem TreeViewItem_Forms1;
        /// <summary>
        /// TreeViewItem_Forms1 is the root for forms with links and TreeViewItem_Forms2 is the root
        /// for the rest. Unlike element nodes, the roots have a Button as their header, and several
        /// methods use this to tell a root from an element.
        /// </summary>
        public static TreeViewItem TreeViewItem_Forms2;
        /// <summary>
        /// Parent of the single comment item built by CreateCommentTreeItem. UpdateCommentTreeView
        /// reads its first child, so that child must stay at index 0.
        /// </summary>
        public static TreeViewItem Kommentar_TreeViewItem;

        // Defaults
        public static TreeViewItem TreeViewItem_DefaultElement;

        /// <summary>
        /// The canvas named DekCanvas that frames the check message panel, sized by
        /// UpdateDeklarationCanvas. It is a different control from DeklarationCanvas, which is this
        /// page's own canvas.
        /// </summary>
        public static Canvas Deklaration_Canvas;

        // Lines
        public static Canvas LineCanvas1;
        /// <summary>
        /// These canvases hold the connector Path objects for the two trees. UpdateLines adds paths
        /// to them and DestroyLines removes every Path child.
        /// </summary>
        public static Canvas LineCanvas2;

        // Defaults
        public static Path Path_DefaultElement;

        // Canvas
        public static Canvas MainScreen_Canvas;
        /// <summary>
        /// MainScreen_Canvas is the parent canvas of this page inside the Viewbox, and
        /// DeklarationCanvas is the page's own canvas. UpdateCanvasHeight sizes both from the
        /// lowest visible tree element.
        /// </summary>
        public static Canvas DeklarationCanvas;

        /// <summary>
        /// The page and mult numbers go unchanged to the base class. All setup happens later, in
        /// PreProcessForm.
        /// </summary>
        public P_BILAGEHANTERARE_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        /// <summary>
        /// Runs each time the page is shown. The first visit finds the controls and builds the
        /// trees, and later visits refresh them. Both paths then restore the scroll position,
        /// attach handlers, sort and measure the trees, redraw the lines and rebuild the check
        /// list. It always returns 0.
        /// </summary>
        public override int PreProcessForm()
        {
            // The base class runs first, so its state is ready before the option flags are read
            // through IsXSet.
            base.PreProcessForm();

            // Main options
            this.ShowErrors = this.IsXSet(1000001);
            this.ShowWarnings = this.IsXSet(1000002);
            this.ShowTips = this.IsXSet(1000003);
            this.ShowHidden = this.IsXSet(1000004);

            // The tree controls and canvases are static and found only once per session. Later
            // visits refresh the existing trees instead of building them again. ResetPage1 clears
            // this flag so the next visit rebuilds everything.
            if (!initialized)
            {
                // The chain walks up from this page's canvas: its templated parent is a
                // ContentControl inside a Canvas, inside a Viewbox, inside the main ScrollViewer.
                // Each step uses as, so a different nesting gives null and the next Parent access
                // throws a NullReferenceException.
                ContentControl templatedParent = this.Canvas.TemplatedParent as ContentControl;
                Canvas canvasParent = templatedParent.Parent as Canvas;
                Viewbox viewboxParent = canvasParent.Parent as Viewbox;
                MainScreen_Scroller = viewboxParent.Parent as ScrollViewer;
                // The Viewbox is pinned to the top left, so the scaled page starts at the
                // scroller's origin instead of being centred in it.
                viewboxParent.HorizontalAlignment = HorizontalAlignment.Left;
                viewboxParent.VerticalAlignment = VerticalAlignment.Top;

                // Main grids
                MainScreen_Canvas = canvasParent;
                DeklarationCanvas = this.Canvas;

                // Each control is looked up by its XAML name. The names must match the markup
                // exactly, and a missing name or a wrong type leaves the field null.
                Deklaration_Canvas = DeklarationCanvas.FindName("DekCanvas") as Canvas;
                TreeView1 = DeklarationCanvas.FindName("MyTreeView") as TreeView;
                TreeView2 = DeklarationCanvas.FindName("MyTreeView2") as TreeView;
                TreeView4 = DeklarationCanvas.FindName("MyTreeView4") as TreeView;
                TreeView5 = DeklarationCanvas.FindName("MyTreeView5") as TreeView;
                Kommentar_TreeView = DeklarationCanvas.FindName("KommentarTreeView") as TreeView;
                DeklarationScroller = DeklarationCanvas.FindName("DeklarrationViewer") as ScrollViewer;

                // DefaultPath is the pattern for connector lines. CreateNewLine copies its style,
                // and the path itself is taken off the canvas below.
                Path_DefaultElement = DeklarationCanvas.FindName("DefaultPath") as Path;

                // These index lookups depend on the XAML layout. Item 0 of each tree view is the
                // canvas that holds the connecting lines, and item 1 is the root node for the
                // forms.
                LineCanvas1 = TreeView1.Items[0] as Canvas;
                LineCanvas2 = TreeView2.Items[0] as Canvas;
                TreeViewItem_Forms1 = TreeView1.Items[1] as TreeViewItem;
                TreeViewItem_Forms2 = TreeView2.Items[1] as TreeViewItem;
                Kommentar_TreeViewItem = Kommentar_TreeView.Items[0] as TreeViewItem;
                // The first child of the linked root in the markup is the pattern for new
                // elements. CreateNewElement, CreateCommentTreeItem, CreateNewDragElement and
                // CreateNewFormMessageElement copy its style, margin, header layout and button
                // template.
                TreeViewItem_DefaultElement = TreeViewItem_Forms1.Items[0] as TreeViewItem;

                // The default element and default path exist only as style templates for copying.
                // They are taken out of the visual tree so they are never shown.
                RemoveElement(TreeViewItem_DefaultElement);
                // The default path sits on DeklarationCanvas, not on a line canvas, so it is
                // removed here directly. DestroyLines would never reach it.
                DeklarationCanvas.Children.Remove(Path_DefaultElement);

                SetImages();

                // The comment text decides only the visibility here. The comment item below is
                // added in every case, so UpdateCommentTreeView can show it later without building
                // it.
                if (WinSkattMain.Instance.BasInfo.Comments.Length == 0)
                {
                    Kommentar_TreeView.Visibility = Visibility.Collapsed;
                }

                // CreateCommentTreeItem copies its layout from TreeViewItem_DefaultElement, which
                // is still referenced although it has left the visual tree.
                Kommentar_TreeViewItem.Items.Add(CreateCommentTreeItem());
                
                // At rendering tier 0 the scroller gets a plain solid brush. Any other tier gets a
                // vertical gradient parsed from the XAML markup string.
                if (WinSkattMain.Instance.RenderingTier == 0)
                {
                    MainScreen_Scroller.Background = new SolidColorBrush(Colors.WhiteSmoke);
                }
                else
                {
                    MainScreen_Scroller.Background = GetLinearGradientBrushFromString("<LinearGradientBrush EndPoint=\"0.5,1\" StartPoint=\"0.5,0\"><GradientStop Color=\"#CCD0D0FF\" Offset=\"1\"/><GradientStop Color=\"#00000000\" Offset=\"0\"/></LinearGradientBrush>");
                }

                // Every eligible form gets a node here. Later visits use UpdateTree instead, which
                // adds only forms that have no node yet and removes nodes whose form is gone.
                this.CreateTreeFromForms();

                initialized = true;
            }
            else
            {
                // On a revisit the existing nodes are refreshed in place: first the comment item,
                // then tree membership, then each node's message counts and label text. All
                // selections are then cleared, so the page opens with nothing selected.
                this.UpdateCommentTreeView();

                this.UpdateTree();

                this.UpdateMessages(TreeViewItem_Forms1);
                this.UpdateMessages(TreeViewItem_Forms2);
                this.UpdateText(TreeViewItem_Forms1);
                this.UpdateText(TreeViewItem_Forms2);
                this.ClearAllSelectedElements(TreeViewItem_Forms1);
                this.ClearAllSelectedElements(TreeViewItem_Forms2);
            }

            // When form 801 exists and field 801000001 on mult 1 is not empty, the hidden
            // AnteckningarImage button is shown. Its tooltip is the text "Gå till " followed by
            // the value of field 801000880.
            if (WinSkattMain.Instance.FormModel.GetForm(801L, 1L) != null)
            {
                if (this.GetXField(801000001L, 1L, null) != string.Empty)
                {
                    Button butt = DeklarationCanvas.FindName("AnteckningarImage") as Button;
                    string dialogName = "Gå till ";
                    dialogName += this.GetXField(801000880L, 1L, null);
                    butt.ToolTip = dialogName;
                    butt.Visibility = Visibility.Visible;
                }
            }

            // Runs only when NotWK is set and a database connection exists. It reads the basic
            // information row and the application data row for the current person number and
            // compares them through BasUppgDifference.Open. DifferenceBasuppgifter becomes true
            // when Open returns true, and a false result leaves the flag as it was. Without a
            // connection the flag is set to false.
            if (WinSkattMain.Instance.AppData.NotWK && DataBase.GetGenericConnection(DataBase.GetDataBaseType()) != null)
            {
                System.Data.DataRow drBasInfo = DataBase.GetBasInfo(WinSkattMain.Instance.BasInfo.PersonNo);
                System.Data.DataRow drAppData = DataBase.GetAppData(WinSkattMain.Instance.BasInfo.PersonNo, "winskatt");

                // When form 3 is missing, it is created with mult 1, and the template for page
                // 3000, mult 1, fills in the basic information through GetBasuppgifter before the
                // comparison below runs.
                if (!WinSkattMain.Instance.AnyForm.FormExist(3L, 0L))
                {
                    WinSkattMain.Instance.CreateForm(3L, 1L);
                    WinSkattGeneralFormWorksheet p3000p1 = (WinSkattGeneralFormWorksheet)WinSkattMain.Instance.CreateTemplateForm(3000, 1);
                    p3000p1.GetBasuppgifter();
                }

                if (BasUppgDifference.Open(drBasInfo, drAppData, false, false))
                {
                    WinSkattMain.Instance.DifferenceBasuppgifter = true;
                }
            }
            else
            {
                WinSkattMain.Instance.DifferenceBasuppgifter = false;
            }

            // The name line is rebuilt on every visit, not only on the first build, so it shows
            // the current basic information.
            this.SetPersonNameAndNr();
            
            // ScrollToVerticalOffset only queues the scroll until the next layout pass.
            // UpdateLayout forces that pass now, so the restored offset is in place before the
            // trees are measured below.
            MainScreen_Scroller.ScrollToVerticalOffset(startupVerticalOffset);
            MainScreen_Scroller.UpdateLayout();
            
            // Handlers are attached on every PreProcessForm and detached in PostProcessForm. The
            // two calls must stay paired, or each visit would add one more duplicate handler. A
            // new element's button already has them, so they are taken off first.
            this.RemoveEvents();
            this.AddEvents();

            // Connections are refreshed and children sorted before the layout update. The
            // positions measured for the canvas height and the lines then reflect the final order.
            this.UpdateConnections(TreeViewItem_Forms1);
            this.UpdateConnections(TreeViewItem_Forms2);
            this.SortByIndex(TreeViewItem_Forms1);
            this.SortByIndex(TreeViewItem_Forms2);
            // Layout must be up to date before the canvas height and line positions are measured,
            // because both rely on TransformToAncestor and ActualHeight.
            DeklarationCanvas.UpdateLayout();
            // UpdateCanvasHeight resizes both canvases and updates layout again inside itself, so
            // the lines drawn next are placed against the final sizes.
            this.UpdateCanvasHeight();
            // Old lines are removed first so that repeated calls do not stack duplicate paths.
            DestroyLines();
            this.UpdateLines();

            // The check list is rebuilt after the tree is complete. The context panel comes last
            // because it depends on the selection, which the revisit path has just cleared.
            CreateDeklarationskontroll();

            this.UpdateContextPanels();

            return 0;
        }

        /// <summary>
        /// Runs when the page is left. It detaches every handler that PreProcessForm attached,
        /// saves the scroll offset, calls WriteToRegristry and SetOldWorksheetAppearance, and
        /// empties the drag list. It always returns 0.
        /// </summary>
        public override int PostProcessForm()
        {
            base.PostProcessForm();

            // This guard returns early when the page was never built, because the static controls
            // that PostProcessForm uses would then be null.
            if (!initialized)
            {
                return 0;
            }
            
            this.RemoveEvents();
            // The scroll offset is saved so the next PreProcessForm can restore the same position.
            startupVerticalOffset = MainScreen_Scroller.VerticalOffset;

            this.WriteToRegristry();

            this.SetOldWorksheetAppearance();

            // Drag copies still in the list are dropped from it, so a drag cannot carry over into
            // the next visit.
            DragElements.Clear();

            return 0;
        }

        /// <summary>
        /// Handles a click on one of the four option checkboxes. After the matching flag is
        /// updated, both message trees are filtered again, the message counts on each form element
        /// are recomputed and the panel is resized. These refresh steps run for any control number,
        /// including one that matches no case.
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            // The checkbox is fetched once before the switch. Case 0 uses this value, and the
            // other cases fetch the same checkbox again.
            CheckBox c = this.GetCheckBox(controlNo);
            // The checkbox control numbers start at 1000001, so subtracting that gives 0 to 3. For
            // example, 1000003 gives 2, which is the tips checkbox.
            long localControlNo = controlNo - 1000001;
            switch (localControlNo)
            {
                case 0:
                    // Btn_ShowErrors
                    this.ShowErrors = c.IsChecked;
                    break;
                case 1:
                    // Btn_ShowWarnings
                    c = this.GetCheckBox(controlNo);
                    this.ShowWarnings = c.IsChecked;
                    break;
                case 2:
                    // Btn_ShowTips
                    c = this.GetCheckBox(controlNo);
                    this.ShowTips = c.IsChecked;
                    break;
                case 3:
                    // Btn_ShowHidden
                    c = this.GetCheckBox(controlNo);
                    this.ShowHidden = c.IsChecked;
                    break;
                default: 
                    break;
            }

            // Filtering changes which messages are visible, so the counts on the form elements and
            // then the size of the message panel are updated after it.
            this.UpdateDeklarationItems(TreeView4);
            this.UpdateDeklarationItems(TreeView5);

            this.UpdateMessages(TreeViewItem_Forms1);
            this.UpdateMessages(TreeViewItem_Forms2);

            this.UpdateDeklarationCanvas();

            return 0;
        }

        /// <summary>
        /// Builds the text for the PersonText block. For example, a name "A" with number "123"
        /// gives "A (123)", a name with no number gives just the name, and an empty name gives an
        /// empty string.
        /// </summary>
        public void SetPersonNameAndNr()
        {
            string personInformation = string.Empty;

            if (WinSkattMain.Instance.BasInfo.Name.Length != 0)
            {
                personInformation += WinSkattMain.Instance.BasInfo.Name;
            }

            // The person number is added only when a name is present, so a number never appears
            // alone.
            if (WinSkattMain.Instance.BasInfo.PersonNo.Length != 0 && personInformation.Length != 0)
            {
                personInformation += " (" + WinSkattMain.Instance.BasInfo.PersonNo + ")";
            }

            // The text block is looked up by name on each call, so this works on the first visit
            // and on every later one.
            TextBlock textBlock = DeklarationCanvas.FindName("PersonText") as TextBlock;
            textBlock.FontFamily = new FontFamily("Arial");
            textBlock.Text = personInformation;
        }

        public bool CanRemove()
        {
            // This check applies only to a single selection, and then the element may not be
            // removed if it is a main form. With several selected elements it returns true, and
            // DeleteSelectedElements skips main forms one by one.
            if (this.GetNumberOfElementsSelected() == 1)
            {
                // With exactly one selection, the combined list from both roots has one entry, so
                // index 0 is the selected node.
                List<TreeViewItem> treeViewElement = new List<TreeViewItem>();
                GetSelectedElements(TreeViewItem_Forms1, ref treeViewElement);
                GetSelectedElements(TreeViewItem_Forms2, ref treeViewElement);
                if (ApplicationInfo.FormInfo.IsMainForm(GetElementObject(GetButton(treeViewElement[0])).Form.FormNo))
                {
                    return false;
                }
            }

            return true;
        }

        private bool GetCanBeChild(TreeViewItem possibleChild, TreeViewItem possibleParent)
        {
            Form possibleChildForm = GetElementObject(GetButton(possibleChild)).Form;
            Form possibleParentForm = GetElementObject(GetButton(possibleParent)).Form;
            // Nothing can become a child of the linked root node. A main form also cannot be
            // dropped on the unlinked root. Any other form can be dropped on the unlinked root to
            // unlink it.
            if (TreeViewItem_Forms1.Equals(possibleParent) || (ApplicationInfo.FormInfo.IsMainForm(possibleChildForm.FormNo) && TreeViewItem_Forms2.Equals(possibleParent)))
            {
                return false;
            }
            else if (TreeViewItem_Forms2.Equals(possibleParent))
            {
                return true;
            }

            // The allowed parents come from GetFatherFormNo for the child's form number, read
            // against the main form. The match is on form number only, so any mult of an allowed
            // parent form is accepted. For example, a list of 100 and 200 with a parent of form
            // 200 returns true, and a list holding only 0 returns false.
            ArrayList avaliableParents = GetFatherFormNo(WinSkattMain.Instance.AnyForm.GetMainForm(null), possibleChildForm.FormNo);
            for (int i = 0; i < avaliableParents.Count; i++)
            {
                // A single entry of 0 in the parent list means the form accepts no parent.
                if (FormatString.StringToLong(avaliableParents[i].ToString()) == 0 && avaliableParents.Count == 1)
                {
                    return false;
                }

                // Entries are unboxed as long here, so each entry must be a boxed long. The zero
                // test above goes through ToString and accepts any type.
                if ((long)avaliableParents[i] == possibleParentForm.FormNo)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tears down the static page state so the next PreProcessForm builds everything again. It
        /// does nothing when the page was never built.
        /// </summary>
        public static void ResetPage1()
        {
            if (!initialized)
            {
                return;
            }

            // If this page is the active one, it is processed first so its handlers are removed
            // and its state is saved before the static references are cleared.
            if (P_BILAGEHANTERARE_1_Init.GetActiveForm() != null && WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 1)
            {
                P_BILAGEHANTERARE_1_Init.GetActiveForm().PostProcessForm();
            }
            
            // The flag is cleared before the references are set to null. Handlers that check
            // initialized, such as the drag and layout events, will then return early instead of
            // touching null fields.
            initialized = false;

            // The roots' children, the tree views, the comment item and the template node are all
            // emptied before any reference is set to null.
            TreeViewItem_Forms1.Items.Clear();
            TreeViewItem_Forms2.Items.Clear();
            TreeView1.Items.Clear();
            TreeView2.Items.Clear();
            TreeView4.Items.Clear();
            TreeView5.Items.Clear();
            Kommentar_TreeViewItem.Items.Clear();
            TreeViewItem_DefaultElement.Items.Clear();

            // From here on the static fields are null. Until the next build, only code that first
            // checks initialized can run without touching a null reference.
            TreeView1 = null;
            TreeView2 = null;
            TreeView4 = null;
            TreeView5 = null;
            Kommentar_TreeView = null;
            TreeViewItem_Forms1 = null;
            TreeViewItem_Forms2 = null;
            Kommentar_TreeViewItem = null;
            TreeViewItem_DefaultElement = null;
            Deklaration_Canvas = null;
            Path_DefaultElement = null;
            MainScreen_Scroller = null;
            
            // DestroyLines reads LineCanvas1 and LineCanvas2, so it has to run before they are set
            // to null.
            DestroyLines();
            LineCanvas1 = null;
            LineCanvas2 = null;

            MainScreen_Canvas = null;
            DeklarationCanvas = null;
            startupVerticalOffset = 0;
        }

        public bool PreliminarIsCreated()
        {
            for (int i = 0; i < FormModel.Formlist.Count; i++)
            {
                // Forms are checked in list order, and an empty list returns false.
                Form currForm = FormModel.Formlist[i] as Form;
                // This returns true as soon as a declaration-series form exists that is kept out
                // of the tree.
                if (ApplicationInfo.FormInfo.GetSerie(currForm.FormNo) == (long)FormInfo.Serie.Deklaration && !IncludeInTree(currForm.FormNo))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds both trees from scratch on the first visit. Only forms of the declaration series
        /// that pass IncludeInFormManager and IncludeInTree get a node, in FormModel.Formlist
        /// order. Every node is added directly under one of the two roots, and this method creates
        /// no nesting.
        /// </summary>
        private void CreateTreeFromForms()
        {
            for (int i = 0; i < FormModel.Formlist.Count; i++)
            {
                Form currForm = FormModel.Formlist[i] as Form;
                // UpdateTree and RemoveInvalidItems use the same three filters, so a form given a
                // node here is kept by those later passes while it still passes them.
                if (ApplicationInfo.FormInfo.GetSerie(currForm.FormNo) == (long)FormInfo.Serie.Deklaration && IncludeInFormManager(currForm.FormNo) && IncludeInTree(currForm.FormNo))
                {
                    // The plain name is stored in the element's ElementObject. The label shows the
                    // name followed by the text that GetNameFromForm returns for the form number
                    // and mult number.
                    string name = this.GetText(currForm);
                    string nameText = name + GetNameFromForm(currForm.FormNo, currForm.MultNo, FormModel);
                    TreeViewItem temp = this.CreateNewElement(nameText, name, WinSkattMain.Instance.GetPrintForm(currForm.FormNo, currForm.EnclNoInternal), currForm);
                    // A form with links goes under the linked root, and every other form goes
                    // under the unlinked root.
                    if (CheckLinkedForms(currForm))
                    {
                        TreeViewItem_Forms1.Items.Add(temp);
                    }
                    else
                    {
                        TreeViewItem_Forms2.Items.Add(temp);
                    }
                }
            }
        }

        /// <summary>
        /// The form numbers listed here are declaration forms that never get a node in either tree.
        /// CreateDeklarationskontroll also skips their messages.
        /// </summary>
        public static bool IncludeInTree(long formNo)
        {
            // Any number not listed below, 0 included, returns true.
            switch (formNo)
            {
                case 335: return false;
                case 337: return false;
                case 338: return false;
                case 339: return false;
                case 380: return false;
                case 400: return false;
                case 409: return false;
                case 410: return false;
                case 411: return false;
                case 412: return false;
                case 414: return false;
                case 415: return false;
                case 416: return false;
                case 417: return false;
                case 420: return false;
                case 421: return false;
                case 422: return false;
                case 423: return false;
                case 424: return false;
                case 426: return false;
                case 430: return false;
                case 440: return false;
                case 661: return false;
                case 770: return false;
                case 780: return false;
                case 784: return false;
                case 840: return false;
                case 846: return false;
                default: return true;
            }
        }

        /// <summary>
        /// Builds a form node with this shape: a TreeViewItem whose header is a StackPanel holding
        /// one Button. The Button's Tag is an ElementObject, and its content is a StackPanel with
        /// the label TextBlock and, when allowed, an SRU CheckBox. GetButton, ExportSRU and the
        /// many Parent.Parent casts elsewhere depend on exactly this nesting.
        /// </summary>
        private TreeViewItem CreateNewElement(string text, string name, bool print, Form form)
        {
            double stackPanelWidth = 0;

            // The button's template, size, Tag type string and content layout are all taken from
            // the default element's button.
            Button templateButton = ((StackPanel)TreeViewItem_DefaultElement.Header).Children[0] as Button;
            TreeViewItem newElement = new TreeViewItem();
            // ItemContainerStyle and Margin come from the template node, so child nodes placed
            // under this one later get the same container style.
            newElement.ItemContainerStyle = TreeViewItem_DefaultElement.ItemContainerStyle;
            newElement.Margin = TreeViewItem_DefaultElement.Margin;
            // New nodes start expanded, because UpdateLines draws connectors only for expanded
            // nodes.
            newElement.IsExpanded = true;
            newElement.Header = new StackPanel();
            StackPanel sp_newElement = (StackPanel)newElement.Header;
            {
                // The header panel holds exactly one button at index 0, and every later
                // Children[0] access depends on that.
                sp_newElement.Children.Add(new Button());
                sp_newElement.Orientation = ((StackPanel)TreeViewItem_DefaultElement.Header).Orientation;
                sp_newElement.HorizontalAlignment = ((StackPanel)TreeViewItem_DefaultElement.Header).HorizontalAlignment;
                sp_newElement.Height = ((StackPanel)TreeViewItem_DefaultElement.Header).Height;
                sp_newElement.Width = ((StackPanel)TreeViewItem_DefaultElement.Header).Width;
                
                (sp_newElement.Children[0] as Button).Tag = new ElementObject();
                (sp_newElement.Children[0] as Button).Template = templateButton.Template;
                (sp_newElement.Children[0] as Button).Height = templateButton.Height;
                (sp_newElement.Children[0] as Button).Width = templateButton.Width;
                (sp_newElement.Children[0] as Button).MouseDoubleClick += GoToForm;
                (sp_newElement.Children[0] as Button).PreviewMouseLeftButtonDown += StartDrag;
                ((sp_newElement.Children[0] as Button) as Button).PreviewMouseLeftButtonUp += EndDrag;
                (sp_newElement.Children[0] as Button).Click += Element_Click;
                (sp_newElement.Children[0] as Button).ContextMenu = new ContextMenu();
                (sp_newElement.Children[0] as Button).ContextMenuOpening += ContextMenuInitialize;

                ((ElementObject)(sp_newElement.Children[0] as Button).Tag).Type = templateButton.Tag.ToString();
                ((ElementObject)(sp_newElement.Children[0] as Button).Tag).Name = name;
                ((ElementObject)(sp_newElement.Children[0] as Button).Tag).Mark_Print = print;
                ((ElementObject)(sp_newElement.Children[0] as Button).Tag).Form = form;
                ((ElementObject)(sp_newElement.Children[0] as Button).Tag).Is_Selected = false;

                (sp_newElement.Children[0] as Button).Content = new StackPanel();
                {
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Background = (System.Windows.Media.Brush)((StackPanel)templateButton.Content).Background;
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Orientation = ((StackPanel)templateButton.Content).Orientation;
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Height = ((StackPanel)templateButton.Content).Height;

                    TextBlock templateText = ((StackPanel)templateButton.Content).Children[0] as TextBlock;
                    TextBlock textBlock = new TextBlock();
                    {
                        textBlock.Text = text;
                        textBlock.FontFamily = new FontFamily("Arial");
                        textBlock.HorizontalAlignment = templateText.HorizontalAlignment;
                        textBlock.VerticalAlignment = templateText.VerticalAlignment;
                        textBlock.Margin = templateText.Margin;
                        textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
                        textBlock.MaxWidth = 320;
                    }
                    
                    // Short labels, narrower than 160, get a fixed width of 200. Longer labels
                    // keep the template width. MaxWidth and the ellipsis cut text longer than 320.
                    double textWidth = MeasureString(textBlock.Text, textBlock);
                    // When the label is at least 160 wide, the template panel width is kept, even
                    // if that width is NaN.
                    stackPanelWidth = ((StackPanel)templateButton.Content).Width;
                    if (textWidth < 160)
                    {
                        stackPanelWidth = 200;
                    }
                    
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Width = stackPanelWidth;
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).HorizontalAlignment = ((StackPanel)templateButton.Content).HorizontalAlignment;
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Children.Add(textBlock);

                    // The SRU checkbox is added only for forms that
                    // OkCombinationToExportViaSRUELDA accepts. Other nodes have the label alone.
                    if (WinSkattMain.Instance.OkCombinationToExportViaSRUELDA(form.FormNo))
                    {
                        CheckBox addCheckBox = new CheckBox();
                        addCheckBox.Content = "SRU";
                        addCheckBox.FontSize = 11.0d;
                        addCheckBox.Width = 40;

                        // The template width can be NaN, meaning auto width. In that case a fixed
                        // small margin is used instead.
                        if (!double.IsNaN(stackPanelWidth))
                        {
                            // The SRU checkbox is pushed right into the space the label leaves
                            // free. For example, a width of 200 and text of 100 give a left margin
                            // of 200 − 100 − 66 = 34.
                            addCheckBox.Margin = new Thickness(stackPanelWidth - textWidth - (addCheckBox.Width * 1.65), 6, 0, 0);
                        }
                        else
                        {
                            addCheckBox.Margin = new Thickness(0, 6, 8, 0);
                        }

                        // Field 950 of the form holds the SRU export flag, where 1 means included.
                        // The same field is written in ExportSRU.
                        addCheckBox.IsChecked = this.GetField(CoreMainForm.MainForm.MakeControlNo(form.FormNo * 1000, 950), form.MultNo) == 1;
                        addCheckBox.Click += ExportSRU;
                        (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Children.Add(addCheckBox);
                    }

                    (sp_newElement.Children[0] as Button).Cursor = Cursors.Hand;
                }
               
                InitializeMessages(((Button)((StackPanel)newElement.Header).Children[0] as Button));
            }

            return newElement;
        }

        /// <summary>
        /// Builds the comment node with the same header shape as a form node. Its button has no Tag
        /// and takes no keyboard focus, and it reacts only to a double-click, which opens the
        /// comment dialog. It gets none of the drag, click or context menu handlers.
        /// </summary>
        private TreeViewItem CreateCommentTreeItem()
        {
            // The template button comes from the default element's header, the same source
            // CreateNewElement uses.
            Button templateButton = ((StackPanel)TreeViewItem_DefaultElement.Header).Children[0] as Button;
            TreeViewItem newCommentTreeItem = new TreeViewItem();
            {
                newCommentTreeItem.Margin = TreeViewItem_DefaultElement.Margin;
                newCommentTreeItem.ItemContainerStyle = TreeViewItem_DefaultElement.ItemContainerStyle;
                newCommentTreeItem.IsExpanded = true;

                newCommentTreeItem.Header = new StackPanel();
                StackPanel sp = (StackPanel)newCommentTreeItem.Header;
                {
                    sp.Children.Add(new Button());
                    sp.Orientation = ((StackPanel)TreeViewItem_DefaultElement.Header).Orientation;
                    sp.HorizontalAlignment = ((StackPanel)TreeViewItem_DefaultElement.Header).HorizontalAlignment;

                    (((sp.Children[0] as Button) as Button) as Button).MouseDoubleClick += GoToComments;
                    (sp.Children[0] as Button).Focusable = false;

                    (sp.Children[0] as Button).Content = new StackPanel();
                    {
                        (((sp.Children[0] as Button) as Button).Content as StackPanel).Background = (System.Windows.Media.Brush)((StackPanel)templateButton.Content).Background;
                        (((sp.Children[0] as Button) as Button).Content as StackPanel).Orientation = ((StackPanel)templateButton.Content).Orientation;
                        (((sp.Children[0] as Button) as Button).Content as StackPanel).MaxWidth = 250;
                        (((sp.Children[0] as Button) as Button).Content as StackPanel).HorizontalAlignment = ((StackPanel)templateButton.Content).HorizontalAlignment;

                        TextBlock realText = ((StackPanel)templateButton.Content).Children[0] as TextBlock;
                        TextBlock textBlock = new TextBlock();
                        {
                            // The text is trimmed, so a comment made only of spaces shows as
                            // empty.
                            textBlock.Text = WinSkattMain.Instance.BasInfo.Comments.Trim();

                            // Comments longer than 36 characters get a fixed width of 242 so they
                            // wrap. Shorter comments keep the template width.
                            if (textBlock.Text.Length > 36)
                            {
                                textBlock.Width = 242;
                            }
                            else
                            {
                                textBlock.Width = ((StackPanel)templateButton.Content).Width;
                            }

                            textBlock.FontFamily = new FontFamily("Arial");
                            textBlock.HorizontalAlignment = realText.HorizontalAlignment;
                            textBlock.VerticalAlignment = realText.VerticalAlignment;
                            textBlock.TextWrapping = TextWrapping.Wrap;
                            textBlock.Margin = realText.Margin;
                        }

                        (((sp.Children[0] as Button) as Button).Content as StackPanel).Children.Add(textBlock);
                    }
                }
            }

            return newCommentTreeItem;
        }

        /// <summary>
        /// Static, so ResetPage1 can call it without an instance. Both line canvases must be
        /// non-null when it runs.
        /// </summary>
        public static void DestroyLines()
        {
            // Only Path children are removed. Any other child of the line canvas stays in place.
            for (int i = 0; i < LineCanvas1.Children.Count; i++)
            {
                if (LineCanvas1.Children[i].GetType() == typeof(Path))
                {
                    // RemoveAt shifts the later children down one place. Decrementing i checks the
                    // same index again, so no Path is skipped.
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
        /// Redraws the connectors of both trees. For example, with StartupFirstElementOffset at (0,
        /// 100) and the linked root now at (0, 140) inside TreeView1, the offset is (0, −40), so
        /// every line position measured against TreeView1 is placed 40 higher on the line canvas.
        /// </summary>
        public void UpdateLines()
        {
            // The offset moves the line positions, which are measured against the tree view, by
            // how far the root node is from the first element's position at startup.
            GeneralTransform t = TreeViewItem_Forms1.TransformToAncestor(TreeView1);
            Point parentPoint = t.Transform(new Point(0, 0));
            Point offset = new Point
            {
                X = StartupFirstElementOffset.X - parentPoint.X,
                Y = StartupFirstElementOffset.Y - parentPoint.Y
            };
            // BlanketTree.Kopplade selects TreeView1 and LineCanvas1, and BlanketTree.Okopplade
            // selects TreeView2 and LineCanvas2, in every method below that takes a tree argument.
            this.UpdateLines(TreeViewItem_Forms1, offset, BlanketTree.Kopplade);

            t = TreeViewItem_Forms2.TransformToAncestor(TreeView2);
            parentPoint = t.Transform(new Point(0, 0));
            offset.X = StartupFirstElementOffset.X - parentPoint.X;
            offset.Y = StartupFirstElementOffset.Y - parentPoint.Y;
            this.UpdateLines(TreeViewItem_Forms2, offset, BlanketTree.Okopplade);
        }

        /// <summary>
        /// Walks one subtree depth first. Each expanded node with children gets one vertical line
        /// and one horizontal line per child from CreateLines. The method then calls itself for
        /// each expanded child that has children of its own.
        /// </summary>
        private void UpdateLines(TreeViewItem rootElement, Point offset, BlanketTree tree)
        {
            GeneralTransform t = null;
            if (tree == BlanketTree.Kopplade)
            {
                // When the item is not yet under the tree view, positions are measured against the
                // root node instead. When it is under neither, no lines are drawn.
                if (TreeView1.IsAncestorOf(rootElement))
                {
                    t = rootElement.TransformToAncestor(TreeView1);
                }
                else
                {
                    if (TreeViewItem_Forms1.IsAncestorOf(rootElement))
                    {
                        t = rootElement.TransformToAncestor(TreeViewItem_Forms1);
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else if (tree == BlanketTree.Okopplade)
            {
                if (TreeView2.IsAncestorOf(rootElement))
                {
                    t = rootElement.TransformToAncestor(TreeView2);
                }
                else
                {
                    if (TreeViewItem_Forms2.IsAncestorOf(rootElement))
                    {
                        t = rootElement.TransformToAncestor(TreeViewItem_Forms2);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // OuterLineTranslate is added to the node's top-left corner to give the start of the
            // vertical line. CreateLines also uses this point's x value as the left end of each
            // horizontal line.
            Point parentPoint = t.Transform(new Point(0, 0));
            parentPoint.X += OuterLineTranslate.X;
            parentPoint.Y += OuterLineTranslate.Y;

            // Lines are drawn only for expanded nodes that have children. A collapsed subtree
            // shows no lines.
            if (rootElement.IsExpanded && rootElement.Items.Count > 0)
            {
                this.CreateLines(parentPoint, rootElement, offset, tree);
                for (int i = 0; i < rootElement.Items.Count; i++)
                {
                    TreeViewItem elementI = (TreeViewItem)rootElement.Items[i];
                    if (elementI.IsExpanded && elementI.Items.Count > 0)
                    {
                        this.UpdateLines(elementI, offset, tree);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one vertical line and the horizontal lines for a node's direct children. For
        /// example, with a thickness of 2, a parent point of (10, 20) and a last child point of
        /// (30, 100) after InnerLineTranslate, the vertical line is 100 − 20 + 1 = 81 high and
        /// placed at (10, 20) plus the offset.
        /// </summary>
        private void CreateLines(Point parentPoint, TreeViewItem parentElement, Point offset, BlanketTree tree)
        {
            Path newLine = this.CreateNewLine();

            // Create outer border line
            GeneralTransform t = null;
            // The vertical line reaches from the parent to the last child, so the last child's
            // position sets its length.
            TreeViewItem lastItem = parentElement.Items[parentElement.Items.Count - 1] as TreeViewItem;
            if (tree == BlanketTree.Kopplade)
            {
                if (TreeView1.IsAncestorOf(lastItem))
                {
                    t = lastItem.TransformToAncestor(TreeView1);
                }
                else
                {
                    if (TreeViewItem_Forms1.IsAncestorOf(lastItem))
                    {
                        t = lastItem.TransformToAncestor(TreeViewItem_Forms1);
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else if (tree == BlanketTree.Okopplade)
            {
                if (TreeView2.IsAncestorOf(lastItem))
                {
                    t = lastItem.TransformToAncestor(TreeView2);
                }
                else
                {
                    if (TreeViewItem_Forms2.IsAncestorOf(lastItem))
                    {
                        t = lastItem.TransformToAncestor(TreeViewItem_Forms2);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // InnerLineTranslate moves the child's top-left corner to its connector point. The
            // loop below applies the same shift to each child.
            Point childPoint = t.Transform(new Point(0, 0));
            childPoint.X += InnerLineTranslate.X;
                childPoint.Y += InnerLineTranslate.Y;

                newLine.Width = newLine.StrokeThickness;
                // The line is shifted left by half its thickness so it sits centred on the
                // connector. Its height gains the same half so it meets the last horizontal line.
                childPoint.X -= (newLine.Width * 0.5);
                newLine.Height = childPoint.Y - parentPoint.Y + (newLine.Width * 0.5);
                
                // Set layout for outer line
                if (tree == BlanketTree.Kopplade)
                {
                    LineCanvas1.Children.Add(newLine);
                    Canvas.SetLeft(newLine, parentPoint.X + offset.X);
                    Canvas.SetTop(newLine, parentPoint.Y + offset.Y);
                    // The line is removed and added again right after it is positioned. This puts
                    // it at the end of the child list.
                    LineCanvas1.Children.Remove(newLine);
                    LineCanvas1.Children.Add(newLine);
                }
                else if (tree == BlanketTree.Okopplade)
                {
                    LineCanvas2.Children.Add(newLine);
                    Canvas.SetLeft(newLine, parentPoint.X + offset.X);
                    Canvas.SetTop(newLine, parentPoint.Y + offset.Y);
                    LineCanvas2.Children.Remove(newLine);
                    LineCanvas2.Children.Add(newLine);
                }

                // Create inner border lines
                for (int i = 0; i < parentElement.Items.Count; i++)
                {
                    // For a child at (30, 60) with the parent at x 10 and a thickness of 2, the
                    // horizontal line is 20 wide and 2 high and is placed at (10, 59) plus the
                    // offset. It runs from the vertical line to the child.
                    if (tree == BlanketTree.Kopplade)
                    {
                        t = ((TreeViewItem)parentElement.Items[i]).TransformToAncestor(TreeView1);
                    }
                    else if (tree == BlanketTree.Okopplade)
                    {
                        t = ((TreeViewItem)parentElement.Items[i]).TransformToAncestor(TreeView2);
                    }

                    childPoint = t.Transform(new Point(0, 0));
                childPoint.X += InnerLineTranslate.X;
                childPoint.Y += InnerLineTranslate.Y;
                    
                    // A new Path is made for each child, so every connector is a separate canvas
                    // child that DestroyLines can remove.
                    newLine = this.CreateNewLine();
                    // Each horizontal line reaches from the parent's x position to the child's
                    // connector point. childPoint is then moved back to the line's left end.
                    newLine.Width = childPoint.X - parentPoint.X;
                    newLine.Height = newLine.StrokeThickness;
                    childPoint.X -= newLine.Width;
                    childPoint.Y -= (newLine.Height * 0.5);

                    // Set layout for inner line
                    if (tree == BlanketTree.Kopplade)
                    {
                        LineCanvas1.Children.Add(newLine);
                        Canvas.SetLeft(newLine, childPoint.X + offset.X);
                        Canvas.SetTop(newLine, childPoint.Y + offset.Y);
                        LineCanvas1.Children.Remove(newLine);
                        LineCanvas1.Children.Add(newLine);
                    }
                    else if (tree == BlanketTree.Okopplade)
                    {
                        LineCanvas2.Children.Add(newLine);
                        Canvas.SetLeft(newLine, childPoint.X + offset.X);
                        Canvas.SetTop(newLine, childPoint.Y + offset.Y);
                        LineCanvas2.Children.Remove(newLine);
                        LineCanvas2.Children.Add(newLine);
                    }
                }
        }

        /// <summary>
        /// Creates a line Path that takes its geometry, fill, stretch, stroke and caps from the
        /// hidden DefaultPath, so the line style is set only in the markup.
        /// </summary>
        private Path CreateNewLine()
        {
            Path newLine = new Path();
            {
                newLine.Data = Path_DefaultElement.Data;
                newLine.Fill = Path_DefaultElement.Fill;
                newLine.Stretch = Path_DefaultElement.Stretch;
                newLine.Stroke = Path_DefaultElement.Stroke;
                newLine.StrokeThickness = Path_DefaultElement.StrokeThickness;
                newLine.StrokeEndLineCap = Path_DefaultElement.StrokeEndLineCap;
                newLine.StrokeStartLineCap = Path_DefaultElement.StrokeStartLineCap;
                // A negative z-index keeps the lines behind the tree elements.
                newLine.SetValue(Panel.ZIndexProperty, -1);
            }

            return newLine;
        }

        /// <summary>
        /// Attaches every handler the page needs while it is shown. Each one has a matching removal
        /// in RemoveEvents, and the two lists must stay in step.
        /// </summary>
        private void AddEvents()
        {
            // TreeViewLayoutUpdated runs on every layout pass of either tree but redraws only when
            // NeedLineUpdate is set.
            TreeView1.LayoutUpdated += new EventHandler(this.TreeViewLayoutUpdated);
            TreeView2.LayoutUpdated += new EventHandler(this.TreeViewLayoutUpdated);

            // Wheel input over either tree goes to the main scroller's handler, so scrolling over
            // a tree also moves the page.
            TreeView1.PreviewMouseWheel += this.TreeView_PreviewMouseWheel;
            TreeView2.PreviewMouseWheel += this.TreeView_PreviewMouseWheel;
            ((Button)TreeViewItem_Forms1.Header).MouseDoubleClick += ToggleExpanded;
            ((Button)TreeViewItem_Forms2.Header).MouseDoubleClick += ToggleExpanded;
            // A change of keyboard focus in the main window, or a right mouse press anywhere in
            // it, cancels a running drag through InterruptDrag.
            WinSkattMain.Instance.MainWindow.IsKeyboardFocusWithinChanged += this.DragWasInterrupted;
            WinSkattMain.Instance.MainWindow.PreviewMouseRightButtonDown += this.DragWasInterrupted_RightClick;
            MainScreen_Scroller.PreviewMouseWheel += this.MainScreen_Scroller_PreviewMouseWheel;
            // CompositionTarget.Rendering fires once per rendered frame. Update_Rendering uses it
            // to auto-scroll while drag copies exist.
            CompositionTarget.Rendering += this.Update_Rendering;

            this.AddEvents(TreeViewItem_Forms1);
            this.AddEvents(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Public, because both PreProcessForm and PostProcessForm call it. Removing a .NET event
        /// handler that is not attached has no effect, so this can run before any AddEvents.
        /// </summary>
        public void RemoveEvents()
        {
            // The handler uses new delegate instances here. Removal works because delegates
            // compare equal when they have the same target and method.
            TreeView1.LayoutUpdated -= new EventHandler(this.TreeViewLayoutUpdated);
            TreeView2.LayoutUpdated -= new EventHandler(this.TreeViewLayoutUpdated);
            ((Button)TreeViewItem_Forms1.Header).MouseDoubleClick -= ToggleExpanded;
            ((Button)TreeViewItem_Forms2.Header).MouseDoubleClick -= ToggleExpanded;

            TreeView1.PreviewMouseWheel -= this.TreeView_PreviewMouseWheel;
            TreeView2.PreviewMouseWheel -= this.TreeView_PreviewMouseWheel;
            WinSkattMain.Instance.MainWindow.IsKeyboardFocusWithinChanged -= this.DragWasInterrupted;
            WinSkattMain.Instance.MainWindow.PreviewMouseRightButtonDown -= this.DragWasInterrupted_RightClick;
            MainScreen_Scroller.PreviewMouseWheel -= this.MainScreen_Scroller_PreviewMouseWheel;
            CompositionTarget.Rendering -= this.Update_Rendering;

            this.RemoveEvents(TreeViewItem_Forms1);
            this.RemoveEvents(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Attaches the five element handlers to every button below item, at any depth. A null item
        /// does nothing.
        /// </summary>
        private void AddEvents(TreeViewItem item)
        {
            if (item == null)
            {
                return;
            }

            for (int i = 0; i < item.Items.Count; i++)
            {
                // GetButton takes the node's header button, so each child must be an element node
                // with the StackPanel header shape.
                Button button = GetButton(item.Items[i]);
                button.MouseDoubleClick += GoToForm;
                button.PreviewMouseLeftButtonDown += StartDrag;
                button.PreviewMouseLeftButtonUp += EndDrag;
                button.Click += Element_Click;
                button.ContextMenuOpening += ContextMenuInitialize;
                // Child nodes are handled recursively, so every button in the tree gets the same
                // handlers as the top-level buttons.
                if (((TreeViewItem)item.Items[i]).Items.Count > 0)
                {
                    this.AddEvents((TreeViewItem)item.Items[i]);
                }
            }
        }

        private void RemoveEvents(TreeViewItem item)
        {
            if (item == null)
            {
                return;
            }

            for (int i = 0; i < item.Items.Count; i++)
            {
                Button button = GetButton(item.Items[i]);
                button.MouseDoubleClick -= GoToForm;
                button.PreviewMouseLeftButtonDown -= StartDrag;
                button.PreviewMouseLeftButtonUp -= EndDrag;
                button.Click -= Element_Click;
                button.ContextMenuOpening -= ContextMenuInitialize;
                if (((TreeViewItem)item.Items[i]).Items.Count > 0)
                {
                    this.RemoveEvents((TreeViewItem)item.Items[i]);
                }
            }
        }

        /// <summary>
        /// Brings the existing trees in line with FormModel.Formlist on a revisit. Each eligible
        /// form is searched for in both trees, and a form with no node gets a new one under the
        /// root that CheckLinkedForms picks. Nodes whose form is gone are removed afterwards.
        /// </summary>
        private void UpdateTree()
        {
            bool found = false;
            for (int i = 0; i < FormModel.Formlist.Count; i++)
            {
                Form currForm = FormModel.Formlist[i] as Form;
                if (ApplicationInfo.FormInfo.GetSerie(currForm.FormNo) == (long)FormInfo.Serie.Deklaration && IncludeInFormManager(currForm.FormNo) && IncludeInTree(currForm.FormNo))
                {
                    // found is shared through the ref parameter. It must be reset after each form,
                    // which both branches below do.
                    this.CheckForMissingForms(currForm, TreeViewItem_Forms1, ref found);

                    // The unlinked tree is searched only when the linked tree has no node for this
                    // form.
                    if (!found)
                    {
                        this.CheckForMissingForms(currForm, TreeViewItem_Forms2, ref found);
                    }

                    if (!found)
                    {
                        found = false;
                        string name = this.GetText(currForm);
                        string nameText = name + GetNameFromForm(currForm.FormNo, currForm.MultNo, FormModel);
                        // A missing form is added at the end of the root that CheckLinkedForms
                        // picks, as on the first build.
                        TreeViewItem temp = this.CreateNewElement(nameText, name, WinSkattMain.Instance.GetPrintForm(currForm.FormNo, currForm.EnclNoInternal), currForm);
                        if (CheckLinkedForms(currForm))
                        {
                            TreeViewItem_Forms1.Items.Add(temp);
                        }
                        else
                        {
                            TreeViewItem_Forms2.Items.Add(temp);
                        }
                    }
                    else
                    {
                        found = false;
                    }
                }
            }

            this.RemoveInvalidItems(TreeViewItem_Forms1);
            this.RemoveInvalidItems(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Removes nodes under parent, at any depth, whose form is no longer an eligible form in
        /// FormModel.Formlist.
        /// </summary>
        private void RemoveInvalidItems(TreeViewItem parent)
        {
            bool found = false;
            bool disconnected = false;
            // The found flags are reset on every pass. After an item is removed, i is stepped back
            // because the later items shift down one place.
            for (int i = 0; i < parent.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];

                // Eligibility uses the same three filters as CreateTreeFromForms, so a form that
                // no longer passes them also loses its node.
                for (int j = 0; j < FormModel.Formlist.Count; j++)
                {
                    Form currForm = FormModel.Formlist[j] as Form;
                    if (ApplicationInfo.FormInfo.GetSerie(currForm.FormNo) == (long)FormInfo.Serie.Deklaration && IncludeInFormManager(currForm.FormNo) && IncludeInTree(currForm.FormNo))
                    {
                        // A node matches by the pair of form number and mult number, not by the
                        // Form object it holds.
                        if (GetElementObject(GetButton(item)).Form.FormNo == currForm.FormNo && GetElementObject(GetButton(item)).Form.MultNo == currForm.MultNo)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    // The node's children are moved out to the roots, at index 0, before the node
                    // is removed, so they do not leave the tree with it.
                    this.DisconnectChildren(item, 0);
                    RemoveElement(item);
                    disconnected = true;
                    i--;
                }
                else
                {
                    found = false;
                    disconnected = false;
                }

                // A removed item's children have already been moved to the roots, so they are not
                // searched here.
                if (item.Items.Count > 0 && !disconnected)
                {
                    this.RemoveInvalidItems(item);
                }
            }
        }

        /// <summary>
        /// Searches depth first for a node holding form. It sets formExist to true and stops at the
        /// first node with the same form number and mult number. It never sets formExist to false,
        /// so the caller resets it.
        /// </summary>
        private void CheckForMissingForms(Form form, TreeViewItem parent, ref bool formExist)
        {
            for (int i = 0; i < parent.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                if (GetElementObject(GetButton(item)).Form.FormNo == form.FormNo && GetElementObject(GetButton(item)).Form.MultNo == form.MultNo)
                {
                    formExist = true;
                    return;
                }

                if (item.Items.Count > 0)
                {
                    this.CheckForMissingForms(form, item, ref formExist);
                    if (formExist)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the selection of every node below parent, at any depth, but not of parent itself.
        /// A null parent does nothing.
        /// </summary>
        private void ClearAllSelectedElements(TreeViewItem parent)
        {
            if (parent != null)
            {
                for (int i = 0; i < parent.Items.Count; i++)
                {
                    TreeViewItem item = (TreeViewItem)parent.Items[i];
                    SetElementSelected(item, false);
                    // The inner loop calls the same recursion once for each child, so a subtree is
                    // cleared more than once. The result is the same.
                    for (int j = 0; j < item.Items.Count; j++)
                    {
                        this.ClearAllSelectedElements(item);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every selected form except main forms, without asking. The Mul_Del menu item
        /// asks for confirmation before it calls this. Each deletion records a TreeDelete undo
        /// action, deletes the form and its worksheet tab, moves the node's children to the roots
        /// and removes the node. Labels, lines, the context panel and the check list are refreshed
        /// once at the end.
        /// </summary>
        public void DeleteSelectedElements()
        {
            List<TreeViewItem> elements = new List<TreeViewItem>();

            GetSelectedElements(TreeViewItem_Forms1, ref elements);
            GetSelectedElements(TreeViewItem_Forms2, ref elements);

            // The selection list is collected top-down, from parents to children. Reversing it
            // handles nested items before their parents, so a parent is never removed while a
            // selected child is still waiting in the list.
            elements.Reverse();

            for (int i = 0; i < elements.Count; i++)
            {
                ElementObject elementObject = GetElementObject(GetButton(elements[i]));
                Form currForm = elementObject.Form;
                if (ApplicationInfo.FormInfo.IsMainForm(currForm.FormNo))
                {
                    continue;
                }

                // The form's fields are copied page by page before the form is deleted. This lets
                // the TreeDelete action recreate the form when the delete is undone.
                object savedPages = new List<SavedPageOfForm>();
                // Pages are walked from GetFirstPageNo through GetNextPageNo until 0 is returned.
                // A page number whose GetPage result is null is still saved, with no fields.
                long pageNo = currForm.GetFirstPageNo();
                while (pageNo != 0)
                {
                    CoreFormModel.Page page = currForm.GetPage(pageNo);
                    SavedPageOfForm spf = new SavedPageOfForm();
                    if (page != null)
                    {
                        for (int j = 0; j < page.FieldList.Count; j++)
                        {
                            spf.fields.Add(new Field(page.FieldList[j] as Field));
                        }
                    }

                    spf.pageNo = pageNo;
                    pageNo = currForm.GetNextPageNo(pageNo);
                    ((List<SavedPageOfForm>)savedPages).Add(spf);
                }

                // The form's numbers, finished state, link, EnclNoInternal and EnclNoExternal
                // values and print mark are kept with the saved pages.
                FormTree_Object formTreeObject = new FormTree_Object(currForm.FormNo, currForm.Finished, currForm.Link, currForm.MultNo, currForm.EnclNoInternal, currForm.EnclNoExternal, WinSkattMain.Instance.GetPrintForm(currForm.FormNo, currForm.EnclNoInternal));
                // The undo action is recorded before DeleteForm runs, because the form's state is
                // still complete at that point.
                WinSkattEventManager.Instance.Add(new Action(ActionType.TreeDelete, new TreeDelete_Value(formTreeObject, savedPages)));
                WinSkattMain.Instance.DeleteForm(GetElementObject(GetButton(elements[i])).Form.FormNo, GetElementObject(GetButton(elements[i])).Form.MultNo, false);
                WinSkattMain.Instance.DeleteTabItemToWorksheet(currForm.FormNo, currForm.MultNo);

                // Every child must leave this node before it is removed. DisconnectChildren
                // empties the node in one pass, but the loop keeps going until Items.Count is 0.
                while (((TreeViewItem)((StackPanel)GetButton(elements[i]).Parent).Parent).Items.Count > 0)
                {
                    // The index is looked up among the node's own children. When it is not found,
                    // DisconnectChildren turns −1 into 0, so children that still have links go to
                    // the top of the linked root.
                    DisconnectChildren(((TreeViewItem)((StackPanel)GetButton(elements[i]).Parent).Parent), elements[i].Items.IndexOf(GetFirstParentOfItem(((TreeViewItem)((StackPanel)GetButton(elements[i]).Parent).Parent))));
                }

                RemoveElement(((TreeViewItem)((StackPanel)GetButton(elements[i]).Parent).Parent));
            }

            elements.Clear();

            // Layout is updated after all removals and before the lines are redrawn, because
            // UpdateLines measures the new positions.
            DeklarationCanvas.UpdateLayout();

            this.UpdateText(TreeViewItem_Forms1);
            this.UpdateText(TreeViewItem_Forms2);
            DestroyLines();
            this.UpdateLines();
            this.UpdateContextPanels();

            CreateDeklarationskontroll();
        }

        /// <summary>
        /// Moves one node, with its own children still attached, out to a root after removing all
        /// of its links. preferedPlace must not exceed the linked root's item count, or Insert
        /// throws. The check list and the message counts are refreshed afterwards.
        /// </summary>
        public void DisconnectChild(TreeViewItem child, int preferedPlace)
        {
            // As in DisconnectChildren, an index not found (-1) puts the form at the top.
            if (preferedPlace == -1)
            {
                preferedPlace = 0;
            }

            GetElementObject(GetButton(child)).Form.RemoveAllLinks();
            ((TreeViewItem)child.Parent).Items.Remove(child);
            ElementObject tempElement = GetElementObject(GetButton(child));
            Form form = tempElement.Form;
            // After all links are removed, a form normally ends up under the unlinked root.
            // CheckLinkedForms still decides, in case the form is linked from the other side.
            if (CheckLinkedForms(form))
            {
                TreeViewItem_Forms1.Items.Insert(preferedPlace, child);
            }
            else
            {
                // On the unlinked root the node is appended at the end, whatever preferedPlace is.
                TreeViewItem_Forms2.Items.Add(child);
            }

            CreateDeklarationskontroll();
            this.UpdateMessages(TreeViewItem_Forms1);
            this.UpdateMessages(TreeViewItem_Forms2);
        }

        public void DisconnectChildren(TreeViewItem parent, int preferedPlace)
        {
            // IndexOf returns -1 when the item is not found. A -1 passed on to Items.Insert would
            // throw, so it is clamped to the top of the tree.
            if (preferedPlace == -1)
            {
                preferedPlace = 0;
            }

            Form parentForm = GetElementObject(GetButton(parent)).Form;
            // The loop header decrements and then increments i, so i stays 0 on every pass. Each
            // pass removes parent.Items[0], so the loop runs until parent has no children left.
            // Every child is moved out, whether or not it is linked to parent.
            for (int i = 0; i < parent.Items.Count; i--, i++)
            {
                TreeViewItem child = (TreeViewItem)parent.Items[i];
                Form childForm = GetElementObject(GetButton(child)).Form;
                // A child linked to parent also loses its own links. The recursive call moves that
                // child's children out before the child itself moves, so that part of the subtree
                // ends up flat under the roots. A child that is not linked keeps its children when
                // it moves.
                if (childForm.IsLinkedTo(parentForm))
                {
                    GetElementObject(GetButton(child)).Form.RemoveAllLinks();
                    this.DisconnectChildren(child, preferedPlace);
                }

                parent.Items.Remove(child);
                Form curForm = GetElementObject(GetButton(child)).Form;
                if (CheckLinkedForms(curForm))
                {
                    // Linked children are inserted one by one at the same preferedPlace, so with
                    // several of them the last one moved ends up first. Unlinked children are
                    // appended.
                    TreeViewItem_Forms1.Items.Insert(preferedPlace, child);
                }
                else
                {
                    TreeViewItem_Forms2.Items.Add(child);
                }
            }

            // Children were inserted at preferedPlace one by one, so their order no longer matches
            // the form order. SortObjects runs before the check list is rebuilt and the counts are
            // refreshed.
            SortObjects();
            CreateDeklarationskontroll();
            this.UpdateMessages(TreeViewItem_Forms1);
            this.UpdateMessages(TreeViewItem_Forms2);
        }

        /// <summary>
        /// Marks a node as selected or not through its ElementObject's Is_Selected and its button's
        /// Uid, which are set together. Nodes whose button Tag is not an ElementObject are left
        /// alone.
        /// </summary>
        public void SetElementSelected(TreeViewItem element, bool selected = true)
        {
            if (selected)
            {
                // A root node has a Button as its header, not a StackPanel, so it carries no
                // selection state.
                if (element.Header.GetType() != typeof(Button))
                {
                    if (GetButton(element).Tag.GetType() == typeof(ElementObject))
                    {
                        GetElementObject(GetButton(element)).Is_Selected = selected;
                        GetButton(element).Uid = "selected";
                    }
                }
            }
            else
            {
                if (element.Header.GetType() != typeof(Button))
                {
                    if (GetButton(element).Tag.GetType() == typeof(ElementObject))
                    {
                        GetElementObject(GetButton(element)).Is_Selected = selected;
                        GetButton(element).Uid = string.Empty;
                    }
                }
            }

            // Selecting a root node clears the selection in that whole tree.
            if (TreeViewItem_Forms1.Equals(element))
            {
                this.ClearAllSelectedElements(TreeViewItem_Forms1);
            }

            if (TreeViewItem_Forms2.Equals(element))
            {
                this.ClearAllSelectedElements(TreeViewItem_Forms2);
            }
        }

        /// <summary>
        /// Selects a range between two nodes, scanning each root with fresh flags. For example,
        /// with from in the linked tree and to in the unlinked tree, the first pass selects from
        /// the node from to the end of the linked tree. The second pass selects from the node to to
        /// the end of the unlinked tree.
        /// </summary>
        public void SetElementsSelected(TreeViewItem from, TreeViewItem to)
        {
            bool foundFrom = false;
            bool foundTo = false;
            this.SetElementsSelected(from, to, TreeViewItem_Forms1, ref foundFrom, ref foundTo);

            foundFrom = false;
            foundTo = false;
            this.SetElementsSelected(from, to, TreeViewItem_Forms2, ref foundFrom, ref foundTo);

            // The MainForm flag tells UpdateContextPanels whether to hide delete, new and
            // remove-link. Here it is set when either end of the range is a main form.
            if (ApplicationInfo.FormInfo.IsMainForm(GetElementObject(GetButton(from)).Form.FormNo) || ApplicationInfo.FormInfo.IsMainForm(GetElementObject(GetButton(to)).Form.FormNo))
            {
                MainForm = true;
            }
            else
            {
                MainForm = false;
            }
        }

        /// <summary>
        /// This is a range selection in tree order. Once from or to is reached, every later item is
        /// selected until both ends have been seen. The return value true stops the recursion.
        /// </summary>
        private bool SetElementsSelected(TreeViewItem from, TreeViewItem to, TreeViewItem parent, ref bool foundFrom, ref bool foundTo)
        {
            if (parent != null)
            {
                // The parent node itself can be an end of the range, so it is tested before its
                // children. For example, with children A, B, C and D, from B and to D: A is
                // skipped, B sets foundFrom and is selected, B's children and C are selected, and
                // D sets foundTo, is selected and ends the search.
                if (from.Equals(parent))
                {
                    foundFrom = true;
                }

                if (to.Equals(parent))
                {
                    foundTo = true;
                }

                for (int i = 0; i < parent.Items.Count; i++)
                {
                    TreeViewItem child = (TreeViewItem)parent.Items[i];
                    if (from.Equals(child))
                    {
                        foundFrom = true;
                    }

                    if (to.Equals(child))
                    {
                        foundTo = true;
                    }

                    if (foundFrom || foundTo)
                    {
                        // Once either end has been seen, every node reached is selected, whichever
                        // end comes first.
                        this.SetElementSelected(child);
                    }

                    if (to.Equals(child) || from.Equals(child))
                    {
                        if (foundFrom)
                        {
                            if (foundTo)
                            {
                                return true;
                            }
                        }
                    }

                    // The recursion shares the two flags, so a range can begin in one subtree and
                    // end in a later one.
                    bool returnFlag = this.SetElementsSelected(from, to, child, ref foundFrom, ref foundTo);
                    if (returnFlag)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the selected nodes in both trees through the base class overload, which adds to
        /// the shared counter.
        /// </summary>
        public int GetNumberOfElementsSelected()
        {
            int selected = 0;
            GetNumberOfElementsSelected(TreeViewItem_Forms1, ref selected);
            GetNumberOfElementsSelected(TreeViewItem_Forms2, ref selected);
            return selected;
        }

        /// <summary>
        /// Builds a half-transparent copy of an element button that follows the mouse during a
        /// drag. The copy's ElementObject holds only the Form. The original is kept in realbutton,
        /// so EndDrag can reach the real node through Parent.Parent.
        /// </summary>
        private void CreateNewDragElement(Button templateButton, MouseEventArgs e)
        {
            DragElement newDragElement = new DragElement();

            newDragElement.stackPanel = new StackPanel();
            StackPanel sp_newElement = newDragElement.stackPanel;
            {
                sp_newElement.Children.Add(new Button());
                sp_newElement.Orientation = ((StackPanel)TreeViewItem_DefaultElement.Header).Orientation;
                sp_newElement.HorizontalAlignment = ((StackPanel)TreeViewItem_DefaultElement.Header).HorizontalAlignment;
                sp_newElement.Height = ((StackPanel)TreeViewItem_DefaultElement.Header).Height;
                sp_newElement.Width = ((StackPanel)TreeViewItem_DefaultElement.Header).Width;

                newDragElement.realbutton = templateButton;

                newDragElement.button = (sp_newElement.Children[0] as Button);
                newDragElement.button.Template = templateButton.Template;
                newDragElement.button.Focusable = false;
                newDragElement.button.Tag = new ElementObject();
                newDragElement.button.Height = templateButton.Height;
                newDragElement.button.Width = templateButton.Width;
                ((ElementObject)newDragElement.button.Tag).Form = ((ElementObject)templateButton.Tag).Form;
                

                newDragElement.button.Content = new StackPanel();
                {
                    (newDragElement.button.Content as StackPanel).Background = ((StackPanel)templateButton.Content).Background;
                    (newDragElement.button.Content as StackPanel).Orientation = ((StackPanel)templateButton.Content).Orientation;
                    (newDragElement.button.Content as StackPanel).Height = ((StackPanel)templateButton.Content).Height;
                    (newDragElement.button.Content as StackPanel).Width = ((StackPanel)templateButton.Content).Width;
                    (newDragElement.button.Content as StackPanel).HorizontalAlignment = ((StackPanel)templateButton.Content).HorizontalAlignment;

                    TextBlock templateText = ((StackPanel)templateButton.Content).Children[0] as TextBlock;
                    TextBlock textBlock = new TextBlock();
                    {
                        textBlock.Text = templateText.Text;
                        textBlock.HorizontalAlignment = templateText.HorizontalAlignment;
                        textBlock.VerticalAlignment = templateText.VerticalAlignment;
                        textBlock.Margin = templateText.Margin;
                    }

                    (newDragElement.button.Content as StackPanel).Children.Add(textBlock);
                    // The copy is not hit-testable, so the drop test finds the tree elements
                    // beneath it and not the dragged copy itself.
                    newDragElement.button.IsHitTestVisible = false;
                }

                this.InitializeMessages(newDragElement.button);

                for (int i = 0; i < newDragElement.stackPanel.Children.Count; i++)
                {
                    object child = newDragElement.stackPanel.Children[i];
                    if (child.GetType() == typeof(Button))
                    {
                        (newDragElement.stackPanel.Children[i] as Button).Opacity = 0.5d;
                    }
                    else 
                        if (child.GetType() == typeof(Image))
                    {
                        (newDragElement.stackPanel.Children[i] as Image).Opacity = 0.5d;
                    }
                }

                DeklarationCanvas.Children.Add(newDragElement.stackPanel);
                GeneralTransform gt = CurrentDragButton.TransformToAncestor(DeklarationCanvas);
                Point p = gt.Transform(new Point(0, 0));
                gt = templateButton.TransformToAncestor(DeklarationCanvas);
                Point np = gt.Transform(new Point(0, 0));
                // offset is this button's distance from the button the drag started on. It keeps
                // several dragged copies in their relative positions as they follow the mouse.
                newDragElement.offset = new Point(np.X - p.X, np.Y - p.Y);
                // The copy's position is the mouse position on this page's canvas plus
                // StartDragMousePosition plus the copy's own offset. UpdateDrag uses the same sum
                // on every move.
                Canvas.SetLeft(newDragElement.stackPanel, e.GetPosition(this.Canvas).X + StartDragMousePosition.X + newDragElement.offset.X);
                Canvas.SetTop(newDragElement.stackPanel, e.GetPosition(this.Canvas).Y + StartDragMousePosition.Y + newDragElement.offset.Y);

                DragElements.Add(newDragElement);
            }
        }

        /// <summary>
        /// Sets the mouse cursor during a drag and clears the stored drop target when no valid
        /// target is under the cursor. Each root is tested only when the cursor lies strictly
        /// inside its bounds. A result found in the unlinked root can replace one from the linked
        /// root.
        /// </summary>
        public void UpdateDragCursor(Point cursorPoint)
        {
            int changeCursor = 0;
            // changeCursor uses 0 for arrow, 1 for hand (a drop is allowed) and 2 for no (a drop
            // is refused).
            if (Dragging)
            {
                bool canMoveToElement = false;
                // Root bounds are measured on this page's canvas, in the same coordinates as
                // cursorPoint.
                GeneralTransform t = TreeViewItem_Forms1.TransformToAncestor(DeklarationCanvas);
                Point p = t.Transform(new Point(0, 0));
                if (p.X < cursorPoint.X)
                {
                    if (p.X + TreeViewItem_Forms1.ActualWidth > cursorPoint.X)
                    {
                        if (p.Y < cursorPoint.Y)
                        {
                            if (p.Y + TreeViewItem_Forms1.ActualHeight > cursorPoint.Y)
                            {
                                this.UpdateDragCursorElement(TreeViewItem_Forms1, cursorPoint, ref changeCursor, ref canMoveToElement);
                            }
                        }
                    }
                }

                t = TreeViewItem_Forms2.TransformToAncestor(DeklarationCanvas);
                p = t.Transform(new Point(0, 0));
                if (p.X < cursorPoint.X)
                {
                    if (p.X + TreeViewItem_Forms2.ActualWidth > cursorPoint.X)
                    {
                        if (p.Y < cursorPoint.Y)
                        {
                            if (p.Y + TreeViewItem_Forms2.ActualHeight > cursorPoint.Y)
                            {
                                this.UpdateDragCursorElement(TreeViewItem_Forms2, cursorPoint, ref changeCursor, ref canMoveToElement);
                            }
                        }
                    }
                }

                // If no valid target was found on this move, the target stored earlier is cleared.
                // A drop on an invalid spot then does nothing.
                if (!canMoveToElement)
                {
                    LastValidDraggingElement = null;
                }
            }

            // Outside a drag changeCursor stays 0, so the arrow is set.
            if (changeCursor == 0)
            {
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
        /// Tests the cursor against one node's header and then its expanded children. Over the
        /// linked root's header the drop is refused. Over the unlinked root's header it is accepted
        /// unless the button the drag started on holds a main form. Over an element it is accepted
        /// when any dragged node can become its child, and that element becomes
        /// LastValidDraggingElement. A hit returns without visiting that node's children.
        /// </summary>
        private void UpdateDragCursorElement(TreeViewItem treeViewItem, Point cursorPoint, ref int changeCursor, ref bool canMoveToElement)
        {
            if (TreeViewItem_Forms1.Equals(treeViewItem))
            {
                // For a root, only its header button is tested, not the whole area of its subtree.
                GeneralTransform t = ((Button)TreeViewItem_Forms1.Header).TransformToAncestor(DeklarationCanvas);
                Point p = t.Transform(new Point(0, 0));
                // Headers scrolled below the visible canvas are not tested.
                if (p.Y < DeklarationCanvas.ActualHeight)
                {
                    if (cursorPoint.X > p.X)
                    {
                        if (cursorPoint.X < p.X + ((Button)TreeViewItem_Forms1.Header).ActualWidth)
                        {
                            if (cursorPoint.Y > p.Y)
                            {
                                if (cursorPoint.Y < p.Y + ((Button)TreeViewItem_Forms1.Header).ActualHeight)
                                {
                                    changeCursor = 2;
                                    canMoveToElement = false;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else if (TreeViewItem_Forms2.Equals(treeViewItem))
            {
                GeneralTransform t = ((Button)TreeViewItem_Forms2.Header).TransformToAncestor(DeklarationCanvas);
                Point p = t.Transform(new Point(0, 0));
                if (p.Y < DeklarationCanvas.ActualHeight)
                {
                    if (cursorPoint.X > p.X)
                    {
                        if (cursorPoint.X < p.X + ((Button)TreeViewItem_Forms2.Header).ActualWidth)
                        {
                            if (cursorPoint.Y > p.Y)
                            {
                                if (cursorPoint.Y < p.Y + ((Button)TreeViewItem_Forms2.Header).ActualHeight)
                                {
                                    // Main forms cannot be dropped on the unlinked root.
                                    if (ApplicationInfo.FormInfo.IsMainForm(GetElementObject(CurrentDragButton).Form.FormNo))
                                    {
                                        changeCursor = 2;
                                        canMoveToElement = false;
                                        return;
                                    }
                                    else
                                    {
                                        // This branch leaves LastValidDraggingElement as it was.
                                        // EndDrag treats a drop on the unlinked root with its own
                                        // bounds test when no element target is stored.
                                        changeCursor = 1;
                                        canMoveToElement = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For an element node, the tested area is its header button.
                GeneralTransform t = (((StackPanel)treeViewItem.Header).Children[0] as Button).TransformToAncestor(DeklarationCanvas);
                Point p = t.Transform(new Point(0, 0));
                if (p.Y < DeklarationCanvas.ActualHeight)
                {
                    if (cursorPoint.X > p.X)
                    {
                        if (cursorPoint.X < p.X + GetButton(treeViewItem).ActualWidth)
                        {
                            if (cursorPoint.Y > p.Y)
                            {
                                if (cursorPoint.Y < p.Y + GetButton(treeViewItem).ActualHeight)
                                {
                                    // The drop starts out refused and is accepted only if the loop
                                    // finds a dragged node that fits.
                                    changeCursor = 2;
                                    canMoveToElement = false;

                                    // The target counts as valid if at least one of the dragged
                                    // elements can become its child.
                                    for (int i = 0; i < DragElements.Count; i++)
                                    {
                                        if (this.GetCanBeChild((TreeViewItem)((StackPanel)(DragElements[i].realbutton.Parent)).Parent, treeViewItem))
                                        {
                                            changeCursor = 1;
                                            LastValidDraggingElement = treeViewItem;
                                            canMoveToElement = true;
                                            break;
                                        }
                                    }

                                    return;
                                }
                            }
                        }
                    }
                }
            }

            if (treeViewItem.IsExpanded)
            {
                int count = treeViewItem.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    // ContainerFromIndex returns null for items that have no generated container
                    // yet, so those items are skipped.
                    TreeViewItem child = treeViewItem.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItem;
                    if (child != null)
                    {
                        this.UpdateDragCursorElement(child, cursorPoint, ref changeCursor, ref canMoveToElement);
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the context panel buttons and sets the panel label according to whether
        /// one, several or no elements are selected.
        /// </summary>
        public void UpdateContextPanels()
        {
            List<TreeViewItem> elements = new List<TreeViewItem>();
            GetSelectedElements(TreeViewItem_Forms1, ref elements);
            GetSelectedElements(TreeViewItem_Forms2, ref elements);

            List<Form> forms = new List<Form>();
            bool enableBotbutton = false;
            // The print-mark check covers both trees and is made once for all the cases below.
            bool markedFormsForPrint = this.CheckIfMarkedToPrint();

            // The SIE import button is hidden when form 203 or form 604 exists. The visibility
            // array below stores the inverted value.
            if (WinSkattMain.Instance.AnyForm.FormExist(203, 1) || WinSkattMain.Instance.AnyForm.FormExist(604, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(604)))
            {
                enableBotbutton = true;
            }

            // With one selection, indices 1, 2 and 5 (new, delete and remove link) follow the
            // MainForm flag, 13 and 14 show only when some form is marked for print, and 15
            // follows the import check above.
            if (elements.Count == 1)
            {
                Form currForm = GetElementObject(GetButton(elements[0])).Form;
                string temp = string.Empty;

                forms.Add(currForm);
                string[] buttonName1 = { "rbFormManager_Element_GoTo", "rbFormManager_Element_New", "rbFormManager_Elements_Del", "rbFormManager_Elements_MarkDone", "rbFormManager_Elements_MarkPrint", "rbFormManager_Elements_RemoveLink", "rbFormManager_Elements_UnMarkDone", "rbFormManager_Elements_UnMarkPrint", "rpbFormManager_Elements_Mark", "rbAngra_Bilagehanterare", "rbGorOm_Bilagehanterare", "rbFormManager_Print_Selected", "rbFormManager_Print_Selected_PDF", "rbFormManager_Print_Marked", "rbFormManager_Print_Marked_PDF", "rbContextImportSIE2" };
                // Each entry matches, by position, the button name at the same index in
                // buttonName1. Both arrays must stay the same length and in the same order.
                bool[] buttonVisible1 = { true, false, false, true, true, false, true, true, true, false, false, true, true, false, false, false };
                buttonVisible1[1] = !MainForm;
                buttonVisible1[2] = !MainForm;
                buttonVisible1[5] = !MainForm;
                buttonVisible1[13] = markedFormsForPrint;
                buttonVisible1[14] = markedFormsForPrint;
                buttonVisible1[15] = !enableBotbutton;

                // IsMultiple and MainForm are set by Element_Click, and MainForm also by
                // SetElementsSelected. They describe the last clicked element and are not read
                // from the selected form here.
                if (!IsMultiple)
                {
                    // The New button is shown only for forms that allow several copies.
                    buttonVisible1.SetValue(false, 1);
                }

                WinSkattMain.Instance.UpdateContextPanelButtonsVisibility(buttonName1, buttonVisible1);

                if (WinSkattMain.Instance.FormModel.GetNoOfFormMults(currForm.FormNo) > 1)
                {
                    long currFormMultNoInclFor = 0;
                    
                    long tempMultNo = FormModel.GetFirstMultNo(currForm.FormNo);
                    // Counts forward through the form's mult numbers to find the 1-based position
                    // of the current copy. For example, with mult numbers 1, 3 and 4, copy 4 is
                    // shown as " - 3".
                    while (tempMultNo != 0)
                    {
                        currFormMultNoInclFor++;
                        if (tempMultNo == currForm.MultNo)
                        {
                            break;
                        }

                        tempMultNo = FormModel.GetNextMultNo(currForm.FormNo, tempMultNo);
                    }

                    temp = " - " + currFormMultNoInclFor;
                }

                // The label joins the general panel name, a dash, the visual name of the form's
                // worksheet and the copy suffix, for example " - 2" for the second copy.
                WinSkattMain.Instance.UpdateContextPanelLabel(ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(1) + "-" + ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(currForm.FormNo)) + temp);
                WinSkattMain.Instance.UpdateContextPanelButtonLabel(forms);
            }
            else if (elements.Count > 1)
            {
                // With several selected, go-to and new stay hidden. Delete and remove link follow
                // MainForm, and the button labels use the forms of all selected nodes.
                string[] buttonName2 = { "rbFormManager_Element_GoTo", "rbFormManager_Element_New", "rbFormManager_Elements_Del", "rbFormManager_Elements_MarkDone", "rbFormManager_Elements_MarkPrint", "rbFormManager_Elements_RemoveLink", "rbFormManager_Elements_UnMarkDone", "rbFormManager_Elements_UnMarkPrint", "rpbFormManager_Elements_Mark", "rbAngra_Bilagehanterare", "rbGorOm_Bilagehanterare", "rbFormManager_Print_Selected", "rbFormManager_Print_Selected_PDF", "rbFormManager_Print_Marked", "rbFormManager_Print_Marked_PDF", "rbContextImportSIE2" };
                bool[] buttonVisible2 = { false, false, false, true, true, false, true, true, true, false, false, true, true, false, false, false };
                buttonVisible2[2] = !MainForm;
                buttonVisible2[5] = !MainForm;
                buttonVisible2[13] = markedFormsForPrint;
                buttonVisible2[14] = markedFormsForPrint;
                buttonVisible2[15] = !enableBotbutton;

                for (int i = 0; i < elements.Count; i++)
                {
                    forms.Add(GetElementObject(GetButton(elements[i])).Form);
                }

                WinSkattMain.Instance.UpdateContextPanelButtonLabel(forms);
                WinSkattMain.Instance.UpdateContextPanelButtonsVisibility(buttonName2, buttonVisible2);
                WinSkattMain.Instance.UpdateContextPanelLabel(ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(1));
            }
            else if (elements.Count == 0)
            {
                // With nothing selected, only the print-marked buttons and the import button can
                // show.
                string[] buttonName3 = { "rbFormManager_Element_GoTo", "rbFormManager_Element_New", "rbFormManager_Elements_Del", "rbFormManager_Elements_MarkDone", "rbFormManager_Elements_MarkPrint", "rbFormManager_Elements_RemoveLink", "rbFormManager_Elements_UnMarkDone", "rbFormManager_Elements_UnMarkPrint", "rpbFormManager_Elements_Mark", "rbAngra_Bilagehanterare", "rbGorOm_Bilagehanterare", "rbFormManager_Print_Selected", "rbFormManager_Print_Selected_PDF", "rbFormManager_Print_Marked", "rbFormManager_Print_Marked_PDF", "rbContextImportSIE2" };
                bool[] buttonVisible3 = { false, false, false, false, false, false, false, false, false, false, false, false, false, markedFormsForPrint, markedFormsForPrint, !enableBotbutton };

                WinSkattMain.Instance.UpdateContextPanelButtonsVisibility(buttonName3, buttonVisible3);
                WinSkattMain.Instance.UpdateContextPanelLabel(ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(1));
            }
        }

        private void UpdateCanvasHeight()
        {
            // A base form number of 0 returns at once, leaving both canvases unchanged.
            if (base.FormNo == 0)
            {
                return;
            }
            
            TreeViewItem lowestItem = null;
            TreeViewItem curParent = TreeViewItem_Forms2;

            // The lowest visible element sets the canvas height. When the comment tree is shown it
            // is the last element, otherwise the unlinked root is.
            if (Kommentar_TreeView.Visibility == Visibility.Visible)
            {
                curParent = Kommentar_TreeViewItem;
            }

            // GetLastVisibleElementOfParent fills lowestItem. When it finds nothing, the parent
            // node itself is measured.
            GetLastVisibleElementOfParent(curParent, ref lowestItem);

            if (lowestItem == null)
            {
                lowestItem = curParent;
            }

            // The lowest item is measured against the main canvas first. That canvas is resized
            // and laid out before the same item is measured against the page canvas.
            GeneralTransform t = lowestItem.TransformToAncestor(MainScreen_Canvas);
            Point p = t.Transform(new Point(0, 0));

            // The canvas is made 25 units taller than the bottom of the lowest element, but never
            // shorter than resizeYMinimum.
            MainScreen_Canvas.Height = Math.Max(p.Y + lowestItem.ActualHeight + 25, resizeYMinimum);
            // The width is the width of the lowest element's parent plus the check panel canvas's
            // width.
            MainScreen_Canvas.Width = curParent.ActualWidth + Deklaration_Canvas.ActualWidth;
            MainScreen_Canvas.UpdateLayout();

            t = lowestItem.TransformToAncestor(DeklarationCanvas);
            p = t.Transform(new Point(0, 0));

            DeklarationCanvas.Height = Math.Max(p.Y + lowestItem.ActualHeight + 25, resizeYMinimum);
            DeklarationCanvas.Width = curParent.ActualWidth + Deklaration_Canvas.ActualWidth;

            Grid dekRoot = DeklarationCanvas.FindName("DekGrid") as Grid;
            // The grid holding the check panel is placed at half the page canvas width.
            Canvas.SetLeft(dekRoot, base.Canvas.Width / 2);

            DeklarationCanvas.UpdateLayout();
        }

        /// <summary>
        /// True when either tree has a form marked for print. Both trees are checked on every call.
        /// </summary>
        private bool CheckIfMarkedToPrint()
        {
            bool found1 = this.CheckIfMarkedToPrint(TreeViewItem_Forms1);
            bool found2 = this.CheckIfMarkedToPrint(TreeViewItem_Forms2);
            if (found1 || found2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects forms from the linked tree first and then from the unlinked one.
        /// PrintMarkedForms passes false for getAllForms and PrintAllForms passes true.
        /// </summary>
        public List<Form> GetFormsToPrint(bool getAllForms)
        {
            List<Form> formsToPrint = new List<Form>();
            GetTreeViewFormsToPrint(TreeViewItem_Forms1, ref formsToPrint, getAllForms);
            GetTreeViewFormsToPrint(TreeViewItem_Forms2, ref formsToPrint, getAllForms);
            return formsToPrint;
        }

        /// <summary>
        /// The overloads without an argument pass true for printToPaper.
        /// </summary>
        public void PrintMarkedForms()
        {
            PrintMarkedForms(true);
        }

        public void PrintMarkedForms(bool printToPaper)
        {
            List<Form> formsToPrint = new List<Form>();
            bool getAllForms = false;
            formsToPrint = this.GetFormsToPrint(getAllForms);
            WinSkattMain.Instance.Print(formsToPrint, printToPaper);

            formsToPrint.Clear();
        }

        public void PrintAllForms()
        {
            PrintAllForms(true);
        }

        public void PrintAllForms(bool printToPaper)
        {
            List<Form> formsToPrint = new List<Form>();
            bool getAllForms = true;
            formsToPrint = this.GetFormsToPrint(getAllForms);
            WinSkattMain.Instance.Print(formsToPrint, printToPaper);

            formsToPrint.Clear();
        }

        public void PrintSelectedForms()
        {
            PrintSelectedForms(true);
        }

        /// <summary>
        /// Prints the forms of all selected nodes, linked tree first, in the order
        /// GetSelectedElements returns them.
        /// </summary>
        public void PrintSelectedForms(bool printToPaper)
        {
            List<Form> formsToPrint = new List<Form>();
            List<TreeViewItem> elements = new List<TreeViewItem>();
            GetSelectedElements(TreeViewItem_Forms1, ref elements);
            GetSelectedElements(TreeViewItem_Forms2, ref elements);

            for (int i = 0; i < elements.Count; i++)
            {
                formsToPrint.Add(GetElementObject(GetButton(elements[i])).Form);
            }

            WinSkattMain.Instance.Print(formsToPrint, printToPaper);

            formsToPrint.Clear();
        }

        /// <summary>
        /// The menu is rebuilt from scratch each time it opens, so its items follow the form's
        /// state and the selection at that moment.
        /// </summary>
        private void ContextMenuInitialize(object sender, ContextMenuEventArgs e)
        {
            this.CreatePopupMenuOnForm(sender as Button);
        }

        /// <summary>
        /// Each menu item's Name is the command that HandleMenuItemPressed switches on. Its Tag is
        /// the clicked button, or a Connection for link items.
        /// </summary>
        private void CreatePopupMenuOnForm(Button button)
        {
            // Old items are cleared, so the menu keeps no entries from an earlier opening.
            button.ContextMenu.Items.Clear();

            // The menu for several selected items is offered only when the clicked item is itself
            // selected. Clicking an unselected item gives that item's own menu.
            if (GetElementIsSelected((TreeViewItem)((StackPanel)button.Parent).Parent) && this.GetNumberOfElementsSelected() > 1)
            {
                // GoTo
                MenuItem gotoForm = new MenuItem();
                gotoForm.Name = "Goto";
                gotoForm.Header = "Gå till blankett";
                gotoForm.Tag = button;
                gotoForm.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(gotoForm);

                // In the several-selected menu, the labels depend on the clicked form alone. For
                // example, if that form is finished the menu offers Mul_UnMarkDone, which then
                // clears the finished state of every selected form. This branch returns before any
                // link items are added.
                if (ApplicationInfo.FormInfo.IsMultiple(GetElementObject(button).Form.FormNo))
                {
                    // New
                    MenuItem newForm = new MenuItem();
                    newForm.Name = "New";
                    newForm.Header = "Ny blankett";
                    newForm.Tag = button;
                    newForm.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(newForm);
                }

                if (WinSkattMain.Instance.GetPrintForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.EnclNoInternal))
                {
                    // Unmarkera utskrift
                    MenuItem unMarkPrint = new MenuItem();
                    unMarkPrint.Name = "Mul_UnMarkPrint";
                    unMarkPrint.Header = "Markera dessa ej utskrift";
                    unMarkPrint.Tag = button;
                    unMarkPrint.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(unMarkPrint);
                }
                else
                {
                    // Markera utskrift
                    MenuItem markPrint = new MenuItem();
                    markPrint.Name = "Mul_MarkPrint";
                    markPrint.Header = "Markera dessa utskrift";
                    markPrint.Tag = button;
                    markPrint.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(markPrint);
                }

                if (GetElementObject(button).Form.Finished)
                {
                    // Unmarkera klar
                    MenuItem unGoMark = new MenuItem();
                    unGoMark.Name = "Mul_UnMarkDone";
                    unGoMark.Header = "Markera dessa som ej klara";
                    unGoMark.Tag = button;
                    unGoMark.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(unGoMark);
                }
                else
                {
                    // Markera klar
                    MenuItem goMark = new MenuItem();
                    goMark.Name = "Mul_MarkDone";
                    goMark.Header = "Markera dessa som klara";
                    goMark.Tag = button;
                    goMark.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(goMark);
                }

                // Skriv ut
                MenuItem print = new MenuItem();
                print.Name = "Mul_Print";
                print.Header = "Skriv ut markerade blanketter";
                print.Tag = button;
                print.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(print);

                if (GetElementObject(button).Form.HasLink())
                {
                    // Ta bort kopplingar
                    MenuItem removeLink = new MenuItem();
                    removeLink.Name = "Mul_RemoveLink";
                    removeLink.Header = "Ta bort alla kopplingar från markerade blanketter";
                    removeLink.Tag = button;
                    removeLink.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(removeLink);
                }

                // Ta bort
                MenuItem removeForm = new MenuItem();
                // The delete item is offered here even when main forms are selected, because
                // DeleteSelectedElements skips them.
                removeForm.Name = "Mul_Del";
                removeForm.Header = "Ta bort markerade blanketter";
                removeForm.Tag = button;
                removeForm.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(removeForm);
                return;
            }
            else
            {
                // GoTo
                MenuItem gotoForm = new MenuItem();
                gotoForm.Name = "Goto";
                gotoForm.Header = "Gå till blankett";
                gotoForm.Tag = button;
                gotoForm.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(gotoForm);

                if (ApplicationInfo.FormInfo.IsMultiple(GetElementObject(button).Form.FormNo))
                {
                    // New
                    MenuItem newForm = new MenuItem();
                    newForm.Name = "New";
                    newForm.Header = "Ny blankett";
                    newForm.Tag = button;
                    newForm.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(newForm);
                }

                if (WinSkattMain.Instance.GetPrintForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.EnclNoInternal))
                {
                    // Unmarkera utskrift
                    MenuItem unMarkPrint = new MenuItem();
                    unMarkPrint.Name = "UnMarkPrint";
                    unMarkPrint.Header = "Markera ej utskrift";
                    unMarkPrint.Tag = button;
                    unMarkPrint.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(unMarkPrint);
                }
                else
                {
                    // Markera utskrift
                    MenuItem markPrint = new MenuItem();
                    markPrint.Name = "MarkPrint";
                    markPrint.Header = "Markera utskrift";
                    markPrint.Tag = button;
                    markPrint.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(markPrint);
                }

                if (GetElementObject(button).Form.Finished)
                {
                    // Unmarkera klar
                    MenuItem unGoMark = new MenuItem();
                    unGoMark.Name = "UnMarkDone";
                    unGoMark.Header = "Markera som ej klar";
                    unGoMark.Tag = button;
                    unGoMark.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(unGoMark);
                }
                else
                {
                    // Markera klar
                    MenuItem goMark = new MenuItem();
                    goMark.Name = "MarkDone";
                    goMark.Header = "Markera som klar";
                    goMark.Tag = button;
                    goMark.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(goMark);
                }

                // Skriv ut
                MenuItem print = new MenuItem();
                print.Name = "Print";
                print.Header = "Skriv ut blankett";
                print.Tag = button;
                print.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(print);

                if (GetElementObject(button).Form.HasLink())
                {
                    // Ta bort kopplingar
                    MenuItem removeLink = new MenuItem();
                    removeLink.Name = "RemoveLink";
                    removeLink.Header = "Ta bort alla kopplingar";
                    removeLink.Tag = button;
                    removeLink.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(removeLink);
                }

                // A single main form gets no delete item.
                if (!ApplicationInfo.FormInfo.IsMainForm(GetElementObject(button).Form.FormNo))
                {
                    // Ta bort
                    MenuItem removeForm = new MenuItem();
                    removeForm.Name = "Del";
                    removeForm.Header = "Ta bort blankett";
                    removeForm.Tag = button;
                    removeForm.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(removeForm);
                }
            }

            // Link items are offered only for a form that has no link. A linked form must lose its
            // link first.
            if (!GetElementObject(button).Form.HasLink())
            {
                List<string> avaliableParents = new List<string>();
                avaliableParents = this.GetAvalibleFormsToConnectTo(GetElementObject(button).Form.FormNo);

                for (int i = 0; i < avaliableParents.Count; i++)
                {
                    // Each entry has the form "formNo;multNo". For a main form, "INK" is shown in
                    // front of the name in place of the mult number.
                    string[] tempString = avaliableParents[i].Split(new[] { ';' });
                    // For example, an entry "12;2" gives form number 12 and mult number 2, and the
                    // label shows the worksheet name without its "P_" prefix followed by " - 2".
                    Connection connection = new Connection();
                    connection.button = button;
                    connection.formNo = FormatString.StringToLong(tempString[0]);
                    connection.multNo = FormatString.StringToLong(tempString[1]);

                    string formNameWithMultNo = (ApplicationInfo.FormInfo.GetWorksheetName(FormatString.StringToLong(tempString[0]))).Replace("P_", string.Empty) + " - " + tempString[1];

                    if (ApplicationInfo.FormInfo.IsMainForm(connection.formNo))
                    {
                        formNameWithMultNo = "INK" + (ApplicationInfo.FormInfo.GetWorksheetName(FormatString.StringToLong(tempString[0]))).Replace("P_", string.Empty);
                    }

                    MenuItem connectForm = new MenuItem();
                    connectForm.Name = "Koppla";
                    connectForm.Header = "Koppla till " + formNameWithMultNo;
                    connectForm.Tag = connection;
                    connectForm.Click += this.PopUpMenuClick;
                    button.ContextMenu.Items.Add(connectForm);
                }
            }
        }

        /// <summary>
        /// Routes a menu click to the overload that matches the Tag's type, then calls UpdateCtrls
        /// and marks the routed event handled.
        /// </summary>
        public void PopUpMenuClick(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // Menu items for form actions carry the Button in their Tag. Link ("Koppla") items
            // carry a Connection.
            if (item.Tag.GetType() == typeof(Button))
            {
                this.HandleMenuItemPressed(item.Name, (Button)item.Tag);
            }
            else
            {
                this.HandleMenuItemPressed(item.Name, (Connection)item.Tag);
            }

            this.UpdateCtrls();
            e.Handled = true;
        }

        /// <summary>
        /// Runs a menu command on the form of button. The mark and unmark commands take a snapshot
        /// of the forms before and after the change and record both as one TreeChange. Go to, Print
        /// and New record no undo action, and Del records a TreeDelete.
        /// </summary>
        public void HandleMenuItemPressed(string choice, Button button)
        {
            object oldTree;
            object newTree;

            switch (choice)
            {
                case "MarkDone":
                    // The snapshot is taken before Finished changes, so the undo action holds the
                    // state from before the command.
                    oldTree = this.GetCurrentForms();

                    GetElementObject(button).Form.Finished = true;

                    newTree = this.GetCurrentForms();
                    // The old and new snapshots of the tree are recorded as one TreeChange, so a
                    // single undo reverses the change.
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));

                    this.InitializeMessages(button);
                    // Field 888 on page 1 of the form mirrors its finished state, 1 for done and 0
                    // for not done.
                    this.SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(button).Form.FormNo, 1, 888), 1, GetElementObject(button).Form.MultNo);
                    WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(button).Form);

                    break;
                case "UnMarkDone":
                    oldTree = this.GetCurrentForms();
                    GetElementObject(button).Form.Finished = false;
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    this.InitializeMessages(button);
                    this.SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(button).Form.FormNo, 1, 888), 0, GetElementObject(button).Form.MultNo);
                    WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(button).Form);
                    break;
                case "MarkPrint":
                    oldTree = this.GetCurrentForms();
                    WinSkattMain.Instance.SetPrintForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.EnclNoInternal, true);
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    this.InitializeMessages(button);
                    // The print mark changes which print buttons show, so the panel is updated
                    // here. The finished commands do not update it.
                    this.UpdateContextPanels();
                    break;
                case "UnMarkPrint":
                    oldTree = this.GetCurrentForms();
                    WinSkattMain.Instance.SetPrintForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.EnclNoInternal, false);
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    this.InitializeMessages(button);
                    this.UpdateContextPanels();
                    break;
                case "Goto":
                    // Go to only shows the form and records no undo action.
                    WinSkattMain.Instance.ShowForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo);
                    break;
                case "Del":
                    string deleteMessage = "Är du säker på att du vill ta bort blanketten?";
                    // Any answer other than Yes cancels, so nothing is deleted or recorded.
                    if (QuickMessage.Show(deleteMessage, deleteMessage, QuickMessage.Type.CONFIRMATION, QuickMessage.Image.WARNING) != QuickMessage.ReturnValue.Yes)
                    {
                        return;
                    }

                    // The pages are saved as in DeleteSelectedElements, and the TreeDelete action
                    // is recorded before the form is deleted.
                    Form savedForm = GetElementObject(button).Form;
                    object savedFormPages = new List<SavedPageOfForm>();

                    long formPageNo = savedForm.GetFirstPageNo();
                    while (formPageNo != 0)
                    {
                        CoreFormModel.Page page = savedForm.GetPage(formPageNo);
                        SavedPageOfForm spf = new SavedPageOfForm();
                        if (page != null)
                        {
                            for (int j = 0; j < page.FieldList.Count; j++)
                            {
                                spf.fields.Add(new Field(page.FieldList[j] as Field));
                            }
                        }

                        spf.pageNo = formPageNo;
                        formPageNo = savedForm.GetNextPageNo(formPageNo);
                        ((List<SavedPageOfForm>)savedFormPages).Add(spf);
                    }

                    FormTree_Object formTreeObject = new FormTree_Object(savedForm.FormNo, savedForm.Finished, savedForm.Link, savedForm.MultNo, savedForm.EnclNoInternal, savedForm.EnclNoExternal, WinSkattMain.Instance.GetPrintForm(savedForm.FormNo, savedForm.EnclNoInternal));
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeDelete, new TreeDelete_Value(formTreeObject, savedFormPages)));

                    TreeViewItem connectionItem;
                    // The root chosen here gives the index used to place the children that are
                    // moved out. It is read before the delete changes the tree.
                    if (CheckLinkedForms(GetElementObject(button).Form))
                    {
                        connectionItem = (TreeViewItem)TreeViewItem_Forms1.Items[0];
                    }
                    else
                    {
                        connectionItem = (TreeViewItem)TreeViewItem_Forms2.Items[0];
                    }

                    WinSkattMain.Instance.DeleteForm(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo, false);
                    WinSkattMain.Instance.DeleteTabItemToWorksheet(GetElementObject(button).Form.FormNo, GetElementObject(button).Form.MultNo);

                    // The loop runs until the node has no children. Each pass moves them out
                    // through DisconnectChildren at the index found among connectionItem's
                    // children, or at 0 when it is not found.
                    while (((TreeViewItem)((StackPanel)button.Parent).Parent).Items.Count > 0)
                    {
                        this.DisconnectChildren(((TreeViewItem)((StackPanel)button.Parent).Parent), connectionItem.Items.IndexOf(GetFirstParentOfItem(((TreeViewItem)((StackPanel)button.Parent).Parent))));
                    }

                    // The node is removed only once it is empty. Labels, lines, the panel and the
                    // check list are refreshed after it.
                    RemoveElement(((TreeViewItem)((StackPanel)button.Parent).Parent));

                    this.UpdateText(TreeViewItem_Forms1);
                    this.UpdateText(TreeViewItem_Forms2);
                    DeklarationCanvas.UpdateLayout();
                    DestroyLines();
                    this.UpdateLines();
                    this.UpdateContextPanels();

                    CreateDeklarationskontroll();
                    break;
                case "New":
                    Form temp = null;
                    // Nothing happens for a form that does not allow several copies.
                    if (ApplicationInfo.FormInfo.IsMultiple(GetElementObject(button).Form.FormNo))
                    {
                        long no_Int = GetElementObject(button).Form.FormNo;
                        // A new copy takes the next mult number after the highest existing one. It
                        // inherits the source copy's link, so it joins the same parent.
                        long multNo = FormModel.GetLastMultNo(no_Int) + 1;
                        // For example, with copies 1, 2 and 5, GetLastMultNo gives 5, and the new
                        // copy is created as mult 6 and then shown.
                        temp = WinSkattMain.Instance.CreateForm(no_Int, multNo);
                        temp.Link = GetElementObject(button).Form.Link;

                        WinSkattMain.Instance.ShowForm(no_Int, multNo);
                    }

                    break;
                case "RemoveLink":
                    oldTree = this.GetCurrentForms();

                    TreeViewItem connectionItem2;
                    if (CheckLinkedForms(GetElementObject(button).Form))
                    {
                        connectionItem2 = (TreeViewItem)TreeViewItem_Forms1.Items[0];
                    }
                    else
                    {
                        connectionItem2 = (TreeViewItem)TreeViewItem_Forms2.Items[0];
                    }

                    // RemoveLinkOfForm reports whether the link was removed. Only then is the node
                    // moved and an undo action recorded. Otherwise the old snapshot is discarded
                    // and the tree stays as it is.
                    bool disconnect = RemoveLinkOfForm(GetElementObject(button).Form, false, false);
                    if (disconnect)
                    {
                        // The node moves out with its own children, to the index found among
                        // connectionItem's children, or to 0 when it is not found.
                        this.DisconnectChild(((TreeViewItem)((StackPanel)button.Parent).Parent), connectionItem2.Items.IndexOf(GetFirstParentOfItem(((TreeViewItem)((StackPanel)button.Parent).Parent))));
                        newTree = this.GetCurrentForms();
                        WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));

                        DeklarationCanvas.UpdateLayout();
                        DestroyLines();
                        this.UpdateLines();
                    }

                    break;
                case "Print":
                    List<Form> formsToPrint = new List<Form>();
                    
                    formsToPrint.Add(GetElementObject(button).Form);
                    // A single form is sent straight to the printer with printToPaper set to true.
                    WinSkattMain.Instance.Print(formsToPrint, true);
                    formsToPrint.Clear();

                    break;
                case "Mul_Print":
                    this.PrintSelectedForms();
                    break;
                case "Mul_MarkDone":
                    oldTree = this.GetCurrentForms();

                    List<TreeViewItem> elements = new List<TreeViewItem>();
                    GetSelectedElements(TreeViewItem_Forms1, ref elements);
                    GetSelectedElements(TreeViewItem_Forms2, ref elements);

                    // Every selected form is marked in one pass, and a single TreeChange covers
                    // them all, so one undo reverses the whole group.
                    for (int i = 0; i < elements.Count; i++)
                    {
                        Button elementButton = GetButton(elements[i]);
                        GetElementObject(elementButton).Form.Finished = true;

                        this.InitializeMessages(elementButton);
                        // Field 888 is set to 1 for each form, as the single MarkDone command
                        // does.
                        this.SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(elementButton).Form.FormNo, 1, 888), 1, GetElementObject(elementButton).Form.MultNo);
                        WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(elementButton).Form);
                    }

                    elements.Clear();
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    break;
                case "Mul_UnMarkDone":
                    oldTree = this.GetCurrentForms();

                    List<TreeViewItem> elements1 = new List<TreeViewItem>();
                    GetSelectedElements(TreeViewItem_Forms1, ref elements1);
                    GetSelectedElements(TreeViewItem_Forms2, ref elements1);

                    for (int i = 0; i < elements1.Count; i++)
                    {
                        Button elementButton = GetButton(elements1[i]);
                        GetElementObject(elementButton).Form.Finished = false;
                        
                        this.InitializeMessages(elementButton);
                        this.SetField(CoreMainForm.MainForm.FormNoToControlNo(GetElementObject(elementButton).Form.FormNo, 1, 888), 0, GetElementObject(elementButton).Form.MultNo);
                        WinSkattMain.Instance.UpdateTabItemToWorksheetStatus(GetElementObject(elementButton).Form);
                    }

                    elements1.Clear();
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    break;
                case "Mul_MarkPrint":
                    oldTree = this.GetCurrentForms();

                    List<TreeViewItem> elements2 = new List<TreeViewItem>();
                    GetSelectedElements(TreeViewItem_Forms1, ref elements2);
                    GetSelectedElements(TreeViewItem_Forms2, ref elements2);

                    for (int i = 0; i < elements2.Count; i++)
                    {
                        WinSkattMain.Instance.SetPrintForm(GetElementObject(GetButton(elements2[i])).Form.FormNo, GetElementObject(GetButton(elements2[i])).Form.EnclNoInternal, true);
                        this.InitializeMessages(GetButton(elements2[i]));
                    }

                    elements2.Clear();
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));

                    this.UpdateContextPanels();
                    break;
                case "Mul_UnMarkPrint":
                    oldTree = this.GetCurrentForms();

                    List<TreeViewItem> elements3 = new List<TreeViewItem>();
                    GetSelectedElements(TreeViewItem_Forms1, ref elements3);
                    GetSelectedElements(TreeViewItem_Forms2, ref elements3);

                    for (int i = 0; i < elements3.Count; i++)
                    {
                        WinSkattMain.Instance.SetPrintForm(GetElementObject(GetButton(elements3[i])).Form.FormNo, GetElementObject(GetButton(elements3[i])).Form.EnclNoInternal, false);
                        this.InitializeMessages(GetButton(elements3[i]));
                    }

                    elements3.Clear();
                    newTree = this.GetCurrentForms();
                    WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    this.UpdateContextPanels();
                    break;
                case "Mul_Del":
                    // Any answer other than Yes leaves the selected forms untouched.
                    string deleteMarkedMessage = "Är du säker på att du vill ta bort de markerade blanketterna?";
                    if (QuickMessage.Show(deleteMarkedMessage, deleteMarkedMessage, QuickMessage.Type.CONFIRMATION, QuickMessage.Image.WARNING) == QuickMessage.ReturnValue.Yes)
                    {
                        this.DeleteSelectedElements();
                        CreateDeklarationskontroll();
                    }

                    break;
                case "Mul_RemoveLink":
                    oldTree = this.GetCurrentForms();

                    List<TreeViewItem> elements4 = new List<TreeViewItem>();
                    GetSelectedElements(TreeViewItem_Forms1, ref elements4);
                    GetSelectedElements(TreeViewItem_Forms2, ref elements4);

                    bool removed = false;
                    for (int i = 0; i < elements4.Count; i++)
                    {
                        // Each selected form is handled on its own. removed becomes true if any
                        // link was removed, and only then are the lines redrawn and one undo
                        // action recorded for the group.
                        bool disconnected = RemoveLinkOfForm(GetElementObject(GetButton(elements4[i])).Form, false, false);
                        if (disconnected)
                        {
                            removed = true;
                            // The index is looked up in the element's own Items. The result is
                            // usually -1, which DisconnectChild clamps to 0.
                            this.DisconnectChild((TreeViewItem)elements4[i], elements4[i].Items.IndexOf(GetFirstParentOfItem((TreeViewItem)elements4[i])));
                        }
                    }

                    elements4.Clear();

                    if (removed)
                    {
                        DeklarationCanvas.UpdateLayout();
                        DestroyLines();
                        this.UpdateLines();

                        newTree = this.GetCurrentForms();
                        WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
                    }

                    break;
                case "Show":
                    // Show and Hide act on a message button in the check list, not on a form
                    // button. The text colour changes at once, and the filters, counts and panel
                    // size are then recomputed, because the change can make ShowHidden filter the
                    // message or stop filtering it.
                    GetDeklarationElementObject(button).hidden = false;
                    button.Foreground = Brushes.Black;
                    for (int i = 0; i < DeklarationStatus.Count; i++)
                    {
                        // The hidden state is also written to DeklarationStatus.
                        // CreateDeklarationskontroll rebuilds the elements from DeklarationStatus,
                        // so the state survives the rebuild.
                        if (DeklarationStatus[i].index == GetDeklarationElementObject(button).index)
                        {
                            DeklarationStatus[i].isHidden = false;
                        }
                    }

                    this.UpdateDeklarationItems(TreeView4);
                    this.UpdateDeklarationItems(TreeView5);
                    this.UpdateMessages(TreeViewItem_Forms1);
                    this.UpdateMessages(TreeViewItem_Forms2);
                    this.UpdateDeklarationCanvas();
                    break;
                case "Hide":
                    GetDeklarationElementObject(button).hidden = true;
                    button.Foreground = Brushes.Gray;
                    for (int i = 0; i < DeklarationStatus.Count; i++)
                    {
                        if (DeklarationStatus[i].index == GetDeklarationElementObject(button).index)
                        {
                            DeklarationStatus[i].isHidden = true;
                        }
                    }

                    this.UpdateDeklarationItems(TreeView4);
                    this.UpdateDeklarationItems(TreeView5);
                    this.UpdateMessages(TreeViewItem_Forms1);
                    this.UpdateMessages(TreeViewItem_Forms2);
                    this.UpdateDeklarationCanvas();
                    break;
            }
        }

        /// <summary>
        /// Handles the link items of the form menu. The node is placed under the root that
        /// CheckLinkedForms picks for the newly linked form. Connections, the check list, message
        /// counts, lines and the sort order are then refreshed in that order.
        /// </summary>
        public void HandleMenuItemPressed(string choice, Connection con)
        {
            switch (choice)
            {
                case "Koppla":
                    Form linkForm = GetElementObject(con.button).Form;
                    // A form keeps only one link. The old links are removed before the form is
                    // linked to the chosen parent.
                    linkForm.RemoveAllLinks();
                    // The target form is looked up by the form and mult numbers stored in the
                    // Connection when the menu was built.
                    Form innerForm = WinSkattMain.Instance.FormModel.GetForm(con.formNo, con.multNo);
                    linkForm.AddLink(innerForm);
                    if (CheckLinkedForms(linkForm))
                    {
                        MoveElement(0, ((TreeViewItem)((StackPanel)con.button.Parent).Parent), TreeViewItem_Forms1);
                    }
                    else
                    {
                        MoveElement(0, ((TreeViewItem)((StackPanel)con.button.Parent).Parent), TreeViewItem_Forms2);
                    }

                    UpdateConnections(TreeViewItem_Forms1);
                    UpdateConnections(TreeViewItem_Forms2);

                    CreateDeklarationskontroll();
                    this.UpdateMessages(TreeViewItem_Forms1);
                    this.UpdateMessages(TreeViewItem_Forms2);

                    DeklarationCanvas.UpdateLayout();
                    DestroyLines();
                    this.UpdateLines();
                    this.SortByIndex(TreeViewItem_Forms1);
                    this.SortByIndex(TreeViewItem_Forms2);
                    break;
            }
        }

        /// <summary>
        /// MainForm and IsMultiple are taken from the clicked form before the selection changes,
        /// because UpdateContextPanels reads them at the end.
        /// </summary>
        public void Element_Click(object sender, RoutedEventArgs e)
        {
            MainForm = ApplicationInfo.FormInfo.IsMainForm(GetElementObject(sender).Form.FormNo);
            IsMultiple = ApplicationInfo.FormInfo.IsMultiple(GetElementObject(sender).Form.FormNo);
            // Ctrl toggles one element, Shift selects a range from the last clicked element, and a
            // plain click selects only the clicked element.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (GetElementIsSelected(GetTreeViewItem(sender)))
                {
                    this.SetElementSelected(GetTreeViewItem(sender), false);
                }
                else
                {
                    this.SetElementSelected(GetTreeViewItem(sender));
                }
            }

            else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                // A Shift-click with no earlier click leaves the selection as it was.
                if (LastClickedElement != null)
                {
                    this.ClearAllSelectedElements(TreeViewItem_Forms1);
                    this.ClearAllSelectedElements(TreeViewItem_Forms2);
                    this.SetElementsSelected(LastClickedElement, GetTreeViewItem(sender));
                }
            }

            else
            {
                this.ClearAllSelectedElements(TreeViewItem_Forms1);
                this.ClearAllSelectedElements(TreeViewItem_Forms2);
                this.SetElementSelected(GetTreeViewItem(sender));
            }

            // The clicked node becomes the anchor for the next Shift-click. It is updated after
            // every click, Shift-clicks included, so a second Shift-click selects a range from the
            // node of the first one.
            LastClickedElement = GetTreeViewItem(sender);

            this.UpdateContextPanels();
        }

        /// <summary>
        /// Both interrupt handlers return at once when the page is not built, because the static
        /// controls that InterruptDrag uses would be null.
        /// </summary>
        private void DragWasInterrupted_RightClick(object sender, MouseButtonEventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            this.InterruptDrag();
        }

        private void DragWasInterrupted(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            this.InterruptDrag();
        }

        /// <summary>
        /// Cancels a drag: removes every copy from the canvas, clears the list and the stored drop
        /// target, and sets Dragging to false. No link or tree position changes.
        /// </summary>
        private void InterruptDrag()
        {
            for (int i = 0; i < DragElements.Count; i++)
            {
                DeklarationCanvas.Children.Remove(DragElements[i].stackPanel);
            }

            Dragging = false;
            DragElements.Clear();
            DeklarationCanvas.UpdateLayout();
            LastValidDraggingElement = null;
        }

        /// <summary>
        /// Decides what is dragged. When the pressed node is selected, every selected node in both
        /// trees gets a copy; otherwise only the pressed node does.
        /// </summary>
        private void SetupDragElements(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (GetElementIsSelected((TreeViewItem)((StackPanel)CurrentDragButton.Parent).Parent))
            {
                List<TreeViewItem> ListOfTreeViewItems = new List<TreeViewItem>();
                GetSelectedElements(TreeViewItem_Forms1, ref ListOfTreeViewItems);
                GetSelectedElements(TreeViewItem_Forms2, ref ListOfTreeViewItems);

                for (int i = 0; i < ListOfTreeViewItems.Count; i++)
                {
                    this.CreateNewDragElement(GetButton(ListOfTreeViewItems[i]), e);
                }

                ListOfTreeViewItems.Clear();
            }
            else
            {
                this.CreateNewDragElement(CurrentDragButton, e);
            }

            DeklarationCanvas.UpdateLayout();
        }

        /// <summary>
        /// Handles a mouse move. It records the mouse position, creates the drag copies once the
        /// pointer leaves the pressed button, moves existing copies and updates the cursor.
        /// </summary>
        public void UpdateDrag(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The position relative to the tab control drives the auto-scroll in Update_Rendering.
            // The position relative to the canvas drives the drop test.
            LastMousePosition = e.GetPosition(WinSkattMain.Instance.GetActiveTabCtrl());
            LastMousePosition2 = e.GetPosition(DeklarationCanvas);

            if (!Dragging)
            {
                // While no drag runs, the timestamp is kept current, so the first auto-scroll step
                // of a new drag measures only a short time.
                deltaTimeHelper = DateTime.Now;
                return;
            }

            // No drag copies exist until the mouse leaves the pressed button's bounds. A click
            // alone therefore never starts a visible drag.
            if (DragElements.Count == 0)
            {
                Point tp = e.GetPosition(DeklarationCanvas);
                GeneralTransform t = CurrentDragButton.TransformToAncestor(DeklarationCanvas);
                Point p = t.Transform(new Point(0, 0));
                // The pointer counts as outside only when it is beyond an edge of the pressed
                // button. A point exactly on an edge still counts as inside.
                if (p.X > tp.X || p.X + CurrentDragButton.ActualWidth < tp.X || p.Y > tp.Y || p.Y + CurrentDragButton.ActualHeight < tp.Y)
                {
                    this.SetupDragElements(sender, e);
                }
            }
            else
            {
                // Every copy follows the same mouse position and keeps its own offset.
                for (int i = 0; i < DragElements.Count; i++)
                {
                    Canvas.SetLeft(DragElements[i].stackPanel, e.GetPosition(DeklarationCanvas).X + StartDragMousePosition.X + DragElements[i].offset.X);
                    Canvas.SetTop(DragElements[i].stackPanel, e.GetPosition(DeklarationCanvas).Y + StartDragMousePosition.Y + DragElements[i].offset.Y);
                }

                if (!CanDropToSort)
                {
                    return;
                }
            }

            // The cursor is updated only while copies exist. When CanDropToSort is false, the
            // return above skips this step for existing copies.
            if (Dragging && DragElements.Count > 0)
            {
                Point p = e.GetPosition(DeklarationCanvas);
                this.UpdateDragCursor(p);
            }
        }

        /// <summary>
        /// Finishes a drag on mouse release. sender and e are never read, so GoToForm calls it with
        /// null. When no copies exist it only clears Dragging. Otherwise it links the dragged forms
        /// to the stored target, or unlinks them when they are dropped on the unlinked root, then
        /// removes the copies and refreshes the trees.
        /// </summary>
        private void EndDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The arrow cursor is set first, so it comes back even when nothing was dragged.
            Mouse.SetCursor(Cursors.Arrow);
            if (DragElements.Count == 0)
            {
                Dragging = false;
                return;
            }

            bool addAction = false;
            // The snapshot is taken before any change. It is recorded together with a new snapshot
            // if something moved, and cleared otherwise.
            object oldTree = this.GetCurrentForms();

            if (Dragging && DragElements.Count > 0)
            {
                if (LastValidDraggingElement != null)
                {
                    for (int i = 0; i < DragElements.Count; i++)
                    {
                        // Each dragged node is checked again, because the target needed only one
                        // of them to be valid. Nodes that cannot become its child stay where they
                        // are.
                        if (this.GetCanBeChild((TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent, LastValidDraggingElement))
                        {
                            Form movedForm = GetElementObject(GetButton(((StackPanel)(DragElements[i].realbutton.Parent)).Parent)).Form;
                            // The moved form's values that depend on its parent are reset before
                            // it is linked to the new parent.
                            ResetParentFormValues(movedForm);
                            // The node is moved before its links change. All its old links are
                            // then removed, and the new parent's form is added as its only link.
                            MoveElement(0, (TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent, LastValidDraggingElement);
                            GetElementObject(GetButton(((StackPanel)(DragElements[i].realbutton.Parent)).Parent)).Form.RemoveAllLinks();
                            // LastValidDraggingElement is set only on element nodes, whose header
                            // is a StackPanel, so the cast holds. The Tag check skips a button
                            // without an ElementObject.
                            if (((Button)((StackPanel)LastValidDraggingElement.Header).Children[0]).Tag.GetType() == typeof(ElementObject))
                            {
                                Form parentForm = ((ElementObject)((Button)((StackPanel)LastValidDraggingElement.Header).Children[0]).Tag).Form;
                                GetElementObject(GetButton(((StackPanel)(DragElements[i].realbutton.Parent)).Parent)).Form.AddLink(parentForm);
                                // The new parent's worksheet is processed and summed again so its
                                // totals include the linked form. The form numbers listed below
                                // also need their own worksheet processed again.
                                WinSkattFormWorksheet currForm = (WinSkattFormWorksheet)WinSkattMain.Instance.CreateTemplateForm(parentForm.GetFirstPageNo(), parentForm.MultNo);
                                currForm.FarPreProcessForm();
                                currForm.FarSumAll();

                                if (movedForm.FormNo == 500 || movedForm.FormNo == 510 || movedForm.FormNo == 515 || movedForm.FormNo == 525 || movedForm.FormNo == 526 || movedForm.FormNo == 527 || movedForm.FormNo == 505 || movedForm.FormNo == 330)
                                {
                                    currForm = (WinSkattFormWorksheet)WinSkattMain.Instance.CreateTemplateForm(movedForm.GetFirstPageNo(), movedForm.MultNo);
                                    currForm.FarPreProcessForm();
                                }

                                // When the new parent is form 102, its last page is also processed
                                // and summed.
                                if (parentForm.FormNo == 102)
                                {
                                    currForm = (WinSkattFormWorksheet)WinSkattMain.Instance.CreateTemplateForm(parentForm.GetLastPageNo(), parentForm.MultNo);
                                    currForm.FarPreProcessForm();
                                    currForm.FarSumAll();
                                }
                            }

                            addAction = true;
                        }
                    }
                }
                else
                {
                    // With no stored element target, the drop counts as an unlink only when the
                    // last mouse position on the canvas lies strictly inside the unlinked root's
                    // bounds. Main forms are skipped.
                    GeneralTransform t = TreeViewItem_Forms2.TransformToAncestor(DeklarationCanvas);
                    Point p = t.Transform(new Point(0, 0));

                    if (p.X < LastMousePosition2.X && p.X + TreeViewItem_Forms2.ActualWidth > LastMousePosition2.X && p.Y < LastMousePosition2.Y && p.Y + TreeViewItem_Forms2.ActualHeight > LastMousePosition2.Y)
                    {
                        for (int i = 0; i < DragElements.Count; i++)
                        {
                            Form movedForm = GetElementObject(GetButton(((StackPanel)(DragElements[i].realbutton.Parent)).Parent)).Form;
                            if (!ApplicationInfo.FormInfo.IsMainForm(movedForm.FormNo))
                            {
                                // Removing a link may open a dialog that takes keyboard focus. The
                                // interrupt handlers are detached around that call so the drag is
                                // not cut short halfway through.
                                WinSkattMain.Instance.MainWindow.IsKeyboardFocusWithinChanged -= this.DragWasInterrupted;
                                WinSkattMain.Instance.MainWindow.PreviewMouseRightButtonDown -= this.DragWasInterrupted_RightClick;
                                bool disconnect = RemoveLinkOfForm(movedForm, false, false);
                                if (disconnect)
                                {
                                    // The node is moved only when RemoveLinkOfForm reports that
                                    // the link was removed.
                                    MoveElement(0, (TreeViewItem)((StackPanel)DragElements[i].realbutton.Parent).Parent, TreeViewItem_Forms2);
                                    addAction = true;
                                }

                                WinSkattMain.Instance.MainWindow.IsKeyboardFocusWithinChanged += this.DragWasInterrupted;
                                WinSkattMain.Instance.MainWindow.PreviewMouseRightButtonDown += this.DragWasInterrupted_RightClick;
                            }
                        }
                    }
                }
            }

            // Each moved node's messages are recomputed and every copy is taken off the canvas,
            // whether or not the drop changed anything.
            for (int i = 0; i < DragElements.Count; i++)
            {
                this.InitializeMessages(GetButton(((StackPanel)(DragElements[i].realbutton.Parent)).Parent));
                DeklarationCanvas.Children.Remove(DragElements[i].stackPanel);
            }

            if (addAction)
            {
                object newTree = this.GetCurrentForms();
                WinSkattEventManager.Instance.Add(new Action(ActionType.TreeChange, new FormTreeChange_Value(oldTree, newTree)));
            }
            else
            {
                ((List<FormTree_Object>)oldTree).Clear();
            }

            // Connections and the check list are refreshed first, then the trees are sorted and
            // laid out, and only then are the canvas height and the lines measured.
            Dragging = false;
            DeklarationCanvas.UpdateLayout();
            UpdateConnections(TreeViewItem_Forms1);
            UpdateConnections(TreeViewItem_Forms2);
            LastValidDraggingElement = null;

            CreateDeklarationskontroll();
            this.UpdateMessages(TreeViewItem_Forms1);
            this.UpdateMessages(TreeViewItem_Forms2);
            this.SortByIndex(TreeViewItem_Forms1);
            this.SortByIndex(TreeViewItem_Forms2);
            DeklarationCanvas.UpdateLayout();
            this.UpdateCanvasHeight();
            DestroyLines();
            this.UpdateLines();

            DragElements.Clear();
        }

        /// <summary>
        /// Clicking outside a root clears the selection in that root. A click over a root keeps
        /// that root's selection.
        /// </summary>
        public void MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!TreeViewItem_Forms1.IsMouseOver)
            {
                this.ClearAllSelectedElements(TreeViewItem_Forms1);
            }

            if (!TreeViewItem_Forms2.IsMouseOver)
            {
                this.ClearAllSelectedElements(TreeViewItem_Forms2);
            }

            this.UpdateContextPanels();
        }

        /// <summary>
        /// Sets the focus field to Comments, opens dialog 3 for mult 1, and refreshes the comment
        /// node once ShowDialog returns.
        /// </summary>
        private void GoToComments(object sender, MouseButtonEventArgs e)
        {
            WinSkattMain.Instance.FocusField = "Comments";
            WinSkattMain.Instance.ShowDialog(3, 1);
            this.UpdateCommentTreeView();
        }

        /// <summary>
        /// Shows the comment node with the trimmed text when there is any, and hides it otherwise.
        /// Unlike CreateCommentTreeItem, short text here gets an automatic width (NaN) instead of
        /// the template width.
        /// </summary>
        public void UpdateCommentTreeView()
        {
            if (WinSkattMain.Instance.BasInfo.Comments.Trim().Length != 0)
            {
                // The text block is found through the first child's header button and its content
                // panel, the shape that CreateCommentTreeItem builds.
                Button button = GetButton(Kommentar_TreeViewItem.Items[0] as TreeViewItem);
                TextBlock textBlock = ((StackPanel)button.Content).Children[0] as TextBlock;

                Kommentar_TreeViewItem.Visibility = Visibility.Visible;
                Kommentar_TreeView.Visibility = Visibility.Visible;
                textBlock.Text = WinSkattMain.Instance.BasInfo.Comments.Trim();
                if (textBlock.Text.Length > 36)
                {
                    textBlock.Width = 242;
                }
                else
                {
                    textBlock.Width = double.NaN;
                }
            }
            else
            {
                Kommentar_TreeViewItem.Visibility = Visibility.Collapsed;
                Kommentar_TreeView.Visibility = Visibility.Collapsed;
                DeklarationCanvas.UpdateLayout();
            }
        }

        /// <summary>
        /// Redraws lines only when NeedLineUpdate is set. Adding paths changes the layout and
        /// raises LayoutUpdated again, so the flag is cleared to stop the redraw from repeating on
        /// every pass.
        /// </summary>
        public void TreeViewLayoutUpdated(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            if (NeedLineUpdate)
            {
                DestroyLines();
                this.UpdateLines();
                NeedLineUpdate = false;
            }
        }

        /// <summary>
        /// For the bottom edge, with a tab control 600 high and the mouse at y 560, 560 + 75 = 635
        /// exceeds 600, so the factor is (635 − 600) / 75 ≈ 0.47. A stored position of exactly (−1,
        /// −1) or an empty drag list stops scrolling and resets the timestamp.
        /// </summary>
        private void Update_Rendering(object sender, EventArgs e)
        {
            if ((LastMousePosition.X == -1 && LastMousePosition.Y == -1) || DragElements.Count == 0)
            {
                deltaTimeHelper = DateTime.Now;
                return;
            }

            DateTime newtime = DateTime.Now;
            double deltaTime = (newtime - deltaTimeHelper).TotalSeconds;

            double tempMousePos = LastMousePosition.Y;
            // Within 75 units of the top or bottom edge, the view auto-scrolls. Speed grows
            // linearly toward the edge: a mouse y of 15 gives a factor of 1 − 15/75 = 0.8.
            if (tempMousePos < 75)
            {
                tempMousePos = 1 - (tempMousePos / 75);
                MainScreen_Scroller.ScrollToVerticalOffset(MainScreen_Scroller.VerticalOffset - (scrollSpeed * deltaTime * tempMousePos));
            }

            tempMousePos = LastMousePosition.Y + 75;
            if (tempMousePos > WinSkattMain.Instance.GetActiveTabCtrl().ActualHeight)
            {
                tempMousePos = (tempMousePos - WinSkattMain.Instance.GetActiveTabCtrl().ActualHeight) / 75;
                MainScreen_Scroller.ScrollToVerticalOffset(MainScreen_Scroller.VerticalOffset + (scrollSpeed * deltaTime * tempMousePos));
            }

            // The timestamp advances only when time has passed, so that frames with no elapsed
            // time keep building up toward a real step.
            if (deltaTime != 0)
            {
                deltaTimeHelper = newtime;
            }
        }

        private void TreeView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel input over a tree is passed on unchanged to the page scroller's handler.
            MainScreen_Scroller_PreviewMouseWheel(sender, e);
        }

        private void MainScreen_Scroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The page is scrolled a quarter of the wheel delta. The usual delta of 120 moves it
            // 30 units.
            MainScreen_Scroller.ScrollToVerticalOffset(MainScreen_Scroller.VerticalOffset - (e.Delta * 0.25));
        }

        /// <summary>
        /// Double-clicking an element opens its form with the same form and mult number.
        /// </summary>
        private void GoToForm(object sender, MouseButtonEventArgs e)
        {
            Button clickedElement = sender as Button;
            // EndDrag is called first to finish any drag that the press of the double-click
            // started.
            EndDrag(null, null);
            WinSkattMain.Instance.ShowForm(GetElementObject(clickedElement).Form.FormNo, GetElementObject(clickedElement).Form.MultNo);
        }

        /// <summary>
        /// Writes the SRU checkbox state to field 950 of the form and marks the data as changed,
        /// after asking first when the box is unticked. The form is found through the checkbox's
        /// parent StackPanel and that panel's parent Button, the shape CreateNewElement builds.
        /// </summary>
        public void ExportSRU(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            if (checkbox == null)
            {
                return;
            }

            if (!checkbox.IsChecked.Value)
            {
                QuickMessage.ReturnValue userAnswer = QuickMessage.Show("Om du tar bort SRU-markeringen på denna blankett kommer den INTE att gå med vid en filöverföring. Vill du ta bort SRU-markeringen?", string.Empty, QuickMessage.Type.YES_OR_NO, QuickMessage.Image.QUESTION);
                // Answering No puts the tick back and returns without saving anything.
                if (userAnswer == QuickMessage.ReturnValue.No)
                {
                    // Checka click. Ingen data sparas.
                    checkbox.IsChecked = true;
                    return;
                }
            }

            Form form = GetElementObject((Button)((StackPanel)checkbox.Parent).Parent).Form;
            bool exportToSRU = checkbox.IsChecked.Value;
            if (exportToSRU)
            {
                this.SetField(CoreMainForm.MainForm.MakeControlNo(form.FormNo * 1000, 950), 1, form.MultNo);
            }
            else
            {
                this.SetField(CoreMainForm.MainForm.MakeControlNo(form.FormNo * 1000, 950), 0, form.MultNo);
            }

            WinSkattMain.Instance.IsDirty = true;
        }

        public void CreateDeklarationskontroll()
        {
            // The check trees are rebuilt from MessageList on each call. Expanded and hidden state
            // comes back from DeklarationStatus at the same index.
            TreeView4.Items.Clear();
            TreeView5.Items.Clear();

            // SortObjects runs before the loop, so messages are added in the order it leaves
            // MessageList. CreateNewFormMessageElement reads DeklarationStatus at the same index,
            // so that list must be at least as long as MessageList.
            SortObjects();
            for (int i = 0; i < MessageList.Count; i++)
            {
                // Messages tied to forms that are kept out of the tree are not shown. Messages
                // with no form are shown in TreeView4.
                if (MessageList[i].form == null || IncludeInTree(MessageList[i].form.FormNo))
                {
                    Image typeImage = new Image();
                    typeImage.Width = 20;
                    typeImage.Height = 20;
                    // The type strings "Fel", "Varning" and "Tips" pick the icon. Any other type
                    // leaves the image without a source.
                    if (MessageList[i].type == "Fel")
                    {
                        typeImage.Source = Default_Image_Error.Source;
                    }
                    else if (MessageList[i].type == "Varning")
                    {
                        typeImage.Source = Default_Image_Warning.Source;
                    }
                    else if (MessageList[i].type == "Tips")
                    {
                        typeImage.Source = Default_Image_Hint.Source;
                    }

                    TreeViewItem temp = CreateNewFormMessageElement(i, typeImage);

                    if (MessageList[i].form != null)
                    {
                        TreeView5.Items.Add(temp);
                    }
                    else
                    {
                        TreeView4.Items.Add(temp);
                    }
                }
            }

            this.UpdateDeklarationItems(TreeView4);
            this.UpdateDeklarationItems(TreeView5);
            this.UpdateMessages(TreeViewItem_Forms1);
            this.UpdateMessages(TreeViewItem_Forms2);
            // CreateEvents attaches size listeners to the new items. They resize the panel and
            // save the expanded state whenever an item grows or shrinks.
            this.CreateEvents();
            this.UpdateDeklarationCanvas();
            Deklaration_Canvas.UpdateLayout();
        }

        /// <summary>
        /// Builds one message node from MessageList[pos] and DeklarationStatus[pos]. The button's
        /// Tag is a DeklarationElements holding the hidden state, type, target control, index and
        /// mult number. A message tied to a form takes that form's mult number instead of the
        /// stored one.
        /// </summary>
        private TreeViewItem CreateNewFormMessageElement(int pos, Image typeImage)
        {
            Button templateButton = ((StackPanel)TreeViewItem_DefaultElement.Header).Children[0] as Button;
            TreeViewItem newFormMessageElement = new TreeViewItem();
            newFormMessageElement.ItemContainerStyle = TreeViewItem_DefaultElement.ItemContainerStyle;
            newFormMessageElement.Margin = TreeViewItem_DefaultElement.Margin;
            // The expanded state is restored from DeklarationStatus, which UpdateStatus keeps
            // current.
            newFormMessageElement.IsExpanded = DeklarationStatus[pos].isExpanded;
            newFormMessageElement.Header = new StackPanel();
            // A positive controlToSetFocusOn goes to a field. A negative value opens a dialog, and
            // GoToControl handles -5 and -1. Zero adds no tooltip and no button.
            if (MessageList[pos].controlToSetFocusOn > 0)
            {
                newFormMessageElement.ToolTip = "Dubbelklicka för att gå till";
            }
            else if (MessageList[pos].controlToSetFocusOn < 0)
            {
                newFormMessageElement.ToolTip = "Dubbelklicka för att öppna dialogen";
            }
            
            StackPanel sp_newElement = (StackPanel)newFormMessageElement.Header;
            {
                sp_newElement.Children.Add(new Button());
                sp_newElement.Orientation = ((StackPanel)TreeViewItem_DefaultElement.Header).Orientation;
                sp_newElement.HorizontalAlignment = ((StackPanel)TreeViewItem_DefaultElement.Header).HorizontalAlignment;
                sp_newElement.Height = ((StackPanel)TreeViewItem_DefaultElement.Header).Height;
                sp_newElement.Width = ((StackPanel)TreeViewItem_DefaultElement.Header).Width;

                (sp_newElement.Children[0] as Button).Tag = new DeklarationElements();
                ((DeklarationElements)(sp_newElement.Children[0] as Button).Tag).hidden = DeklarationStatus[pos].isHidden;
                ((DeklarationElements)(sp_newElement.Children[0] as Button).Tag).type = DeklarationStatus[pos].type;
                ((DeklarationElements)(sp_newElement.Children[0] as Button).Tag).focusControlNo = DeklarationStatus[pos].control;
                ((DeklarationElements)(sp_newElement.Children[0] as Button).Tag).index = DeklarationStatus[pos].index;
                ((DeklarationElements)(sp_newElement.Children[0] as Button).Tag).multNo = DeklarationStatus[pos].multNo;

                if (MessageList[pos].form != null)
                {
                    ((DeklarationElements)(sp_newElement.Children[0] as Button).Tag).multNo = MessageList[pos].form.MultNo;
                }

                // Hidden messages get grey text, and visible ones have their background cleared.
                if (DeklarationStatus[pos].isHidden)
                {
                    (sp_newElement.Children[0] as Button).Foreground = Brushes.Gray;
                }
                else
                {
                    (sp_newElement.Children[0] as Button).Background = null;
                }

                (sp_newElement.Children[0] as Button).Width = templateButton.Width;
                (sp_newElement.Children[0] as Button).MouseDoubleClick += GoToWarningControl;
                (sp_newElement.Children[0] as Button).Focusable = false;

                (sp_newElement.Children[0] as Button).ContextMenu = new ContextMenu();
                (sp_newElement.Children[0] as Button).ContextMenuOpening += ContextDekMenuInitialize;

                (sp_newElement.Children[0] as Button).Content = new StackPanel();
                {
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Background = null;
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Orientation = ((StackPanel)templateButton.Content).Orientation;
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).HorizontalAlignment = ((StackPanel)templateButton.Content).HorizontalAlignment;

                    TextBlock realText = ((StackPanel)templateButton.Content).Children[0] as TextBlock;
                    TextBlock textBlock = new TextBlock();
                    {
                        // Message text wraps at a width of 450, unlike form labels, which are cut
                        // with an ellipsis.
                        textBlock.TextWrapping = TextWrapping.Wrap;
                        textBlock.MaxWidth = 450;
                        textBlock.Text = MessageList[pos].message;

                        textBlock.FontFamily = new FontFamily("Arial");
                        textBlock.HorizontalAlignment = realText.HorizontalAlignment;
                        textBlock.VerticalAlignment = realText.VerticalAlignment;
                        textBlock.Margin = realText.Margin;
                    }

                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Children.Add(typeImage);
                    (((sp_newElement.Children[0] as Button) as Button).Content as StackPanel).Children.Add(textBlock);
                    (sp_newElement.Children[0] as Button).Cursor = Cursors.Hand;

                    // A sub-item with the description and a go-to or open-dialog button is added
                    // only when the description is not empty.
                    if (MessageList[pos].description.Length != 0)
                    {
                        newFormMessageElement.Items.Add(this.CreateSubItem(pos));
                    }
                }
            }

            return newFormMessageElement;
        }

        /// <summary>
        /// Builds the collapsed sub-item under a message. A button appears only for a nonzero
        /// controlToSetFocusOn: positive values get a go-to button and negative values an
        /// open-dialog button, and GoToWarningControl handles both.
        /// </summary>
        private TreeViewItem CreateSubItem(int position)
        {
            TreeViewItem subItem = new TreeViewItem();
            subItem.IsExpanded = false;
            subItem.Focusable = false;
            subItem.FlowDirection = FlowDirection.LeftToRight;
            subItem.Header = new StackPanel();
            StackPanel sp = (StackPanel)subItem.Header;

            TextBlock txt_Desc = new TextBlock();
            txt_Desc.Text = MessageList[position].description;
            txt_Desc.FontFamily = new FontFamily("Arial");
            txt_Desc.Width = scrollSpeed;
            txt_Desc.TextWrapping = TextWrapping.Wrap;
            sp.Children.Add(txt_Desc);

            if (MessageList[position].controlToSetFocusOn > 0)
            {
                Button butt_Goto = new Button();
                butt_Goto.Cursor = Cursors.Hand;
                butt_Goto.Foreground = Brushes.Black;
                butt_Goto.Content = "Gå till...";
                butt_Goto.FontFamily = new FontFamily("Arial");
                butt_Goto.FontSize = 12;
                butt_Goto.Width = 60;
                butt_Goto.Height = 24;
                butt_Goto.HorizontalAlignment = HorizontalAlignment.Left;
                // The button template is taken from the main window's resources by key.
                // FindResource throws if the key is missing.
                butt_Goto.Template = ApplicationRoot.MainWindow.FindResource("ButtonControlTemplate1") as ControlTemplate;
                butt_Goto.Click += GoToWarningControl;
                sp.Children.Add(butt_Goto);
            }
            else if (MessageList[position].controlToSetFocusOn < 0)
            {
                Button butt_OpenDialog = new Button();
                butt_OpenDialog.Cursor = Cursors.Hand;
                butt_OpenDialog.Foreground = Brushes.Black;
                butt_OpenDialog.FontSize = 12;
                butt_OpenDialog.FontFamily = new FontFamily("Arial");
                butt_OpenDialog.Content = "Öppna dialog";
                butt_OpenDialog.Width = 85;
                butt_OpenDialog.Height = 24;
                butt_OpenDialog.HorizontalAlignment = HorizontalAlignment.Left;
                butt_OpenDialog.Template = ApplicationRoot.MainWindow.FindResource("ButtonControlTemplate1") as ControlTemplate;
                butt_OpenDialog.Click += GoToWarningControl;
                sp.Children.Add(butt_OpenDialog);
            }

            return subItem;
        }

        /// <summary>
        /// Offers Show for a hidden message and Hide for a visible one. The item names match the
        /// Show and Hide cases of HandleMenuItemPressed, reached through PopUpMenuClick because the
        /// Tag is a Button. A type other than the three known strings leaves the header empty.
        /// </summary>
        private void CreatePopupMenuOnDeklaration(Button button)
        {
            button.ContextMenu.Items.Clear();

            if (GetDeklarationElementObject(button).hidden)
            {
                MenuItem show = new MenuItem();
                show.Name = "Show";
                if (GetDeklarationElementObject(button).type == "Fel")
                {
                    show.Header = "Visa detta fel:";
                }
                else if (GetDeklarationElementObject(button).type == "Tips")
                {
                    show.Header = "Visa detta tips:";
                }
                else if (GetDeklarationElementObject(button).type == "Varning")
                {
                    show.Header = "Visa denna varning:";
                }

                show.Tag = button;
                show.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(show);
            }
            else
            {
                MenuItem hide = new MenuItem();
                hide.Name = "Hide";
                if (GetDeklarationElementObject(button).type == "Fel")
                {
                    hide.Header = "Dölj detta fel";
                }
                else if (GetDeklarationElementObject(button).type == "Tips")
                {
                    hide.Header = "Dölj detta tips";
                }
                else if (GetDeklarationElementObject(button).type == "Varning")
                {
                    hide.Header = "Dölj denna varning";
                }

                hide.Tag = button;
                hide.Click += this.PopUpMenuClick;
                button.ContextMenu.Items.Add(hide);
            }
        }

        private void CreateEvents()
        {
            // ActualHeight changes on message items and their first sub-item resize the check
            // panel and save the expanded state.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(TreeViewItem.ActualHeightProperty, typeof(TreeViewItem));
            // Only each top-level item and its first sub-item are watched. A message has at most
            // one sub-item, the one CreateSubItem builds.
            for (int i = 0; i < TreeView4.Items.Count; i++)
            {
                TreeViewItem tvi = TreeView4.Items[i] as TreeViewItem;
                dpd.AddValueChanged(tvi, this.Update_Element);
                if (tvi.Items.Count > 0)
                {
                    tvi = tvi.Items[0] as TreeViewItem;
                    dpd.AddValueChanged(tvi, this.Update_Element);
                }
            }

            for (int i = 0; i < TreeView5.Items.Count; i++)
            {
                TreeViewItem tvi = TreeView5.Items[i] as TreeViewItem;
                dpd.AddValueChanged(tvi, this.Update_Element);
                if (tvi.Items.Count > 0)
                {
                    tvi = tvi.Items[0] as TreeViewItem;
                    dpd.AddValueChanged(tvi, this.Update_Element);
                }
            }
        }

        /// <summary>
        /// For example, with ShowErrors false, option 1000004 not set and a message of type "Fel",
        /// that item is collapsed. The first filter that applies collapses the item and skips the
        /// rest. An item that no filter catches is made visible again.
        /// </summary>
        public void UpdateDeklarationItems(TreeView tree)
        {
            // When option 1000004 is set, every message stays visible whatever the other filters
            // are.
            bool AutomatiskDeklarationskontroll = this.IsXSet(1000004);
            for (int i = 0; i < tree.Items.Count; i++)
            {
                // A filter hides messages only when its checkbox value is false. A null value
                // leaves them visible.
                if (!ShowErrors.GetValueOrDefault() && ShowErrors.HasValue)
                {
                    if (GetDeklarationElementObject(GetButton(tree.Items[i])).type == "Fel" && !AutomatiskDeklarationskontroll)
                    {
                        ((TreeViewItem)tree.Items[i]).Visibility = Visibility.Collapsed;
                        continue;
                    }
                }

                if (!ShowWarnings.GetValueOrDefault() && ShowWarnings.HasValue)
                {
                    if (GetDeklarationElementObject(GetButton(tree.Items[i])).type == "Varning" && !AutomatiskDeklarationskontroll)
                    {
                        ((TreeViewItem)tree.Items[i]).Visibility = Visibility.Collapsed;
                        continue;
                    }
                }

                if (!ShowTips.GetValueOrDefault() && ShowTips.HasValue)
                {
                    if (GetDeklarationElementObject(GetButton(tree.Items[i])).type == "Tips" && !AutomatiskDeklarationskontroll)
                    {
                        ((TreeViewItem)tree.Items[i]).Visibility = Visibility.Collapsed;
                        continue;
                    }
                }

                if (!ShowHidden.GetValueOrDefault() && ShowHidden.HasValue)
                {
                    if (GetDeklarationElementObject(GetButton(tree.Items[i])).hidden && !AutomatiskDeklarationskontroll)
                    {
                        ((TreeViewItem)tree.Items[i]).Visibility = Visibility.Collapsed;
                        continue;
                    }
                }

                ((TreeViewItem)tree.Items[i]).Visibility = Visibility.Visible;
            }

            // WarningManager refreshes the worksheet tabs after every filter pass. The tree's
            // layout is then updated so UpdateDeklarationCanvas measures the new widths.
            WarningManager.Instance.UpdateTabItemToWorksheets();
            tree.UpdateLayout();
        }

        /// <summary>
        /// Sizes the check panel from the widest item. For example, a widest item of 300 with the
        /// scrollbar showing gives a width of 320, a panel canvas width of 328, a grid and
        /// rectangle width of 330, line ends at 328, and tree widths of 304 if the trees were
        /// narrower than 320.
        /// </summary>
        public void UpdateDeklarationCanvas()
        {
            Deklaration_Canvas.UpdateLayout();

            double width = 0;
            double height = 0;
            bool allHidden1 = true;
            bool allHidden2 = true;
            Grid dekRoot = DeklarationCanvas.FindName("DekGrid") as Grid;
            Rectangle dekRect = DeklarationCanvas.FindName("DekRect") as Rectangle;

            // width is shared by both loops, so it ends as the widest qualifying item across both
            // trees.
            for (int i = 0; i < TreeView4.Items.Count; i++)
            {
                if (((TreeViewItem)TreeView4.Items[i]).Visibility != Visibility.Collapsed)
                {
                    allHidden1 = false;
                }

                // Width is taken only from items after the first visible one in each tree view.
                if (((TreeViewItem)TreeView4.Items[i]).ActualWidth > width)
                {
                    if (!allHidden1)
                    {
                        width = ((TreeViewItem)TreeView4.Items[i]).ActualWidth;
                    }
                }
            }

            for (int i = 0; i < TreeView5.Items.Count; i++)
            {
                if (((TreeViewItem)TreeView5.Items[i]).Visibility != Visibility.Collapsed)
                {
                    allHidden2 = false;
                }

                if (((TreeViewItem)TreeView5.Items[i]).ActualWidth > width)
                {
                    if (!allHidden2)
                    {
                        width = ((TreeViewItem)TreeView5.Items[i]).ActualWidth;
                    }
                }
            }

            // When the scrollbar is visible, 20 is added so it does not cover the text.
            if (DeklarationScroller.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                width += 20;
            }

            // With no messages, or all of them collapsed, only the height is set, with a minimum
            // of 70, and the widths stay as they were.
            if ((TreeView5.Items.Count == 0 && TreeView4.Items.Count == 0) || (allHidden1 && allHidden2))
            {
                GeneralTransform t = DeklarationScroller.TransformToAncestor(Deklaration_Canvas);
                Point p = t.Transform(new Point(0, 0));

                Deklaration_Canvas.Height = Math.Max(p.Y + DeklarationScroller.ActualHeight + 4, 70);
                height = Math.Max(p.Y + DeklarationScroller.ActualHeight + 4, 70);
                dekRoot.Height = height + 2;
                dekRect.Height = height + 2;
            }
            else
            {
                GeneralTransform t = DeklarationScroller.TransformToAncestor(Deklaration_Canvas);
                Point p = t.Transform(new Point(0, 0));

                // The height is the scroller's bottom plus 4, with a minimum of 75.
                Deklaration_Canvas.Height = Math.Max(p.Y + DeklarationScroller.ActualHeight + 4, 75);
                height = Math.Max(p.Y + DeklarationScroller.ActualHeight + 4, 75);
                Deklaration_Canvas.Width = width + 8; // Adding the border size as well
                t = Deklaration_Canvas.TransformToAncestor(DeklarationCanvas);
                // If the panel would reach past the page canvas, it is limited to 80% of the
                // canvas height and the scroller's MaxHeight is reduced to match.
                if (t.Transform(new Point(0, 0)).Y + Deklaration_Canvas.ActualHeight > DeklarationCanvas.ActualHeight)
                {
                    Deklaration_Canvas.Height = DeklarationCanvas.ActualHeight * 0.8;
                    height = DeklarationCanvas.ActualHeight * 0.8;
                    DeklarationScroller.MaxHeight = height - p.Y - 4;
                }
                
                dekRoot.Height = height + 2;
                dekRect.Height = height + 2;

                // A width of 0, when no item qualified, leaves the grid, the rectangle and the
                // lines at their old widths.
                if (width != 0)
                {
                    dekRoot.Width = width + 10;
                }

                if (width != 0)
                {
                    dekRect.Width = width + 10;
                }

                if (width != 0)
                {
                    // Den orangea linjen i bakgrunden på deklarationen kan inte vara med i contenten...
                    Line l1 = DeklarationCanvas.FindName("Line1") as Line;
                    l1.X2 = width + 8;
                    l1 = DeklarationCanvas.FindName("Line2") as Line;
                    l1.X2 = width + 8;
                }

                // The trees are only widened here. A smaller width leaves them as they are.
                if (TreeView4.Width < width)
                {
                    if (DeklarationScroller.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        TreeView4.Width = width - 16;
                        TreeView5.Width = width - 16;
                    }
                    else
                    {
                        TreeView4.Width = width + 4;
                        TreeView5.Width = width + 4;
                    }
                }
            }
            Deklaration_Canvas.UpdateLayout();
        }

        private void ContextDekMenuInitialize(object sender, ContextMenuEventArgs e)
        {
            this.CreatePopupMenuOnDeklaration(sender as Button);
        }

        private void GoToWarningControl(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
            {
                return;
            }

            TreeViewItem item = null;
            // A sub-item button has text content instead of a StackPanel. Its parent message item
            // is found so GoToControl reads that item's data.
            if (button.Content.GetType() != typeof(StackPanel))
            {
                item = (TreeViewItem)((TreeViewItem)((StackPanel)button.Parent).Parent).Parent;
                this.GoToControl(GetButton(item));
            }
            else
            {
                this.GoToControl(button);
            }
        }

        /// <summary>
        /// Acts on a message's target control. −5 opens the Skattereduktion dialog, −1 opens dialog
        /// 3 for mult 1, and every other value, 0 included, goes to ShowControl with the message's
        /// mult number.
        /// </summary>
        public void GoToControl(Button button)
        {
            long control = GetDeklarationElementObject(button).focusControlNo;
            switch (control)
            {
                case -5: // Skattereduktion i kronor
                    {
                        // The calculation for 102 runs once before the dialog opens, so it also
                        // runs when the dialog is cancelled.
                        Skatteberakning.CreateBerakning(102);
                        Skattereduktion d = new Skattereduktion(null);
                        d.Initialize(false, 1);
                        d.ShowDialog();
                        // If the dialog is cancelled, nothing is recalculated.
                        if (Skattereduktion.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            // After the dialog is applied, the tax calculation runs again and the
                            // check list is rebuilt from its new results.
                            d.ProcessDialog();
                            Skatteberakning.CreateBerakning(102);
                            this.CreateDeklarationskontroll();
                            return;
                        }
                    }

                case -1: // Basuppgifter
                    WinSkattMain.Instance.ShowDialog(3, 1);
                    break;
                default:
                    WinSkattMain.Instance.ShowControl(control, GetDeklarationElementObject(button).multNo);
                    break;
            }
        }

        /// <summary>
        /// Saves the expanded state of a message item into DeklarationStatus by matching index, so
        /// CreateDeklarationskontroll can restore it. Items with no children, such as sub-items,
        /// are skipped.
        /// </summary>
        private void UpdateStatus(object sender, EventArgs e)
        {
            TreeViewItem treeViewItem = sender as TreeViewItem;
            if (treeViewItem.Items.Count != 0)
            {
                Button button = GetButton(treeViewItem);
                for (int i = 0; i < DeklarationStatus.Count; i++)
                {
                    if (GetDeklarationElementObject(button).index == DeklarationStatus[i].index)
                    {
                        DeklarationStatus[i].isExpanded = treeViewItem.IsExpanded;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a watched item's ActualHeight changes. The panel is resized first, and then
        /// the expanded state is saved.
        /// </summary>
        private void Update_Element(object sender, EventArgs e)
        {
            this.UpdateDeklarationCanvas();
            this.UpdateStatus(sender, e);
        }
    }
}
