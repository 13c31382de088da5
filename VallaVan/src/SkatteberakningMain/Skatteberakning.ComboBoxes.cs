/*
 * Builds the lists of source forms a user can pick for a tax calculation and reacts to the pick.
 * SetComboBoxItems takes a calculation kind and rebuilds two combo boxes from the form store
 * WinSkattMain.Instance.AnyForm: one box for year "2013" and one "NY" box for "2014". Each box
 * gets a base INK item when certain forms exist, plus one item per investment-form instance whose
 * year field matches. It then shows or hides each box with its label, may preselect the first
 * item, and when only one item is present writes it into a field of a target form.
 * Combobox_SelectionChanged switches on the shared typeOfBerakning field and writes the chosen
 * item's text into that same field. It then updates dependent state and, when the matching auto
 * box is ticked, reloads values and sums again.
 */
namespace SkatteberakningMain
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Serialization;
    using System.Windows.Media.Animation;
    using WinSkattMainClass;
    using CoreFormModel;

    public partial class Skatteberakning : System.Windows.Window
    {
        /// <summary>
        /// The year at characters 9 to 12 of field 409000001 of the given form 409, or "" when the
        /// value is shorter than 13 characters.
        /// </summary>
        private static string GetYearOf409(long multNo)
        {
            string field409 = WinSkattMain.Instance.AnyForm.GetXField(409000001, multNo);
            // Substring(9, 4) needs at least 13 characters, so the length check keeps a short or
            // empty value from throwing. The "" result then matches neither "2013" nor "2014" in
            // the callers, so that instance is left out of both boxes.
            return field409.Length >= 13 ? field409.Substring(9, 4) : "";
        }

        /// <summary>
        /// The calculation kind arrives as a string: "Fysiker", "Stiftelse" and "AktieBolag" have
        /// their own branches, and any other value, null included, falls to the default branch for
        /// the HB boxes. Every branch keeps one order: clear both boxes, add items, then set
        /// visibility, selection and the target field from the final counts, so those last steps
        /// see the finished lists.
        /// </summary>
        private void SetComboBoxItems(string x)
        {
            switch (x)
            {
                case "Fysiker": 
                    // Both boxes are emptied first so that repeated calls rebuild the lists
                    // instead of appending duplicates; clearing also drops any current selection.
                    FysikerChooseBilaga.Items.Clear();
                    FysikerNYChooseBilaga.Items.Clear();

                    // Holds the year read from whichever form is being checked. All switch
                    // sections share one scope, so the later branches reuse this variable without
                    // declaring it again.
                    string froms;

                    // The INK1 item is not tied to a year, so it goes into both boxes; only
                    // instance 1 of form 102 is checked.
                    if (WinSkattMain.Instance.AnyForm.FormExist(102, 1))
                    {
                        ComboBoxItem comboBoxItemINK = new ComboBoxItem();
                        comboBoxItemINK.Content = "INK1";
                        FysikerChooseBilaga.Items.Add(comboBoxItemINK);
                        ComboBoxItem comboBoxItemINKNY = new ComboBoxItem();
                        comboBoxItemINKNY.Content = "INK1";
                        FysikerNYChooseBilaga.Items.Add(comboBoxItemINKNY);
                    }

                    // Forms 415 and 411 are checked only at instance 1, so at most one 4301 item
                    // and one 4302 item are added. The year read from each form decides which box
                    // gets the item, and any year other than "2013" or "2014" adds nothing.
                    if(WinSkattMain.Instance.AnyForm.FormExist(415, 1))
                    {
                        // Form 415 keeps its year in field 415000050, whereas form 411 uses field
                        // 411000001 below; the value must equal the year string exactly.
                        froms = WinSkattMain.Instance.AnyForm.GetXField(415000050, 1);
                        if (froms == "2013")
                        {
                            ComboBoxItem comboBoxItemINV = new ComboBoxItem();
                            comboBoxItemINV.Content = "4301";
                            FysikerChooseBilaga.Items.Add(comboBoxItemINV);
                        }
                        else if (froms == "2014")
                        {
                            ComboBoxItem comboBoxItemINVNY = new ComboBoxItem();
                            comboBoxItemINVNY.Content = "4301";
                            FysikerNYChooseBilaga.Items.Add(comboBoxItemINVNY);
                        }
                    }
                    if (WinSkattMain.Instance.AnyForm.FormExist(411, 1))
                    {
                        froms = WinSkattMain.Instance.AnyForm.GetXField(411000001, 1);
                        if (froms == "2013")
                        {
                            ComboBoxItem comboBoxItemINV = new ComboBoxItem();
                            comboBoxItemINV.Content = "4302";
                            FysikerChooseBilaga.Items.Add(comboBoxItemINV);
                        }
                        else if (froms == "2014")
                        {
                            ComboBoxItem comboBoxItemINVNY = new ComboBoxItem();
                            comboBoxItemINVNY.Content = "4302";
                            FysikerNYChooseBilaga.Items.Add(comboBoxItemINVNY);
                        }
                    }
                    long formNo = 410;
                    // Form 410 can have several instances, unlike 415 and 411. The loop walks them
                    // with GetFirstMultNoInForm and GetNextMultNoInForm and stops when 0 comes
                    // back, so 0 is never used as an instance number.
                    long formIndex = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(formNo);
                    while (formIndex != 0)
                    {
                        froms = WinSkattMain.Instance.AnyForm.GetXField(410000001, formIndex);
                        if (froms == "2013")
                        {
                            ComboBoxItem comboBoxItemINV4 = new ComboBoxItem();
                            // The instance number is put in the label so that several instances
                            // stay apart; instance 3 gives "4314 - 3".
                            comboBoxItemINV4.Content = "4314 - " + formIndex;
                            FysikerChooseBilaga.Items.Add(comboBoxItemINV4);
                        }
                        else if (froms == "2014")
                        {
                            ComboBoxItem comboBoxItemINVNY4 = new ComboBoxItem();
                            comboBoxItemINVNY4.Content = "4314 - " + formIndex;
                            FysikerNYChooseBilaga.Items.Add(comboBoxItemINVNY4);
                        }
                        // Advancing must happen on every pass, including instances whose year
                        // matches neither value, or the loop would never end.
                        formIndex = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(formNo, formIndex);
                    }

                    // Visibility follows the final count: with any item the box and its label
                    // appear, and with none both are hidden, so an empty list is never offered.
                    if (FysikerChooseBilaga.Items.Count > 0)
                    {
                        FysikerChooseBilaga.Visibility = Visibility.Visible;
                        FysikerGetFromPreliminarText.Visibility = Visibility.Visible;
                        // Items.Clear dropped the previous pick, so while a calculation is active
                        // a box with several items stays unselected and the user must choose. When
                        // no calculation is active, or when there is only one item, the first item
                        // is picked.
                        if (typeOfBerakning == TypeOfBerakning.None || FysikerChooseBilaga.Items.Count == 1)
                            FysikerChooseBilaga.SelectedIndex = 0;

                        // With exactly one choice there is nothing to pick, so its text is written
                        // straight into field 900010037 of instance 1 of form 900. This is the
                        // same field Combobox_SelectionChanged writes for a Fysiker pick, and the
                        // step is skipped when form 900 does not exist.
                        if (FysikerChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(900,1))
                            WinSkattMain.Instance.AnyForm.SetField(900010037, ((ComboBoxItem)this.FysikerChooseBilaga.Items[0]).Content.ToString(), 1);

                    }
                    else if (FysikerChooseBilaga.Items.Count == 0)
                    {
                        // Hidden keeps the controls' layout space, so the surrounding layout does
                        // not shift when the list is empty.
                        FysikerChooseBilaga.Visibility = Visibility.Hidden;
                        FysikerGetFromPreliminarText.Visibility = Visibility.Hidden;
                    }

                    // The NY box repeats the same steps for the 2014 items and writes a single
                    // choice to field 910010037 of form 910 instead.
                    if (FysikerNYChooseBilaga.Items.Count > 0)
                    {
                        FysikerNYChooseBilaga.Visibility = Visibility.Visible;
                        FysikerNYGetFromPreliminarText.Visibility = Visibility.Visible;
                        if (typeOfBerakning == TypeOfBerakning.None || FysikerNYChooseBilaga.Items.Count == 1)
                            FysikerNYChooseBilaga.SelectedIndex = 0;

                        if (FysikerNYChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(910, 1))
                            WinSkattMain.Instance.AnyForm.SetField(910010037, ((ComboBoxItem)this.FysikerNYChooseBilaga.Items[0]).Content.ToString(), 1);

                    }
                    else if (FysikerNYChooseBilaga.Items.Count == 0)
                    {
                        FysikerNYChooseBilaga.Visibility = Visibility.Hidden;
                        FysikerNYGetFromPreliminarText.Visibility = Visibility.Hidden;
                    }
                    break;
                // The Stiftelse, AktieBolag and HB branches share one shape: a base INK item in
                // both boxes when either of two forms exists, then one "4313 - n" item per
                // instance of form 409, read through GetYearOf409.
                case "Stiftelse": 
                    StiftelseChooseBilaga.Items.Clear();
                    StiftelseNYChooseBilaga.Items.Clear();

                    // INK3 is added when form 190 or form 214 exists at instance 1; either one is
                    // enough, and the item lands in both boxes.
                    if (WinSkattMain.Instance.AnyForm.FormExist(190, 1) || WinSkattMain.Instance.AnyForm.FormExist(214, 1))
                    {
                        ComboBoxItem comboBoxItemINK = new ComboBoxItem();
                        comboBoxItemINK.Content = "INK3";
                        StiftelseChooseBilaga.Items.Add(comboBoxItemINK);
                        ComboBoxItem comboBoxItem2013 = new ComboBoxItem();
                        comboBoxItem2013.Content = "INK3";
                        StiftelseNYChooseBilaga.Items.Add(comboBoxItem2013);
                    }

                    // formNo and formIndex were declared in the Fysiker section; because switch
                    // sections share one scope, they are only reassigned here.
                    formNo = 409;
                    formIndex = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(formNo);
                    // This is the same walk as for form 410 and ends when GetNextMultNoInForm
                    // returns 0.
                    while (formIndex != 0)
                    {
                        // Investment-form items store the year at characters 9 to 12 of the field
                        // value; a value shorter than 13 characters gives no year.
                        froms = GetYearOf409(formIndex);
                        if (froms == "2013")
                        {
                            ComboBoxItem comboBoxItemINV4 = new ComboBoxItem();
                            // For example, instance 2 with a 2013 year gives the item "4313 - 2"
                            // in the first box.
                            comboBoxItemINV4.Content = "4313 - " + formIndex;
                            StiftelseChooseBilaga.Items.Add(comboBoxItemINV4);
                        }
                        else if (froms == "2014")
                        {
                            ComboBoxItem comboBoxItemINVNY4 = new ComboBoxItem();
                            comboBoxItemINVNY4.Content = "4313 - " + formIndex;
                            StiftelseNYChooseBilaga.Items.Add(comboBoxItemINVNY4);
                        }
                        formIndex = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(formNo, formIndex);
                    }

                    // The same visibility, preselection and single-item rules apply as in the
                    // Fysiker branch.
                    if (StiftelseChooseBilaga.Items.Count > 0)
                    {
                        StiftelseChooseBilaga.Visibility = Visibility.Visible;
                        StiftelseGetFromPreliminarText.Visibility = Visibility.Visible;

                        if (typeOfBerakning == TypeOfBerakning.None || StiftelseChooseBilaga.Items.Count == 1)
                            StiftelseChooseBilaga.SelectedIndex = 0;

                        // A single Stiftelse choice goes to field 920010003 of form 920, and a
                        // single NY choice goes to field 925010003 of form 925; these match the
                        // fields the selection handler writes.
                        if (StiftelseChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(920, 1))
                            WinSkattMain.Instance.AnyForm.SetField(920010003, ((ComboBoxItem)this.StiftelseChooseBilaga.Items[0]).Content.ToString(), 1);
                    }
                    else if (StiftelseChooseBilaga.Items.Count == 0)
                    {
                        StiftelseChooseBilaga.Visibility = Visibility.Hidden;
                        StiftelseGetFromPreliminarText.Visibility = Visibility.Hidden;
                    }

                    if (StiftelseNYChooseBilaga.Items.Count > 0)
                    {
                        StiftelseNYChooseBilaga.Visibility = Visibility.Visible;
                        StiftelseNYGetFromPreliminarText.Visibility = Visibility.Visible;

                        if (typeOfBerakning == TypeOfBerakning.None || StiftelseNYChooseBilaga.Items.Count == 1)
                            StiftelseNYChooseBilaga.SelectedIndex = 0;

                        if (StiftelseNYChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(925, 1))
                            WinSkattMain.Instance.AnyForm.SetField(925010003, ((ComboBoxItem)this.StiftelseNYChooseBilaga.Items[0]).Content.ToString(), 1);
                    }
                    else if (StiftelseNYChooseBilaga.Items.Count == 0)
                    {
                        StiftelseNYChooseBilaga.Visibility = Visibility.Hidden;
                        StiftelseNYGetFromPreliminarText.Visibility = Visibility.Hidden;
                    }
                    break;
                // This branch follows the Stiftelse steps, with INK2 coming from form 135 or 182
                // and target fields 905010003 and 915010003.
                case "AktieBolag":
                    ABChooseBilaga.Items.Clear();
                    ABNYChooseBilaga.Items.Clear();
                    
                    if (WinSkattMain.Instance.AnyForm.FormExist(135, 1) || WinSkattMain.Instance.AnyForm.FormExist(182, 1))
                    {
                        ComboBoxItem comboBoxItemINK = new ComboBoxItem();
                        comboBoxItemINK.Content = "INK2";
                        ABChooseBilaga.Items.Add(comboBoxItemINK);
                        ComboBoxItem comboBoxItem2013 = new ComboBoxItem();
                        comboBoxItem2013.Content = "INK2";
                        ABNYChooseBilaga.Items.Add(comboBoxItem2013);
                    }

                    formNo = 409;
                    formIndex = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(formNo);
                    while (formIndex != 0)
                    {
                        froms = GetYearOf409(formIndex);
                        if (froms == "2013")
                        {
                            ComboBoxItem comboBoxItemINV4 = new ComboBoxItem();
                            comboBoxItemINV4.Content = "4313 - " + formIndex;
                            ABChooseBilaga.Items.Add(comboBoxItemINV4);
                        }
                        else if (froms == "2014")
                        {
                            ComboBoxItem comboBoxItemINVNY4 = new ComboBoxItem();
                            comboBoxItemINVNY4.Content = "4313 - " + formIndex;
                            ABNYChooseBilaga.Items.Add(comboBoxItemINVNY4);
                        }
                        formIndex = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(formNo, formIndex);
                    }
                    if(ABChooseBilaga.Items.Count > 0)
                    {
                        ABChooseBilaga.Visibility = Visibility.Visible;
                        ABChooseBilaga.Visibility = Visibility.Visible;

                        if (typeOfBerakning == TypeOfBerakning.None || ABChooseBilaga.Items.Count == 1)
                            ABChooseBilaga.SelectedIndex = 0;

                        if (ABChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(905, 1))
                            WinSkattMain.Instance.AnyForm.SetField(905010003, ((ComboBoxItem)this.ABChooseBilaga.Items[0]).Content.ToString(), 1);
                    }
                    else if(ABChooseBilaga.Items.Count == 0)
                    {
                        ABChooseBilaga.Visibility = Visibility.Hidden;
                        ABChooseBilaga.Visibility = Visibility.Hidden;
                    }
                    if (ABNYChooseBilaga.Items.Count > 0)
                    {
                        ABNYChooseBilaga.Visibility = Visibility.Visible;
                        ABNYGetFromPreliminarText.Visibility = Visibility.Visible;

                        if (typeOfBerakning == TypeOfBerakning.None || ABNYChooseBilaga.Items.Count == 1)
                            ABNYChooseBilaga.SelectedIndex = 0;

                        if (ABNYChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(915, 1))
                            WinSkattMain.Instance.AnyForm.SetField(915010003, ((ComboBoxItem)this.ABNYChooseBilaga.Items[0]).Content.ToString(), 1);
                    }
                    else if (ABNYChooseBilaga.Items.Count == 0)
                    {
                        ABNYChooseBilaga.Visibility = Visibility.Hidden;
                        ABNYGetFromPreliminarText.Visibility = Visibility.Hidden;
                    }
                    break;
                // Any kind string not matched above ends up here, so this branch fills the HB
                // boxes; INK4 comes from form 140 or form 217.
                default://Handelsbolag
                    HBChooseBilaga.Items.Clear();
                    HBNYChooseBilaga.Items.Clear();

                    if (WinSkattMain.Instance.AnyForm.FormExist(140, 1) || WinSkattMain.Instance.AnyForm.FormExist(217, 1))
                    {
                        ComboBoxItem comboBoxItemINK = new ComboBoxItem();
                        comboBoxItemINK.Content = "INK4";
                        HBChooseBilaga.Items.Add(comboBoxItemINK);
                        ComboBoxItem comboBoxItem2013 = new ComboBoxItem();
                        comboBoxItem2013.Content = "INK4";
                        HBNYChooseBilaga.Items.Add(comboBoxItem2013);
                    }

                    formNo = 409;
                    formIndex = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(formNo);
                    while (formIndex != 0)
                    {
                        froms = GetYearOf409(formIndex);
                        if (froms == "2013")
                        {
                            ComboBoxItem comboBoxItemINV4 = new ComboBoxItem();
                            comboBoxItemINV4.Content = "4313 - " + formIndex;
                            HBChooseBilaga.Items.Add(comboBoxItemINV4);
                        }
                        else if (froms == "2014")
                        {
                            ComboBoxItem comboBoxItemINVNY4 = new ComboBoxItem();
                            comboBoxItemINVNY4.Content = "4313 - " + formIndex;
                            HBNYChooseBilaga.Items.Add(comboBoxItemINVNY4);
                        }
                        formIndex = WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(formNo, formIndex);
                    }
                    if (HBChooseBilaga.Items.Count > 0)
                    {
                        HBChooseBilaga.Visibility = Visibility.Visible;
                        HBGetFromPreliminarText.Visibility = Visibility.Visible;

                        // Here the first item is preselected only when no calculation type is
                        // active, whatever the count.
                        if (typeOfBerakning == TypeOfBerakning.None)
                            HBChooseBilaga.SelectedIndex = 0;

                        // A single HB choice is written to field 370000003 of form 370, and a
                        // single NY choice to field 375000003 of form 375.
                        if (HBChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(370, 1))
                            WinSkattMain.Instance.AnyForm.SetField(370000003, ((ComboBoxItem)this.HBChooseBilaga.Items[0]).Content.ToString(), 1);
                    }
                    else if (HBChooseBilaga.Items.Count == 0 || HBChooseBilaga.Items.Count == 1)
                    {
                        HBGetFromPreliminarText.Visibility = Visibility.Hidden;
                        HBChooseBilaga.Visibility = Visibility.Hidden;
                    }
                    if (HBNYChooseBilaga.Items.Count > 0)
                    {
                        HBNYChooseBilaga.Visibility = Visibility.Visible;
                        HBNYGetFromPreliminarText.Visibility = Visibility.Visible;

                        if (typeOfBerakning == TypeOfBerakning.None || HBNYChooseBilaga.Items.Count == 1)
                            HBNYChooseBilaga.SelectedIndex = 0;

                        if (HBNYChooseBilaga.Items.Count == 1 && WinSkattMain.Instance.AnyForm.FormExist(375, 1))
                            WinSkattMain.Instance.AnyForm.SetField(375000003, ((ComboBoxItem)this.HBNYChooseBilaga.Items[0]).Content.ToString(), 1);
                    }
                    else if (HBNYChooseBilaga.Items.Count == 0)
                    {
                        HBNYChooseBilaga.Visibility = Visibility.Hidden;
                        HBNYGetFromPreliminarText.Visibility = Visibility.Hidden;
                    }
                    break;
            }
        }

        /// <summary>
        /// This handler reads the box that belongs to the current typeOfBerakning and not sender,
        /// so the active calculation type decides which box and field are used. Each case keeps one
        /// order: take the picked item's text, store it in the target field at instance 1, call the
        /// update method with whether a non-INK item was picked, and reload and sum only when the
        /// auto box is ticked. A type with no case, such as None, does nothing.
        /// </summary>
        private void Combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch(typeOfBerakning)
            {
                case TypeOfBerakning.Fysiker:
                    // SelectedItem is null when the box is empty or nothing is picked, as right
                    // after Items.Clear in SetComboBoxItems, and the case then does nothing.
                    if (this.FysikerChooseBilaga.SelectedItem != null)
                    {
                        // The items are the ComboBoxItem objects built in SetComboBoxItems with
                        // string content, so the cast and ToString give labels such as "INK1" or
                        // "4314 - 3".
                        string x = ((ComboBoxItem)this.FysikerChooseBilaga.SelectedItem).Content.ToString();
                        WinSkattMain.Instance.AnyForm.SetField(900010037, x, 1);
                        // The flag is false for the INK1 item and true for every investment item.
                        // For "4301", Contains("INK1") is false, so true is passed.
                        UpdateForPD4XXX(!x.Contains("INK1"));

                        // IsChecked is a nullable bool, so comparing it with true treats an
                        // unchecked or indeterminate box as off.
                        if (Fysiker_Auto.IsChecked == true)
                        {
                            // The field was written just above, so reloading and summing run with
                            // the new choice already stored. The number passed to
                            // GetValuesFromForms differs per type: 1 here, 2 for FysikerNY, 3 and
                            // 4 for the Aktiebolag types, and 5 and 6 for the Stiftelse types.
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);
                            Sum("SB", 2);
                        }
                    } break;
                // This case repeats the steps for the NY box, using field 910010037, the same
                // field SetComboBoxItems fills for a single NY choice.
                case TypeOfBerakning.FysikerNY:
                    if (this.FysikerNYChooseBilaga.SelectedItem != null)
                    {
                        string x = ((ComboBoxItem)this.FysikerNYChooseBilaga.SelectedItem).Content.ToString();
                        WinSkattMain.Instance.AnyForm.SetField(910010037, x, 1);
                        // As above, only the INK1 item passes false.
                        UpdateForPD4XXX(!x.Contains("INK1"));

                        if (FysikerNY_Auto.IsChecked == true)
                        {
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);
                            Sum("SBNY", 2);
                        }
                    }
                    break;
                    
                    // The Stiftelse, Aktiebolag and Handelsbolag cases call UpdateForPD4313
                    // instead of UpdateForPD4XXX, matching their investment items, which all come
                    // from form 409 as "4313 - n".
                    case TypeOfBerakning.Stiftelse:
                    if (this.StiftelseChooseBilaga.SelectedItem != null)
                    {
                        string x = ((ComboBoxItem)this.StiftelseChooseBilaga.SelectedItem).Content.ToString();
                        WinSkattMain.Instance.AnyForm.SetField(920010003, x, 1);
                        // False is passed only for the INK3 item, which is the base choice for
                        // both Stiftelse boxes.
                        UpdateForPD4313(!x.Contains("INK3"));

                        if (Stiftelse_Auto.IsChecked == true)
                        {
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);
                            Sum("SS", 2);
                        }
                    }
                    break;
                    
                    // The NY box writes field 925010003 and, when its auto box is ticked, reloads
                    // with GetValuesFromForms(6) before summing with "SSNY".
                    case TypeOfBerakning.StiftelseNY:
                    if (this.StiftelseNYChooseBilaga.SelectedItem != null)
                    {
                        string x = ((ComboBoxItem)this.StiftelseNYChooseBilaga.SelectedItem).Content.ToString();
                        WinSkattMain.Instance.AnyForm.SetField(925010003, x, 1);
                        UpdateForPD4313(!x.Contains("INK3"));

                        if (Stiftelse_AutoNY.IsChecked == true)
                        {
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);
                            Sum("SSNY", 2);
                        }
                    }
                    break;

                    // Aktiebolag stores the pick in field 905010003 and treats INK2 as the base
                    // item.
                    case TypeOfBerakning.Aktiebolag:
                    if (this.ABChooseBilaga.SelectedItem != null)
                    {
                        string x = ((ComboBoxItem)this.ABChooseBilaga.SelectedItem).Content.ToString();
                        WinSkattMain.Instance.AnyForm.SetField(905010003, x, 1);
                        UpdateForPD4313(!x.Contains("INK2"));

                        if (Aktiebolag_Auto.IsChecked == true)
                        {
                            WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);
                            Sum("BS", 2);
                        }
                    }
                    break;

                    // The NY box writes field 915010003 and reloads with GetValuesFromForms(4)
                    // before summing with "BSNY".
                    case TypeOfBerakning.AktiebolagNY:
                        if(this.ABNYChooseBilaga.SelectedItem != null)
                        {
                            string x = ((ComboBoxItem)this.ABNYChooseBilaga.SelectedItem).Content.ToString();
                            WinSkattMain.Instance.AnyForm.SetField(915010003, x, 1);
                            UpdateForPD4313(!x.Contains("INK2"));

                            if (Aktiebolag_AutoNY.IsChecked == true)
                            {
                                WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);
                                Sum("BSNY", 2);
                            }
                        }
                    break;

                    // HB values are reloaded through GetValuesFromHB, which receives
                    // typeOfBerakning, so the same call serves this case and HandelsbolagNY.
                    case TypeOfBerakning.Handelsbolag:
                    if (this.HBChooseBilaga.SelectedItem != null)
                    {
                        string x = ((ComboBoxItem)this.HBChooseBilaga.SelectedItem).Content.ToString();
                        WinSkattMain.Instance.AnyForm.SetField(370000003, x, 1);
                        UpdateForPD4313(!x.Contains("INK4"));

                        if (HB_Auto.IsChecked == true)
                        {
                            GetValuesFromHB(typeOfBerakning);
                            Sum("SH", 2);
                        }
                    }
                    break;

                    // This case writes field 375000003 and, like the case above, treats INK4 as
                    // the base item.
                    case TypeOfBerakning.HandelsbolagNY:
                    if (this.HBNYChooseBilaga.SelectedItem != null)
                        {
                            string x = ((ComboBoxItem)this.HBNYChooseBilaga.SelectedItem).Content.ToString();
                            WinSkattMain.Instance.AnyForm.SetField(375000003, x, 1);
                            UpdateForPD4313(!x.Contains("INK4"));

                            if (HB_AutoNY.IsChecked == true)
                        {
                                GetValuesFromHB(typeOfBerakning);
                                Sum("SHNY", 2);
                            }
                        }
                    break;
            }
        }
    }
}
