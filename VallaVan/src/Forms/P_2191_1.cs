/*
 * Runs a worksheet page with ten rows. Each row takes two entered values and stores their
 * difference in one of two result fields. The result columns are totalled into two sum fields, and
 * linked N3B forms are re-summed when a total changes. On opening, the page sets its tax-year
 * field and decides whether two link fields to form N3B are usable. Clicking one of those link
 * fields opens N3B at a fixed page.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

using CoreMainForm;
using CoreFormModel;
using CoreTableModel;
using CoreImportExport;
using CoreBotManager;
using CoreCommonTypes;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using CorePrintEngine;

using WinSkattMainClass;
using CommonWinSkattFunctions;

namespace Forms {
	public class P_2191_1 : WinSkattFormWorksheet {
		/// <summary>
		/// Passed to SetBeskattningsAr with false each time PreProcessForm runs.
		/// </summary>
		private const long beskattningsArFieldNo = 198000010;
		/// <summary>
		/// The two link fields; ProcessLeftButtonClicked matches the same numbers as literals.
		/// </summary>
		private const long varde1FieldNo = 198000900;
		private const long varde2FieldNo = 198000901;

		/// <summary>
		/// Each row takes four consecutive numbers: the entered values at start and start+1, and
		/// the results ProcessControl writes at start+2 and start+3. The start values here run
		/// 198000032, 042 … 122 in steps of 10.
		/// </summary>
		private const long skatteAr1FieldNo = 198000032;
		private const long kvarstammandeAr1FieldNo = 198000033;
		private const long skatteAr2FieldNo = 198000042;
		private const long kvarstammandeAr2FieldNo = 198000043;
		private const long skatteAr3FieldNo = 198000052;
		private const long kvarstammandeAr3FieldNo = 198000053;
		private const long skatteAr4FieldNo = 198000062;
		private const long kvarstammandeAr4FieldNo = 198000063;
		private const long skatteAr5FieldNo = 198000072;
		private const long kvarstammandeAr5FieldNo = 198000073;
		private const long skatteAr6FieldNo = 198000082;
		private const long kvarstammandeAr6FieldNo = 198000083;
		private const long skatteAr7FieldNo = 198000092;
		private const long kvarstammandeAr7FieldNo = 198000093;
		private const long skatteAr8FieldNo = 198000102;
		private const long kvarstammandeAr8FieldNo = 198000103;
		private const long skatteAr9FieldNo = 198000112;
		private const long kvarstammandeAr9FieldNo = 198000113;
		private const long skatteAr10FieldNo = 198000122;
		private const long kvarstammandeAr10FieldNo = 198000123;

		private const long summaSkatteVardeFieldNo = 198000154;
		private const long summaKvarstammandeFieldNo = 198000155;

		/// <summary>
		/// Holds start+2 of every row, totalled into summaSkatteVardeFieldNo by SumAll.
		/// </summary>
		private static readonly long[] skattevardeFieldNoArray = new long[] {
			198000034, 198000044, 198000054, 198000064, 198000074,
			198000084, 198000094, 198000104, 198000114, 198000124 };
		/// <summary>
		/// Holds start+3 of every row, totalled into summaKvarstammandeFieldNo by SumAll.
		/// </summary>
		private static readonly long[] kvarstammandeFieldNoArray = new long[] {
			198000035, 198000045, 198000055, 198000065, 198000075,
			198000085, 198000095, 198000105, 198000115, 198000125 };

		public P_2191_1( long pageNo, long multNo )
			: base( pageNo, multNo ) {

		}

		public override int PreProcessForm() {
			base.PreProcessForm();

			SetBeskattningsAr( beskattningsArFieldNo, false );

			// The links are enabled only when the main form is N3B or 0; for any other main form
			// they are disabled and get no link text.
			if ( GetMainForm( null ) == ( long )WSForms.N3B ||
				GetMainForm( null ) == 0 ) {
				EnableControls( true, varde1FieldNo, varde2FieldNo );
				SetHyperlinkText( varde1FieldNo, "7.2" );
				SetHyperlinkText( varde2FieldNo, "8.1" );
			} else {
				EnableControls( false, varde1FieldNo, varde2FieldNo );
			}

			return 0;
		}

		public override int PostProcessForm() {
			base.PostProcessForm();

			return 0;
		}

		public override int ProcessControl( long controlNo ) {
			base.ProcessControl( controlNo );

			// Maps both entered fields of a row to that row's start number. It stays 0 for any
			// other control, which skips the recalculation and SumAll.
			long radFieldNo = 0;
			switch ( controlNo ) {
				case skatteAr1FieldNo:
				case kvarstammandeAr1FieldNo:
					radFieldNo = skatteAr1FieldNo;
					break;
				case skatteAr2FieldNo:
				case kvarstammandeAr2FieldNo:
					radFieldNo = skatteAr2FieldNo;
					break;
				case skatteAr3FieldNo:
				case kvarstammandeAr3FieldNo:
					radFieldNo = skatteAr3FieldNo;
					break;
				case skatteAr4FieldNo:
				case kvarstammandeAr4FieldNo:
					radFieldNo = skatteAr4FieldNo;
					break;
				case skatteAr5FieldNo:
				case kvarstammandeAr5FieldNo:
					radFieldNo = skatteAr5FieldNo;
					break;
				case skatteAr6FieldNo:
				case kvarstammandeAr6FieldNo:
					radFieldNo = skatteAr6FieldNo;
					break;
				case skatteAr7FieldNo:
				case kvarstammandeAr7FieldNo:
					radFieldNo = skatteAr7FieldNo;
					break;
				case skatteAr8FieldNo:
				case kvarstammandeAr8FieldNo:
					radFieldNo = skatteAr8FieldNo;
					break;
				case skatteAr9FieldNo:
				case kvarstammandeAr9FieldNo:
					radFieldNo = skatteAr9FieldNo;
					break;
				case skatteAr10FieldNo:
				case kvarstammandeAr10FieldNo:
					radFieldNo = skatteAr10FieldNo;
					break;
			}

			if ( radFieldNo != 0 ) {
				// For 5000 and 3000 the diff is 2000: start+2 gets 2000 and start+3 gets 0. For
				// 1000 and 1500 it is -500: start+2 gets 0 and start+3 gets 500. Equal values give
				// 0 in both.
				double diff = GetField( radFieldNo ) - GetField( radFieldNo + 1 );
				if ( diff > 0 ) {
					SetField( radFieldNo + 2, diff );
					SetField( radFieldNo + 3, 0 );
				} else {
					SetField( radFieldNo + 2, 0 );
					SetField( radFieldNo + 3, CTMath.AbsValue( diff ) );
				}
				// Row results feed the two totals, so every row edit re-sums them.
				SumAll();
			}

			return 0;
		}

		public override int ProcessRightMouseButtonDown( long controlNo, long choice ) {
			// A right click is handled as a button click; choice is not used.
			ProcessButtonClicked( controlNo );

			return 0;
		}

		public override int ProcessLeftButtonClicked( long controlNo ) {

			switch ( controlNo ) {
				case 198000900:
				case 198000901:
					// 198000900 opens N3B at 102000040 and 198000901 opens it at 102000050, after
					// conversion by ControlNoToFieldNo.
					long BLankettPage = 0;
					if ( controlNo == 198000900 ) {
						BLankettPage = 102000040;
					} else {
						BLankettPage = 102000050;
					}

					WinSkattMain.Instance.ShowForm( ( long )WSForms.N3B, 0, MainForm.ControlNoToFieldNo( BLankettPage ), 1 );
					break;
			}

			return 0;
		}

		public override void SumAll() {
			/*
		 * Summering skattevarde och kvarstammande.
		 */
			double origSkattevarde = GetField(summaSkatteVardeFieldNo);
			double origKvarstammande = GetField(summaKvarstammandeFieldNo);

			SetField(summaSkatteVardeFieldNo, SumFields(skattevardeFieldNoArray));
			SetField(summaKvarstammandeFieldNo, SumFields(kvarstammandeFieldNoArray));

			if ((origSkattevarde != GetField(summaSkatteVardeFieldNo)) || (origKvarstammande != GetField(summaKvarstammandeFieldNo))) {
				// 198 matches the leading digits of this page's field numbers.
				SumLinkedForms((long)WSForms.N3B, 198, false);
			}
		}
	}
}
