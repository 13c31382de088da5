/*
 * Page 2 of the R3P4 worksheet, on the shared P_R3P4 calculations. On opening it sets the page
 * barcode, fills the closing-year fields from RakenAr and puts the person number in a text field.
 * It then runs UpdatePage2 so the two result fields match the stored inputs. Later edits to any
 * field UpdatePage2 reads rerun it, and two periodisation fields also run UpdatePFond first.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

using CoreMainForm;
using CoreFormModel;
using CoreTableModel;
using CoreInfo;
using CoreCommonTypes;
using CoreBotManager;
using CoreImportExport;
using CoreSharedResources.Dialogs;
using CoreUtilities;

using WinSkattMainClass;
using CommonWinSkattFunctions;

namespace Forms {
	public class P_R3P4_2 : P_R3P4 {
		private const long bar3FieldNo = 194005799;
		private const long textrutaFieldNo = 194005010;

		public P_R3P4_2( long pageNo, long multNo )
			: base( pageNo, multNo ) {

		}

		public override int PreProcessForm() {
			base.PreProcessForm();

			// Same lookup as page 1 but for page "2".
			SetField( bar3FieldNo, ApplicationInfo.FormInfo.GetWorkSheetBarCode( ( long )WSForms.R3P4, "2" ) );

			// Only the closing-year fields are set here; the "from-tom" split is read as on
			// page 1.
			if ( WinSkattMain.Instance.AppData.RakenAr.Length != 0 ) {
				string[] tmpAr = WinSkattMain.Instance.AppData.RakenAr.Split(new char[] { '-' });
				SetField(avslutadRakenarFromFieldNo, tmpAr[0]);
				if ( tmpAr.Length > 1 )
					SetField(avslutadRekarnarTomFieldNo, tmpAr[1]);
			}
			// The text field takes the person number from BasInfo each time the page opens,
			// overwriting what was there.
			SetField(textrutaFieldNo, WinSkattMain.Instance.BasInfo.PersonNo);

			// Runs on opening, so the result fields and any linked re-sum reflect the loaded
			// values.
			UpdatePage2();
			return 0;
		}

		public override int PostProcessForm() {
			base.PostProcessForm();

			return 0;
		}

		public override int ProcessControl( long controlNo ) {
			base.ProcessControl( controlNo );

			switch ( controlNo ) {
				case resultatForeSarskildaPoster:
				// The paired labels and the +1 to +3 steps match the ranges UpdatePage2 passes to
				// GetLoopValues, such as 194005025–029.
				case overskjutandeFarlustArListFieldNo:
				case overskjutandeFarlustArListFieldNo2:
				case vidkommandeBesluttadeArListFieldNo:
				case vidkommandeBesluttadeArListFieldNo + 1:
				case vidkommandeBesluttadeArListFieldNo + 2:
				case vidkommandeBesluttadeArListFieldNo + 3:
				case vidkommandeBesluttadeArListFieldNo2:
				case kvarstammandeUnderskottFAABFieldNo:
				case kvarstammandeUnderskottFAABFieldNo2:
				case underskottForeSarskildaPosterFieldNo:
				case underskottForeSarskildaPosterUtnyttjatFieldNo:
				case saldoAvsattningFramforandradeReglerFieldNo:
				case saldoAvsattningFramforandradeReglerUtnyttjatFieldNo:
				case avsattningFramforandradeReglerFieldNo:
				case uppskovraknatOverskottFieldNo:
				case uppskovraknatOverskottUtnyttjatFieldNo:
				case avsattningTillPeriodiseringsfonderFieldNo:
				case atterforingAvsattningPeriodiseringsfonderFieldNo:
				case ovrigaTillaggFieldNo:
				case ovrigaAvdragFieldNo:
				case uttagPeriodiseringsfondForsInkomstaretFieldNo:
				case resultatForsaljningFAAB:
				case resultatOmvandlingFAAB:
				case kvarOverskjutandeUnderskottFAABListFieldNo:
				case kvarOverskjutandeUnderskottFAABListFieldNo2:
				case avdragFrancialOverskottListFieldNo:
				case avdragFrancialOverskottListFieldNo + 1:
				case avdragFrancialOverskottListFieldNo + 2:
				case avdragFrancialOverskottListFieldNo + 3:
				case avdragFrancialOverskottListFieldNo2:
				case farlustKvarstammandeFaarFieldNo:
				case farlustKvarstammandeFaarFieldNo2:
				case underskottForeSarskildaPosterUndFieldNo:
				case underskottForeSarskildaPosterUtnyttjatUndFieldNo:
				case saldoAvsattningFramforandradeReglerUndFieldNo:
				case saldoAvsattningFramforandradeReglerUtnyttjatUndFieldNo:
				case avsattningFramforandradeReglerUndFieldNo:
				case uppskovraknatUnderskottFieldNo:
				case uppskovraknatUnderskottUtnyttjatFieldNo:
				case summaEjPeriodiseringsfonderFieldNo:
				case atterforingPeriodiseringsfonderUndFieldNo:
					// UpdatePFond is called with quiet set to true, so given its condition it
					// shows no message from this path.
					if ( controlNo == summaEjPeriodiseringsfonderFieldNo || controlNo == atterforingPeriodiseringsfonderUndFieldNo ) {
						UpdatePFond( true );
					}

					UpdatePage2();
					break;
				// These inputs feed only the second sum in UpdatePage2 and need no UpdatePFond
				// call.
				case ovrigaTillaggUndFieldNo:
				case ovrigaAvdragUndFieldNo:
				case resultatUnderskottListFieldNo:
				case resultatUnderskottListFieldNo2:
					UpdatePage2();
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
