/*
 * Manages a worksheet page that shows the document's forms as a WPF tree. In that tree each node's
 * Header is a StackPanel whose first child is a Button, and the Button's Tag holds an
 * ElementObject. A form's Link text "formNo-enclNo" names the parent form it hangs under.
 * FormSorter orders a flat form list the same way, while the instance methods relink, sort,
 * relabel and decorate tree nodes with status and message icons. RemoveLinkOfForm and
 * ResetParentFormValues detach a child and clear the fields it fed on its parent, then recalculate
 * that parent. PreProcessForm saves zoom and worksheet appearance for WriteToRegristry and
 * SetOldWorksheetAppearance to restore, and static message lists persist until Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreInfo;
using CoreMain;
using CoreMainForm;
using CoreTableModel;
using System.Windows.Media.Effects;
using ActiproSoftware.Windows.Controls.Ribbon;
using CoreSharedResources.Dialogs;
using CoreEventManager;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using CoreCommonTypes;
using CoreFileSerializer;
using ActiproSoftware.Windows.Controls.Navigation;

namespace Forms
{
    /// <summary>
    /// Worksheet page class whose helpers are mostly static and take the TreeViewItem to work on as
    /// an argument, so they can be called without an instance. The instance methods rely on this
    /// page's FormModel, Canvas and GetField. Static fields below are shared by every instance of
    /// the page, so state written by one instance is seen by the next one created.
    /// </summary>
    public class P_BILAGEHANTERARE : WinSkattGeneralFormWorksheet
    {
        /// <summary>
        /// Passes page and instance numbers unchanged to the base worksheet; the page-specific
        /// setup is done later in PreProcessForm.
        /// </summary>
        public P_BILAGEHANTERARE(long pageNo, long multNo) : base(pageNo, multNo) { }

        public const double YBetweenTwoFormElements1 = 33;
        public Point StartupFirstElementOffset = new Point(2, 23);
        /// <summary>
        /// Offset from the mouse to the dragged button's top-left corner in Canvas coordinates,
        /// written by StartDrag. Adding it to a later mouse position gives where the button's
        /// corner should sit during the drag.
        /// </summary>
        public Point StartDragMousePosition;
        /// <summary>
        /// PreProcessForm resets both coordinates to -1 every time the page is processed.
        /// </summary>
        public Point LastMousePosition;
        public Point LastMousePosition2;
        public Point OuterLineTranslate = new Point(43.5 + 1.5, 9 + 5);
        public Point InnerLineTranslate = new Point(34.5 + 1.5, 9 + 5);
        public const double resizeYOffset = 25;
        public const double resizeYMinimum = 550;
        public const double scrollSpeed = 300;
        public const double scrollInterpolationPixels = 75;
        public DateTime deltaTimeHelper;
        public bool Dragging;
        public bool NeedLineUpdate;
        public bool MainForm;
        public TreeViewItem LastValidDraggingElement;
        /// <summary>
        /// Nullable flags, so there is a third state, null, before any value has been set; all four
        /// start as null.
        /// </summary>
        public bool? ShowErrors = null;
        public bool? ShowWarnings = null;
        public bool? ShowTips = null;
        public bool? ShowHidden = null;
        /// <summary>
        /// Shared by every instance and by the static helpers. PreProcessForm and SortObjects
        /// replace it with the warning manager's current list, InitializeMessages reads it to place
        /// icons next to nodes, and Reset clears it. Entries are tied to tree nodes by reference to
        /// their form object, not by form number.
        /// </summary>
        public static List<WinSkattWarningManager.WinSkattWarningManager.FormMessage> MessageList = new List<WinSkattWarningManager.WinSkattWarningManager.FormMessage>();
        public Button CurrentDragButton;
        public TreeViewItem LastClickedElement;
        /// <summary>
        /// Zoom slider value captured by SetupRegistry before the page's own zoom is applied, and
        /// put back on the slider by WriteToRegristry.
        /// </summary>
        double oldZoomValue;
        /// <summary>
        /// Static flag shared by all instances; it starts as true.
        /// </summary>
        public static bool CanDeleteHistory = true;


        /// <summary>
        /// Persisted status for each message. SortObjects keeps it aligned with MessageList and the
        /// static GetAsSaveList writes it out. Because it is static it outlives new page instances
        /// until Reset clears it.
        /// </summary>
        public static List<DeklarationObjects> DeklarationStatus = new List<DeklarationObjects>();

        /// <summary>
        /// SortByIndex sets this back to true on every call that receives a non-null parent.
        /// </summary>
        public bool CanDropToSort = true;

        /// <summary>
        /// Pairs a form number and instance number with the Button that stands for them in the
        /// tree.
        /// </summary>
        public class Connection
        {
            public long formNo;
            public long multNo;
            public Button button;
        }

        /// <summary>
        /// Shared template images. SetImages fills their Source, and the icons in
        /// InitializeMessages copy that Source into new Image objects instead of reusing these,
        /// which matters because a WPF element can have only one parent. Reset swaps in fresh empty
        /// Images, so SetImages must run again before icons show pictures.
        /// </summary>
        public static Image Default_Image_Hint = new Image();
        public static Image Default_Image_Warning = new Image();
        public static Image Default_Image_Finished = new Image();
        public static Image Default_Image_Print = new Image();
        public static Image Default_Image_Error = new Image();


        /// <summary>
        /// Payload stored in each tree button's Tag. GetElementObject reads it back, Form is the
        /// model form the node stands for, and Is_Selected drives GetElementIsSelected,
        /// GetSelectedElements and GetNumberOfElementsSelected.
        /// </summary>
        public class ElementObject
        {
            public bool Mark_Print;
            public string Type;
            public CoreFormModel.Form Form;
            public bool Is_Selected;
            public string Name;
        }

        public bool IsMultiple = true;

        public List<DragElement> DragElements = new List<DragElement>();
        /// <summary>
        /// Groups the panel, the button, a second button and an offset recorded for one dragged
        /// element.
        /// </summary>
        public class DragElement
        {
            public StackPanel stackPanel;
            public Button button;
            public Point offset;
            public Button realbutton;
        }

        public enum BlanketTree : int
        {
            Kopplade = 0,
            Okopplade = 1,
        }

        /// <summary>
        /// Orders a flat list of forms in place. Forms whose link chain reaches a main form or form
        /// 410 or 412 come first, and each is followed depth-first by the forms linked to it. Every
        /// other includable form comes next, and form 1 is moved to the very front.
        /// </summary>
        public class FormSorter
        {
            /// <summary>
            /// Temporary node used only while sorting: one form plus the forms whose Link resolves
            /// to it.
            /// </summary>
            class AdvancedForm
            {
                public CoreFormModel.Form form;
                public List<AdvancedForm> children = new List<AdvancedForm>();
                public AdvancedForm(CoreFormModel.Form _form)
                {
                    this.form = _form;
                }
            }

            /// <summary>
            /// Folds linked forms under their parents within one group. Each form with a non-empty
            /// Link is looked up with FindFormByLink across this list and the children already
            /// attached. A form whose parent is not in this list, such as one placed in the other
            /// group, stays at the top level.
            /// </summary>
            private static void UpdateConnections(List<AdvancedForm> forms)
            {
                // The bound is re-read every pass because forms shrinks as items move under their
                // parents.
                for (int i = 0; i < forms.Count; ++i)
                {
                    AdvancedForm adForm = forms[i];
                    CoreFormModel.Form bForm = adForm.form;
                    if (bForm.Link.Length != 0)
                    {
                        AdvancedForm parent = FindFormByLink(bForm.Link, forms);
                        if (parent != null)
                        {
                            // Stepping i back means the element that slides into slot i after the
                            // removal is still examined.
                            forms.RemoveAt(i--);
                            // Inserting at 0 reverses the order in which children are met, but
                            // SortByIndex reorders every level afterwards, so this order does not
                            // survive into the result.
                            parent.children.Insert(0, adForm);
                        }
                    }
                }
            }

            /// <summary>
            /// Resolves a Link such as "187-2" by splitting on '-'. The first part is parsed as the
            /// form number and the second as the internal enclosure number. A link without '-'
            /// makes the index throw, and non-numeric parts make long.Parse throw. The search is
            /// depth-first through children, so a parent already folded under another form is still
            /// found. Returns null when nothing matches.
            /// </summary>
            private static AdvancedForm FindFormByLink(string link, List<AdvancedForm> forms)
            {
                string[] splitValues = link.Split('-');

                long formNo = long.Parse(splitValues[0], System.Globalization.CultureInfo.InvariantCulture);
                long enclNoInternal = long.Parse(splitValues[1]);

                // A form at this level is tested before its children are searched, so a match
                // nearer the top is returned first.
                for (int i = 0; i < forms.Count; ++i)
                {
                    AdvancedForm aform = forms[i];
                    CoreFormModel.Form form = aform.form;
                    if (form.EnclNoInternal == enclNoInternal && form.FormNo == formNo)
                    {
                        return aform;
                    }
                    AdvancedForm aChildform = FindFormByLink(link, forms[i].children);
                    if (aChildform != null)
                    {
                        return aChildform;
                    }
                }

                return null;
            }

            /// <summary>
            /// Sorts each level by the worksheet index that ApplicationInfo gives for the form
            /// number, and by MultNo when two forms share an index. For example, two instances of
            /// one form with MultNo 3 and 1 end up as 1 then 3. It then recurses so that every
            /// level of children is ordered the same way.
            /// </summary>
            private static void SortByIndex(List<AdvancedForm> forms)
            {
                forms.Sort(
                    delegate(AdvancedForm obj0, AdvancedForm obj1)
                    {
                        int a = ApplicationInfo.FormInfo.GetWorksheetIndex(obj0.form.FormNo);
                        int b = ApplicationInfo.FormInfo.GetWorksheetIndex(obj1.form.FormNo);
                        long multNoA = obj0.form.MultNo;
                        long multNoB = obj1.form.MultNo;

                        if (a != b)
                        {
                            return a.CompareTo(b);
                        }
                        else
                        {
                            return multNoA.CompareTo(multNoB);
                        }
                    });

                for (int i = 0; i < forms.Count; ++i)
                {
                    SortByIndex(forms[i].children);
                }
            }

            /// <summary>
            /// Flattens the trees in pre-order. A form is added, then all of its descendants,
            /// before its next sibling, so each child directly follows the chain it is linked into.
            /// </summary>
            private static void GetForms(List<AdvancedForm> forms, ref List<CoreFormModel.Form> formList)
            {
                for (int i = 0; i < forms.Count; ++i)
                {
                    formList.Add(forms[i].form);

                    GetForms(forms[i].children, ref formList);
                }
            }

            /// <summary>
            /// Rebuilds forms in place. Each form goes to one of three groups: kept out of the
            /// manager, linked up to a main form, or the rest. Forms in the first group are
            /// collected but never added back, so they are absent from the list after the call.
            /// </summary>
            public static void SortFormsByFormManagerOrder(List<CoreFormModel.Form> forms)
            {
                var sortedForms = new List<AdvancedForm>();
                var unsortedForms = new List<AdvancedForm>();

                List<CoreFormModel.Form> ExcludedForms = new List<CoreFormModel.Form>();

                for (int i = 0; i < forms.Count; ++i)
                {
                    CoreFormModel.Form form = forms[i];

                    // IncludeInFormManager is checked before the link chain, so forms 103, 226 and
                    // 211 are dropped even when they are linked to a main form.
                    if (!IncludeInFormManager(form.FormNo))
                    {
                        ExcludedForms.Add(form);
                    }
                    else if (CheckLinkedForms(form))
                    {
                        sortedForms.Add(new AdvancedForm(form));
                    }
                    else
                    {
                        unsortedForms.Add(new AdvancedForm(form));
                    }
                }

                // Both groups are folded and sorted separately, so a form can only be placed under
                // a parent from its own group.
                UpdateConnections(sortedForms);
                UpdateConnections(unsortedForms);

                SortByIndex(sortedForms);
                SortByIndex(unsortedForms);

                // forms is the caller's list, so clearing it and refilling it from the two trees
                // hands the new order back without a return value. The linked group is written
                // first, then the rest.
                forms.Clear();

                GetForms(sortedForms, ref forms);
                GetForms(unsortedForms, ref forms);

                CoreFormModel.Form MainForm = null;

                // Form number 1 is moved to index 0 whatever position sorting gave it. Only the
                // first form with that number found in the list is moved.
                for (int i = 0; i < forms.Count; i++)
                {
                    if (forms[i].FormNo == 1)
                    {
                        MainForm = forms[i];
                        break;
                    }
                }
                if (MainForm != null)
                {
                    forms.Remove(MainForm);
                    forms.Insert(0, MainForm);
                }

                sortedForms.Clear();
                unsortedForms.Clear();
            }
        }

        /// <summary>
        /// Order matters here. The base processing runs first. SetupRegistry and
        /// StoreOldWorksheetAppearance then record the current zoom and appearance before replacing
        /// them. Last, the warning manager is reinitialized so MessageList holds fresh messages for
        /// InitializeMessages. Returns 0 whatever the base call returned.
        /// </summary>
        public override int PreProcessForm()
        {
            base.PreProcessForm();
            SetupRegistry();
            StoreOldWorksheetAppearance();
            // Resets the last mouse position to (-1, -1) each time the page is processed.
            this.LastMousePosition.Y = -1;
            this.LastMousePosition.X = -1;
            WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();
            MessageList = WinSkattWarningManager.WinSkattWarningManager.Instance.GetFormMessageList;

            return 0;
        }
        /// <summary>
        /// Adds nothing to the base processing and returns 0 whatever the base returned.
        /// </summary>
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }
        /// <summary>
        /// No control-specific handling happens on this page; the base handles the control and the
        /// result is 0 regardless.
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            return 0;
        }

        /// <summary>
        /// Looks up the main window's element named FORM, treats its content as a TabControl, and
        /// returns the first tab whose Name maps to worksheet number 1, or null when none does. If
        /// FORM is missing or its content is not a TabControl, the as casts give null and the next
        /// member access throws.
        /// </summary>
        public TabItem GetBilageTabItem()
        {
            TabItem taben = WinSkattMain.Instance.MainWindow.FindName("FORM") as TabItem;
            TabControl formTabsView = taben.Content as TabControl;

            foreach (TabItem ct in formTabsView.Items)
            {
                long formNo = ApplicationInfo.FormInfo.GetWorksheetNo(ct.Name);
                if (formNo == 1)
                {
                    return ct;
                }
            }
            return null;
        }
        /// <summary>
        /// Clears all static state. New empty template Images replace the old ones, so SetImages
        /// must run again before icons show pictures. MessageList and DeklarationStatus are
        /// emptied, the saved appearance returns to Definitive, and the two page-specific resets
        /// run.
        /// </summary>
        public static void Reset()
        {
            Default_Image_Hint = new System.Windows.Controls.Image();
            Default_Image_Warning = new System.Windows.Controls.Image();
            Default_Image_Finished = new System.Windows.Controls.Image();
            Default_Image_Print = new System.Windows.Controls.Image();
            Default_Image_Error = new System.Windows.Controls.Image();
            MessageList.Clear();
            oldWorksheetAppearance = MainCore.WorksheetAppearanceEnum.Definitive;
            DeklarationStatus.Clear();
            P_BILAGEHANTERARE_1.ResetPage1();
            P_BILAGEHANTERARE_2.ResetPage2();
        }
        /// <summary>
        /// Converts five pack URIs into image sources through ImageSourceConverter and assigns them
        /// to the shared template Images. Each result is taken with as, so a result that is not an
        /// ImageSource leaves that template's Source null. Must run before InitializeMessages for
        /// icons to show pictures.
        /// </summary>
        public void SetImages()
        {
            System.Windows.Media.ImageSource imageSource;
            string imglocationError = @"pack://application:,,,/VallaVan;component../Resources/Images/fel_64.png";

            imageSource = new System.Windows.Media.ImageSourceConverter().ConvertFromString(imglocationError) as System.Windows.Media.ImageSource;
            Default_Image_Error.Source = imageSource;

            string imglocationWarning = @"pack://application:,,,/VallaVan;component../Resources/Images/varning_64.png";

            imageSource = new System.Windows.Media.ImageSourceConverter().ConvertFromString(imglocationWarning) as System.Windows.Media.ImageSource;
            Default_Image_Warning.Source = imageSource;

            string imglocationHint = @"pack://application:,,,/VallaVan;component../Resources/Images/tips_64.png";

            imageSource = new System.Windows.Media.ImageSourceConverter().ConvertFromString(imglocationHint) as System.Windows.Media.ImageSource;
            Default_Image_Hint.Source = imageSource;

            string imglocationMarkFinish = @"pack://application:,,,/VallaVan;component../Resources/Images/klar_64.png";

            imageSource = new System.Windows.Media.ImageSourceConverter().ConvertFromString(imglocationMarkFinish) as System.Windows.Media.ImageSource;
            Default_Image_Finished.Source = imageSource;

            string imglocatoinPrint = @"pack://application:,,,/VallaVan;component../Resources/Images/print64.png";

            imageSource = new System.Windows.Media.ImageSourceConverter().ConvertFromString(imglocatoinPrint) as System.Windows.Media.ImageSource;
            Default_Image_Print.Source = imageSource;
        }
        /// <summary>
        /// Builds a node label from the visual form name. The loop walks the instances of
        /// form.FormNo in MultNo order until it reaches form.MultNo, so counter ends as its 1-based
        /// position. For example, instances 2, 5 and 9 with MultNo 5 give counter 2 and the label
        /// "Name - 2", while the first instance gets the bare name. If MultNo is not among the
        /// instances, counter ends as the total count.
        /// </summary>
        public string GetText(CoreFormModel.Form form)
        {
            string name = ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(form.FormNo));

            long counter = 0;
            // GetFirstMultNo starts the walk and GetNextMultNo continues it; the loop treats 0 as
            // the end of the chain.
            for (long tmpMultNo = FormModel.GetFirstMultNo(form.FormNo); tmpMultNo != 0; tmpMultNo = FormModel.GetNextMultNo(form.FormNo, tmpMultNo))
            {
                counter++;
                if (tmpMultNo == form.MultNo)
                {
                    break;
                }
            }

            name = counter == 1 ? name : name + " - " + counter.ToString();

            return name;
        }
        /// <summary>
        /// Forms 103, 226 and 211 are kept out of the form manager; every other number is included.
        /// </summary>
        public static bool IncludeInFormManager(long formNo)
        {
            if (formNo == 103 || formNo == 226 || formNo == 211)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Navigates from node to button. TreeViewItem.Header must be a StackPanel whose first
        /// child is the Button. The exact-type check rejects subclasses of TreeViewItem with
        /// NotSupportedException, and a Header of another shape makes a cast throw.
        /// </summary>
        public static Button GetButton(object element)
        {
            if (element.GetType() == typeof(TreeViewItem))
            {
                return (Button)((StackPanel)((TreeViewItem)element).Header).Children[0];
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Reads the ElementObject a node's Button carries in Tag. Only an object whose exact type
        /// is Button is accepted; a Tag holding another type makes the cast throw, and a null Tag
        /// yields null.
        /// </summary>
        public static ElementObject GetElementObject(object element)
        {
            if (element.GetType() == typeof(Button))
            {
                return (ElementObject)((Button)element).Tag;
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Inverse of GetButton. It climbs from the Button to its StackPanel and from there to the
        /// TreeViewItem, so the panel's Parent must be that item.
        /// </summary>
        public static TreeViewItem GetTreeViewItem(object element)
        {
            if (element.GetType() == typeof(Button))
            {
                return (TreeViewItem)((StackPanel)((Button)element).Parent).Parent;
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Chains GetButton and GetElementObject, so it inherits the preconditions of both.
        /// </summary>
        public static bool GetElementIsSelected(TreeViewItem element)
        {
            return GetElementObject(P_BILAGEHANTERARE.GetButton(element)).Is_Selected;
        }
        /// <summary>
        /// Returns the text of one field on the form's first page, chosen by form number, wrapped
        /// as a space plus quotes; a field holding X gives  "X". Forms not listed, and listed forms
        /// whose field is empty, give an empty string, so callers can append the result
        /// unconditionally.
        /// </summary>
        public static string GetNameFromForm(long formNo, long multNo, FormModel model)
        {
            string name = "";

            CoreFormModel.Form form = model.GetForm(formNo, multNo);
            CoreFormModel.Page firstPage = form.GetPage(form.GetFirstPageNo());
            #region
            // The field to read differs per form number, and all form numbers sharing a case read
            // the same field number.
            switch (formNo)
            {
                case 500:
                case 525:
                case 526:
                case 585:
                    name = firstPage.GetField(2).GetCurrent().Text;
                    break;
                case 115:
                case 180:
                case 196:
                case 197:
                case 200:
                case 206:
                case 225:
                case 540:
                case 542:
                case 620:
                case 647:
                    name = firstPage.GetField(3).GetCurrent().Text;
                    break;
                case 207:
                case 270:
                case 272:
                case 335:
                case 555:
                case 590:
                    name = firstPage.GetField(4).GetCurrent().Text;
                    break;
                case 205:
                    name = firstPage.GetField(5).GetCurrent().Text;
                    break;
                case 181:
                case 195:
                    name = firstPage.GetField(6).GetCurrent().Text;
                    break;
                case 330:
                case 505:
                case 510:
                case 515:
                    name = firstPage.GetField(8).GetCurrent().Text;
                    break;
                case 420:
                case 421:
                case 423:
                case 424:
                case 426:
                    name = firstPage.GetField(10).GetCurrent().Text;
                    break;
                case 430:
                case 440:
                    name = firstPage.GetField(16).GetCurrent().Text;
                    break;
                case 245:
                    name = firstPage.GetField(20).GetCurrent().Text;
                    break;
                case 187:
                case 188:
                case 354:
                    name = firstPage.GetField(22).GetCurrent().Text;
                    break;
                case 228:
                    name = firstPage.GetField(180).GetCurrent().Text;
                    break;
                default:
                    break;
            }
            #endregion
            if (name.Length == 0)
            {
                return "";
            }
            else
            {
                return " " + "\"" + name + "\"";
            }
        }
        /// <summary>
        /// Moves each linked child of item under the node its Link names. FindElementByLink
        /// searches only four levels below item. When the node is found, the child is detached and
        /// placed first under it. When it is not found, RemoveAllLinks is called on the form model
        /// itself, so the link is dropped from the data as well as the tree.
        /// </summary>
        public void UpdateConnections(TreeViewItem item)
        {
            if (item == null)
            {
                return;
            }

            TreeViewItem nodeToPlaceOn = null;

            for (int i = 0; i < item.Items.Count; ++i)
            {
                TreeViewItem currentNode = item.Items[i] as TreeViewItem;
                // Reads the link through Header, the first child Button and its ElementObject Tag,
                // the same path GetButton and GetElementObject follow.
                if (((ElementObject)((Button)((StackPanel)currentNode.Header).Children[0]).Tag).Form.Link.Length != 0)
                {
                    nodeToPlaceOn = FindElementByLink(P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(currentNode)).Form.Link, item);
                    if (nodeToPlaceOn != null)
                    {
                        RemoveElement(currentNode);
                        nodeToPlaceOn.Items.Insert(0, currentNode);
                        // The child has left item.Items, so stepping i back keeps the sibling that
                        // moved into slot i from being skipped.
                        i--;
                    }
                    else
                    {
                        ((ElementObject)((Button)((StackPanel)currentNode.Header).Children[0]).Tag).Form.RemoveAllLinks();
                    }
                }
            }
        }
        /// <summary>
        /// Sorts the children of parent and then, recursively, those of each child. Two nodes of
        /// the same form number compare by MultNo. Different form numbers compare by worksheet
        /// index, so two forms sharing an index compare as equal, and since List.Sort is not stable
        /// they may land in either order. ItemCollection has no Sort taking a delegate, so children
        /// are copied out, sorted, cleared and re-added.
        /// </summary>
        public void SortByIndex(TreeViewItem parent)
        {
            if (parent == null)
            {
                return;
            }

            CanDropToSort = true;

            List<TreeViewItem> items = new List<TreeViewItem>();

            for (int i = 0; i < parent.Items.Count; ++i)
            {
                items.Add((TreeViewItem)parent.Items[i]);
            }

            items.Sort(
                delegate(TreeViewItem object1, TreeViewItem object2)
                {
                    if (((ElementObject)((Button)((StackPanel)object1.Header).Children[0]).Tag).Form.FormNo == ((ElementObject)((Button)((StackPanel)object2.Header).Children[0]).Tag).Form.FormNo)
                    {
                        return ((ElementObject)((Button)((StackPanel)object1.Header).Children[0]).Tag).Form.MultNo.CompareTo(((ElementObject)((Button)((StackPanel)object2.Header).Children[0]).Tag).Form.MultNo);
                    }
                    else
                    {
                        return ApplicationInfo.FormInfo.GetWorksheetIndex(((ElementObject)((Button)((StackPanel)object1.Header).Children[0]).Tag).Form.FormNo).CompareTo(ApplicationInfo.FormInfo.GetWorksheetIndex(((ElementObject)((Button)((StackPanel)object2.Header).Children[0]).Tag).Form.FormNo));
                    }
                }
            );

            parent.Items.Clear();

            for (int i = 0; i < items.Count; ++i)
            {
                parent.Items.Add(items[i]);
            }
            parent.Items.Refresh();

            for (int i = 0; i < parent.Items.Count; ++i)
            {
                SortByIndex(((TreeViewItem)parent.Items[i]));
            }
        }
        /// <summary>
        /// Rebuilds the icons to the right of one node's button in its parent StackPanel.
        /// Everything after the first child is removed first, so calling it again for the same node
        /// replaces the icons instead of adding duplicates. Icons are then added in this order: a
        /// finished icon if Form.Finished is set, a print icon if the form is marked for print, and
        /// one clickable icon per matching MessageList entry.
        /// </summary>
        public void InitializeMessages(Button button)
        {
            int numStackPanelChildren = 1;

            //Remove previous warning symbols
            while (((StackPanel)button.Parent).Children.Count > 1)
            {
                ((StackPanel)button.Parent).Children.RemoveAt(1);
                numStackPanelChildren += 1;
            }

            // The finished and print icons are neither hit-testable nor focusable, so clicks pass
            // through them; only the message icons get a click handler.
            if (P_BILAGEHANTERARE.GetElementObject(button).Form.Finished == true)
            {
                System.Windows.Controls.Image imageFinished = new System.Windows.Controls.Image();
                imageFinished.Source = Default_Image_Finished.Source;
                imageFinished.Margin = new Thickness(10, 0, 0, 0);
                imageFinished.Width = 20;
                imageFinished.Height = 20;
                imageFinished.Cursor = System.Windows.Input.Cursors.Hand;
                imageFinished.Tag = "Finished";
                imageFinished.Focusable = false;
                imageFinished.IsHitTestVisible = false;
                ((StackPanel)button.Parent).Children.Add(imageFinished);
            }

            if (WinSkattMain.Instance.GetPrintForm(P_BILAGEHANTERARE.GetElementObject(button).Form.FormNo, P_BILAGEHANTERARE.GetElementObject(button).Form.EnclNoInternal))
            {
                System.Windows.Controls.Image imagePrint = new System.Windows.Controls.Image();
                imagePrint.Margin = new Thickness(10, 0, 0, 0);
                imagePrint.Source = Default_Image_Print.Source;
                imagePrint.Width = 20;
                imagePrint.Height = 20;
                imagePrint.Cursor = System.Windows.Input.Cursors.Hand;
                imagePrint.Tag = "Print";
                imagePrint.Focusable = false;
                imagePrint.IsHitTestVisible = false;
                ((StackPanel)button.Parent).Children.Add(imagePrint);
            }

            for (int i = 0; i < P_BILAGEHANTERARE.MessageList.Count; ++i)
            {
                // The object casts force a reference comparison, so only a message holding this
                // exact form instance matches, not a separate form object with equal values.
                if ((object)P_BILAGEHANTERARE.MessageList[i].form == (object)P_BILAGEHANTERARE.GetElementObject(button).Form)
                {
                    string messageType = "";
                    System.Windows.Controls.Image source = new System.Windows.Controls.Image();
                    // The type strings "Varning", "Tips" and "Fel" select the template image and
                    // the tooltip prefix. Any other type leaves source as a fresh empty Image,
                    // which gives an icon with no picture and an unprefixed tooltip.
                    if (P_BILAGEHANTERARE.MessageList[i].type == "Varning")
                    {
                        source = Default_Image_Warning;
                        messageType = "Varning: ";
                    }
                    else if (P_BILAGEHANTERARE.MessageList[i].type == "Tips")
                    {
                        source = Default_Image_Hint;
                        messageType = "Tips: ";
                    }
                    else if (P_BILAGEHANTERARE.MessageList[i].type == "Fel")
                    {
                        source = Default_Image_Error;
                        messageType = "Fel: ";
                    }
                    // A new Image is made for each message so each icon has its own parent and
                    // tooltip; only the Source and alignments come from the template.
                    System.Windows.Controls.Image imageWarning = new System.Windows.Controls.Image();
                    imageWarning.HorizontalAlignment = source.HorizontalAlignment;
                    imageWarning.VerticalAlignment = source.VerticalAlignment;
                    imageWarning.Margin = new Thickness(10, 0, 0, 0);
                    imageWarning.Source = source.Source;
                    imageWarning.Width = 20;
                    imageWarning.Height = 20;
                    imageWarning.Cursor = System.Windows.Input.Cursors.Hand;

                    // The tooltip is a ribbon ScreenTip with the prefixed message as header and
                    // the description below, widened to 1.75 times its default width.
                    // SetShowDuration with 3600000 milliseconds keeps it visible for an hour while
                    // the pointer rests on the icon.
                    ActiproSoftware.Windows.Controls.Ribbon.Controls.ScreenTip tooltip = new ActiproSoftware.Windows.Controls.Ribbon.Controls.ScreenTip();
                    tooltip.Header = messageType + P_BILAGEHANTERARE.MessageList[i].message;
                    tooltip.Description = P_BILAGEHANTERARE.MessageList[i].description;
                    tooltip.Width *= 1.75;
                    imageWarning.ToolTip = tooltip;
                    ToolTipService.SetShowDuration(imageWarning, 3600000);
                    // The message is kept in Tag so WarningTip_MouseLeftButtonDown can jump to its
                    // control when the icon is clicked.
                    imageWarning.Tag = P_BILAGEHANTERARE.MessageList[i];
                    imageWarning.MouseLeftButtonDown += new MouseButtonEventHandler(WarningTip_MouseLeftButtonDown);
                    ((StackPanel)button.Parent).Children.Add(imageWarning);
                }
            }
        }
        /// <summary>
        /// Walks the whole subtree under parent depth-first and refreshes each node's icons through
        /// InitializeMessages; parent itself is not refreshed.
        /// </summary>
        public void UpdateMessages(TreeViewItem parent)
        {
            for (int i = 0; i < parent.Items.Count; ++i)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                InitializeMessages(P_BILAGEHANTERARE.GetButton(item));

                if (item.Items.Count > 0)
                {
                    UpdateMessages(item);
                }
            }
        }
        /// <summary>
        /// Copies every form in the model's Formlist whose serie is 1 into a FormTree_Object
        /// carrying its number, finished flag, link, instance number, both enclosure numbers and
        /// print flag. The list is returned typed as object, so callers must cast it back to
        /// List&lt;FormTree_Object&gt;.
        /// </summary>
        public object GetCurrentForms()
        {
            object _object = new List<WinSkattEventManager.FormTree_Object>();

            for (int i = 0; i < FormModel.Formlist.Count; ++i)
            {
                // The as cast turns an entry that is not a Form into null, and the serie lookup on
                // the next line then throws.
                CoreFormModel.Form tmpForm = FormModel.Formlist[i] as CoreFormModel.Form;

                if ((int)ApplicationInfo.FormInfo.GetSerie(tmpForm.FormNo) == 1)
                {
                    // Works from a copy made by the Form copy constructor rather than the model's
                    // own instance.
                    CoreFormModel.Form form = new CoreFormModel.Form(tmpForm);
                    (_object as List<WinSkattEventManager.FormTree_Object>).Add(new WinSkattEventManager.FormTree_Object(form.FormNo, form.Finished, form.Link, form.MultNo, form.EnclNoInternal, form.EnclNoExternal,
                    WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal)));
                }
            }
            return _object;
        }
        /// <summary>
        /// Relabels every node below treeView depth-first, without relabelling treeView itself.
        /// </summary>
        public void UpdateText(TreeViewItem treeView)
        {
            for (int i = 0; i < treeView.Items.Count; ++i)
            {
                TreeViewItem item = (TreeViewItem)treeView.Items[i];
                UpdateElementText(item);

                if (item.Items.Count > 0)
                {
                    UpdateText(item);
                }
            }
        }
        /// <summary>
        /// Applies the same label rule as GetText, appending the instance position after the first
        /// instance, and then adds the quoted name from GetNameFromForm. For example, the third
        /// instance of a form whose name field holds X reads Name - 3 "X". After the text is set
        /// and the layout updated, its measured width decides the panel width in
        /// UpdateElementWidth.
        /// </summary>
        public void UpdateElementText(TreeViewItem element)
        {
            CoreFormModel.Form form = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(element)).Form;
            string text = ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(element)).Form.FormNo));
            long counter = 0;

            for (long tmpMultNo = FormModel.GetFirstMultNo(form.FormNo); tmpMultNo != 0; tmpMultNo = FormModel.GetNextMultNo(form.FormNo, tmpMultNo))
            {
                counter++;
                if (tmpMultNo == form.MultNo)
                {
                    break;
                }
            }
            text = counter == 1 ? text : text + " - " + counter.ToString();
            text = text + GetNameFromForm(form.FormNo, form.MultNo, FormModel);

            ((TextBlock)((StackPanel)P_BILAGEHANTERARE.GetButton(element).Content).Children[0]).Text = text;

            Canvas.UpdateLayout();

            double textBlockLength = MeasureString(text, (TextBlock)((StackPanel)P_BILAGEHANTERARE.GetButton(element).Content).Children[0]);
            UpdateElementWidth(element, textBlockLength);
        }
        /// <summary>
        /// Acts only when the button's content panel holds exactly two children, the label and a
        /// CheckBox. A label narrower than 160 gets a fixed 200-wide panel with the checkbox pushed
        /// right by 200 - length - 66, so a 100-wide label gives a left margin of 34. Wider labels
        /// let the panel size itself and give the checkbox a right margin of 8.
        /// </summary>
        private void UpdateElementWidth(TreeViewItem element, double length)
        {
            StackPanel buttonPanel = (StackPanel)P_BILAGEHANTERARE.GetButton(element).Content;

            if (buttonPanel.Children.Count == 2)
            {
                CoreFormModel.Form _form = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(element)).Form;
                CheckBox checkBox = buttonPanel.Children[1] as CheckBox;

                if (length < 160)
                {
                    ((StackPanel)P_BILAGEHANTERARE.GetButton(element).Content).Width = 200;
                    checkBox.Margin = new Thickness(200 - length - 66, 6, 0, 0);
                }
                else
                {
                    ((StackPanel)P_BILAGEHANTERARE.GetButton(element).Content).Width = double.NaN;
                    checkBox.Margin = new Thickness(0, 6, 8, 0);
                }
                // The box is checked only when GetField returns exactly 1 for the control number
                // MakeControlNo builds from FormNo * 1000 and 950 on this instance.
                checkBox.IsChecked = GetField(CoreMainForm.MainForm.MakeControlNo(_form.FormNo * 1000, 950), _form.MultNo) == 1;
            }
        }
        /// <summary>
        /// Returns the rendered width of candidate in device-independent units, using the
        /// TextBlock's font family, style, weight, stretch and size. The brush is only required by
        /// the FormattedText constructor and does not change the width.
        /// </summary>
        public static double MeasureString(string candidate, TextBlock textblock)
        {
            FormattedText formattedText = new FormattedText(
                candidate,
                System.Globalization.CultureInfo.CurrentUICulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(textblock.FontFamily, textblock.FontStyle, textblock.FontWeight, textblock.FontStretch),
                textblock.FontSize,
                System.Windows.Media.Brushes.Black);

            return formattedText.Width;
        }
        /// <summary>
        /// Sets firstElement to the first child, and leaves it untouched when parent has no
        /// children.
        /// </summary>
        public void GetFirstElementOfParent(TreeViewItem parent, ref TreeViewItem firstElement)
        {
            for (int i = 0; i < parent.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                firstElement = item;
                break;
            }
        }
        /// <summary>
        /// Ends with lastElement on the deepest last descendant of the last child. Each child
        /// overwrites lastElement, and a child that has children recurses into itself. For example,
        /// children B and C where C holds D and E end on E. With no children, lastElement keeps the
        /// value passed in.
        /// </summary>
        public void GetLastElementOfParent(TreeViewItem parent, ref TreeViewItem lastElement)
        {
            for (int i = 0; i < parent.Items.Count; i++)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                lastElement = item;
                for (int j = 0; j < item.Items.Count; j++)
                {
                    GetLastElementOfParent(item, ref lastElement);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any node in the first four levels below treeViewItem holds a
        /// serie-1 form marked for print; deeper nodes are not examined. Items that are not
        /// TreeViewItems are skipped at every level.
        /// </summary>
        public bool CheckIfMarkedToPrint(TreeViewItem treeViewItem)
        {
            foreach (object item in treeViewItem.Items)
            {
                if (item as TreeViewItem != null)
                {
                    CoreFormModel.Form form = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(item as TreeViewItem)).Form;
                    // The serie test comes first, so through short-circuit evaluation GetPrintForm
                    // is only asked about serie-1 forms.
                    if ((int)ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 && WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal))
                    {
                        return true;
                    }

                    foreach (object item2 in ((TreeViewItem)item).Items)
                    {
                        if (item2 as TreeViewItem != null)
                        {
                            form = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(item2 as TreeViewItem)).Form;
                            if ((int)ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 && WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal))
                            {
                                return true;
                            }

                            foreach (object item3 in ((TreeViewItem)item2).Items)
                            {
                                if (item3 as TreeViewItem != null)
                                {
                                    form = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(item3 as TreeViewItem)).Form;
                                    if ((int)ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 && WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal))
                                    {
                                        return true;
                                    }

                                    foreach (object item4 in ((TreeViewItem)item3).Items)
                                    {
                                        if (item4 as TreeViewItem != null)
                                        {
                                            form = P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(item4 as TreeViewItem)).Form;
                                            if ((int)ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1 && WinSkattMain.Instance.GetPrintForm(form.FormNo, form.EnclNoInternal))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Appends serie-1 forms from the whole subtree to tmpForms in pre-order: all of them when
        /// getAllForms is true, otherwise only those marked for print. Children are visited even
        /// when their parent's form is not added.
        /// </summary>
        public static void GetTreeViewFormsToPrint(TreeViewItem treeViewItem, ref List<CoreFormModel.Form> tmpForms, bool getAllForms)
        {
            foreach (object item in treeViewItem.Items)
            {
                if (item as TreeViewItem != null)
                {
                    CoreFormModel.Form form = GetElementObject(GetButton((TreeViewItem)item)).Form;
                    if ((int)ApplicationInfo.FormInfo.GetSerie(form.FormNo) == 1)
                    {
                        if (getAllForms)
                        {
                            tmpForms.Add(form);
                        }
                        else if (WinSkattMain.Instance.GetPrintForm(P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(item as TreeViewItem)).Form.FormNo, P_BILAGEHANTERARE.GetElementObject(P_BILAGEHANTERARE.GetButton(item as TreeViewItem)).Form.EnclNoInternal))
                        {
                            tmpForms.Add(form);
                        }
                    }

                    if (((TreeViewItem)item).Items.Count > 0)
                    {
                        P_BILAGEHANTERARE.GetTreeViewFormsToPrint((TreeViewItem)item, ref tmpForms, getAllForms);
                    }
                }
            }
            // The first entry that is form 102 or 205 is then replaced at the same position by a
            // newly created form. 102 becomes instance 1 of form 103 after a temporary worksheet
            // runs PreProcessForm and PostProcessForm. 205 becomes form 211 after only
            // PreProcessForm. Each pass replaces at most one entry, but the loop ends every
            // recursive call on the shared list, so one top-level call can replace several.
            for (int i = 0; i < tmpForms.Count; i++)
            {
                if (tmpForms[i].FormNo == 102)
                {
                    CoreFormModel.Form tempForm103 = WinSkattMain.Instance.CreateForm(103, 1);
                    WinSkattFormWorksheet formTemp = WinSkattFormWorksheet.SetupTemporary(new WinSkattFormWorksheet(103000, 1));
                    formTemp.PreProcessForm();
                    formTemp.PostProcessForm();
                    WinSkattFormWorksheet.CleanTemporary(formTemp);
                    tmpForms.RemoveAt(i);
                    tmpForms.Insert(i, tempForm103);
                    break;
                }
                if (tmpForms[i].FormNo == 205)
                {
                    // Form 211 is created with the MultNo of the 205 entry it replaces, so
                    // different 205 instances map to different 211 instances.
                    CoreFormModel.Form tempForm211 = WinSkattMain.Instance.CreateForm(211, tmpForms[i].MultNo);
                    WinSkattFormWorksheet formTemp = WinSkattFormWorksheet.SetupTemporary(new WinSkattFormWorksheet(tempForm211.GetFirstPageNo(), tempForm211.MultNo));
                    formTemp.PreProcessForm();
                    WinSkattFormWorksheet.CleanTemporary(formTemp);
                    tmpForms.RemoveAt(i);
                    tmpForms.Insert(i, tempForm211);
                    break;
                }
            }
        }

        /// <summary>
        /// Climbs from item through its TreeViewItem parents and returns the highest one reached,
        /// or item itself. A step up is taken only while the parent's Header is a Button whose
        /// non-null Tag is an ElementObject; any other Header ends the climb. Each Parent reached
        /// is cast to TreeViewItem, so a parent of another type throws.
        /// </summary>
        public static TreeViewItem GetFirstParentOfItem(TreeViewItem item)
        {
            TreeViewItem parentItem = item;
            while (parentItem.Parent != null)
            {
                Button buttonParent = ((TreeViewItem)parentItem.Parent).Header as Button;
                StackPanel stackParent = ((TreeViewItem)parentItem.Parent).Header as StackPanel;

                if ((buttonParent != null && buttonParent.Tag != null && (((buttonParent != null && buttonParent.Tag.GetType() == typeof(P_BILAGEHANTERARE.ElementObject))) ||
                    ((stackParent != null && ((Button)stackParent.Children[0]).Tag.GetType() == typeof(P_BILAGEHANTERARE.ElementObject)))) == true))
                {
                    parentItem = (TreeViewItem)parentItem.Parent;
                }
                else
                {
                    break;
                }
            }
            return parentItem;
        }
        /// <summary>
        /// Like GetLastElementOfParent but limited to what is shown. Nothing happens unless parent
        /// is expanded, and only expanded children are recorded and descended into, so a collapsed
        /// child is never stored in lastElement.
        /// </summary>
        public static void GetLastVisibleElementOfParent(TreeViewItem parent, ref TreeViewItem lastElement)
        {
            if (parent.IsExpanded)
            {
                for (int i = 0; i < parent.Items.Count; i++)
                {
                    TreeViewItem item = (TreeViewItem)parent.Items[i];
                    if (item.IsExpanded)
                    {
                        lastElement = item;
                        for (int j = 0; j < item.Items.Count; j++)
                        {
                            GetLastVisibleElementOfParent(item, ref lastElement);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the form numbers a child form may be linked under, given the main form number.
        /// The outer switch picks a table per main form, some tables shared by two numbers, and
        /// several entries depend on whether Period equals "P4". Candidates are added in the order
        /// GetAvalibleFormsToConnectTo later keeps. An unknown child gives an empty list. Values
        /// are added as boxed longs; boxed ints would make the (long) unbox in callers throw.
        /// </summary>
        public static ArrayList GetFatherFormNo(long mainForm, long child)
        {
            ArrayList listOfPossibleMainForms = new ArrayList();
            switch (mainForm)
            {
                // Table used when the main form is 102; most children here may go only under 102
                // itself.
                case 102:
                    switch (child)
                    {
                        case 110:
                        case 115:
                        case 120:
                        case 180:
                        case 184:
                        case 187:
                        case 195:
                        case 196:
                        case 198:
                        case 199:
                        case 207:
                        case 220:
                        case 222:
                        case 225:
                        case 227:
                        case 235:
                        case 240:
                        case 245:
                        case 265:
                        case 266:
                        case 535:
                        case 560:
                        case 565:
                        case 570:
                        case 575:
                        case 589:
                        case 595:
                        case 970:
                            listOfPossibleMainForms.Add(102L);
                            break;
                        case 620:
                            listOfPossibleMainForms.Add(205L);
                            break;
                        case 185:
                        case 188:
                        case 223:
                            listOfPossibleMainForms.Add(187L);
                            break;
                        case 330:
                        case 500:
                        case 505:
                        case 510:
                        case 515:
                        case 525:
                        case 526:
                        case 527:
                        case 647:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(188L);
                            break;
                        case 590:
                            listOfPossibleMainForms.Add(185L);
                            listOfPossibleMainForms.Add(585L);
                            break;
                        case 585:
                            listOfPossibleMainForms.Add(185L);
                            break;
                        case 210:
                            listOfPossibleMainForms.Add(102L);
                            listOfPossibleMainForms.Add(196L);
                            break;
                        case 242:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(196L);
                            listOfPossibleMainForms.Add(188L);
                            break;
                        case 650:
                        case 730:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(196L);
                            break;
                        case 613:
                            listOfPossibleMainForms.Add(265L);
                            listOfPossibleMainForms.Add(266L);
                            break;
                        case 228:
                        case 270:
                        case 546:
                            listOfPossibleMainForms.Add(225L);
                            break;
                        case 272:
                            listOfPossibleMainForms.Add(270L);
                            break;
                        case 181:
                            listOfPossibleMainForms.Add(180L);
                            listOfPossibleMainForms.Add(195L);
                            listOfPossibleMainForms.Add(115L);
                            listOfPossibleMainForms.Add(245L);
                            break;
                        case 205:
                            listOfPossibleMainForms.Add(102L);
                            listOfPossibleMainForms.Add(227L);
                            break;
                        case 206:
                            listOfPossibleMainForms.Add(227L);
                            listOfPossibleMainForms.Add(102L);
                            listOfPossibleMainForms.Add(225L);
                            break;
                        case 414:
                        case 661:
                            listOfPossibleMainForms.Add(410L);
                            listOfPossibleMainForms.Add(412L);
                            break;
                        default:
                            break;
                    }
                    break;
                // Main forms 135 and 182 share this table. Where Period is read, "P4" selects the
                // first-named form of each pair and any other value the second; for example, child
                // 500 gets [182] in P4 and [135] otherwise.
                case 135:
                case 182:
                    switch (child)
                    {
                        case 126:
                        case 137:
                        case 186:
                        case 195:
                        case 210:
                        case 216:
                        case 222:
                        case 500:
                        case 505:
                        case 530:
                        case 560:
                        case 565:
                        case 570:
                        case 575:
                        case 595:
                        case 604:
                            // Period is compared as a string, so any value other than exactly "P4"
                            // takes the else branch.
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(182L);
                            else 
                                listOfPossibleMainForms.Add(135L);

                            break;
                        case 181:
                            listOfPossibleMainForms.Add(245L);
                            break;
                        case 115:
                        case 136:
                        case 183:
                        case 189:
                        case 197:
                        case 223:
                        case 241:
                        case 245:
                        case 330:
                        case 510:
                        case 515:
                        case 525:
                        case 545:
                        case 830:
                            if(WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(216L);
                            else
                                listOfPossibleMainForms.Add(137L);
                            
                            break;
                        case 548:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(241L);
                            else
                                listOfPossibleMainForms.Add(197L);
                            break;
                        case 547:
                            listOfPossibleMainForms.Add(545L);
                            break;
                        case 250:
                            listOfPossibleMainForms.Add(137L);
                            listOfPossibleMainForms.Add(197L);
                            break;
                        case 242:
                            listOfPossibleMainForms.Add(216L);
                            listOfPossibleMainForms.Add(241L);
                            break;
                        // Child 546 gets two candidates here: 216 or 137 by period, followed by
                        // 545.
                        case 546:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(216L);
                            else
                                listOfPossibleMainForms.Add(137L);
                            listOfPossibleMainForms.Add(545L);
                            break;
                        default:
                            break;
                    }
                    break;
                // Main forms 190 and 214 share this table. Child 546 yields three candidates, for
                // example [203, 545, 225] outside P4.
                case 190:
                case 214:
                    switch (child)
                    {
                        case 120:
                        case 180:
                        case 186:
                        case 195:
                        case 202:
                        case 203:
                        case 204:
                        case 210:
                        case 212:
                        case 213:
                        case 215:
                        case 222:
                        case 225:
                        case 500:
                        case 560:
                        case 565:
                        case 570:
                        case 575:
                        case 595:
                        case 730:
                        case 970:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(214L);
                            else
                                listOfPossibleMainForms.Add(190L);
                            break;
                        case 189:
                        case 191:
                        case 194:
                        case 223:
                        case 330:
                        case 510:
                        case 515:
                        case 525:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(212L);
                            else
                                listOfPossibleMainForms.Add(202L);
                            break;
                        case 242:
                            listOfPossibleMainForms.Add(213L);
                            listOfPossibleMainForms.Add(241L);
                            break;
                        case 250:
                            listOfPossibleMainForms.Add(203L);
                            listOfPossibleMainForms.Add(197L);
                            break;
                        case 197:
                        case 198:
                        case 241:
                        case 265:
                        case 545:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(213L);
                            else
                                listOfPossibleMainForms.Add(203L);
                            break;
                        case 546:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(213L);
                            else
                                listOfPossibleMainForms.Add(203L);
                            listOfPossibleMainForms.Add(545L);
                            listOfPossibleMainForms.Add(225L);
                            break;
                        case 547:
                            listOfPossibleMainForms.Add(545L);
                            break;
                        case 206:
                        case 228:
                            listOfPossibleMainForms.Add(225L);
                            break;
                        case 181:
                            listOfPossibleMainForms.Add(245L);
                            listOfPossibleMainForms.Add(115L);
                            listOfPossibleMainForms.Add(195L);
                            listOfPossibleMainForms.Add(180L);
                            break;
                        case 613:
                            listOfPossibleMainForms.Add(265L);
                            break;
                        case 272:
                            listOfPossibleMainForms.Add(270L);
                            break;
                        // Children 115 and 245 get a pair that changes with the period: [213, 212]
                        // in P4 and [203, 202] otherwise.
                        case 115:
                        case 245:
                            if (WinSkattMain.Instance.Period == "P4")
                            {
                                listOfPossibleMainForms.Add(213L);
                                listOfPossibleMainForms.Add(212L);
                            }
                            else
                            {
                                listOfPossibleMainForms.Add(203L);
                                listOfPossibleMainForms.Add(202L);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                // Table shared by main forms 140 and 217.
                case 140:
                case 217:
                    switch (child)
                    {
                        case 115:
                        case 145:
                        case 186:
                        case 209:
                        case 218:
                        case 221:
                        case 222:
                        case 245:
                        case 530:
                        case 560:
                        case 565:
                        case 570:
                        case 575:
                        case 595:
                        case 970:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(217L);
                            else
                                listOfPossibleMainForms.Add(140L);

                            break;
                        // Child 2197 appears only in this table, with the two fixed candidates 115
                        // and 245.
                        case 2197:
                            listOfPossibleMainForms.Add(115L);
                            listOfPossibleMainForms.Add(245L);
                            break;
                        case 189:
                        case 197:
                        case 223:
                        case 241:
                        case 330:
                        case 505:
                        case 510:
                        case 515:
                        case 525:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(218L);
                            else
                                listOfPossibleMainForms.Add(209L);
                            break;
                        case 141:
                            listOfPossibleMainForms.Add(140L);
                            listOfPossibleMainForms.Add(209L);
                            break;
                        case 219:
                            listOfPossibleMainForms.Add(217L);
                            listOfPossibleMainForms.Add(218L);
                            break;
                        default:
                            break;
                    }
                    break;
                // Fallback table for every other main form number; most entries map a child to
                // fixed parents without reading the period.
                default:
                    switch (child)
                    {
                        case 110:
                        case 115:
                        case 120:
                        case 180:
                        case 184:
                        case 187:
                        case 195:
                        case 196:
                        case 198:
                        case 199:
                        case 207:
                        case 220:
                        case 222:
                        case 225:
                        case 227:
                        case 235:
                        case 240:
                        case 245:
                        case 265:
                        case 266:
                        case 535:
                        case 560:
                        case 565:
                        case 570:
                        case 575:
                        case 589:
                        case 595:
                        case 970:
                            listOfPossibleMainForms.Add(102L);
                            break;
                        case 137:
                            listOfPossibleMainForms.Add(135L);
                            break;
                        case 216:
                            listOfPossibleMainForms.Add(182L);
                            break;
                        case 548:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(241L);
                            else
                                listOfPossibleMainForms.Add(197L);
                            break;
                        case 547:
                            listOfPossibleMainForms.Add(545L);
                            break;
                        case 136:
                            listOfPossibleMainForms.Add(137L);
                            break;
                        case 183:
                            listOfPossibleMainForms.Add(216L);
                            break;
                        case 202:
                        case 203:
                        case 204:
                            listOfPossibleMainForms.Add(190L);
                            break;
                        case 212:
                        case 213:
                        case 215:
                            listOfPossibleMainForms.Add(214L);
                            break;
                        case 191:
                            listOfPossibleMainForms.Add(202L);
                            break;
                        case 194:
                            listOfPossibleMainForms.Add(212L);
                            break;
                        case 620:
                            listOfPossibleMainForms.Add(205L);
                            break;
                        case 185:
                        case 188:
                            listOfPossibleMainForms.Add(187L);
                            break;
                        case 189:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(209L);
                            break;
                        case 223:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(218L);
                            break;
                        // Child 505 gets four candidates in this order: [135, 187, 188, 209]
                        // outside P4 and [182, 187, 188, 218] in P4.
                        case 505:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(182L);
                            else
                                listOfPossibleMainForms.Add(135L);
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(188L);
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(218L);
                            else
                                listOfPossibleMainForms.Add(209L);
                            break;
                        // Children 330, 510, 515 and 525 get [137, 187, 188, 209] outside P4 and
                        // [216, 187, 188, 218] in P4.
                        case 330:
                        case 510:
                        case 515:
                        case 525:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(216L);
                            else
                                listOfPossibleMainForms.Add(137L);
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(188L);
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(218L);
                            else
                                listOfPossibleMainForms.Add(209L);
                            break;
                        case 500:
                        case 526:
                        case 527:
                        case 647:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(188L);
                            break;
                        case 590:
                            listOfPossibleMainForms.Add(185L);
                            listOfPossibleMainForms.Add(585L);
                            break;
                        case 585:
                            listOfPossibleMainForms.Add(185L);
                            break;
                        case 210:
                            listOfPossibleMainForms.Add(102L);
                            listOfPossibleMainForms.Add(196L);

                            break;
                        // Child 250 has five fixed candidates regardless of period.
                        case 250:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(196L);
                            listOfPossibleMainForms.Add(188L);
                            listOfPossibleMainForms.Add(137L);
                            listOfPossibleMainForms.Add(197L);
                            break;
                        case 242:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(196L);
                            listOfPossibleMainForms.Add(188L);
                            listOfPossibleMainForms.Add(216L);
                            listOfPossibleMainForms.Add(241L);
                            break;
                        case 650:
                        case 730:
                            listOfPossibleMainForms.Add(187L);
                            listOfPossibleMainForms.Add(196L);

                            break;
                        case 613:
                            listOfPossibleMainForms.Add(265L);
                            listOfPossibleMainForms.Add(266L);

                            break;
                        case 228:
                        case 270:
                            listOfPossibleMainForms.Add(225L);

                            break;
                        case 546:
                            listOfPossibleMainForms.Add(545L);
                            listOfPossibleMainForms.Add(225L);
                            break;
                        case 272:
                            listOfPossibleMainForms.Add(270L);

                            break;
                        case 181:
                            listOfPossibleMainForms.Add(180L);
                            listOfPossibleMainForms.Add(195L);
                            listOfPossibleMainForms.Add(115L);
                            listOfPossibleMainForms.Add(245L);
                            break;
                        case 205:
                            listOfPossibleMainForms.Add(102L);
                            listOfPossibleMainForms.Add(227L);
                            break;
                        case 206:
                            listOfPossibleMainForms.Add(227L);
                            listOfPossibleMainForms.Add(102L);
                            listOfPossibleMainForms.Add(225L);

                            break;
                        case 414:
                        case 661:
                            listOfPossibleMainForms.Add(410L);
                            listOfPossibleMainForms.Add(412L);
                            break;
                        case 145:
                        case 209:
                            listOfPossibleMainForms.Add(140L);
                            break;
                        case 218:
                        case 221:
                            listOfPossibleMainForms.Add(217L);
                            break;
                        // Child 530 depends on the period in this table too: 217 in P4, 140
                        // otherwise.
                        case 530:
                            if (WinSkattMain.Instance.Period == "P4")
                                listOfPossibleMainForms.Add(217L);
                            else
                                listOfPossibleMainForms.Add(140L);
                            break;
                        case 197:
                            listOfPossibleMainForms.Add(209L);
                            break;
                        case 241:
                            listOfPossibleMainForms.Add(218L);
                            break;
                        case 141:
                            listOfPossibleMainForms.Add(140L);
                            listOfPossibleMainForms.Add(209L);
                            break;
                        case 219:
                            listOfPossibleMainForms.Add(217L);
                            listOfPossibleMainForms.Add(218L);
                            break;
                        default:
                            break;
                    }
                    break;
            }
            return listOfPossibleMainForms;
        }
        //Metoden för flytt av blanketter i trädet.
        public static void MoveElement(int toListPosition, TreeViewItem element, TreeViewItem parent)
        {
            TreeViewItem item = element;

            // When element already sits in parent, removing it first shifts later items up by one,
            // so a target more than one slot past its current index is lowered by one. For
            // example, element at 1 with target 4 gives 3, and it ends just before the item that
            // was at 4. A target of exactly index + 1 is left unchanged.
            if (parent.Items.Contains(element))
            {
                if (toListPosition - 1 > parent.Items.IndexOf(element))
                {
                    toListPosition--;
                }
            }

            // Removing from whatever parent element currently has lets the same call move a node
            // between parents; for a different parent the index is used as given.
            RemoveElement(element);
            parent.Items.Insert(toListPosition, item);

            // Any move marks the document as changed.
            MainCore.IsDirty = true;
        }
        /// <summary>
        /// Assumes element's Parent is a TreeViewItem. The cast throws for a node attached directly
        /// to a TreeView, and a detached node's null Parent throws on Items.
        /// </summary>
        public static void RemoveElement(TreeViewItem element)
        {
            TreeViewItem parent = (TreeViewItem)element.Parent;
            parent.Items.Remove(element);
        }
        /// <summary>
        /// Detaches a non-main form from its parent, optionally asking whether to clear the values
        /// it fed to that parent, and returns false when the caller should stop. Main forms are
        /// left untouched and return true. Deleting the only instance asks the question. Deleting
        /// one of several instances skips the question and clears parent values directly when the
        /// form is linked.
        /// </summary>
        public static bool RemoveLinkOfForm(CoreFormModel.Form form, bool deleteInsteadOfLink, bool silent = false)
        {
            if (!ApplicationInfo.FormInfo.IsMainForm(form.FormNo))
            {
                // hasLink starts from the form's own Link and may be forced true below for forms
                // 540 and 542.
                bool hasLink = form.Link.Length != 0;
                CoreFormModel.Form Parentform = null;

                bool parentSearch = true;

                string message = "";
                if (deleteInsteadOfLink == true)
                {
                    // Equal first and last instance numbers mean at most one instance of the form
                    // exists. Deleting it when it is form 225, or in silent mode, returns false
                    // before any link is touched; otherwise the delete question is prepared.
                    if (WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(form.FormNo) == WinSkattMain.Instance.AnyForm.GetLastMultNoInForm(form.FormNo))
                    {
                        if (form.FormNo != 225 && !silent)
                        {
                            message = "Du håller på att ta bort blankett " + ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(form.FormNo)) + ". Tänk på att den blankett du tar bort kan innehålla värden som har överförts till andra blanketter. Vill du behålla dessa värden? (Rekommenderas)";
                        }
                        else
                        {

                            return false;
                        }
                    }
                    else
                    {
                        // With several instances, deleting does not ask; parentSearch being false
                        // later counts as an OK answer.
                        parentSearch = false;
                    }
                }
                else if(silent == false)
                {
                    // Unlinking prepares its own question unless silent. In silent mode message
                    // stays empty, but the dialog is not shown then either.
                    message = "Du håller på att frikoppla blankett " + ApplicationInfo.FormInfo.GetVisualFormName(ApplicationInfo.FormInfo.GetWorksheetName(form.FormNo)) + ". Tänk på att den blankett du vill frikoppla kan innehålla värden som har överförts till andra blanketter. Vill du behålla dessa värden? (Rekommenderas)";
                }

                // Forms 540 and 542 count as linked to instance 1 of form 102 whenever that
                // instance exists, whatever their Link says, and their own links are left in place
                // further down.
                if (form.FormNo == 540 || form.FormNo == 542)
                {
                    if (WinSkattMain.Instance.AnyForm.FormExist(102, 1))
                    {
                        hasLink = true;
                        Parentform = WinSkattMain.Instance.AnyForm.FormModel.GetForm(102, 1);
                    }
                }

                QuickMessage.ReturnValue returnvalue;
                // The question is shown only if all of these hold: the form is not 186, it is
                // linked, the delete-warning setting is on, parentSearch is still true, and the
                // call is not silent. A skipped question on a multi-instance delete counts as OK.
                // Every other case takes the enum's default value, which clears parent values only
                // if that default equals OK.
                if (form.FormNo != 186 && hasLink && WinSkattMain.Instance.ShowDeleteWarningK4 && parentSearch && !silent)
                {
                    // The dialog offers OK and Cancel; Cancel returns false with the link still in
                    // place.
                    returnvalue = QuickMessage.Show(message, "Vill du behålla värden från bilagan?", QuickMessage.Type.OKCancel, QuickMessage.Image.Question, false);
                }
                else if (!parentSearch)
                {
                    returnvalue = QuickMessage.ReturnValue.OK;
                }
                else
                {
                    returnvalue = default(QuickMessage.ReturnValue);
                }
                if (returnvalue == QuickMessage.ReturnValue.Cancel)
                {
                    return false;
                }
                // Resolves the parent from the link text "formNo-enclNo" through
                // GetFormEnclNoInternal, using the serie looked up for the form number. This must
                // happen before RemoveAllLinks erases the link.
                if (hasLink && form.FormNo != 540 && form.FormNo != 542)
                {
                    string[] splitValues = form.Link.Split('-');
                    Parentform = WinSkattMain.Instance.FormModel.GetFormEnclNoInternal(FormatString.StringToLong(splitValues[1]),ApplicationInfo.FormInfo.GetSerie(FormatString.StringToLong(splitValues[0])),FormatString.StringToLong(splitValues[0]));
                }

                // Forms 540 and 542 keep their links; every other form loses all of them here.
                if (form.FormNo != 540 && form.FormNo != 542)
                {
                    form.RemoveAllLinks();
                }

                // Only an OK answer clears the parent's fields. With any other non-Cancel value
                // the link has still been removed, but the parent keeps its values.
                if (returnvalue == QuickMessage.ReturnValue.OK)
                {
                    if (hasLink)
                    {
                        ResetValuesOnParentForm(form.FormNo, Parentform);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Variant of RemoveLinkOfForm with no question. For a linked non-main form it resolves the
        /// parent, removes the links and then clears the parent's fields; unlinked forms and main
        /// forms are left as they are.
        /// </summary>
        public static void ResetParentFormValues(CoreFormModel.Form Childform)
        {
            if (!ApplicationInfo.FormInfo.IsMainForm(Childform.FormNo))
            {
                bool hasLink = Childform.Link.Length != 0;
                CoreFormModel.Form Parentform = null;
                if (hasLink)
                {
                    string[] splitValues = Childform.Link.Split('-');
                    Parentform = WinSkattMain.Instance.FormModel.GetFormEnclNoInternal(FormatString.StringToLong(splitValues[1]), ApplicationInfo.FormInfo.GetSerie(FormatString.StringToLong(splitValues[0])), FormatString.StringToLong(splitValues[0]));
                    Childform.RemoveAllLinks();
                    ResetValuesOnParentForm(Childform.FormNo, Parentform);
                }
            }
        }
        /// <summary>
        /// Clears the fields on father that a child of number childFormNo contributes, chosen first
        /// by father.FormNo and then by childFormNo, and recalculates father afterwards. A null
        /// father, or a pair with no case, changes nothing. Every SetField call in the table writes
        /// null.
        /// </summary>
        public static void ResetValuesOnParentForm(long childFormNo, CoreFormModel.Form father)
        {
            bool changedFather = false;
            bool changedGrandFather = false;
            if (father == null)
            {
                return;
            }
            // The outer switch is keyed by the parent's form number and the inner one by the
            // child's, so the same child can clear different fields under different parents.
            switch (father.FormNo)
            {
                // Father 227 is the only case that sets changedGrandFather, so only its children
                // 205 and 206 also trigger the second recalculation on father's last page.
                case 227:
                    switch (childFormNo)
                    {
                        case 205:
                            // Child 205 clears two fields on 227 and child 206 only the first of
                            // them.
                            WinSkattMain.Instance.AnyForm.SetField(227005024, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(227005025, null, father.MultNo);
                            changedFather = true;
                            changedGrandFather = true;
                            break;
                        case 206:
                            WinSkattMain.Instance.AnyForm.SetField(227005024, null, father.MultNo);
                            changedFather = true;
                            changedGrandFather = true;
                            break;
                        default:
                            break;
                    }
                    break;
                // Inner switches for 102 and the fathers below have no default case, so a child
                // not listed falls through with nothing cleared and no recalculation.
                case 102:
                    switch (childFormNo)
                    {
                        case 110:
                            WinSkattMain.Instance.AnyForm.SetField(102000046, null, father.MultNo);
                            changedFather = true;
                            break;
                        // Children 540 and 542 clear four fields on 102 but leave changedFather
                        // false, so father is not recalculated for them.
                        case 540:
                        case 542:
                            WinSkattMain.Instance.AnyForm.SetField(102000014, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000016, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000018, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000709, null, father.MultNo);
                            break;
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(102000080, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000083, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000089, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(102005120, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005123, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(102005129, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(102005132, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005134, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 265:
                            WinSkattMain.Instance.AnyForm.SetField(102000092, null, father.MultNo);
                            // Child 265 clears all three fields child 560 clears, plus five more.
                            WinSkattMain.Instance.AnyForm.SetField(102000080, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000083, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000089, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000907, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000917, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000051, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 235:
                            WinSkattMain.Instance.AnyForm.SetField(102000701, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000028, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000715, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 220:
                            WinSkattMain.Instance.AnyForm.SetField(102000702, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000028, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000716, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 227:
                            WinSkattMain.Instance.AnyForm.SetField(102000902, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000954, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000969, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000958, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000978, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000029, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 205:
                            // Child 205 clears four of the six fields child 227 clears.
                            WinSkattMain.Instance.AnyForm.SetField(102000902, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000954, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000969, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000029, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 207:
                            WinSkattMain.Instance.AnyForm.SetField(102000909, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000956, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000984, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000029, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 535:
                            WinSkattMain.Instance.AnyForm.SetField(102000925, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000928, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000699, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000947, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000929, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000025, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 206:
                            WinSkattMain.Instance.AnyForm.SetField(102000906, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000957, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000964, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000970, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000985, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 225:
                            WinSkattMain.Instance.AnyForm.SetField(102000953, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000968, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000904, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000912, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000962, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000982, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 120:
                        case 210:
                            // Children 120 and 210 clear exactly the same six fields as child 225.
                            WinSkattMain.Instance.AnyForm.SetField(102000953, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000968, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000904, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000912, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000962, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000982, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 240:
                            WinSkattMain.Instance.AnyForm.SetField(102000052, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000049, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000066, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000939, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 115:
                        case 245:
                            WinSkattMain.Instance.AnyForm.SetField(102000052, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000067, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 180:
                        case 195:
                            WinSkattMain.Instance.AnyForm.SetField(102000049, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000066, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000939, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 266:
                            WinSkattMain.Instance.AnyForm.SetField(102000908, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000907, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000917, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000051, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 589:
                            WinSkattMain.Instance.AnyForm.SetField(102000908, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000907, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000917, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(102005041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005059, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 187:
                            // Children 187 and 196 each clear eight fields, four of them shared:
                            // 102005042, 102005080, 102005043 and 102005058.
                            WinSkattMain.Instance.AnyForm.SetField(102005028, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005032, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005034, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005037, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005042, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005080, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005043, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005058, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 196:
                            WinSkattMain.Instance.AnyForm.SetField(102005029, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005033, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005035, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005038, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005042, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005080, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005043, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102005058, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 198:
                            WinSkattMain.Instance.AnyForm.SetField(102000730, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(102000731, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 199:
                            WinSkattMain.Instance.AnyForm.SetField(102000732, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Under father 187, child 525 clears one field of its own next to the two it
                // shares with the 330 to 515 group.
                case 187:
                    switch (childFormNo)
                    {
                        case 185:
                            WinSkattMain.Instance.AnyForm.SetField(187005041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005100, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005101, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005102, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005103, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 650:
                            WinSkattMain.Instance.AnyForm.SetField(187005062, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 188:
                            WinSkattMain.Instance.AnyForm.SetField(187005021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005022, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 647:
                            WinSkattMain.Instance.AnyForm.SetField(187000050, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000051, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000052, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000053, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000060, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000061, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000062, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000063, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 525:
                            WinSkattMain.Instance.AnyForm.SetField(187005096, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000110, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000031, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 330:
                        case 505:
                        case 510:
                        case 515:
                            WinSkattMain.Instance.AnyForm.SetField(187000110, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005095, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000031, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 526:
                            WinSkattMain.Instance.AnyForm.SetField(187000033, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187000111, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 189:
                            WinSkattMain.Instance.AnyForm.SetField(187005033, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(187005034, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Father 188 groups 525 together with 330, 505, 510 and 515, where father 187
                // handles 525 separately.
                case 188:
                    switch (childFormNo)
                    {
                        case 330:
                        case 505:
                        case 510:
                        case 515:
                        case 525:
                            WinSkattMain.Instance.AnyForm.SetField(188000110, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000031, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 526:
                            WinSkattMain.Instance.AnyForm.SetField(188000111, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000033, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 647:
                            WinSkattMain.Instance.AnyForm.SetField(188000050, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000051, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000052, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000053, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000060, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000061, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000062, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(188000063, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 196:
                    switch (childFormNo)
                    {
                        case 210:
                            WinSkattMain.Instance.AnyForm.SetField(196000017, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 242:
                        case 250:
                            WinSkattMain.Instance.AnyForm.SetField(196000060, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(196000061, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(196000019, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 650:
                            WinSkattMain.Instance.AnyForm.SetField(196000026, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 245:
                    switch (childFormNo)
                    {
                        case 181:
                            WinSkattMain.Instance.AnyForm.SetField(245000038, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(245000034, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 185:
                    switch (childFormNo)
                    {
                        case 187:
                            WinSkattMain.Instance.AnyForm.SetField(185000086, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000087, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000088, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 585:
                            WinSkattMain.Instance.AnyForm.SetField(185000006, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000007, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000008, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000009, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000013, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000902, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000060, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000061, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000062, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000063, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000064, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000065, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000066, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000069, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 730:
                            WinSkattMain.Instance.AnyForm.SetField(185000010, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185000067, null, father.MultNo);
                            changedFather = true;
                            break;
                        // Child 590 clears eighteen fields on father 185.
                        case 590:
                            WinSkattMain.Instance.AnyForm.SetField(185005010, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005011, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005012, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005013, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005014, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005016, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005015, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005020, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005022, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005023, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005024, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005025, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005026, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005027, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005028, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005032, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005029, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(185005021, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 270:
                    switch (childFormNo)
                    {
                        // Child 272 clears twenty-one fields on father 270.
                        case 272:
                            WinSkattMain.Instance.AnyForm.SetField(270000004, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000010, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000011, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000012, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000013, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000014, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000015, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000020, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000030, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000031, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000040, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000051, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000061, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000071, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000081, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000091, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000095, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000096, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(270000097, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 115:
                    switch (childFormNo)
                    {
                        case 181:
                            WinSkattMain.Instance.AnyForm.SetField(115000011, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(115000012, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 195:
                    switch (childFormNo)
                    {
                        case 181:
                            WinSkattMain.Instance.AnyForm.SetField(195000060, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(195000061, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 180:
                    switch (childFormNo)
                    {
                        case 181:
                            WinSkattMain.Instance.AnyForm.SetField(180000016, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(180000017, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 225:
                    switch (childFormNo)
                    {
                        case 546:
                            // Child 546 under 225 first subtracts four contributions from their
                            // running sums and only then clears them; clearing first would lose
                            // the amounts to subtract. For example, a sum of 1000 with a
                            // contribution of 300 becomes 700, and the contribution field is
                            // emptied.
                            double subtractionSUM12 = WinSkattMain.Instance.AnyForm.GetField(225005155, father.MultNo);
                            double sum12 = WinSkattMain.Instance.AnyForm.GetField(225005172, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005172, sum12 - subtractionSUM12, father.MultNo);

                            double subtractionSUM13 = WinSkattMain.Instance.AnyForm.GetField(225005156, father.MultNo);
                            double sum13 = WinSkattMain.Instance.AnyForm.GetField(225005173, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005173, sum13 - subtractionSUM13, father.MultNo);

                            double subtractionSUM14 = WinSkattMain.Instance.AnyForm.GetField(225005157, father.MultNo);
                            double sum14 = WinSkattMain.Instance.AnyForm.GetField(225005174, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005174, sum14 - subtractionSUM14, father.MultNo);

                            double subtractionSUM15 = WinSkattMain.Instance.AnyForm.GetField(225005158, father.MultNo);
                            double sum15 = WinSkattMain.Instance.AnyForm.GetField(225005175, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005175, sum15 - subtractionSUM15, father.MultNo);

                            WinSkattMain.Instance.AnyForm.SetField(225005155, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005156, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005157, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005158, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005154, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(225005170, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 228:
                            // Clears every seventh field. counter takes nine values, 225000008,
                            // 225000015 and so on up to 225000064, and the field three above each
                            // is cleared, so 225000011 through 225000067.
                            for (long counter = 225000008; counter < 225000065; counter += 7)
                            {
                                WinSkattMain.Instance.AnyForm.SetField(counter + 3, null, father.MultNo);
                            }

                            changedFather = true;
                            break;
                    }
                    break;
                // Under father 412, child 661 clears the same field as child 414 plus one more.
                case 412:
                    switch (childFormNo)
                    {
                        case 414:
                            WinSkattMain.Instance.AnyForm.SetField(412005036, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 661:
                            WinSkattMain.Instance.AnyForm.SetField(412005036, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(412005040, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Under father 410, child 661 clears the five fields child 414 clears plus three
                // more.
                case 410:
                    switch (childFormNo)
                    {
                        case 661:
                            WinSkattMain.Instance.AnyForm.SetField(410000025, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000027, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000028, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000020, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000022, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000023, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000024, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 414:
                            WinSkattMain.Instance.AnyForm.SetField(410000020, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000022, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000023, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(410000024, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 265:
                    switch (childFormNo)
                    {
                        case 613:
                            WinSkattMain.Instance.AnyForm.SetField(265005234, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(265005233, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(265005235, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(265005231, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 266:
                    switch (childFormNo)
                    {
                        case 613:
                            WinSkattMain.Instance.AnyForm.SetField(266005452, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(266005453, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(266005454, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 548:
                    switch (childFormNo)
                    {
                        case 547:
                            WinSkattMain.Instance.AnyForm.SetField(548000310, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(548000311, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 585:
                    switch (childFormNo)
                    {
                        case 590:
                            WinSkattMain.Instance.AnyForm.SetField(585000021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(585005021, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 135:
                    switch (childFormNo)
                    {
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(135000021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000023, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000024, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 137:
                        case 604:
                            WinSkattMain.Instance.AnyForm.SetField(135000012, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000013, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(135000064, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000072, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000074, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(135000052, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000062, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(135000077, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(135000082, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(135000086, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Father 182 repeats father 135's cases with its own field numbers, with child 216
                // in place of 137.
                case 182:
                    switch (childFormNo)
                    {
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(182000021, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000023, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000024, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 216:
                        case 604:
                            WinSkattMain.Instance.AnyForm.SetField(182000012, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000013, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(182000064, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000072, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000074, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(182000052, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000062, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(182000077, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(182000082, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(182000086, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 137:
                    switch (childFormNo)
                    {
                        case 115:
                        case 245:
                            WinSkattMain.Instance.AnyForm.SetField(137000952, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 545:
                            WinSkattMain.Instance.AnyForm.SetField(137000035, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(137000034, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 250:
                            WinSkattMain.Instance.AnyForm.SetField(137000032, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(137000033, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 189:
                            WinSkattMain.Instance.AnyForm.SetField(137000060, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 197:
                            WinSkattMain.Instance.AnyForm.SetField(137000041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(137000043, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 330:
                        case 510:
                        case 515:
                        case 525:
                            WinSkattMain.Instance.AnyForm.SetField(137000100, null, father.MultNo);
                            // Child 525 clears one field more than 330, 510 and 515.
                            if (childFormNo == 525)
                                WinSkattMain.Instance.AnyForm.SetField(137000101, null, father.MultNo);

                            changedFather = true;
                            break;
                        case 136:
                            WinSkattMain.Instance.AnyForm.SetField(137000010, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(137000011, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 830:
                            WinSkattMain.Instance.AnyForm.SetField(137000006, null, father.MultNo);
                            changedFather = true;

                            break;
                    }
                    break;
                // Father 216 mirrors 137 with its own field numbers, with 242 for 250, 223 for
                // 189, 241 for 197 and 183 for 136.
                case 216:
                    switch (childFormNo)
                    {
                        case 115:
                        case 245:
                            WinSkattMain.Instance.AnyForm.SetField(216000952, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 545:
                            WinSkattMain.Instance.AnyForm.SetField(216000035, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(216000034, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 242:
                            WinSkattMain.Instance.AnyForm.SetField(216000032, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(216000033, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 223:
                            WinSkattMain.Instance.AnyForm.SetField(216000060, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 241:
                            WinSkattMain.Instance.AnyForm.SetField(216000041, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(216000043, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 330:
                        case 510:
                        case 515:
                        case 525:
                            WinSkattMain.Instance.AnyForm.SetField(216000100, null, father.MultNo);
                            if (childFormNo == 525)
                                WinSkattMain.Instance.AnyForm.SetField(216000101, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 183:
                            WinSkattMain.Instance.AnyForm.SetField(216000010, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(216000011, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 830:
                            WinSkattMain.Instance.AnyForm.SetField(216000006, null, father.MultNo);
                            changedFather = true;

                            break;
                    }
                    break;
                case 197:
                    switch (childFormNo)
                    {
                        case 548:
                            WinSkattMain.Instance.AnyForm.SetField(197000016, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(197000017, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 250:
                            WinSkattMain.Instance.AnyForm.SetField(197000014, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(197000019, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 241:
                    switch (childFormNo)
                    {
                        case 548:
                            WinSkattMain.Instance.AnyForm.SetField(241000016, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(241000017, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 242:
                            WinSkattMain.Instance.AnyForm.SetField(241000014, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(241000019, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 545:
                    switch (childFormNo)
                    {
                        case 547:
                            WinSkattMain.Instance.AnyForm.SetField(545000310, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(545000311, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 546:
                            WinSkattMain.Instance.AnyForm.SetField(545000312, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(545000313, null, father.MultNo);
                            changedFather = true;
                            break;

                    }
                    break;
                case 190:
                    switch (childFormNo)
                    {
                        case 202:
                        case 203:
                            WinSkattMain.Instance.AnyForm.SetField(190000031, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000033, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(190000146, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000150, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000160, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(190000140, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000144, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(190000094, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(190000104, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000112, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(190000036, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000037, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(190000039, null, father.MultNo);
                            changedFather = true;
                            break;

                    }
                    break;
                // Father 214 has the same cases as 190, with 212 and 213 in place of 202 and 203.
                case 214:
                    switch (childFormNo)
                    {
                        case 212:
                        case 213:
                            WinSkattMain.Instance.AnyForm.SetField(214000031, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000033, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(214000146, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000150, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000160, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(214000140, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000144, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(214000094, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(214000104, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000112, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(214000036, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000037, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(214000039, null, father.MultNo);
                            changedFather = true;
                            break;

                    }
                    break;
                case 202:
                    switch (childFormNo)
                    {
                        case 191:
                            WinSkattMain.Instance.AnyForm.SetField(202000020, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(202000021, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 330:
                        case 510:
                        case 515:
                            WinSkattMain.Instance.AnyForm.SetField(202000060, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 525:
                            WinSkattMain.Instance.AnyForm.SetField(202000061, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Father 212 mirrors 202, with child 194 in place of 191.
                case 212:
                    switch (childFormNo)
                    {
                        case 194:
                            WinSkattMain.Instance.AnyForm.SetField(212000020, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(212000021, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 330:
                        case 515:
                        case 510:
                            WinSkattMain.Instance.AnyForm.SetField(212000060, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 525:
                            WinSkattMain.Instance.AnyForm.SetField(212000061, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 203:
                    switch (childFormNo)
                    {
                        case 197:
                            WinSkattMain.Instance.AnyForm.SetField(203000031, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(203000030, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 545:
                        case 546:
                            WinSkattMain.Instance.AnyForm.SetField(203000033, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(203000036, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 250:
                            WinSkattMain.Instance.AnyForm.SetField(203000037, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(203000038, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Father 213 mirrors 203, with 241 for 197 and 242 for 250.
                case 213:
                    switch (childFormNo)
                    {
                        case 241:
                            WinSkattMain.Instance.AnyForm.SetField(213000031, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(213000030, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 545:
                        case 546:
                            WinSkattMain.Instance.AnyForm.SetField(213000033, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(213000036, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 242:
                            WinSkattMain.Instance.AnyForm.SetField(213000037, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(213000038, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 140:
                    switch (childFormNo)
                    {
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(140000130, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(140000132, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(140000075, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(140000073, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(140000074, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(140000081, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(140000086, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(140000090, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(140000110, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(140000111, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(140000112, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Father 217 clears the same set of cases as 140, using its own field numbers.
                case 217:
                    switch (childFormNo)
                    {
                        case 560:
                            WinSkattMain.Instance.AnyForm.SetField(217000130, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(217000132, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(217000075, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 565:
                            WinSkattMain.Instance.AnyForm.SetField(217000073, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(217000074, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 570:
                            WinSkattMain.Instance.AnyForm.SetField(217000081, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 575:
                            WinSkattMain.Instance.AnyForm.SetField(217000086, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(217000090, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 595:
                            WinSkattMain.Instance.AnyForm.SetField(217000110, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(217000111, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(217000112, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                case 209:
                    switch (childFormNo)
                    {
                        case 141:
                            WinSkattMain.Instance.AnyForm.SetField(209000030, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(209000031, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 189:
                            WinSkattMain.Instance.AnyForm.SetField(209000038, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(209000034, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 197:
                            WinSkattMain.Instance.AnyForm.SetField(209000044, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(209000045, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Father 218 mirrors 209, with 219 for 141, 223 for 189 and 241 for 197.
                case 218:
                    switch (childFormNo)
                    {
                        case 219:
                            WinSkattMain.Instance.AnyForm.SetField(218000030, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(218000031, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 223:
                            WinSkattMain.Instance.AnyForm.SetField(218000038, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(218000034, null, father.MultNo);
                            changedFather = true;
                            break;
                        case 241:
                            WinSkattMain.Instance.AnyForm.SetField(218000044, null, father.MultNo);
                            WinSkattMain.Instance.AnyForm.SetField(218000045, null, father.MultNo);
                            changedFather = true;
                            break;
                    }
                    break;
                // Any other father clears nothing, and with changedFather still false no
                // recalculation runs.
                default:
                    break;
            }
            // Recalculation goes through a template worksheet built for father's first page and
            // instance, running FarPreProcessForm and then FarSumAll. For a change under father
            // 227 the same pair runs again on a worksheet built for father's last page.
            if (changedFather)
            {
                CommonWinSkattFunctions.WinSkattFormWorksheet tmpFormFather = WinSkattMain.Instance.CreateTemplateForm(father.GetFirstPageNo(), father.MultNo) as CommonWinSkattFunctions.WinSkattFormWorksheet;
                tmpFormFather.FarPreProcessForm();
                tmpFormFather.FarSumAll();
                if (changedGrandFather)
                {
                    tmpFormFather = WinSkattMain.Instance.CreateTemplateForm(father.GetLastPageNo(), father.MultNo) as CommonWinSkattFunctions.WinSkattFormWorksheet;

                    tmpFormFather.FarPreProcessForm();
                    tmpFormFather.FarSumAll();
                }
            }
        }
        /// <summary>
        /// Appends every selected node below parent, depth-first and at any depth, to items. parent
        /// itself is not tested, and a null parent adds nothing.
        /// </summary>
        public static void GetSelectedElements(TreeViewItem parent, ref List<TreeViewItem> items)
        {
            if (parent == null)
            {
                return;
            }
            for (int i = 0; i < parent.Items.Count; ++i)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                if (GetElementIsSelected(item) == true)
                {
                    items.Add(item);
                }
                if (item.Items.Count > 0)
                {
                    P_BILAGEHANTERARE.GetSelectedElements(item, ref items);
                }
            }
        }
        /// <summary>
        /// Counts the selected nodes below parent at any depth, adds the count to counter and also
        /// returns it. Each subtree is counted into a fresh zero and then added, so the starting
        /// value is counted only once. For example, counter 0 with two selected children and one
        /// selected grandchild gives 3.
        /// </summary>
        public static int GetNumberOfElementsSelected(TreeViewItem parent, ref int counter)
        {
            for (int i = 0; i < parent.Items.Count; ++i)
            {
                TreeViewItem item = (TreeViewItem)parent.Items[i];
                if (GetElementIsSelected(item) == true)
                {
                    counter = counter + 1;
                }
                if (item.Items.Count > 0)
                {
                    int tempCount = 0;
                    GetNumberOfElementsSelected(item, ref tempCount);
                    counter = counter + tempCount;
                }
            }
            return counter;
        }
        /// <summary>
        /// Finds the node whose form matches the link's form number and internal enclosure number.
        /// It searches four levels below treeItem in pre-order and returns the first hit. Deeper
        /// nodes are not searched, and no match gives null. The link is split as in FindFormByLink,
        /// so a malformed link throws.
        /// </summary>
        static TreeViewItem FindElementByLink(string link, TreeViewItem treeItem)
        {
            string[] splitValues = link.Split('-');

            long formNo = long.Parse(splitValues[0], System.Globalization.CultureInfo.InvariantCulture);
            long enclNoInternal = long.Parse(splitValues[1]);

            for (int i = 0; i < treeItem.Items.Count; ++i)
            {
                TreeViewItem item = (TreeViewItem)treeItem.Items[i];

                if (GetElementObject(GetButton(item)).Form.EnclNoInternal == enclNoInternal && GetElementObject(GetButton(item)).Form.FormNo == formNo)
                {
                    return item;
                }

                for (int j = 0; j < item.Items.Count; ++j)
                {
                    TreeViewItem item2 = (TreeViewItem)item.Items[j];
                    if (GetElementObject(GetButton(item2)).Form.EnclNoInternal == enclNoInternal && GetElementObject(GetButton(item2)).Form.FormNo == formNo)
                    {
                        return item2;
                    }

                    for (int k = 0; k < item2.Items.Count; ++k)
                    {
                        TreeViewItem item3 = (TreeViewItem)item2.Items[k];
                        if (GetElementObject(GetButton(item3)).Form.EnclNoInternal == enclNoInternal && GetElementObject(GetButton(item3)).Form.FormNo == formNo)
                        {
                            return item3;
                        }

                        for (int l = 0; l < item3.Items.Count; ++l)
                        {
                            TreeViewItem item4 = (TreeViewItem)item3.Items[l];
                            if (GetElementObject(GetButton(item4)).Form.EnclNoInternal == enclNoInternal && GetElementObject(GetButton(item4)).Form.FormNo == formNo)
                            {
                                return item4;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Follows the Link chain upward and returns true when it reaches a main form or form 410
        /// or 412, the form itself included. A null form, a form with no link, or a link naming a
        /// form that is not found returns false. Each step recurses once, so the depth equals the
        /// length of the chain.
        /// </summary>
        public static bool CheckLinkedForms(CoreFormModel.Form form)
        {
            if (form == null)
            {
                return false;
            }
            if (ApplicationInfo.FormInfo.IsMainForm(form.FormNo) || form.FormNo == 410 || form.FormNo == 412)
            {
                return true;
            }
            if (form.HasLink())
            {
                string[] splitValues = form.Link.Split('-');
                CoreFormModel.Form newForm = WinSkattMain.Instance.FormModel.GetFormEnclNoInternal(FormatString.StringToLong(splitValues[1]), ApplicationInfo.FormInfo.GetSerie(FormatString.StringToLong(splitValues[0])), FormatString.StringToLong(splitValues[0]));
                if (newForm == null)
                {
                    return false;
                }

                if (ApplicationInfo.FormInfo.IsMainForm(newForm.FormNo) || newForm.FormNo == 410 || newForm.FormNo == 412)
                {
                    return true;
                }
                return CheckLinkedForms(newForm);
            }
            return false;
        }
        /// <summary>
        /// Lists every existing instance of each candidate parent for formNo as number and instance
        /// joined by ';', in the order GetFatherFormNo gives the candidates and then by instance
        /// order. For example, candidates [187, 188] where 187 has instances 1 and 3 and 188 has
        /// none give two entries, both for 187.
        /// </summary>
        public List<string> GetAvalibleFormsToConnectTo(long formNo)
        {
            List<string> tempFormNo = new List<string>();
            long tempFatherFormNo = 0;
            long i = 0;

            ArrayList resultList = GetFatherFormNo(WinSkattMain.Instance.AnyForm.GetMainForm(null), formNo);
            for (long j = 0; j < resultList.Count; j++)
            {
                // The element is unboxed as long, which works because GetFatherFormNo adds only
                // long values.
                tempFatherFormNo = (long)resultList[(int)j];

                i = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(tempFatherFormNo);
                while (i != 0)
                {
                    tempFormNo.Add(FormatString.LongToString(tempFatherFormNo) + ";" + FormatString.LongToString(i));
                    // The loop treats 0 as the end of the instance chain, as GetText does.
                    i = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(tempFatherFormNo, i);
                }

            }
            return tempFormNo;
        }
        /// <summary>
        /// Saves the current zoom slider value in oldZoomValue, then applies the zoom stored for
        /// this page, writing "1" first when none exists. The stored text is read with double.Parse
        /// under the current culture, matching how WriteToRegristry writes it with ToString.
        /// WriteToRegristry is the counterpart that stores the page's zoom and restores the saved
        /// value.
        /// </summary>
        public void SetupRegistry()
        {
            CoreUtilities.ModifyRegistry modifyRegistry = WinSkattMain.Instance.GetRegistry("Software\\BL\\FenraRex\\FenraRex besk 2013\\installningar");
            Slider zoomSliderMain = WinSkattMain.Instance.MainWindow.FindName("scaleSliderForm") as Slider;
            // Captured before the slider changes, so it holds the zoom that was in use before this
            // page applied its own.
            oldZoomValue = zoomSliderMain.Value;
            if (modifyRegistry.Read("zoomBilagehanterare") == null)
            {
                modifyRegistry.Write("zoomBilagehanterare", "1");
            }
            double zoom = double.Parse(modifyRegistry.Read("zoomBilagehanterare"));
            zoomSliderMain.Value = zoom;
        }

        /// <summary>
        /// Appearance to return to when the page is left. It is static, so it is shared across
        /// instances, and Reset puts it back to Definitive.
        /// </summary>
        public static MainCore.WorksheetAppearanceEnum oldWorksheetAppearance = MainCore.WorksheetAppearanceEnum.Definitive;
        /// <summary>
        /// Records which appearance to restore, forces the Antipated appearance for this page and
        /// hides the ribbon button that switches appearance. While SkatteberakningDialogOpen is
        /// set, the value already held in SavedWorksheetAppearance is kept as the one to restore
        /// and is not overwritten.
        /// </summary>
        public  void StoreOldWorksheetAppearance()
        {
            if (!WinSkattMain.Instance.SkatteberakningDialogOpen)
            {                
                oldWorksheetAppearance = WinSkattMain.Instance.WorksheetAppearance;
                WinSkattMain.Instance.SavedWorksheetAppearance = WinSkattMain.Instance.WorksheetAppearance;
            }
            else
            {
                oldWorksheetAppearance = WinSkattMain.Instance.SavedWorksheetAppearance;
            }
            WinSkattMain.Instance.WorksheetAppearance = MainCore.WorksheetAppearanceEnum.Antipated;         
            WinSkattMain.Instance.UpdateZoom();
            ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton worksheetAppearanceButton = WinSkattMain.Instance.MainWindow.FindName("rpbWorksheetAppearancePopupButton") as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;
            worksheetAppearanceButton.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Stores the page's current zoom under the key SetupRegistry reads, then puts the slider
        /// back to oldZoomValue. Without an earlier SetupRegistry call, oldZoomValue still holds
        /// the field default of 0.
        /// </summary>
        public void WriteToRegristry()
        {
            CoreUtilities.ModifyRegistry modifyRegistry = WinSkattMain.Instance.GetRegistry("Software\\BL\\FenraRex\\FenraRex besk 2013\\installningar");
            Slider zoomSliderMain = WinSkattMain.Instance.MainWindow.FindName("scaleSliderForm") as Slider;
            modifyRegistry.Write("zoomBilagehanterare", zoomSliderMain.Value.ToString());
            zoomSliderMain.Value = oldZoomValue;
        }

        /// <summary>
        /// Counterpart to StoreOldWorksheetAppearance: applies oldWorksheetAppearance, updates the
        /// status display and shows the appearance button again.
        /// </summary>
        public void SetOldWorksheetAppearance()
        {
            WinSkattMain.Instance.WorksheetAppearance = oldWorksheetAppearance;
            WinSkattMain.Instance.SetWorksheetAppearanceStatus(WinSkattMain.Instance.WorksheetAppearance);
            ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton worksheetAppearanceButton = WinSkattMain.Instance.MainWindow.FindName("rpbWorksheetAppearancePopupButton") as ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;
            worksheetAppearanceButton.Visibility = Visibility.Visible;
        }

            #region
        /// <summary>
        /// Begins a drag of the clicked button. StartDragMousePosition becomes the button's
        /// top-left corner minus the mouse position, both in Canvas coordinates. For example, a
        /// corner at (50, 100) and the mouse at (60, 112) give (-10, -12), which added to a later
        /// mouse position places the corner. Dragging is then set.
        /// </summary>
        public void StartDrag(Object sender, MouseButtonEventArgs e)
        {
            CurrentDragButton = sender as Button;
            Point position = e.GetPosition(this.Canvas);
            GeneralTransform transform = CurrentDragButton.TransformToAncestor(Canvas);
            Point position2 = transform.Transform(new Point(0, 0));
            StartDragMousePosition = new Point(position2.X - position.X, position2.Y - position.Y);
            Dragging = true;
        }
        /// <summary>
        /// Flips expansion of the TreeViewItem that is the clicked button's direct parent; for any
        /// other parent the as cast gives null and the next line throws.
        /// </summary>
        public void ToggleExpanded(Object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = ((Button)sender).Parent as TreeViewItem;
            item.IsExpanded = !item.IsExpanded;
        }
        /// <summary>
        /// Jumps to the control a message points at, using the FormMessage that InitializeMessages
        /// stored in the icon's Tag and the MultNo of that message's form.
        /// </summary>
        public void WarningTip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WinSkattWarningManager.WinSkattWarningManager.FormMessage message = (sender as Image).Tag as WinSkattWarningManager.WinSkattWarningManager.FormMessage;
            WinSkattMain.Instance.ShowControl(message.controlToSetFocusOn, message.form.MultNo);
        }
        #endregion
        /// <summary>
        /// Same pattern as GetElementObject, for buttons that carry DeklarationElements in Tag.
        /// </summary>
        public static DeklarationElements GetDeklarationElementObject(object element)
        {
            if (element.GetType() == typeof(Button))
            {
                return (DeklarationElements)((Button)element).Tag;
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Tag payload for message-list buttons: instance number, control to focus, position, type
        /// and a hidden flag.
        /// </summary>
        public class DeklarationElements
        {
            public long multNo;
            public long focusControlNo;
            public int index;
            public string type;
            public bool hidden;
        }
        /// <summary>
        /// Status of one message that must survive a refresh: expanded and hidden flags plus the
        /// keys SortObjects uses to match it to MessageList. It round-trips through GetAsSaveList
        /// and FromSaveList as key=value strings.
        /// </summary>
        public class DeklarationObjects
        {
            public string message;
            public string desc;
            public string type;
            public bool isExpanded;
            public bool isHidden;
            public int index;
            public long control = 0;
            public long formNo = 0;
            public long multNo = 0;

            public DeklarationObjects()
            {
            }

            /// <summary>
            /// Reads each key from a save list. Where GetValueByName returns null, the field keeps
            /// its current value, so a partial list loads without resetting the other fields.
            /// Numbers go through int.Parse and long.Parse, so a present but malformed value throws
            /// FormatException.
            /// </summary>
            public void FromSaveList(List<object> saveList)
            {
                string temp = "";

                temp = BasInfo.GetValueByName("_message", saveList);
                if (temp != null)
                {
                    this.message = FileSerializer.Constants.FixNewlineSigns(temp);
                }
                temp = BasInfo.GetValueByName("_desc", saveList);
                if (temp != null)
                {
                    this.desc = FileSerializer.Constants.FixNewlineSigns(temp);
                }

                temp = BasInfo.GetValueByName("_type", saveList);
                if (temp != null)
                {
                    this.type = temp;
                }

                temp = BasInfo.GetValueByName("_isExpanded", saveList);
                if (temp != null)
                {
                    this.isExpanded = FileSerializer.Constants.StringToBool(temp);
                }

                temp = BasInfo.GetValueByName("_isHidden", saveList);
                if (temp != null)
                {
                    this.isHidden = FileSerializer.Constants.StringToBool(temp);
                }

                temp = BasInfo.GetValueByName("_index", saveList);
                if (temp != null)
                {
                    this.index = int.Parse(temp);
                }

                temp = BasInfo.GetValueByName("_control", saveList);
                if (temp != null)
                {
                    this.control = long.Parse(temp);
                }

                temp = BasInfo.GetValueByName("_formNo", saveList);
                if (temp != null)
                {
                    this.formNo = long.Parse(temp);
                }

                temp = BasInfo.GetValueByName("_multNo", saveList);
                if (temp != null)
                {
                    this.multNo = long.Parse(temp);
                }
            }
            /// <summary>
            /// Produces one bracketed record: "~&lt;~", nine key=value strings in a fixed order,
            /// then "~&gt;~". Message and description pass through FixNewlineSigns here, as they do
            /// in FromSaveList on reading.
            /// </summary>
            public List<object> GetAsSaveList()
            {
                return new List<object>
                {
                    "~<~",
                    "_message="   + CoreFileSerializer.FileSerializer.Constants.FixNewlineSigns(this.message),
                    "_desc="      + CoreFileSerializer.FileSerializer.Constants.FixNewlineSigns(this.desc),
                    "_type="      + this.type,
                    "_isExpanded="+ CoreFileSerializer.FileSerializer.Constants.BoolToString(this.isExpanded),
                    "_isHidden="  + CoreFileSerializer.FileSerializer.Constants.BoolToString(this.isHidden),
                    "_index="     + this.index.ToString(),
                    "_control="   + this.control.ToString(),
                    "_formNo="    + this.formNo.ToString(),
                    "_multNo="    + this.multNo.ToString(),
                    "~>~"
                };
            }
            /// <summary>
            /// Full constructor used by SortObjects; all nine fields come straight from the
            /// arguments.
            /// </summary>
            public DeklarationObjects(string message, string desc, string type, bool isExpanded, bool isHidden, int index, long control, long formNo, long multNo)
            {
                this.message = message;
                this.desc = desc;
                this.type = type;
                this.isExpanded = isExpanded;
                this.isHidden = isHidden;
                this.index = index;
                this.control = control;
                this.formNo = formNo;
                this.multNo = multNo;
            }
        }

        /// <summary>
        /// Resynchronizes DeklarationStatus with a fresh MessageList so that status flags follow
        /// their messages. Each status entry that matches a message on description, control,
        /// instance number and message text takes that message's index. A message with no match
        /// gets a new entry, collapsed and not hidden. Entries are then sorted by index and, if
        /// there are more entries than messages, pruned.
        /// </summary>
        public static void SortObjects()
        {
            WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();

            MessageList = WinSkattWarningManager.WinSkattWarningManager.Instance.GetFormMessageList;

            long tempMultNo = 0;
            bool EqualMessageFound = false;
            bool FoundChange = false;
            for (int i = 0; i < MessageList.Count; i++)
            {
                // tempMultNo stays 0 for a message without a form and is reset to 0 after every
                // message, so such messages match entries stored with multNo 0.
                if (MessageList[i].form != null)
                {
                    tempMultNo = MessageList[i].form.MultNo;
                }

                for (int j = 0; j < P_BILAGEHANTERARE.DeklarationStatus.Count; j++)
                {
                    // Every matching entry takes the index, so duplicate entries for the same
                    // message all survive this pass.
                    if (MessageList[i].description == P_BILAGEHANTERARE.DeklarationStatus[j].desc && MessageList[i].controlToSetFocusOn == P_BILAGEHANTERARE.DeklarationStatus[j].control && tempMultNo == P_BILAGEHANTERARE.DeklarationStatus[j].multNo && MessageList[i].message == P_BILAGEHANTERARE.DeklarationStatus[j].message)
                    {
                        EqualMessageFound = true;
                        P_BILAGEHANTERARE.DeklarationStatus[j].index = i;
                    }

                }
                if (!EqualMessageFound)
                {
                    if (MessageList[i].form == null)
                    {
                        P_BILAGEHANTERARE.DeklarationStatus.Add(new P_BILAGEHANTERARE.DeklarationObjects(MessageList[i].message, MessageList[i].description, MessageList[i].type, false, false, i, MessageList[i].controlToSetFocusOn, 0, 0));
                    }
                    else
                    {
                        P_BILAGEHANTERARE.DeklarationStatus.Add(new P_BILAGEHANTERARE.DeklarationObjects(MessageList[i].message, MessageList[i].description, MessageList[i].type, false, false, i, MessageList[i].controlToSetFocusOn, MessageList[i].form.FormNo, MessageList[i].form.MultNo));
                    }
                }
                EqualMessageFound = false;
                tempMultNo = 0;
            }
            // List.Sort is not stable, so entries with equal index, such as an entry that matched
            // nothing and kept its earlier index, may end up in either order.
            DeklarationStatus.Sort(
                delegate (DeklarationObjects object1, DeklarationObjects object2)
                {
                    return object1.index.CompareTo(object2.index);
                });
            // Pruning compares entry i with message i on description, control and instance number
            // only. An entry is removed on a mismatch or when i is past the last message, and
            // after the first removal the kept entries are renumbered to their position. For
            // example, messages [A, B] with entries sorted as [A, C, B] lose C, leaving [A, B]
            // with B given index 1.
            if (P_BILAGEHANTERARE.DeklarationStatus.Count > P_BILAGEHANTERARE.MessageList.Count)
            {
                for (int i = 0; i < P_BILAGEHANTERARE.DeklarationStatus.Count; i++)
                {
                    if (i < P_BILAGEHANTERARE.MessageList.Count)
                    {
                        if (P_BILAGEHANTERARE.MessageList[i].form != null)
                        {
                            tempMultNo = P_BILAGEHANTERARE.MessageList[i].form.MultNo;
                        }
                        if (P_BILAGEHANTERARE.DeklarationStatus[i].desc != P_BILAGEHANTERARE.MessageList[i].description || P_BILAGEHANTERARE.DeklarationStatus[i].control != P_BILAGEHANTERARE.MessageList[i].controlToSetFocusOn || P_BILAGEHANTERARE.DeklarationStatus[i].multNo != tempMultNo)
                        {
                            P_BILAGEHANTERARE.DeklarationStatus.RemoveAt(i--);
                            FoundChange = true;
                            tempMultNo = 0;
                            continue;
                        }
                        tempMultNo = 0;
                    }
                    else
                    {
                        // Entries past the message count are removed one by one; stepping i back
                        // ends the loop once the list length equals the message count.
                        P_BILAGEHANTERARE.DeklarationStatus.RemoveAt(i--);
                        continue;
                    }
                    if (FoundChange)
                    {
                        if (i < P_BILAGEHANTERARE.DeklarationStatus.Count)
                        {
                            P_BILAGEHANTERARE.DeklarationStatus[i].index = i;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Wraps each entry's own bracketed record inside an outer "~&lt;~" and "~&gt;~" pair, so
        /// the result is a nested list and not a flat one; FromSaveList reads one inner record.
        /// </summary>
        public static List<object> GetAsSaveList()
        {
            List<object> saveList = new List<object>();
            saveList.Add("~<~");
            for (int i = 0; i < DeklarationStatus.Count; ++i)
            {
                saveList.Add(DeklarationStatus[i].GetAsSaveList());
            }
            saveList.Add("~>~");

            return saveList;
        }
    }
}
