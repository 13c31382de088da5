/*
 * Computes a capital-gain worksheet from the active company's change and dividend tables. A
 * checkbox picks the mode: checked, it turns the dated sales into a locked drop-down whose items
 * hold the holding totals just before each sale; unchecked, the date is typed in freely. Choosing
 * a sale fills the amount, holding and base fields. After every control change, Sum works out the
 * proportional base, gain, loss, capped part and tax.
 */
using System;
using CoreCommonTypes;
using CoreMainForm;
using CoreFormModel;
using CoreMain;
using System.Data;
using System.Windows.Controls;
using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreInfo;
using CoreTableModel;
using CoreSharedResources.Dialogs;

namespace Forms
{
    public class P_KAPITALVINSTFAAB_1 : WinSkattFormWorksheet
    {
        #region Variables

        /// <summary>
        /// A copy of the change table, sorted by Datum ascending, so the running totals follow the
        /// date order.
        /// </summary>
        private DataTable handelser;
        private DataTable utdelningsberakning;
        private ComboBox cbFsg;
        /// <summary>
        /// The last chosen list position is kept across list rebuilds; -1 means none.
        /// </summary>
        private int cbIndex = -1;
        /// <summary>
        /// The sum of column 5 over this year's sale rows, rebuilt with the list. Sum compares
        /// against it before overwriting field 786000005.
        /// </summary>
        private Double omkostnadThisYear;

        #endregion Variables

        //================================================================//
        #region Constructor
        /// <summary>
        /// Constructor catches default data
        /// </summary>
        public P_KAPITALVINSTFAAB_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }
        #endregion Constructor
        //================================================================//
        #region public override int PreProcessForm()
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // The date/sale field is the combo box itself; both modes work on this object.
            cbFsg = GetControlObject(786000001, null) as ComboBox;

            handelser = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable("FaabForandring");
            DataView dv = handelser.DefaultView;
            dv.Sort = "Datum ASC";
            // ToTable makes a new sorted table, so later row indexes follow date order and not the
            // stored order.
            handelser = dv.ToTable();

            utdelningsberakning = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable("FaabUtdelningsBerakning");

            // Field 786000001 runs before 786000900. The second call rebuilds the list and, if a
            // sale is selected, runs 786000001 again.
            ProcessControl(786000001);
            ProcessControl(786000900);

            return 0;
        }
        #endregion
        //================================================================//
        #region public override int PostProcessForm()
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }
        #endregion
        //================================================================//
        #region public override int ProcessControl(long controlNo)
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            switch (controlNo)
            {
                case 786000001:

                    // In sale mode the values come from the selected item's Tag. With nothing
                    // selected, the fields keep the zeros written when the list was built.
                    if (IsXSet(786000900))
                    {
                        ComboBoxItem tmpCBI = null;

                        if (cbFsg.SelectedItem != null)
                        {
                            tmpCBI = cbFsg.SelectedItem as ComboBoxItem;                                        
                            char[] delimiter = new char[] { '¤' };
                            // The Tag is "amount¤holding¤base". Index 0 is the sale row's column
                            // 3, a negative amount; index 1 is the running column-3 total; index 2
                            // is the running column-5 total.
                            string[] arr = tmpCBI.Tag.ToString().Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                            SetField(786000002, FormatString.StringToDouble(arr[0].Trim()));
                            SetField(786000003, FormatString.StringToDouble(arr[1].Trim()));

                            // When several rows match, each one overwrites field 786000004, so the
                            // last matching row wins.
                            DataRow[] foundRows = utdelningsberakning.Select("InkAr LIKE '2013'");
                            foreach (DataRow dr in foundRows)
                            {
                                SetField(786000004, (Double)dr[10]);
                            }
                        }
                    }
                    else
                    {
                        if (GetXField(786000001, null) != "")
                        {
                            // In free mode the typed date is first rewritten with hyphens and then
                            // checked. An invalid date only shows a message and stays in the
                            // field.
                            SetField(786000001, Date.DateWithHyphen(GetXField(786000001, null)));
                            if (!Date.IsValidDate(GetXField(786000001, null)))
                                QuickMessage.Show("Felaktigt datum angett!", QuickMessage.Image.Error);
                        }
                    }

                    break;
                case 786000900:
                    if (IsXSet(786000900))
                    {
                        // Switching to sale mode zeroes the derived fields and the yearly cost,
                        // then locks them for editing. The sale saved in 786000001 is kept to be
                        // chosen again from the rebuilt list.
                        string savedSale = GetXField(786000001, null);
                        SetField(786000001, 0);
                        SetField(786000002, 0);
                        SetField(786000003, 0);
                        SetField(786000004, 0);
                        SetField(786000005, 0);
                        SetField(786000009, 0);
                        omkostnadThisYear = 0;

                        EnableControls(false, 786000002, 786000003,786000004,786000005,786000009);
                        // The position is saved only if something is selected, so a position kept
                        // from free mode is not lost.
                        if (cbFsg.SelectedIndex != -1)
                        {
                            cbIndex = cbFsg.SelectedIndex;
                        }
                        cbFsg.IsEditable = false;
                        cbFsg.Items.Clear();

                        Double FMV = 0;
                        Double FVP = 0;
                        // Dated rows with a positive amount are added before the sale check, and
                        // dated negative rows after it. A sale's Tag therefore holds the totals
                        // just before that sale. For example, rows +100 (base 10) and +50 (base
                        // 5), then a sale of -30, give the Tag "-30¤150¤15" and leave the totals
                        // at 120 and 20.
                        for (int i = 0; i < handelser.Rows.Count; i++)
                        {
                            DataRow dr = handelser.Rows[i];

                            if (dr[2].ToString() != "" && Convert.ToDouble(dr[3]) > 0) {
                                FMV += Convert.ToDouble(dr[3]);
                                FVP += (Double)dr[5];
                            }
                            string händelsetyp = dr[1].ToString();
                            string år = "";
                            if (dr[2].ToString() != "")
                            {
                                år = Date.ConvertDateToYear(dr[2].ToString().Replace("-", ""));

                            }

                            // Only dated negative rows of this year become list items. Rows of the
                            // "Gåva/arv (-)" type are left out of the list but still reduce the
                            // running totals below.
                            if (år == "2013" && Convert.ToDouble(dr[3]) < 0 && händelsetyp != "Gåva/arv (-)")
                            {
                                ComboBoxItem tmpCBI = new ComboBoxItem();
                                tmpCBI.Tag = dr[3] + "¤" + FMV + "¤" + FVP;
                                tmpCBI.Content = dr[2];
                                cbFsg.Items.Add(tmpCBI);
                                // If no position is remembered, the item whose date equals the
                                // sale saved before the reset is chosen.
                                if (cbIndex == -1 && dr[2].ToString() == savedSale)
                                    cbIndex = cbFsg.Items.Count - 1;
                                omkostnadThisYear += (Double)dr[5];
                            }
                            if (dr[2].ToString() != "" && Convert.ToDouble(dr[3]) < 0)
                            {
                                FMV += Convert.ToDouble(dr[3]);
                                FVP += (Double)dr[5];
                            }
                        }

                        // Restores the earlier index, or the saved sale. -1 leaves nothing
                        // selected. A chosen sale is stored in 786000001 again and its values
                        // are read back.
                        cbFsg.SelectedIndex = cbIndex;
                        // A matched sale writes its date back into the field and reruns the
                        // 786000001 branch, which fills the amount, holding and base fields.
                        if (cbFsg.SelectedItem != null)
                        {
                            SetField(786000001, (cbFsg.SelectedItem as ComboBoxItem).Content.ToString());
                            ProcessControl(786000001);
                        }
                    }
                    else
                    {
                        // Free mode unlocks the derived fields. The selected position is read
                        // before Items.Clear, so switching back to sale mode can restore it.
                        EnableControls(true, 786000002, 786000003, 786000004, 786000005, 786000009);
                        cbFsg.IsEditable = true;
                        cbFsg.Text = "";
                        cbIndex = cbFsg.SelectedIndex;
                        cbFsg.Items.Clear();
                    }
                    break;

                default:
                    break;
            }
            // Every control change ends with a full recalculation, including those from the
            // recursive calls above.
            Sum();
            return 0;
        }
        #endregion
        //================================================================//

        #region Summering

        private void Sum()
        {
            // The proportional part runs only in sale mode with a non-zero holding, which also
            // keeps the division below from dividing by zero.
            if (IsXSet(786000900))
            {
                if (cbFsg.SelectedItem != null && GetField(786000003)!=0)
                {
                    ComboBoxItem tmpCBI = cbFsg.SelectedItem as ComboBoxItem;
                    char[] delimiter = new char[] { '¤' };
                    string[] arr = tmpCBI.Tag.ToString().Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    // Base times the sold share. With the Tag "-30¤150¤15" and field 786000002 at
                    // -30, the result is 15 × 30 / 150 = 3.
                    SetField(786000009, (FormatString.StringToDouble(arr[2].Trim()) * (CTMath.AbsValue(GetField(786000002))/GetField(786000003))));
                    
                    
                    DataRow[] foundRows = utdelningsberakning.Select("InkAr LIKE '2013'");
                    double Y3 = 0;
                    double Y6 = 0;

                    foreach (DataRow dr in foundRows) {
                        // With several matching rows, only the last row's values are used.
                        Y3 = (Double)dr[3];//3.10
                        Y6 = (Double)dr[20];//7.2
                    }
                    // The larger of the two yearly values, scaled by the same sold share.
                    double FVPYear = CTMath.MaxValue(Y3,Y6) * (CTMath.AbsValue(GetField(786000002)) / GetField(786000003));
                    // The field is written only when the scaled amount exceeds this year's summed
                    // base. Otherwise 786000005 keeps its earlier value.
                    if (FVPYear > omkostnadThisYear)
                    {
                        SetField(786000005, FVPYear);//3.11
                    }
                }
            }
                // These steps run in both modes and never go below zero where PosValue is used.
                SetField(786000006, CTMath.PosValue(GetField(786000005) - GetField(786000009)));//3.13
                SetField(786000010, (GetField(786000008) - GetField(786000009)));//3.25
                TextBox tbMessage = (GetControlObject(786000011, null) as TextBox);

            
            // The message box is shown only for a negative result.
            if (GetField(786000010) < 0)
            {
                //Visa men endast om < 0
                tbMessage.Visibility = System.Windows.Visibility.Visible;
                // For example, -900 gives "… 2/3 blir 600".
                SetField(786000011, "Kvoterad förlust 2/3 blir " + CTMath.Round(CTMath.AbsValue(GetField(786000010)) * 2 / 3));
            }
            else
            {
                tbMessage.Visibility = System.Windows.Visibility.Hidden;
            }
                SetField(786000012, CTMath.PosValue(GetField(786000010)));//3.26
                SetField(786000013, -1 * (CTMath.MinValue(GetField(786000004), GetField(786000012))));//3.27
                SetField(786000014, CTMath.PosValue(GetField(786000012) + GetField(786000013)));//3.28
                SetField(786000015, -1 * (CTMath.MinValue(GetField(786000006), GetField(786000014))));//3.29
                SetField(786000016, GetField(786000014) + GetField(786000015)); //3.30
                SetField(786000020, (-1 * GetField(786000013))); //Överlåtelsevinstens förlusträkning.
                SetField(786000021, (-1 * GetField(786000015))); //FVP förlusträkning.
                // The capped part is the smallest of field 786000016, 5660000, and 5660000 minus
                // field 786000007 (floored at 0). With field 786000007 at 5000000, the cap is
                // 660000.
                SetField(786000022, CTMath.MinValue(GetField(786000016), CTMath.MinValue(5660000, CTMath.PosValue(5660000 - GetField(786000007))))); //3.32
                SetField(786000027, CTMath.PosValue(GetField(786000016) - GetField(786000022)));//3.34
                // 20% of the gain-side loss and 30% of the base loss plus the excess are rounded
                // down, while the rate-based amount below is rounded normally.
                SetField(786000023, CTMath.RoundDown(GetField(786000020) * 0.2)); //3.35
                SetField(786000025, CTMath.Round(GetField(786000022) * (GetField(786000026) / 100))); //3.38
                SetField(786000024, CTMath.RoundDown((GetField(786000021) + GetField(786000027)) * 0.3));//3.36
                // The last field adds the three tax amounts.
                SetField(786000028, (GetField(786000023) + GetField(786000024) + GetField(786000025)));//3.39
        }
                #endregion Summering
        //================================================================// 
        #region public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            ProcessButtonClicked(controlNo);
            switch (controlNo)
            {
                default:
                    break;
            }
            return 0;
        }
        #endregion
    }
}
