/*
 * Works out the figures for a sale of shares, reading both the dates and the amounts from the
 * active company's FaabForandring and FaabUtdelningsBerakning tables. When the callMe field is
 * set, the sale date comes from a combo box built from that table's sale rows. Each item's tag
 * carries the sold count, the shares held before it and a running amount, and choosing an item
 * fills the sold-value and share fields from the tag. When callMe is not set, those fields are
 * typed in and the date is only checked. Every ProcessControl call ends in Sum, which derives the
 * rest of the page in one fixed chain of field-to-field formulas.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Windows.Controls.Primitives;

using CoreMainForm;
using CoreFormModel;
using CoreTableModel;
using CommonWinSkattFunctions;
using WinSkattMainClass;
using CoreCommonTypes;
using CorePrintEngine;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using Dialogs = CoreSharedResources.Dialogs;
using CoreBotManager;
using CoreUtilities;
using CoreImportExport;

namespace Forms {
	public class P_KAPITALVINSTFAABNY_1 : WinSkattFormWorksheet {
		#region Field Numbers
		private const long fsgFieldNo = 787000001;
		private const long overlatelsevardeFieldNo = 787000002;
		private const long andelarFieldNo = 787000003;
		private const long kapitalunderlagFieldNo = 787000004;
		private const long kapitalkravetFieldNo = 787000005;
		private const long sumOmkostnadernaScFieldNo = 787000006;
		private const long foregaendeAgaReduceratBeloppFieldNo = 787000007;
		private const long reduceradInkomstFieldNo = 787000008;
		private const long omkostnadOverlatelsenFieldNo = 787000009;
		private const long varavSmaforetagLagreTaxFieldNo = 787000010;
		private const long forlustTillDelningFieldNo = 787000011;
		private const long varavSmaforetagLagreTaxPosFieldNo = 787000012;
		private const long delaUnderskottFieldNo = 787000013;
		private const long kvarValueEfterTillforningFieldNo = 787000014;
		private const long kvarValueEfterTillforningKapitalkravetFieldNo = 787000015;
		private const long inkomstRorBeloppFieldNo = 787000016;
		private const long okningKapPlacFieldNo = 787000020;
		private const long okningKapkravFieldNo = 787000021;
		private const long manadsbelppFieldNo = 787000022;
		private const long omkostnadNyKapAvdrForManFieldNo = 787000023;
		private const long andelarAndraInkomsttagarFieldNo = 787000024;
		private const long omkostnadNyKapAvdrForSarskInkFieldNo = 787000025;
		private const long avdely2FieldNo = 787000026;
		private const long ejFormogetBeloopFieldNo = 787000027;
		private const long omkostnadNyKapAvdrForAndraFieldNo = 787000028;
		/// <summary>
		/// Switches the page between list mode (set: fields filled from the tables and disabled)
		/// and manual entry (not set).
		/// </summary>
		private const long callMeFieldNo = 787000900;
		#endregion
		#region Private Members
		private DataTable handelser;
		private DataTable utdelningsberakning;
		private ComboBox cbFsg;
		/// <summary>
		/// Index of the last chosen sale, kept across list rebuilds; -1 means none.
		/// </summary>
		private int cbIndex = -1;
		/// <summary>
		/// Sum of column 5 over the rows listed as choices, rebuilt with the list. Sum compares it
		/// with the computed kapitalkravet amount.
		/// </summary>
		private double omkostnadThisYear;
		#endregion
		#region Constructors
		public P_KAPITALVINSTFAABNY_1( long pageNo, long multNo )
			: base( pageNo, multNo ) {
		}
		#endregion

		#region Methods
		public override int PreProcessForm() {
			base.PreProcessForm();

			cbFsg = GetControlObject(fsgFieldNo) as ComboBox;

			handelser = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable( "FaabForandring" );

			DataView dv = handelser.DefaultView;
			dv.Sort = "Datum ASC";
			// ToTable copies the rows in date order, so the running totals below build up in time
			// order.
			handelser = dv.ToTable();

			// Only rows with InkAr 2014 are read; when several match, the last one wins.
			utdelningsberakning = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable( "FaabUtdelningsBerakning" );

			// The combo box is loaded from callMe only after the tables are in place; the fsg call
			// comes first, while cbFsg is still empty, and callMe reads the saved sale once the
			// list is built.
			ProcessControl( fsgFieldNo );
			ProcessControl( callMeFieldNo );

			return 0;
		}

		public override int PostProcessForm() {
			base.PostProcessForm();
			return 0;
		}

		public override int ProcessControl( long controlNo ) {
			base.ProcessControl( controlNo );

			switch ( controlNo ) {
				case callMeFieldNo:
					if ( IsXSet( callMeFieldNo ) ) {
						// The saved sale is kept to be chosen again from the rebuilt list.
						string savedFsg = GetXField( fsgFieldNo );
						// Clearing happens before the rebuild so that a list with no match leaves
						// these fields at 0.
						SetField( fsgFieldNo, 0 );
						SetField( overlatelsevardeFieldNo, 0 );
						SetField( andelarFieldNo, 0 );
						SetField( kapitalunderlagFieldNo, 0 );
						SetField( kapitalkravetFieldNo, 0 );
						SetField( omkostnadOverlatelsenFieldNo, 0 );
						omkostnadThisYear = 0;
						EnableControls( false, overlatelsevardeFieldNo, andelarFieldNo, kapitalunderlagFieldNo, kapitalkravetFieldNo, omkostnadOverlatelsenFieldNo );

						// An index is taken only from an actual selection, so an index already
						// held survives a rebuild that starts with nothing selected.
						if ( cbFsg.SelectedIndex != -1 ) {
							cbIndex = cbFsg.SelectedIndex;
						}

						cbFsg.IsEditable = false;
						cbFsg.Items.Clear();

						double tmpAndelar = 0;
						double tmpKapitalunderlag = 0;

						for ( int i = 0; i < handelser.Rows.Count; i++ ) {
							DataRow dr = handelser.Rows[i];

							// Dated purchases (positive count) are added before the row is checked
							// as a sale. Rows without a date are never counted and never listed.
							if ( ( dr[2].ToString() != "" ) && ( Convert.ToDouble( dr[3] ) > 0 ) ) {
								tmpAndelar += Convert.ToDouble( dr[3] );
								tmpKapitalunderlag += ( double )dr[5];
							}
							string fsg = dr[1].ToString();

							string datum = "";
							if ( dr[2].ToString() != "" ) {
								datum = Date.ConvertDateToYear( dr[2].ToString().Replace( "-", "" ) );
							}

							// Only negative (sold) rows dated 2014 that are not gifts or
							// inheritances become choices. The tag stores the count, the shares
							// held before the sale and the running amount, separated by '¤'. Every
							// dated negative row is then added to the totals.
							if ( ( datum == "2014" ) && ( Convert.ToDouble( dr[3] ) < 0 ) && ( fsg != "Gåva/arv (-)" ) ) {
								var cbItem = new ComboBoxItem();
								cbItem.Tag = dr[3].ToString() + "¤" + tmpAndelar.ToString() + "¤" + tmpKapitalunderlag.ToString();
								cbItem.Content = dr[2].ToString();
								cbFsg.Items.Add( cbItem );
								if ( cbIndex == -1 && dr[2].ToString() == savedFsg ) {
									cbIndex = cbFsg.Items.Count - 1;
								}
								// Column 5 of the listed sales gathers into omkostnadThisYear,
								// which Sum uses as a floor for kapitalkravet.
								omkostnadThisYear += ( double )dr[5];
							}
							if ( ( dr[2].ToString() != "" ) && ( Convert.ToDouble( dr[3] ) < 0 ) ) {
								tmpAndelar += Convert.ToDouble( dr[3] );
								tmpKapitalunderlag += ( double )dr[5];
							}
						}

						// If the rebuilt list is shorter, the restored index may not select any
						// item. With no earlier index the saved sale is chosen. A chosen sale is
						// stored in the fsg field again and its values are read back.
						cbFsg.SelectedIndex = cbIndex;
						if ( cbFsg.SelectedItem != null ) {
							SetField( fsgFieldNo, ( cbFsg.SelectedItem as ComboBoxItem ).Content.ToString() );
							// Re-runs the fsg case so the sold value, shares and capital base are
							// filled from the chosen item.
							ProcessControl( fsgFieldNo );
						}
					} else {
						EnableControls( true, overlatelsevardeFieldNo, andelarFieldNo, kapitalunderlagFieldNo, kapitalkravetFieldNo, omkostnadOverlatelsenFieldNo );
						cbFsg.IsEditable = true;
						cbFsg.Text = "";
						// The index is taken before the list is emptied, so switching back to list
						// mode can restore it.
						cbIndex = cbFsg.SelectedIndex;
						cbFsg.Items.Clear();
					}
					break;
				case fsgFieldNo:
					if ( IsXSet( callMeFieldNo ) ) {
						if ( cbFsg.SelectedItem != null ) {
							ComboBoxItem item = cbFsg.SelectedItem as ComboBoxItem;
							string[] delimiters = new string[] { "¤" };
							string[] result = item.Tag.ToString().Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
							// The sold count is negative in the table, so its absolute value is
							// used as the sold amount.
							SetField( overlatelsevardeFieldNo, CTMath.AbsValue( FormatString.StringToDouble( result[0].Trim() ) ) );
							SetField( andelarFieldNo, FormatString.StringToDouble( result[1].Trim() ) );

							DataRow[] rows = utdelningsberakning.Select("InkAr LIKE '2014'" );
							foreach ( DataRow row in rows ) {
								// Only the last matching row's column 10 remains. With no match,
								// kapitalunderlag keeps its earlier value.
								SetField( kapitalunderlagFieldNo, ( double )row[10] );
							}
						}
					} else {
						if ( GetXField( fsgFieldNo ) != "" ) {
							// The typed date is rewritten with hyphens. An invalid date only
							// raises a message and is kept.
							SetField( fsgFieldNo, Date.DateWithHyphen( GetXField( fsgFieldNo ) ) );
							if ( !Date.IsValidDate( GetXField( fsgFieldNo ) ) ) {
								Dialogs.QuickMessage.Show( "Felaktigt datum angett!", Dialogs.QuickMessage.Image.Error );
							}
						}
					}
					break;
			}

			// Sum runs after every control, in both modes.
			Sum();
			return 0;
		}

		private void Sum() {
			// Because andelar must be nonzero, the share ratio below can never divide by zero.
			if ( IsXSet( callMeFieldNo ) && cbFsg.SelectedItem != null && GetField( andelarFieldNo ) != 0 ) {
				ComboBoxItem item = cbFsg.SelectedItem as ComboBoxItem;
				string[] delimiters = new string[] { "¤" };
				string[] result = item.Tag.ToString().Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

				// The running amount is scaled by the part sold. With 100000 in the tag, 50 shares
				// sold and 200 held, 100000 × 50 / 200 = 25000.
				SetField(omkostnadOverlatelsenFieldNo, (FormatString.StringToDouble(result[2].Trim()) * (CTMath.AbsValue(GetField(overlatelsevardeFieldNo)) / GetField(andelarFieldNo))));

				DataRow[] rows = utdelningsberakning.Select("InkAr LIKE '2014'" );
				double tmpKapItg = 0;
				double tmpKapKrav = 0;
				// As in the fsg case, only the last 2014 row's columns 3 and 20 remain.
				foreach ( DataRow row in rows ) {
					tmpKapItg = (double)row[3];
					tmpKapKrav = (double)row[20];
				}
				double omkostTemp = CTMath.MaxValue(tmpKapItg, tmpKapKrav) * (CTMath.AbsValue(GetField(overlatelsevardeFieldNo)) / GetField(andelarFieldNo));
				// If the scaled amount is not above omkostnadThisYear, kapitalkravet keeps its
				// existing value.
				if (omkostTemp > omkostnadThisYear) {
					SetField(kapitalkravetFieldNo, omkostTemp);
				}
			}

			// For example, reduceradInkomst 100000 and omkostnadOverlatelsen 20000 give
			// varavSmaforetag 80000. A kapitalunderlag of 30000 then gives delaUnderskott -30000
			// and a remainder of 50000. With sumOmkostnaderna 10000 the next cut is -10000, which
			// leaves inkomstRorBelopp at 40000.
			SetField( sumOmkostnadernaScFieldNo, CTMath.PosValue( GetField( kapitalkravetFieldNo ) - GetField( omkostnadOverlatelsenFieldNo ) ) );
			SetField( varavSmaforetagLagreTaxFieldNo, GetField( reduceradInkomstFieldNo ) - GetField( omkostnadOverlatelsenFieldNo ) );
			TextBox tv = GetControlObject(forlustTillDelningFieldNo) as TextBox;
			if ( GetField( varavSmaforetagLagreTaxFieldNo ) < 0 ) {
				tv.Visibility = Visibility.Visible;
				// A varavSmaforetag of -9000 shows the text with 6000, that is 9000 × 2 / 3,
				// rounded.
				SetField( forlustTillDelningFieldNo, "Kvoterad förlust 2/3 blir " + CTMath.Round( CTMath.AbsValue( GetField( varavSmaforetagLagreTaxFieldNo ) ) * 2 / 3 ) );
			} else {
				tv.Visibility = Visibility.Collapsed;
			}
			SetField( varavSmaforetagLagreTaxPosFieldNo, CTMath.PosValue( GetField( varavSmaforetagLagreTaxFieldNo ) ) );
			// Written as a negative figure, so adding it below reduces the positive remainder.
			SetField( delaUnderskottFieldNo, -1 * CTMath.MinValue( GetField( kapitalunderlagFieldNo ), GetField( varavSmaforetagLagreTaxPosFieldNo ) ) );
			SetField( kvarValueEfterTillforningFieldNo, CTMath.PosValue( GetField( varavSmaforetagLagreTaxPosFieldNo ) + GetField( delaUnderskottFieldNo ) ) );
			SetField( kvarValueEfterTillforningKapitalkravetFieldNo, -1 * CTMath.MinValue( GetField( sumOmkostnadernaScFieldNo ), GetField( kvarValueEfterTillforningFieldNo ) ) );
			SetField( inkomstRorBeloppFieldNo, GetField( kvarValueEfterTillforningFieldNo ) + GetField( kvarValueEfterTillforningKapitalkravetFieldNo ) );
			// The two increases are the two reductions above, turned positive again.
			SetField( okningKapPlacFieldNo, -1 * GetField( delaUnderskottFieldNo ) );
			SetField( okningKapkravFieldNo, -1 * GetField( kvarValueEfterTillforningKapitalkravetFieldNo ) );
			// Caps the amount at the smaller of inkomstRorBelopp and 5690000 less
			// foregaendeAgaReduceratBelopp, taken through PosValue. With 40000 and nothing
			// earlier, the result is 40000.
			SetField( manadsbelppFieldNo, CTMath.MinValue( GetField( inkomstRorBeloppFieldNo ), CTMath.MinValue( 5690000, CTMath.PosValue( 5690000 - GetField( foregaendeAgaReduceratBeloppFieldNo ) ) ) ) );
			SetField( ejFormogetBeloopFieldNo, CTMath.PosValue( GetField( inkomstRorBeloppFieldNo ) - GetField( manadsbelppFieldNo ) ) );
			// Continuing the example: 30000 × 0.2 = 6000, (10000 + 0) × 0.3 = 3000, and with
			// avdely2 at 25, 40000 × 25 / 100 = 10000. The total is 19000.
			SetField( omkostnadNyKapAvdrForManFieldNo, CTMath.RoundDown( GetField( okningKapPlacFieldNo ) * 0.2 ) );
			SetField( omkostnadNyKapAvdrForSarskInkFieldNo, CTMath.Round( GetField( manadsbelppFieldNo ) * ( GetField( avdely2FieldNo ) / 100 ) ) );
			SetField( andelarAndraInkomsttagarFieldNo, CTMath.RoundDown( ( GetField( okningKapkravFieldNo ) + GetField( ejFormogetBeloopFieldNo ) ) * 0.3 ) );
			SetField( omkostnadNyKapAvdrForAndraFieldNo, GetField( omkostnadNyKapAvdrForManFieldNo ) + GetField( andelarAndraInkomsttagarFieldNo ) + GetField( omkostnadNyKapAvdrForSarskInkFieldNo ) );
		}

		public override int ProcessRightMouseButtonDown( long controlNo, long choice ) {
			ProcessButtonClicked( controlNo );

			return 0;
		}
		#endregion

	}
}
