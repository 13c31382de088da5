/*
 * Page 1 of the R3P4 worksheet, built on the shared P_R3P4 calculations. On opening it sets the
 * page barcode and copies the from and to parts of RakenAr into the opening-year fields on this
 * page and the closing-year fields kept in the base class, then runs SumAll. Edits to the fields
 * SumAll reads rerun it, and the previous closing date is checked.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

using CoreMainForm;
using CoreFormModel;
using CoreTableModel;
using CoreInfo;
using CoreConversionManager;
using CoreImportExport;
using CoreBotManager;
using CoreCommonTypes;
using CorePrintEngine;
using CoreSharedResources.Dialogs;
using CoreUtilities;

using WinSkattMainClass;
using CommonWinSkattFunctions;

namespace Forms {
	public class P_R3P4_1 : P_R3P4 {
		private const long bar2FieldNo = 194000799;
		private const long borjadRakenarFromFieldNo = 194000002;
		private const long borjadRekarnarTomFieldNo = 194000003;
		private const long foregaendeBokslutsdatumFieldNo = 194000012;

		public P_R3P4_1( long pageNo, long multNo )
			: base( pageNo, multNo ) {

		}

		public override int PreProcessForm() {
			base.PreProcessForm();

			// The barcode is looked up for form R3P4, page "1".
			SetField( bar2FieldNo, ApplicationInfo.FormInfo.GetWorkSheetBarCode( ( long )WSForms.R3P4, "1" ) );

			// RakenAr is read as "from-tom"; with no '-' in it, only the from-fields are set. An empty
			// value leaves the date fields as they are.
			if ( WinSkattMain.Instance.AppData.RakenAr.Length != 0 ) {
				string[] tmpAr = WinSkattMain.Instance.AppData.RakenAr.Split(new char[] { '-' });

				SetField(borjadRakenarFromFieldNo, tmpAr[0]);
				if ( tmpAr.Length > 1 )
					SetField(borjadRekarnarTomFieldNo, tmpAr[1]);
				SetField(avslutadRakenarFromFieldNo, tmpAr[0]);
				if ( tmpAr.Length > 1 )
					SetField(avslutadRekarnarTomFieldNo, tmpAr[1]);
			}

			// Runs once on opening, so the two totals and their colour are current before any
			// edit.
			SumAll();

			return 0;
		}

		public override int PostProcessForm() {
			base.PostProcessForm();

			return 0;
		}

		public override int ProcessControl( long controlNo ) {
			base.ProcessControl( controlNo );

			switch ( controlNo ) {
				case foregaendeBokslutsdatumFieldNo:
					// The date check uses the 0 option.
					CheckDate( controlNo, 0 );
					break;
				// Covers each field in SumAll's ranges (194000020–025, 030–034, 080–084) plus the
				// single fields it adds, so every input to either total triggers a re-sum.
				case avskriven60ArListFieldNo:
				case avskriven60ArListFieldNo + 1:
				case avskriven60ArListFieldNo + 2:
				case avskriven60ArListFieldNo + 3:
				case avskriven60ArListFieldNo + 4:
				case avskriven25ArListFieldNo:
				case avskriven20ArListFieldNo:
				case avskriven20ArListFieldNo + 1:
				case avskriven20ArListFieldNo + 2:
				case avskriven20ArListFieldNo + 3:
				case avskriven5ArListFieldNo:
				case snittvardeFieldNo:
				case kapitalvinstFaabFieldNo:
				case kapitalvinstKapitalforsakFieldNo:
				case ivareraknatUnderskottFonderatFieldNo:
				case ivareraknatUnderskottFieldNo:
				case intakterFAAB:
				case intakterFAAB + 1:
				case intakterFAAB + 2:
				case intakterFAAB + 3:
				case intakterFAABList:
					SumAll();
					break;
			}

			return 0;
		}

		public override int ProcessRightMouseButtonDown( long controlNo, long choice ) {
			ProcessButtonClicked( controlNo );

			return 0;
		}
	}
}
