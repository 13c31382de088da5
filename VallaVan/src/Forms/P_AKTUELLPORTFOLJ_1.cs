/*
 * Builds a portfolio list for a chosen depot and date range, showing each security's holding
 * count, cost, market value and change, and writes the totals to form fields. PreProcessForm loads
 * the securities and transactions tables and fills the depot combo box. It then builds the list
 * for the first time through Sort. Later changes to the depot or date fields rebuild the list
 * through ProcessControl. For each security name, InitializeVardepapperListView asks
 * CalculateAnskaffningsPris for an average-cost holding computed from the transactions table,
 * sorts the rows by the last clicked column and binds them to the list view. Double-click and the
 * context menu open a specification for the selected row and rebuild the list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using CoreInfo;
using CoreTableModel;
using CoreFormModel;
using CommonWinSkattFunctions;
using WinSkattMainClass;

using System.ComponentModel;
using CoreUtilities;

namespace Forms
{
    public class P_AKTUELLPORTFOLJ_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// Looked up on the canvas by name in PreProcessForm; every method that touches the list
        /// depends on that lookup having run.
        /// </summary>
        public System.Windows.Controls.ListView VardepapperListView;
        /// <summary>
        /// Backing store for the bound rows, replaced by a new collection on each rebuild rather
        /// than updated in place.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Forms.VardepapperCollectionObject> vardepapperCollection;
        /// <summary>
        /// Read row by row in table order, using columns 0, 9 and 10; consecutive rows with one
        /// name are evaluated only once.
        /// </summary>
        private DataTable VardepapperTable;
        /// <summary>
        /// Holds the buy, sell and split rows that CalculateAnskaffningsPris filters by name and
        /// depot.
        /// </summary>
        private DataTable TransaktionerTable;
        
         #region Constructor
		/// <summary>
		/// Passes the page and multiple numbers to the base; all setup waits for PreProcessForm.
		/// </summary>
		public P_AKTUELLPORTFOLJ_1(long pageNo, long multNo) : base (pageNo, multNo)
		{
		}
         #endregion
        #region ProcessForm


        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // Both tables must be loaded before the Sort call below, because the list build
            // returns at once while the securities table is null.
            VardepapperTable = WinSkattMain.Instance.TableModel.GetTable("Vardepapper");
            TransaktionerTable = WinSkattMain.Instance.TableModel.GetTable("Transaktioner");
            
            // Filled before the first build, so field 750000003 already holds a depot value when
            // the build reads it.
            LoadDepaComboBox();

            // Must be found before Sort, since the build assigns the items source of this list.
            VardepapperListView = this.Canvas.FindName("VardepapperListView") as System.Windows.Controls.ListView;
            WinSkattForm.column_LastSortDirection = ListSortDirection.Descending;
            
            // A new column that carries only the header text is recorded as the last clicked
            // column, so the first build, and later builds with no column, sort by name.
            System.Windows.Controls.GridViewColumn column = new System.Windows.Controls.GridViewColumn();
            column.Header = "Beteckning";
            WinSkattForm.column_LastClicked = column;
            Sort(column, WinSkattForm.column_LastSortDirection);
            this.VardepapperListView.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            // A double-click opens the specification for the selected row.
            this.VardepapperListView.PreviewMouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(VardepapperListView_MouseDoubleClick);
            // The menu starts empty; its items are rebuilt each time it opens.
            this.VardepapperListView.ContextMenu = new System.Windows.Controls.ContextMenu();
            this.VardepapperListView.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(VardepapperListView_ContextMenuOpening);

            // Sätt Personnummer
            SetField(750000001L, WinSkattMain.Instance.BasInfo.PersonNo);

            return 0;
        }

        /// <summary>
        /// Rebuilds the menu on each opening. It goes on only when the click landed on a TextBlock,
        /// Border or Rectangle (exact types) and a row is selected; otherwise the cleared menu gets
        /// no items. In that case 'Skriv ut' is always added, and 'Specifikation' is added only
        /// when the pointer is over one of the generated row containers.
        /// </summary>
        private void VardepapperListView_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
             bool rowSelected = false;
             this.VardepapperListView.ContextMenu.Items.Clear();
             if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.TextBlock))
             {
                 if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.Border))
                 {
                     if (e.OriginalSource.GetType() != typeof(System.Windows.Shapes.Rectangle))
                     {
                        return;
                     }
                 }
             }
            if (this.VardepapperListView.SelectedItem == null) return;

            // Before the row containers are generated, rowSelected stays false, so only the print
            // item is added.
            if (this.VardepapperListView.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                for (int i = 0; i < this.VardepapperListView.Items.Count; i++)
                {
                    System.Windows.DependencyObject obj = this.VardepapperListView.ItemContainerGenerator.ContainerFromIndex(i);
                    if (obj != null)
                    {
                        System.Windows.Controls.ListViewItem lvi = obj as System.Windows.Controls.ListViewItem;
                        
                        if (lvi.IsMouseOver)
                        {
                            rowSelected = true;
                        }
                    }
                }
            }
            
            System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
            menuItem.Header = "Skriv ut";
            menuItem.Click += new System.Windows.RoutedEventHandler(tmpPopupMenuItem_Click);
            this.VardepapperListView.ContextMenu.Items.Add(menuItem);
            if (!rowSelected) return;

            this.VardepapperListView.ContextMenu.Items.Add(new System.Windows.Controls.Separator());
            menuItem = new System.Windows.Controls.MenuItem();
            menuItem.Header = "Specifikation";
            menuItem.Click += new System.Windows.RoutedEventHandler(tmpPopupMenuItem_Click);
            this.VardepapperListView.ContextMenu.Items.Add(menuItem);
        }
        /// <summary>
        /// Dispatches on the clicked item's header text. A header containing 'Skriv' previews the
        /// specification of the selected row for printing, and one containing 'Spec' opens it
        /// through GoToSpecification.
        /// </summary>
        void tmpPopupMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItem = (sender as System.Windows.Controls.MenuItem);
            if (sender == null) return;
            if (menuItem.Header.ToString().Contains("Skriv"))
            {
                VardepapperCollectionObject model = (this.VardepapperListView.SelectedItem as VardepapperCollectionObject);
                if (this.VardepapperListView.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    // The preview gets the selected row's name as user data and the depot from
                    // field 750000003, converted by GetDepaWithOutProcentSign.
                    WinSkattDialogs.PreviewDialog.printDialogUserData = new List<string>() { model.Namn };
                    WinSkattDialogs.Specifikation.Depa = WinSkattMain.GetDepaWithOutProcentSign(GetXField(750000003L, null));
                    WinSkattDialogs.PreviewDialog.Show("Specifikation");
                }
            }
            if (menuItem.Header.ToString().Contains("Spec"))
            {
                GoToSpecification();
            }
        }
        public override int PostProcessForm()
        {
            base.PostProcessForm();         
            return 0;
        }

        /// <summary>
        /// Changing the depot choice or either date field rebuilds the list with the last clicked
        /// column and direction; other control numbers only reach the base.
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                case 750000003L: // Visa depå
                case 750000006L: // Från datum
                case 750000007L: // Till datum
                    InitializeVardepapperListView(null, null);
                    break;
                default:
                    break;
            }

            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            base.ProcessButtonClicked(controlNo);

            switch (controlNo)
            {
                default:
                    break;
            }

            return 0;
        }
        
        /// <summary>
        /// Fills the depot combo box from GetDepaer. Each entry is split at '_': 'x_y' becomes 'y
        /// x%' and '_y' becomes just 'y', while an empty entry gives an item with no content. Items
        /// are sorted by Content, and an extra 'Visa alla depåer' item is inserted. That item also
        /// becomes the field value when field 750000003 is empty, and the selection when nothing is
        /// selected.
        /// </summary>
        private void LoadDepaComboBox()
        {
            System.Windows.Controls.ComboBox depaComboBox = this.Canvas.FindName("P_AKTUELLPORTFOLJ_1_3") as System.Windows.Controls.ComboBox;

            // Selection is matched against item Content, so the plain string assignment at the end
            // selects the matching item.
            depaComboBox.SelectedValuePath = "Content";

            List<string> depaer = WinSkattMain.Instance.GetDepaer();
            System.Windows.Controls.ComboBoxItem item = null;
            
            depaComboBox.Items.Clear();
            for (int i = 0; i < depaer.Count; i++)
            {
                item = new System.Windows.Controls.ComboBoxItem();
                string[] tmp = depaer[i].Split('_');
                if (depaer[i] != "")
                {
                    if (tmp[0] != "")
                    {
                        item.Content = tmp[1] + " " + tmp[0] + "%";
                    }
                    else
                    {
                        item.Content = tmp[1];
                    }
                }
                depaComboBox.Items.Add(item);
            }
            // The sort description is added before the extra item is inserted.
            depaComboBox.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Content", System.ComponentModel.ListSortDirection.Ascending));

            item = new System.Windows.Controls.ComboBoxItem();
            item.Content = "Visa alla depåer";
            depaComboBox.Items.Insert(0, item);

            String isEmpty = GetXField(750000003L, null);
            if (isEmpty == "")
            {
                SetField(750000003L, "Visa alla depåer");
            }
            if (depaComboBox.SelectedValue == null)
            {
                depaComboBox.SelectedValue = "Visa alla depåer";
            }

        }

        /// <summary>
        /// Rebuilds with the last clicked column and direction, then marks the document dirty; the
        /// two-argument overload leaves the dirty flag alone.
        /// </summary>
        private void InitializeVardepapperListView()
        {
            InitializeVardepapperListView(null,  null);
            CoreMain.MainCore.IsDirty = true;
        }
        /// <summary>
        /// Builds the rows and the totals. A null column means the static last-clicked column and
        /// direction are reused. Returns at once while the securities table is not loaded.
        /// </summary>
        private void InitializeVardepapperListView(System.Windows.Controls.GridViewColumn column, object direction)
        {
            if (VardepapperTable == null) return;

            double noOfStocks = 0;
            double totalAnsk = 0;
            double totalMarknad = 0;
            double totalForandringKr = 0;
            double totalForandringProcent = 0;
            System.Collections.Generic.List<VardepapperCollectionObject> lvciTemp = new System.Collections.Generic.List<VardepapperCollectionObject>(); //listViewItemcollection

            string depaToShow = WinSkattMain.GetDepaWithOutProcentSign(GetXField(750000003L, null));
            // Empty dates default to one year back and today, in short-date form, and both are
            // written back so the fields show the range actually used.
            String fromDate = GetXField(750000006L, null) == "" ? DateTime.Now.AddYears(-1).ToShortDateString().ToString() : GetXField(750000006L, null);
            String toDate = GetXField(750000007L, null) == "" ? DateTime.Now.ToShortDateString().ToString() : GetXField(750000007L, null);

            SetField(750000006L, fromDate);
            SetField(750000007L, toDate);

            string currentName = "";
            string lastTransactionDate = "";
            double proc = 100;
            bool show = false;
            #region Får ut ägarens andel på 
            double procFordelning = 0;
            // The owner share comes back from GetProcFordelning as a percent and becomes a factor:
            // 50 gives 0.5, while 0, a negative value or unparseable text gives 1, so the full
            // holding is shown.
            double.TryParse(WinSkattMain.Instance.GetProcFordelning(depaToShow), out procFordelning);
            proc = procFordelning / 100 > 0 ? procFordelning / 100 : 1;
            #endregion

            for (int i = 0; i < VardepapperTable.Rows.Count; i++)
            {
                #region Definiera Variabler
                DataRow dr = VardepapperTable.Rows[i];
                String tmpName = dr[0].ToString(); //Namn
                Double tmpAktuelltAntal = 0; //Antal aktien på aktuellt datum
                // Dots become commas before parsing, so a dot-decimal text parses under a culture
                // whose decimal separator is a comma; an infinite result counts as 0.
                Double.TryParse(dr[9].ToString().Replace(".", ","), out tmpAktuelltAntal); //9 - AktuellAntal
                tmpAktuelltAntal = Double.IsInfinity(tmpAktuelltAntal) ? 0 : tmpAktuelltAntal;
                String tmpSenasteKursDatum = dr[10].ToString(); //10 - DatumForSenasteKurs
                #endregion

                // Only the first of consecutive rows with one name is evaluated, and its column 9
                // and 10 values serve the whole holding.
                if (currentName != tmpName)
                {
                    currentName = tmpName;
                    noOfStocks = 0;
                    show = false;
                    String forandringKr = "";
                    String forandringProcent = "";
                    String holdingLastTransactionDate = "";
                    // Returns the cost scaled by the owner share. Through ref it also returns the
                    // scaled holding count, whether any transaction fell in the date range, and
                    // the latest date among those transactions.
                    Double tmpAnskaffningspris = CalculateAnskaffningsPris(ref noOfStocks, tmpName, depaToShow, fromDate, toDate, proc, ref show, ref holdingLastTransactionDate);
                    if (show)
                    {
                        #region Är något fel med antalet aktier, visa inte
                        // Holdings of zero or less are left out when the context button
                        // 'rbDoljNoll' is on for this form and multiple.
                        if (noOfStocks <= 0 && WinSkattMain.Instance.AppData.GetContextButtonStatus(FormNo, MultNo, "rbDoljNoll") == true)
                        {
                            // Hoppa ur
                            // Ej Visade Aktier
                        }
                        else
                        {
                            #region Ta bort minustecken för räkning av senaste tidpunkten då transaktionen ägt rum
                            // Dates compare as numbers once hyphens are removed, which keeps
                            // YYYY-MM-DD order. The first shown holding sets the overall latest
                            // date, and later holdings replace it only with a later date.
                            long tmpLastTransDateValue = 0;
                            long holdingLastTransDateValue = 0;
                            long.TryParse(lastTransactionDate.Replace("-", ""), out tmpLastTransDateValue);
                            long.TryParse(holdingLastTransactionDate.Replace("-", ""), out holdingLastTransDateValue);
                            if (tmpLastTransDateValue < holdingLastTransDateValue || lastTransactionDate == "")
                            {
                                lastTransactionDate = holdingLastTransactionDate;
                            }
                            #endregion
                            #region Beräkna (Markvarde - Ansk) / Ansk *100
                            // xx,xx - Marknadsvärdet
                            Double tmpMarkVarde = tmpAktuelltAntal * noOfStocks;
                            // A holding of zero or less shows no cost, value or price date.
                            // Because the column 9 value is zeroed, the change columns below stay
                            // empty.
                            if (noOfStocks <= 0)
                            {
                                // Försök undvika division med 0?
                                tmpAnskaffningspris = 0;
                                tmpMarkVarde = 0;
                                tmpAktuelltAntal = 0;
                                tmpSenasteKursDatum = "";
                            }
                            if (tmpAktuelltAntal != 0) // Undvika division med 0
                            {
                                // Förändring (kr)
                                forandringKr = CoreCommonTypes.FormatString.SetNoOfDecimals((tmpMarkVarde - tmpAnskaffningspris).ToString(), 2);
                                // Förändring (%)
                                Double tmpForandringProc = 100 * (1 - ((tmpAktuelltAntal * noOfStocks) / tmpAnskaffningspris));
                                // The percent is 100 × (1 − value/cost), with its sign then set by
                                // comparing value and cost. Cost 1000 with value 1200 gives −20,
                                // shown as '20'; cost 1000 with value 800 gives 20, shown as
                                // '-20'.
                                if (tmpMarkVarde < tmpAnskaffningspris)
                                {
                                    forandringProcent = "-" + CoreCommonTypes.FormatString.SetNoOfDecimals(tmpForandringProc.ToString(), 2);
                                }
                                else
                                {
                                    forandringProcent = CoreCommonTypes.FormatString.SetNoOfDecimals(tmpForandringProc.ToString().Replace("-", ""), 2);
                                }
                            }
                            #endregion
                            #region Skapa VardepapperCollectionObject och lägg till i VardepapperCollection
                            // The formatted change strings are parsed back to numbers for the
                            // totals; an empty string leaves 0.
                            Double tempForandringKr = 0;
                            Double tempForandringProcent = 0;
                            Double.TryParse(forandringKr, out tempForandringKr);
                            Double.TryParse(forandringProcent, out tempForandringProcent);
                            totalAnsk += tmpAnskaffningspris;
                            totalMarknad += tmpMarkVarde;
                            totalForandringKr += tempForandringKr;
                            totalForandringProcent += tempForandringProcent;
                            // A cost or value of 0 shows as an empty cell; the count keeps four
                            // decimals and money keeps two.
                            lvciTemp.Add(new VardepapperCollectionObject()
                            {
                                Namn = tmpName,
                                Aktuelltantal = CoreCommonTypes.FormatString.SetNoOfDecimals(noOfStocks.ToString(), 4),
                                Anskaffningspris = (tmpAnskaffningspris) != 0 ? CoreCommonTypes.FormatString.SetNoOfDecimals(tmpAnskaffningspris.ToString(), 2) : "",
                                Marknadsvarde = (tmpMarkVarde) != 0 ? CoreCommonTypes.FormatString.SetNoOfDecimals(tmpMarkVarde.ToString(), 2) : "",
                                Datumforsenastekurs = CoreCommonTypes.Date.DateWithHyphen(tmpSenasteKursDatum),
                                Forandringkr = forandringKr,
                                Forandringprocent = forandringProcent
                            });
                            #endregion
                        }
                    }
                }

            }

            #region Sortera och lista om
            // Name and hyphenated date sort as text; the amount, count and percent columns sort by
            // their parsed numeric values.
            if (column == null)
            {
               // With no column passed, the column and direction stored statically on WinSkattForm
               // decide the order.
               column = WinSkattForm.column_LastClicked;
                direction = WinSkattForm.column_LastSortDirection;
            }
            if (column != null)
            {
                // Headers are matched by exact text. An unknown header skips sorting, though the
                // direction step below still runs.
                string temptext = column.Header.ToString();
                if (temptext == "Beteckning")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return cvo0.Namn.CompareTo(cvo1.Namn); });
                }
                else if (temptext == "Aktuellt antal")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return CompareNumeric(cvo0.Aktuelltantal, cvo1.Aktuelltantal); });
                }
                else if (temptext == "Anskaffningspris")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return CompareNumeric(cvo0.Anskaffningspris, cvo1.Anskaffningspris); });
                }
                else if (temptext == "Marknadsvärde")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return CompareNumeric(cvo0.Marknadsvarde, cvo1.Marknadsvarde); });
                }
                else if (temptext == "Datum för senaste kurs")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return cvo0.Datumforsenastekurs.CompareTo(cvo1.Datumforsenastekurs); });
                }
                else if (temptext == "Förändring (kr)")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return CompareNumeric(cvo0.Forandringkr, cvo1.Forandringkr); });
                }
                else if (temptext == "Förändring (%)")
                {
                    lvciTemp.Sort(delegate(VardepapperCollectionObject cvo0, VardepapperCollectionObject cvo1) { return CompareNumeric(cvo0.Forandringprocent, cvo1.Forandringprocent); });
                }
                if ((ListSortDirection)direction == ListSortDirection.Ascending)
                {
                    lvciTemp.Reverse();
                }
            }
            #endregion
            // A new collection is bound each time, so the view gets a fresh items source rather
            // than change notifications.
            VardepapperCollection = new System.Collections.ObjectModel.ObservableCollection<VardepapperCollectionObject>();
            for (int i = 0; i < lvciTemp.Count; i++)
            {
                VardepapperCollection.Add(lvciTemp[i]);
            }
            lvciTemp.Clear();
           
            VardepapperListView.ItemsSource = VardepapperCollection;

            VardepapperListView.UpdateLayout();

            #endregion

            // Field 750000002 gets the latest transaction date across the shown holdings, or stays
            // empty if none were shown.
            SetField(750000002L, lastTransactionDate);
            SetField(750000890L, totalAnsk);
            SetField(750000891L, totalMarknad);
            SetField(750000893L, totalForandringKr);
            // Total change as percent of total cost; a zero cost gives zero.
            SetField(750000894L, totalAnsk != 0 ? 100*(totalForandringKr / totalAnsk) : 0);
            
            UpdateCtrls();
            // Focus returns to the from-date field after every rebuild.
            SetFocusOnField(750000006L);
        }
        /// <summary>
        /// Acts only on clicks whose source is exactly a TextBlock, Border or Rectangle. It opens
        /// the specification, rebuilds the list, marks the document dirty and marks the event
        /// handled.
        /// </summary>
        public void VardepapperListView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.TextBlock))
            {
                if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.Border))
                {
                    if (e.OriginalSource.GetType() != typeof(System.Windows.Shapes.Rectangle))
                    {
                        return;
                    }
                }
            }
            GoToSpecification();
            InitializeVardepapperListView();
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing without a selected row or before the row containers exist. Otherwise it
        /// passes the row's name and the converted depot to the specification dialog, opens the
        /// dialog, and then rebuilds the list and marks the document dirty.
        /// </summary>
        public void GoToSpecification()
        {
            VardepapperCollectionObject model = (this.VardepapperListView.SelectedItem as VardepapperCollectionObject);
            if (model == null) return;
            if (this.VardepapperListView.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                WinSkattDialogs.Specifikation.Beteckning = model.Namn;
                WinSkattDialogs.Specifikation.Depa = WinSkattMain.GetDepaWithOutProcentSign(GetXField(750000003L, null));
                WinSkattDialogs.Specifikation.Open();
                InitializeVardepapperListView();
            }
        }

        /// <summary>
        /// Only marks the event handled.
        /// </summary>
        public static void Print(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        #region Inner Lokala Funktioner
        /// <summary>
        /// Replays the matching transactions with a running average cost. A buy or split adds its
        /// quantity to the count and its column 12 amount to the sum. A sale removes its absolute
        /// quantity together with that quantity times the current average. Transactions outside the
        /// date range are ignored. The result and the count are finally multiplied by proc.
        /// </summary>
        private double CalculateAnskaffningsPris(ref double noOfStocks, 
                                                 String Name, 
                                                 String depaToShow,
                                                 String fromDate, 
                                                 String toDate, 
                                                 double proc,
                                                 ref bool show,
                                                 ref String lastTransactionDate)
        {
            double sum = 0;
            double averageCost = 0;
            // Name and depot are escaped for LIKE; the depot condition is added only when the
            // depot text does not contain 'Visa alla depåer'.
            String filter = "Namn LIKE '" + EscapeLikeValue(Name) + "'";
            if (!depaToShow.Contains("Visa alla depåer"))
            {
                filter = "Namn LIKE '" + EscapeLikeValue(Name) + "' AND Depa LIKE '" + EscapeLikeValue(depaToShow) + "'";
            }
            // Transactions are applied in date and time order, which the running average depends
            // on.
            String sort = "Datum ASC, Tid ASC";
            try
            {
                System.Data.DataRow[] rows = TransaktionerTable.Select(filter, sort);

                foreach (var row in rows)
                {
                    // Column 3 holds the date, 4 the event type, 6 the quantity and 12 the amount
                    // added to cost on a buy.
                    String tmpHandelsetyp = row.ItemArray[4].ToString();
                    String tmpDatum = row.ItemArray[3].ToString();
                    double tmpAntal = 0;
                    double tmpKurs = 0;
                    double tmpNetto = 0;
                    double tmpMarknadsvardeHandelsedatum = 0;
                    double tmpMarknadsvardeFirstDate = 0;
                    double.TryParse(row.ItemArray[6].ToString(), out tmpAntal);
                    double.TryParse(row.ItemArray[5].ToString(), out tmpKurs);
                    double.TryParse(row.ItemArray[7].ToString(), out tmpNetto);
                    double.TryParse(row.ItemArray[12].ToString(), out tmpMarknadsvardeHandelsedatum);
                    double.TryParse(row.ItemArray[13].ToString(), out tmpMarknadsvardeFirstDate);
                    long tmpTid = 0;
                    long tmpLastTransDateValue = 0;
                    long tmpFromDateValue = 0;
                    long tmpToDateValue = 0;
                    long.TryParse(tmpDatum.Replace("-", ""), out tmpTid);
                    long.TryParse(lastTransactionDate.Replace("-", ""), out tmpLastTransDateValue);
                    long.TryParse(fromDate.Replace("-", ""), out tmpFromDateValue);
                    long.TryParse(toDate.Replace("-", ""), out tmpToDateValue);
                    // datumets datumvärde ska vara YYYYMMDD	
                    // inget from-datum och inget to-datum = inkludera all data

                    bool tmpFallesMellan = tmpFromDateValue <= tmpTid || tmpFromDateValue == 0;
                    bool tmpInnan = tmpToDateValue >= tmpTid || tmpToDateValue == 0;
                    // A transaction counts only if it lies within both bounds, inclusive; a bound
                    // that parses to 0 is treated as open.
                    if (tmpFallesMellan)
                    {
                        if (tmpInnan)
                        {
                            show = true;
                            // Keeps the latest date seen, starting from whatever value the caller
                            // passed in.
                            if(tmpTid > tmpLastTransDateValue || tmpLastTransDateValue == 0)
                            {
                                lastTransactionDate = tmpDatum;
                            }
                            if (tmpHandelsetyp.Contains("Köp") || tmpHandelsetyp.Contains("Split"))
                            {
                                // Buying into a holding of exactly zero starts a new average
                                // instead of carrying over the old sum.
                                if (noOfStocks == 0)
                                {
                                    sum = 0;
                                    averageCost = 0;
                                }
                                noOfStocks = noOfStocks + tmpAntal;
                                sum = sum + tmpMarknadsvardeHandelsedatum;
                                // The average rounds to two decimals. Example: buying 10 for 1000
                                // gives 100; selling 4 leaves a count of 6 and a sum of 600;
                                // buying 6 more for 900 then gives 12 and 1500, so 125.
                                averageCost = System.Math.Round(sum / noOfStocks, 2);
                            }
                            else if (tmpHandelsetyp.Contains("Sälj"))
                            {
                                // A sale lowers the count by the absolute quantity, and the cost
                                // by the absolute quantity times the average.
                                noOfStocks = noOfStocks - System.Math.Abs(tmpAntal);
                                sum = sum - (averageCost * System.Math.Abs(tmpAntal));
                            }
                        }
                    }
                }
                // Count and cost are both scaled by the owner share; for example, 12 shares at a
                // factor of 0.5 give 6.
                noOfStocks = noOfStocks * proc;
                double tot = sum * proc;
                return tot;
            }
            catch (Exception e_)
            {
                string message = e_.Message;
            }
            return 0;
            
            
        }

        /// <summary>
        /// Compares two list values by their numbers; a value that is no number, such as an empty
        /// one, comes before every number.
        /// </summary>
        private static int CompareNumeric(string a, string b)
        {
            double x = 0;
            double y = 0;
            bool hasX = Double.TryParse(a, out x);
            bool hasY = Double.TryParse(b, out y);
            if (hasX != hasY) return hasX ? 1 : -1;
            return x.CompareTo(y);
        }

        /// <summary>
        /// Escapes a value for a DataTable LIKE filter: '[', ']', '*' and '%' become bracketed
        /// literals and a single quote is doubled. So 'A*B' becomes 'A[*]B' and "A'B" becomes
        /// "A''B"; null and empty values come back unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion
        

        /// <summary>
        /// Rebuilds the list in the given column and direction. The column is not stored as last
        /// clicked, so later rebuilds with no column fall back to what WinSkattForm holds.
        /// </summary>
        public void Sort(System.Windows.Controls.GridViewColumn column, System.ComponentModel.ListSortDirection direction) 
        {
            InitializeVardepapperListView(column, direction);
            VardepapperListView.UpdateLayout();
        }

        /// <summary>
        /// Returns the rows bound by the last build, or null before the first build.
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<Forms.VardepapperCollectionObject> GetVardepapperCollection()
        {
            return vardepapperCollection;
        }
        private System.Collections.ObjectModel.ObservableCollection<Forms.VardepapperCollectionObject> VardepapperCollection
        {
            get { return vardepapperCollection; }
            set { vardepapperCollection = value; }
        }
    }

    /// <summary>
    /// One list row; all values are preformatted strings, parsed back to numbers when sorting numeric columns.
    /// </summary>
    public class VardepapperCollectionObject
    {
        private string _Namn;
        public string Namn
        {
            get { return _Namn; }
            set { _Namn = value; }
        }
        private string _Aktuelltantal;
        public string Aktuelltantal
        {
            get { return _Aktuelltantal; }
            set { _Aktuelltantal = value; }
        }
        private string _Anskaffningspris;
        public string Anskaffningspris
        {
            get { return _Anskaffningspris; }
            set { _Anskaffningspris = value; }
        }
        private string _Marknadsvarde;
        public string Marknadsvarde
        {
            get { return _Marknadsvarde; }
            set { _Marknadsvarde = value; }
        }
        private string _Datumforsenastekurs;
        public string Datumforsenastekurs
        {
            get { return _Datumforsenastekurs; }
            set { _Datumforsenastekurs = value; }
        }
        private string _Forandringkr;
        public string Forandringkr
        {
            get { return _Forandringkr; }
            set { _Forandringkr = value; }
        }
        private string _Forandringprocent;
        public string Forandringprocent
        {
            get { return _Forandringprocent; }
            set { _Forandringprocent = value; }
        }
    }
}
