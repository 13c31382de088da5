/*
 * Shared base for both R3P4 worksheet pages. It holds the field numbers of both pages and the page
 * calculations the subclasses call from their event handlers. SumAll adds two groups of page-1
 * fields and colours both totals red when they differ. UpdatePage2 builds two signed sums from
 * page-2 fields, splits the second one into a surplus and a deficit field, and re-sums linked
 * forms only when either of those changes. UpdatePFond warns about the periodisation figure, but
 * only when not quiet and outside a Far process.
 */
using System.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media;

using CoreMainForm;
using CoreFormModel;
using CoreTableModel;
using CoreInfo;
using CoreConversionManager;
using CoreImportExport;
using CoreBotManager;
using CoreCommonTypes;
using CorePrintEngine;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using Dialogs = CoreSharedResources.Dialogs;
using CoreUtilities;

using WinSkattMainClass;
using CommonWinSkattFunctions;

public class P_R3P4 : WinSkattFormWorksheet {
	/// <summary>
	/// Page-1 fields (194000xxx). Pairs such as 020 and 025 are the first and last fields of ranges
	/// that SumAll reads with GetLoopValues.
	/// </summary>
	protected const long avskriven60ArListFieldNo = 194000020;
	protected const long avskriven25ArListFieldNo = 194000025;
	protected const long avskriven20ArListFieldNo = 194000030;
	protected const long avskriven5ArListFieldNo = 194000034;
	protected const long totalaskeldeMedelFieldNo = 194000040;
	protected const long snittvardeFieldNo = 194000050;
	protected const long kapitalvinstFaabFieldNo = 194000060;
	protected const long kapitalvinstKapitalforsakFieldNo = 194000061;
	protected const long ivareraknatUnderskottFonderatFieldNo = 194000070;
	protected const long ivareraknatUnderskottFieldNo = 194000071;
	protected const long intakterFAAB = 194000080;
	protected const long intakterFAABList = 194000084;
	protected const long totalaInkomstarFieldNo = 194000090;

	/// <summary>
	/// Page-2 fields (194005xxx). The names ending in 2 mark the last field of a range whose first
	/// field has the same base name.
	/// </summary>
	protected const long avslutadRakenarFromFieldNo = 194005004;
	protected const long avslutadRekarnarTomFieldNo = 194005005;
	protected const long resultatForeSarskildaPoster = 194005020;
	protected const long overskjutandeFarlustArListFieldNo = 194005023;
	protected const long overskjutandeFarlustArListFieldNo2 = 194005024;
	protected const long vidkommandeBesluttadeArListFieldNo = 194005025;
	protected const long vidkommandeBesluttadeArListFieldNo2 = 194005029;
	protected const long kvarstammandeUnderskottFAABFieldNo = 194005030;
	protected const long kvarstammandeUnderskottFAABFieldNo2 = 194005031;
	protected const long underskottForeSarskildaPosterFieldNo = 194005032;
	protected const long underskottForeSarskildaPosterUtnyttjatFieldNo = 194005033;
	protected const long saldoAvsattningFramforandradeReglerFieldNo = 194005034;
	protected const long saldoAvsattningFramforandradeReglerUtnyttjatFieldNo = 194005035;
	protected const long avsattningFramforandradeReglerFieldNo = 194005036;
	protected const long uppskovraknatOverskottFieldNo = 194005037;
	protected const long uppskovraknatOverskottUtnyttjatFieldNo = 194005038;
	protected const long avsattningTillPeriodiseringsfonderFieldNo = 194005039;
	protected const long atterforingAvsattningPeriodiseringsfonderFieldNo = 194005040;
	protected const long ovrigaTillaggFieldNo = 194005041;
	protected const long ovrigaAvdragFieldNo = 194005042;
	protected const long uttagPeriodiseringsfondForsInkomstaretFieldNo = 194005043;
	protected const long resultatForsaljningFAAB = 194005044;
	protected const long resultatOmvandlingFAAB = 194005045;
	protected const long skattemassigtOverskottFAAB = 194005049;
	protected const long kvarOverskjutandeUnderskottFAABListFieldNo = 194005053;
	protected const long kvarOverskjutandeUnderskottFAABListFieldNo2 = 194005054;
	protected const long avdragFrancialOverskottListFieldNo = 194005055;
	protected const long avdragFrancialOverskottListFieldNo2 = 194005059;
	protected const long farlustKvarstammandeFaarFieldNo = 194005060;
	protected const long farlustKvarstammandeFaarFieldNo2 = 194005061;
	protected const long underskottForeSarskildaPosterUndFieldNo = 194005062;
	protected const long underskottForeSarskildaPosterUtnyttjatUndFieldNo = 194005063;
	protected const long saldoAvsattningFramforandradeReglerUndFieldNo = 194005064;
	protected const long saldoAvsattningFramforandradeReglerUtnyttjatUndFieldNo = 194005065;
	protected const long avsattningFramforandradeReglerUndFieldNo = 194005066;
	protected const long uppskovraknatUnderskottFieldNo = 194005067;
	protected const long uppskovraknatUnderskottUtnyttjatFieldNo = 194005068;
	protected const long summaEjPeriodiseringsfonderFieldNo = 194005069;
	protected const long atterforingPeriodiseringsfonderUndFieldNo = 194005070;
	protected const long ovrigaTillaggUndFieldNo = 194005071;
	protected const long ovrigaAvdragUndFieldNo = 194005072;
	protected const long resultatUnderskottListFieldNo = 194005074;
	protected const long resultatUnderskottListFieldNo2 = 194005075;
	protected const long skattemassigtOverskott = 194005080;
	protected const long skattemassigtUnderskottFAAB = 194005081;

	public P_R3P4( long pageNo, long multNo )
		: base( pageNo, multNo ) {

	}

	#region Methods
	public override void SumAll() {
		// The first total adds two ranges, 020–025 and 030–034, in steps of 1. The second adds
		// five single fields and the range 080–084.
		SetField(totalaskeldeMedelFieldNo, GetLoopValues(avskriven60ArListFieldNo, avskriven25ArListFieldNo, 1) + GetLoopValues(avskriven20ArListFieldNo, avskriven5ArListFieldNo, 1));
		SetField(totalaInkomstarFieldNo, GetField(snittvardeFieldNo) + GetField(kapitalvinstFaabFieldNo) + GetField(kapitalvinstKapitalforsakFieldNo) +
			GetField(ivareraknatUnderskottFonderatFieldNo) + GetField(ivareraknatUnderskottFieldNo) + GetLoopValues(intakterFAAB, intakterFAABList, 1));

		SolidColorBrush brush = null;
		// A difference between the two totals turns both red; when they match, both get grey (103,
		// 103, 103).
		if (GetField(totalaskeldeMedelFieldNo) != GetField(totalaInkomstarFieldNo)) {
			brush = Brushes.Red;
		} else {
			brush = new SolidColorBrush(Color.FromArgb(255, 103, 103, 103));
		}
		SetControlForegroundBrush(totalaskeldeMedelFieldNo, brush);
		SetControlForegroundBrush(totalaInkomstarFieldNo, brush);
	}

	public void UpdatePage2() {
		// The old values are kept so linked forms are re-summed only when a result changes.
		double origSkattemassigtOverskott = GetField(skattemassigtOverskott);
		double origSkattemassigtUnderskott = GetField(skattemassigtUnderskottFAAB);

		// Positive items add and their used or reversed counterparts subtract. The result goes
		// only into skattemassigtOverskottFAAB and plays no part in the change check below.
		double newSkattemassigtOverskottFAAB = this.GetField(resultatForeSarskildaPoster)
			+ this.GetField(resultatForsaljningFAAB)
			+ this.GetField(resultatOmvandlingFAAB)
			+ this.GetLoopValues(overskjutandeFarlustArListFieldNo, overskjutandeFarlustArListFieldNo2, 1)
			- this.GetLoopValues(vidkommandeBesluttadeArListFieldNo, vidkommandeBesluttadeArListFieldNo2, 1)
			+ this.GetField(kvarstammandeUnderskottFAABFieldNo)
			- this.GetField(kvarstammandeUnderskottFAABFieldNo2)
			+ this.GetField(underskottForeSarskildaPosterFieldNo)
			- this.GetField(underskottForeSarskildaPosterUtnyttjatFieldNo)
			+ this.GetField(saldoAvsattningFramforandradeReglerFieldNo)
			- this.GetField(saldoAvsattningFramforandradeReglerUtnyttjatFieldNo)
			- this.GetField(avsattningFramforandradeReglerFieldNo)
			+ this.GetField(uppskovraknatOverskottFieldNo)
			- this.GetField(uppskovraknatOverskottUtnyttjatFieldNo)
			+ this.GetField(avsattningTillPeriodiseringsfonderFieldNo)
			- this.GetField(atterforingAvsattningPeriodiseringsfonderFieldNo)
			+ this.GetField(ovrigaTillaggFieldNo)
			- this.GetField(ovrigaAvdragFieldNo)
			- this.GetField(uttagPeriodiseringsfondForsInkomstaretFieldNo);

		SetField(skattemassigtOverskottFAAB, newSkattemassigtOverskottFAAB);

		// The deficit-side inputs combine the same way into one signed amount, which is then split
		// between two fields.
		double newSkattemassigtUnderskottFAAB = this.GetLoopValues(resultatUnderskottListFieldNo, resultatUnderskottListFieldNo2, 1)
			+ this.GetLoopValues(kvarOverskjutandeUnderskottFAABListFieldNo, kvarOverskjutandeUnderskottFAABListFieldNo2, 1)
			- this.GetLoopValues(avdragFrancialOverskottListFieldNo, avdragFrancialOverskottListFieldNo2, 1)
			+ this.GetField(farlustKvarstammandeFaarFieldNo)
			- this.GetField(farlustKvarstammandeFaarFieldNo2)
			+ this.GetField(underskottForeSarskildaPosterUndFieldNo)
			- this.GetField(underskottForeSarskildaPosterUtnyttjatUndFieldNo)
			+ this.GetField(saldoAvsattningFramforandradeReglerUndFieldNo)
			- this.GetField(saldoAvsattningFramforandradeReglerUtnyttjatUndFieldNo)
			- this.GetField(avsattningFramforandradeReglerUndFieldNo)
			+ this.GetField(uppskovraknatUnderskottFieldNo)
			- this.GetField(uppskovraknatUnderskottUtnyttjatFieldNo)
			+ this.GetField(summaEjPeriodiseringsfonderFieldNo)
			- this.GetField(atterforingPeriodiseringsfonderUndFieldNo)
			+ this.GetField(ovrigaTillaggUndFieldNo)
			- this.GetField(ovrigaAvdragUndFieldNo);
		// The same amount goes through PosValue into the surplus field and through AbsNegValue
		// into the deficit field.
		this.SetField(skattemassigtOverskott, CTMath.PosValue(newSkattemassigtUnderskottFAAB));
		this.SetField(skattemassigtUnderskottFAAB, CTMath.AbsNegValue(newSkattemassigtUnderskottFAAB));

		if ((origSkattemassigtOverskott != GetField(skattemassigtOverskott)) || (origSkattemassigtUnderskott != GetField(skattemassigtUnderskottFAAB))) {
			// Linked forms are re-summed with 212 and 194; 194 matches the leading digits of this
			// worksheet's field numbers.
			SumLinkedForms(212, 194, false);
		}
	}

	public void UpdatePFond(bool quiet = true) {
		var totalSumTaxFreeProFond = GetField(summaEjPeriodiseringsfonderFieldNo);

		// The message needs quiet false, IsFarProcess false and a positive
		// summaEjPeriodiseringsfonder. With the default quiet set to true, nothing is shown.
		if (!(quiet || IsFarProcess) && (totalSumTaxFreeProFond > 0)) {
			Dialogs.QuickMessage.Show(
				"Återföringen av periodiseringfonden överstiger summan av ingångsvärden.",
				Dialogs.QuickMessage.Image.Information);
		}
	}
	#endregion
}
