/*
 * Calculates a car benefit value for up to two cars on one worksheet. The second car's fields and
 * controls are laid out 42 positions after the first car's, and UpdateCar(1) and UpdateCar(2)
 * share one calculation through that offset. PreProcessForm ticks a default year choice for each
 * car and then recalculates both. ProcessControl sends each edited field to the matching car's
 * recalculation. The car-list buttons recalculate both cars after a dialog that was not cancelled.
 */
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreInfo;

namespace Forms {
  public class P_BBF_1: WinSkattFormWorksheet {
    public P_BBF_1(long pageNo, long multNo) :
      base(pageNo, multNo) {
    }

    /// <summary>
    /// When neither checkbox of a car's year pair is ticked, the first one is ticked, so UpdateCar
    /// always finds a year choice. A pair with one box already ticked is left as it is.
    /// </summary>
    public override int PreProcessForm() {
      base.PreProcessForm();
      // Om inget av valen är satt, sätt kryss i det första
      if (EmptyField(CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET, GetMultNo()) &&
          EmptyField(CtrlNo.P_BBF_1.BILKORSEL_1_1_2014, GetMultNo()))
        SetField(CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET, "X");
      // Samma sak för den andra bilen
      if(EmptyField(CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET2, GetMultNo()) &&
          EmptyField(CtrlNo.P_BBF_1.BILKORSEL_1_1_20142, GetMultNo()))
        SetField(CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET2, "X");
      // Recalculates both cars after the defaults are set, so the derived fields match the stored
      // input when the form opens.
      SumAll();
      return 0;
    }

    public override int PostProcessForm() {
      base.PostProcessForm();
      return 0;
    }

    public override int ProcessControl(long controlNo) {
      base.ProcessControl(controlNo);

      // Kolla så man inte klarar mera än 16 000km/kalenderår
      if (controlNo == CtrlNo.P_BBF_1.VASTA_AVST_ANTAGET ||
          controlNo == CtrlNo.P_BBF_1.VASTA_AVST_ANTAGET2)
      {
        // The dialog only informs the user. The value is kept and the car is still recalculated in
        // the switch below.
        if (GetField(controlNo) > 16000)
        {
            CoreSharedResources.Dialogs.QuickMessage.Show("Beloppet överstiger 16000!", CoreSharedResources.Dialogs.QuickMessage.Image.Information);
        }
      }

      switch (controlNo) {
        case CtrlNo.P_BBF_1.BENSIN:
        case CtrlNo.P_BBF_1.DIESEL:
        case CtrlNo.P_BBF_1.PELLETS :
        case CtrlNo.P_BBF_1.ETANOL:
        case CtrlNo.P_BBF_1.BENSIN_DIESEL_FLER:
        case CtrlNo.P_BBF_1.MODELLAR:
          GetBilmodell(1);
          UpdateCar(1);
          break;
        case CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET:
        case CtrlNo.P_BBF_1.BILKORSEL_1_1_2014 :
          // Hands the clicked box and its partner to ToggleCheckBoxStatusX, then recalculates,
          // because this pair chooses the 2013 or 2014 parameters in UpdateCar.
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET,
            CtrlNo.P_BBF_1.BILKORSEL_1_1_2014 });
          UpdateCar(1);
          break;
        case CtrlNo.P_BBF_1.BASBELOPP:
        case CtrlNo.P_BBF_1.ANTAL_MANADER:
        case CtrlNo.P_BBF_1.VASTA_AVST_ANTAGET:
        case CtrlNo.P_BBF_1.KORTA_RESOR_PEND_AVST_1_6:
        case CtrlNo.P_BBF_1.LANGA_RESOR_PEND_AVST_2:
        case CtrlNo.P_BBF_1.OVRIGA_KORSTR_AVST:
        case CtrlNo.P_BBF_1.KORSATT_UPPLYSNINGSSKYLDIG:
          UpdateCar(1);
          break;
        case CtrlNo.P_BBF_1.BENSIN2:
        case CtrlNo.P_BBF_1.DIESEL2:
        case CtrlNo.P_BBF_1.PELLETS2:
        case CtrlNo.P_BBF_1.ETANOL2:
        case CtrlNo.P_BBF_1.BENSIN_DIESEL_FLER2:
        case CtrlNo.P_BBF_1.MODELL2:
          GetBilmodell(2);
          UpdateCar(2);
          break;
        case CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET2:
        case CtrlNo.P_BBF_1.BILKORSEL_1_1_20142:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_BBF_1.BILKORSEL_INTE_FORETAGET2,
            CtrlNo.P_BBF_1.BILKORSEL_1_1_20142 });
          UpdateCar(2);
          break;
        case CtrlNo.P_BBF_1.BASBELOPP2:
        case CtrlNo.P_BBF_1.ANTAL_MANADER2:
        case CtrlNo.P_BBF_1.VASTA_AVST_ANTAGET2:
        case CtrlNo.P_BBF_1.KORTA_RESOR_PEND_AVST_1_62:
        case CtrlNo.P_BBF_1.LANGA_RESOR_PEND_AVST_22:
        case CtrlNo.P_BBF_1.OVRIGA_KORSTR_AVST2:
        case CtrlNo.P_BBF_1.KORSATT_UPPLYSNINGSSKYLDIG2:
          UpdateCar(2);
          break;
      }
      return 0;
    }

    public override int ProcessRightMouseButtonDown(long controlNo, long choice) {
      // Calls the base handler directly, so the car-list case in this class's ProcessButtonClicked
      // does not run for a right click.
      base.ProcessButtonClicked(controlNo);
      return 0;
    }

    public override int ProcessButtonClicked(long controlNo)
    {
        base.ProcessButtonClicked(controlNo);
        switch (controlNo)
        {
            // Hämta bilinformation från bilista när dessa klickas
            case CtrlNo.P_BBF_1.GET_BILISTA:
            case CtrlNo.P_BBF_1.GET_BILISTA2:
                // The dialog gets the clicked control number. Both cars are recalculated because
                // either car's fields may have been filled. A cancelled dialog changes nothing
                // here.
                WinSkattDialogs.Billista.Open(controlNo);
                if (!WinSkattDialogs.Billista.Cancel)
                {
                    UpdateCar(1);
                    UpdateCar(2);
                    UpdateCtrls();
                }
                break;
        }
      return 0;
    }

    /// <summary>
    /// Recalculates both cars and computes no totals of its own.
    /// </summary>
    public override void SumAll()
    {
      UpdateCar(1);
      UpdateCar(2);
    }

    public void GetBilmodell(int carCalculation) {
       
    }

    /// <summary>
    /// Defaults to the 2013 parameters: basbelopp 44500 and interest rate 0.0149. When the car's "1
    /// Jan 2014" box holds "X", it switches to 44400 and 0.0209. dRantesatsGal is 0.317 either way.
    /// </summary>
    public void UpdateCar(int carCalculation) {
      int nOffset = 0;
      long basbelopp = 44500;
      long nAr = CoreCommonTypes.FormatString.StringToLong("2013");
      double drantesats = 0.0149;
      double dRantesatsGal = 0.317;
      // For car 1 the year choice is read through E_FieldId. Other fields are read through CtrlNo
      // control numbers.
      if (carCalculation == 1 && GetXField(E_FieldId.P_BBF_BILKORSEL_1_1_2014) == "X") {
        basbelopp = 44400;
        nAr = CoreCommonTypes.FormatString.StringToLong("2014");
        drantesats = 0.0209;
        dRantesatsGal = 0.317;
      }
      if (carCalculation == 2) {
        // Car 2's fields sit 42 positions after car 1's in both E_FieldId and CtrlNo. Every read
        // and write below adds nOffset, so a layout change in either numbering breaks car 2.
        nOffset = 42;
        if (GetXField(E_FieldId.P_BBF_BILKORSEL_1_1_2014 + nOffset) == "X") {
          basbelopp = 44400;
          nAr = CoreCommonTypes.FormatString.StringToLong("2014");
          drantesats = 0.0209;
          dRantesatsGal = 0.317;
        }
      }
      // The year is taken from the last four characters of FORSTE_BIL, so "15-03-2009" gives 2009.
      // A value shorter than four characters gives year 0, which counts as older than nAr - 5.
      string value = GetXField(E_FieldId.P_BBF_FORSTE_BIL + nOffset);
      string sYear = "0";
      int nLen = value.Length;
      if (nLen >= 4)
        sYear = value.Substring(nLen - 4, 4);
      long nBilAr = CoreCommonTypes.FormatString.StringToLong(sYear);
      // 7.5 times basbelopp is the cost limit for the split below. For 2013 it is 44500 * 7.5 =
      // 333750.
      double dSjv = basbelopp * 7.5;
      // ANSKAFF_OMBYGGN is overwritten from GODTGORELSE on every recalculation, so a value typed
      // into it does not survive.
      SetField(CtrlNo.P_BBF_1.ANSKAFF_OMBYGGN + nOffset,
        GetField(CtrlNo.P_BBF_1.GODTGORELSE + nOffset));
      // KOSTNADSTAAK is recalculated only when a leasing fee is entered. Otherwise the value
      // already in the field is used. With the fee, it becomes the fee plus ANSKAFF_OMBYGGN. It is
      // raised to 4 basbelopp (178000 for 2013) when it is lower than that, the car year is before
      // nAr - 5 and KOSTNADSTAAK has an X set.
      if (GetField(CtrlNo.P_BBF_1.BETALDA_LEASINGAVG + nOffset) != 0) {
        double nBelopp = GetField(CtrlNo.P_BBF_1.BETALDA_LEASINGAVG + nOffset) + GetField(CtrlNo.P_BBF_1.ANSKAFF_OMBYGGN + nOffset);
        if (nBelopp < basbelopp * 4 && nBilAr < nAr - 5 &&
            IsXSet(CtrlNo.P_BBF_1.KOSTNADSTAAK + nOffset))
          nBelopp = basbelopp * 4;
        SetField(CtrlNo.P_BBF_1.KOSTNADSTAAK + nOffset, nBelopp);
      }
      double init_kostnad = GetField(CtrlNo.P_BBF_1.KOSTNADSTAAK + nOffset);
      // The rate is shown as a percentage, 0.317 * 100 = 31.7, and the control is made read-only.
      SetField(CtrlNo.P_BBF_1.RANTESATS + nOffset, dRantesatsGal * 100);
      SetReadOnlyOnControl(CtrlNo.P_BBF_1.RANTESATS + nOffset, true);
      // This field is set even when the cost is 0, so it is not cleared in the else branch. For
      // 2013 it is 44500 * 0.317 = 14106.5.
      SetField(CtrlNo.P_BBF_1.RANTEFORMAN_PROC + nOffset, basbelopp * dRantesatsGal);
      if (init_kostnad > 0) {
        // Example: a cost of 200000 in 2013 gives 0.0149 * 0.75 * 200000 = 2235.
        SetField(CtrlNo.P_BBF_1.GRUNDAV_2013 + nOffset, drantesats * 0.75 * init_kostnad );
        // The expression reduces to the limit times 0.09, and the excess is charged at 0.2. A cost
        // of 400000 in 2013 gives 333750 * 0.09 = 30037.5 and 66250 * 0.2 = 13250. At or below the
        // limit the whole cost is charged at 0.09 and MEGAVAV is zeroed.
        if (init_kostnad > dSjv) {
          SetField(CtrlNo.P_BBF_1.GRUNDAV_TABELL + nOffset, (init_kostnad - (init_kostnad - dSjv)) * 0.09);
          SetField(CtrlNo.P_BBF_1.MEGAVAV + nOffset, (init_kostnad - dSjv) * 0.2);
        } else
        {
          SetField(CtrlNo.P_BBF_1.GRUNDAV_TABELL + nOffset, init_kostnad * 0.09);
          SetZeroField(CtrlNo.P_BBF_1.MEGAVAV + nOffset);
        }
        // dArsAv is the unrounded sum, and every later step uses it. RANTEFORMANS_KOVD shows the
        // same sum passed through CTMath.RoundDown(100, ...). The final SLUTLIG_FORMAN takes
        // dArsAv and subtracts the two reductions and MINSKNING_KORT_PEND_AV. It adds
        // TILLAGG_LANGA_RESOR_PEND_AV, then subtracts Ovrig_kostersattn_bil and adds 1.2 times it,
        // a net of +0.2 times that amount.
        double dArsAv = GetField(CtrlNo.P_BBF_1.RANTEFORMAN_PROC + nOffset) +
          GetField(CtrlNo.P_BBF_1.GRUNDAV_2013 + nOffset) +
          GetField(CtrlNo.P_BBF_1.GRUNDAV_TABELL + nOffset) +
          GetField(CtrlNo.P_BBF_1.MEGAVAV + nOffset);
        SetField(CtrlNo.P_BBF_1.RANTEFORMANS_KOVD +nOffset,
          CoreCommonTypes.CTMath.RoundDown(100,
            GetField(CtrlNo.P_BBF_1.RANTEFORMAN_PROC + nOffset) +
            GetField(CtrlNo.P_BBF_1.GRUNDAV_2013 + nOffset) +
            GetField(CtrlNo.P_BBF_1.GRUNDAV_TABELL + nOffset) +
            GetField(CtrlNo.P_BBF_1.MEGAVAV + nOffset)),
          GetMultNo());
        // At 3000 or more in VASTA_AVST_ANTAGET, a quarter of dArsAv is deducted. Below that the
        // deduction is zero.
        if (GetField(CtrlNo.P_BBF_1.VASTA_AVST_ANTAGET + nOffset) >= 3000) {
          // Schablon privat nyttjande
          SetField(CtrlNo.P_BBF_1.MINSKNING_ANDEL_PRIV_NYTTJANDE + nOffset, 0.25 * dArsAv,
            GetMultNo());
        } else {
          SetZeroField(CtrlNo.P_BBF_1.MINSKNING_ANDEL_PRIV_NYTTJANDE + nOffset);
        }
        // Zeroed first so the field stays 0 unless the month count is between 1 and 11.
        SetZeroField(CtrlNo.P_BBF_1.MINSKNING_MINDRE_AN_12 + nOffset);
        if (GetField(CtrlNo.P_BBF_1.ANTAL_MANADER + nOffset) > 0 &&
            GetField(CtrlNo.P_BBF_1.ANTAL_MANADER + nOffset) < 12) {
          // The reduction is proportional to the missing months and is based on the amount left
          // after any private-use deduction. Example: dArsAv 12000 with 9 months and no deduction
          // gives 12000 * 3 / 12 = 3000.
          if (GetField(CtrlNo.P_BBF_1.MINSKNING_ANDEL_PRIV_NYTTJANDE + nOffset) == 0) {
            SetField(CtrlNo.P_BBF_1.MINSKNING_MINDRE_AN_12 + nOffset,
              CoreCommonTypes.CTMath.Round(dArsAv) * (12 - GetField(CtrlNo.P_BBF_1.ANTAL_MANADER + nOffset)) / 12);
          } else {
            SetField(CtrlNo.P_BBF_1.MINSKNING_MINDRE_AN_12 + nOffset,
              CoreCommonTypes.CTMath.Round(dArsAv -
              GetField(CtrlNo.P_BBF_1.MINSKNING_ANDEL_PRIV_NYTTJANDE + nOffset)) *
                                                        (12 - GetField(CtrlNo.P_BBF_1.ANTAL_MANADER + nOffset)) / 12);
          }
        }
        // Minskning schablon
        SetField( CtrlNo.P_BBF_1.MINSKNING_KORT_PEND_AV + nOffset,
          GetField(CtrlNo.P_BBF_1.KORTA_RESOR_PEND_AVST_1_6 + nOffset),
          GetMultNo());
        // Tillägg resor med lång pendlingsavstånd
        SetField(CtrlNo.P_BBF_1.TILLAGG_LANGA_RESOR_PEND_AV + nOffset,
          GetField(CtrlNo.P_BBF_1.LANGA_RESOR_PEND_AVST_2 + nOffset),
          GetMultNo());
        // Övrig kostersättning bil
        SetField(CtrlNo.P_BBF_1.Ovrig_kostersattn_bil + nOffset,
          GetField(CtrlNo.P_BBF_1.OVRIGA_KORSTR_AVST + nOffset),
          GetMultNo());
        // Utökad skattepliktig ersättning
        SetField(CtrlNo.P_BBF_1.UTOKAD_SKATTEPLIKTIG_ERSTTNG + nOffset,
          GetField(CtrlNo.P_BBF_1.Ovrig_kostersattn_bil + nOffset) * 1.2,
          GetMultNo());
        // Slutlig förmån
        SetField(CtrlNo.P_BBF_1.SLUTLIG_FORMAN + nOffset,
          CoreCommonTypes.CTMath.RoundDown(100,
            // Ränteförmån
          dArsAv -
            // tjänst
          GetField(CtrlNo.P_BBF_1.MINSKNING_ANDEL_PRIV_NYTTJANDE + nOffset) -
          GetField(CtrlNo.P_BBF_1.MINSKNING_MINDRE_AN_12 + nOffset) +
            // Resor med privat bil
          GetField(CtrlNo.P_BBF_1.TILLAGG_LANGA_RESOR_PEND_AV + nOffset) -
            // Övrig kostersättning
          GetField(CtrlNo.P_BBF_1.Ovrig_kostersattn_bil + nOffset) +
            // Utökad skatteplikt
          GetField(CtrlNo.P_BBF_1.UTOKAD_SKATTEPLIKTIG_ERSTTNG + nOffset) -
            // Kort pendling
          GetField(CtrlNo.P_BBF_1.MINSKNING_KORT_PEND_AV + nOffset)
        ), GetMultNo());
      } else {
        // With no positive cost every derived amount is zeroed, but RANTESATS and RANTEFORMAN_PROC
        // keep the values set above.
        SetZeroField(CtrlNo.P_BBF_1.GRUNDAV_2013 + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.GRUNDAV_TABELL + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.MEGAVAV + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.RANTEFORMANS_KOVD + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.MINSKNING_ANDEL_PRIV_NYTTJANDE + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.MINSKNING_MINDRE_AN_12 + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.MINSKNING_KORT_PEND_AV + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.TILLAGG_LANGA_RESOR_PEND_AV + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.Ovrig_kostersattn_bil + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.UTOKAD_SKATTEPLIKTIG_ERSTTNG + nOffset);
        SetZeroField(CtrlNo.P_BBF_1.SLUTLIG_FORMAN + nOffset);
      }
    }
  }
}
