/*
 * Fills a worksheet of payments listed by personal identity number and keeps its derived totals
 * current. On opening, PreProcessForm writes the bar code and the filer's personal number,
 * recalculates through SumAll and copies the accounting-year range from the application data. When
 * a control is processed, the date field is checked, identity number fields are validated and
 * every other control reruns SumAll. SumAll takes a liquid-assets figure from form P_216 when that
 * form exists, adds up payments over all connected copies of the sheet, writes the net payment and
 * five column totals for this copy, and then refreshes the warnings.
 */
using System;
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreInfo;

namespace Forms {
  /// <summary>
  /// Sheet of payments listed per personal identity number, with column totals and a net payment
  /// sum.
  /// </summary>
  public class P_4DUP4_1: WinSkattFormWorksheet {
    /// <summary>
    /// Page and copy numbers go straight to the base worksheet; the class keeps no fields of its
    /// own, so every value lives in the form fields.
    /// </summary>
    public P_4DUP4_1(long pageNo, long multNo) :
      base(pageNo, multNo) {
    }

    /// <summary>
    /// The bar code and personal number are written on every opening, so edits to them never last.
    /// </summary>
    public override int PreProcessForm() {
      // Base preprocessing completes before any of this sheet's own fields are written.
      base.PreProcessForm();
      // Skriv ut barkod för arket
      SetField(CtrlNo.P_4DUP4_1.BAR_CODE_ZONE,
        CoreInfo.ApplicationInfo.FormInfo.GetWorkSheetBarCode(
          CoreInfo.E_FormId.P_4DUP4, E_MultNo.P_4DUP4_1));
      // Skriv ut personnummer på arket
      SetField(CtrlNo.P_4DUP4_1.PERSNR,
        WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo);
      // Sums are worked out before the accounting year is filled in; they do not depend on it.
      SumAll();
      // The accounting year is expected as "from-to". A value without a dash leaves split with a
      // single element, and the to-field is then not written.
      if(WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr.Length != 0) {
        // For example, "20130101-20131231" splits into two parts, so 20130101 goes to the from
        // field and 20131231 to the to field.
        string[] split =
          WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr.Split('-');
        SetField(CtrlNo.P_4DUP4_1.RAK_AR_FR_OCH_MED,
          split[0]);
        if(split.Length > 1)
          SetField(CtrlNo.P_4DUP4_1.RAK_AR_T_OCH_MED,
            split[1]);
      }
      // Zero is returned on every path, so this sheet never reports a failure code from opening.
      return 0;
    }

    public override int PostProcessForm() {
      // The base result is discarded and 0 is returned; nothing sheet-specific happens after
      // processing.
      base.PostProcessForm();
      return 0;
    }

    public override int ProcessControl(long controlNo) {
      // Base handling of the control runs before the sheet's own validation or recalculation.
      base.ProcessControl(controlNo);
      switch(controlNo) {
        // The date is only validated and does not lead to a new SumAll, so editing it leaves
        // totals and warnings unchanged.
        case CtrlNo.P_4DUP4_1.DATUM:
          CheckDate(controlNo);
          break;
        // Identity number fields only get validated and never trigger a new sum; every other
        // control falls through to SumAll.
        case CtrlNo.P_4DUP4_1.PERSNRF:
        case CtrlNo.P_4DUP4_1.PERSNRM:
        case CtrlNo.P_4DUP4_1.PERSNR4:
        case CtrlNo.P_4DUP4_1.PERSNR5:
        case CtrlNo.P_4DUP4_1.PERSNR6:
        case CtrlNo.P_4DUP4_1.PERSNR7:
        case CtrlNo.P_4DUP4_1.PERSNR8:
        case CtrlNo.P_4DUP4_1.PERSNR9:
        case CtrlNo.P_4DUP4_1.PERSNR10:
        case CtrlNo.P_4DUP4_1.PERSNR11:
        case CtrlNo.P_4DUP4_1.PERSNR13:
        case CtrlNo.P_4DUP4_1.PERSNR15:
        case CtrlNo.P_4DUP4_1.PERSNR16:
        case CtrlNo.P_4DUP4_1.PERSNR17:
        case CtrlNo.P_4DUP4_1.PERSNR18:
        case CtrlNo.P_4DUP4_1.PERSNR19:
        case CtrlNo.P_4DUP4_1.PERSNR20:
        case CtrlNo.P_4DUP4_1.PERSNR21:
        case CtrlNo.P_4DUP4_1.PERSNR22:
        case CtrlNo.P_4DUP4_1.PERSNR23:
        case CtrlNo.P_4DUP4_1.PERSNR24:
        case CtrlNo.P_4DUP4_1.PERSNR25:
        case CtrlNo.P_4DUP4_1.PERSNR26:
          CheckPersonNumber(controlNo);
          break;
        // Because this is the default branch, any control without its own case, including every
        // amount field and any control added later, reruns the full SumAll.
        default:
          SumAll();
          break;
      }
      return 0;
    }

    public override int ProcessRightMouseButtonDown(long controlNo, long choice) {
      // A right-click is treated like a plain button click on the same control, and the choice
      // argument is not used.
      ProcessButtonClicked(controlNo);
      return 0;
    }

    /// <summary>
    /// Recalculates the derived fields and then refreshes the warnings for this form, so they
    /// reflect the new values.
    /// </summary>
    public override void SumAll() {
      // Aktiv likvid
      if(FormExist(E_FormId.P_216, 1))
        SetField(CtrlNo.P_4DUP4_1.AKTIV_LIKVIDPOSTER,
          GetField(CtrlNo.P_216_1.SUMMA_DEB, 1) -
          GetField(CtrlNo.P_216_1.SUMMA_KRE, 1));

      // Summera inbetalningar
      double dKreditSum = 0.0;
      // Both running sums start at zero but are replaced outright by the calls below rather than
      // added to.
      double dDebetSum = 0.0;
      // The credit sum covers the BELOPPn list across all copies of the sheet linked to a copy of
      // the period-4 return (217), as P_4DU_1 sums form 145 under form 140.
      dKreditSum = SumFieldsOnAllConnectedMultiples(217,
        E_FormId.P_4DUP4,
        new long[] {
          CtrlNo.P_4DUP4_1.BELOPP1,
          CtrlNo.P_4DUP4_1.BELOPP2,
          CtrlNo.P_4DUP4_1.BELOPP3,
          CtrlNo.P_4DUP4_1.BELOPP4,
          CtrlNo.P_4DUP4_1.BELOPP5,
          CtrlNo.P_4DUP4_1.BELOPP6,
          CtrlNo.P_4DUP4_1.BELOPP7,
          CtrlNo.P_4DUP4_1.BELOPP8,
          CtrlNo.P_4DUP4_1.BELOPP9,
          CtrlNo.P_4DUP4_1.BELOPP10,
          CtrlNo.P_4DUP4_1.BELOPP11,
          CtrlNo.P_4DUP4_1.BELOPP13,
          CtrlNo.P_4DUP4_1.BELOPP15,
          CtrlNo.P_4DUP4_1.BELOPP16,
          CtrlNo.P_4DUP4_1.BELOPP17,
          CtrlNo.P_4DUP4_1.BELOPP18,
          CtrlNo.P_4DUP4_1.BELOPP19,
          CtrlNo.P_4DUP4_1.BELOPP20,
          CtrlNo.P_4DUP4_1.BELOPP21,
          CtrlNo.P_4DUP4_1.BELOPP22,
          CtrlNo.P_4DUP4_1.BELOPP23,
          CtrlNo.P_4DUP4_1.BELOPP24,
          CtrlNo.P_4DUP4_1.BELOPP25,
          CtrlNo.P_4DUP4_1.BELOPP26
        }
      );
      // The debit sum uses the first column (BELOPPn1) over the same connected copies.
      dDebetSum = SumFieldsOnAllConnectedMultiples(217,
        E_FormId.P_4DUP4,
        new long[] {
          CtrlNo.P_4DUP4_1.BELOPP01,
          CtrlNo.P_4DUP4_1.BELOPP11,
          CtrlNo.P_4DUP4_1.BELOPP21,
          CtrlNo.P_4DUP4_1.BELOPP31,
          CtrlNo.P_4DUP4_1.BELOPP41,
          CtrlNo.P_4DUP4_1.BELOPP51,
          CtrlNo.P_4DUP4_1.BELOPP61,
          CtrlNo.P_4DUP4_1.BELOPP71,
          CtrlNo.P_4DUP4_1.BELOPP81,
          CtrlNo.P_4DUP4_1.BELOPP91,
          CtrlNo.P_4DUP4_1.BELOPP101,
          CtrlNo.P_4DUP4_1.BELOPP111,
          CtrlNo.P_4DUP4_1.BELOPP131,
          CtrlNo.P_4DUP4_1.BELOPP151,
          CtrlNo.P_4DUP4_1.BELOPP161,
          CtrlNo.P_4DUP4_1.BELOPP171,
          CtrlNo.P_4DUP4_1.BELOPP181,
          CtrlNo.P_4DUP4_1.BELOPP191,
          CtrlNo.P_4DUP4_1.BELOPP201,
          CtrlNo.P_4DUP4_1.BELOPP211,
          CtrlNo.P_4DUP4_1.BELOPP221,
          CtrlNo.P_4DUP4_1.BELOPP231,
          CtrlNo.P_4DUP4_1.BELOPP241,
          CtrlNo.P_4DUP4_1.BELOPP251,
          CtrlNo.P_4DUP4_1.BELOPP261
        }
      );
      // Net payments are debit minus credit. For example 5000 - 1200 gives 3800.
      SetField(CtrlNo.P_4DUP4_1.INBETALNINGAR, dDebetSum - dKreditSum);
      // The five column totals count only this copy of the sheet, unlike the payment sums above.
      SetField(CtrlNo.P_4DUP4_1.SUMMA_BELOPP0,
        SumFields(new long[] {
          CtrlNo.P_4DUP4_1.BELOPP01,
          CtrlNo.P_4DUP4_1.BELOPP11,
          CtrlNo.P_4DUP4_1.BELOPP21,
          CtrlNo.P_4DUP4_1.BELOPP31,
          CtrlNo.P_4DUP4_1.BELOPP41,
          CtrlNo.P_4DUP4_1.BELOPP51,
          CtrlNo.P_4DUP4_1.BELOPP61,
          CtrlNo.P_4DUP4_1.BELOPP71,
          CtrlNo.P_4DUP4_1.BELOPP81,
          CtrlNo.P_4DUP4_1.BELOPP91,
          CtrlNo.P_4DUP4_1.BELOPP101,
          CtrlNo.P_4DUP4_1.BELOPP111,
          CtrlNo.P_4DUP4_1.BELOPP131,
          CtrlNo.P_4DUP4_1.BELOPP151,
          CtrlNo.P_4DUP4_1.BELOPP161,
          CtrlNo.P_4DUP4_1.BELOPP171,
          CtrlNo.P_4DUP4_1.BELOPP181,
          CtrlNo.P_4DUP4_1.BELOPP191,
          CtrlNo.P_4DUP4_1.BELOPP201,
          CtrlNo.P_4DUP4_1.BELOPP211,
          CtrlNo.P_4DUP4_1.BELOPP221,
          CtrlNo.P_4DUP4_1.BELOPP231,
          CtrlNo.P_4DUP4_1.BELOPP241,
          CtrlNo.P_4DUP4_1.BELOPP251,
          CtrlNo.P_4DUP4_1.BELOPP261
        }
      ));
      // The second column total adds the fields ending in 2 over the same 25 rows as the first;
      // for example, 100 and 250 in this column and blanks elsewhere give 350.
      SetField(CtrlNo.P_4DUP4_1.SUMMA_BELOPP1,
        SumFields(new long[] {
          CtrlNo.P_4DUP4_1.BELOPP02,
          CtrlNo.P_4DUP4_1.BELOPP12,
          CtrlNo.P_4DUP4_1.BELOPP22,
          CtrlNo.P_4DUP4_1.BELOPP32,
          CtrlNo.P_4DUP4_1.BELOPP42,
          CtrlNo.P_4DUP4_1.BELOPP52,
          CtrlNo.P_4DUP4_1.BELOPP62,
          CtrlNo.P_4DUP4_1.BELOPP72,
          CtrlNo.P_4DUP4_1.BELOPP82,
          CtrlNo.P_4DUP4_1.BELOPP92,
          CtrlNo.P_4DUP4_1.BELOPP102,
          CtrlNo.P_4DUP4_1.BELOPP112,
          CtrlNo.P_4DUP4_1.BELOPP132,
          CtrlNo.P_4DUP4_1.BELOPP152,
          CtrlNo.P_4DUP4_1.BELOPP162,
          CtrlNo.P_4DUP4_1.BELOPP172,
          CtrlNo.P_4DUP4_1.BELOPP182,
          CtrlNo.P_4DUP4_1.BELOPP192,
          CtrlNo.P_4DUP4_1.BELOPP202,
          CtrlNo.P_4DUP4_1.BELOPP212,
          CtrlNo.P_4DUP4_1.BELOPP222,
          CtrlNo.P_4DUP4_1.BELOPP232,
          CtrlNo.P_4DUP4_1.BELOPP242,
          CtrlNo.P_4DUP4_1.BELOPP252,
          CtrlNo.P_4DUP4_1.BELOPP262
        }
      ));
      // The third column total takes the fields ending in 3 over the same 25 rows.
      SetField(CtrlNo.P_4DUP4_1.SUMMA_BELOPP2,
        SumFields(new long[] {
          CtrlNo.P_4DUP4_1.BELOPP03,
          CtrlNo.P_4DUP4_1.BELOPP13,
          CtrlNo.P_4DUP4_1.BELOPP23,
          CtrlNo.P_4DUP4_1.BELOPP33,
          CtrlNo.P_4DUP4_1.BELOPP43,
          CtrlNo.P_4DUP4_1.BELOPP53,
          CtrlNo.P_4DUP4_1.BELOPP63,
          CtrlNo.P_4DUP4_1.BELOPP73,
          CtrlNo.P_4DUP4_1.BELOPP83,
          CtrlNo.P_4DUP4_1.BELOPP93,
          CtrlNo.P_4DUP4_1.BELOPP103,
          CtrlNo.P_4DUP4_1.BELOPP113,
          CtrlNo.P_4DUP4_1.BELOPP133,
          CtrlNo.P_4DUP4_1.BELOPP153,
          CtrlNo.P_4DUP4_1.BELOPP163,
          CtrlNo.P_4DUP4_1.BELOPP173,
          CtrlNo.P_4DUP4_1.BELOPP183,
          CtrlNo.P_4DUP4_1.BELOPP193,
          CtrlNo.P_4DUP4_1.BELOPP203,
          CtrlNo.P_4DUP4_1.BELOPP213,
          CtrlNo.P_4DUP4_1.BELOPP223,
          CtrlNo.P_4DUP4_1.BELOPP233,
          CtrlNo.P_4DUP4_1.BELOPP243,
          CtrlNo.P_4DUP4_1.BELOPP253,
          CtrlNo.P_4DUP4_1.BELOPP263
        }
      ));
      // The fourth column total takes the fields ending in 4 over the same 25 rows.
      SetField(CtrlNo.P_4DUP4_1.SUMMA_BELOPP3,
        SumFields(new long[] {
          CtrlNo.P_4DUP4_1.BELOPP04,
          CtrlNo.P_4DUP4_1.BELOPP14,
          CtrlNo.P_4DUP4_1.BELOPP24,
          CtrlNo.P_4DUP4_1.BELOPP34,
          CtrlNo.P_4DUP4_1.BELOPP44,
          CtrlNo.P_4DUP4_1.BELOPP54,
          CtrlNo.P_4DUP4_1.BELOPP64,
          CtrlNo.P_4DUP4_1.BELOPP74,
          CtrlNo.P_4DUP4_1.BELOPP84,
          CtrlNo.P_4DUP4_1.BELOPP94,
          CtrlNo.P_4DUP4_1.BELOPP104,
          CtrlNo.P_4DUP4_1.BELOPP114,
          CtrlNo.P_4DUP4_1.BELOPP134,
          CtrlNo.P_4DUP4_1.BELOPP154,
          CtrlNo.P_4DUP4_1.BELOPP164,
          CtrlNo.P_4DUP4_1.BELOPP174,
          CtrlNo.P_4DUP4_1.BELOPP184,
          CtrlNo.P_4DUP4_1.BELOPP194,
          CtrlNo.P_4DUP4_1.BELOPP204,
          CtrlNo.P_4DUP4_1.BELOPP214,
          CtrlNo.P_4DUP4_1.BELOPP224,
          CtrlNo.P_4DUP4_1.BELOPP234,
          CtrlNo.P_4DUP4_1.BELOPP244,
          CtrlNo.P_4DUP4_1.BELOPP254,
          CtrlNo.P_4DUP4_1.BELOPP264
        }
      ));
      // The fifth column total takes the fields ending in 5 over the same 25 rows.
      SetField(CtrlNo.P_4DUP4_1.SUMMA_BELOPP4,
        SumFields(new long[] {
          CtrlNo.P_4DUP4_1.BELOPP05,
          CtrlNo.P_4DUP4_1.BELOPP15,
          CtrlNo.P_4DUP4_1.BELOPP25,
          CtrlNo.P_4DUP4_1.BELOPP35,
          CtrlNo.P_4DUP4_1.BELOPP45,
          CtrlNo.P_4DUP4_1.BELOPP55,
          CtrlNo.P_4DUP4_1.BELOPP65,
          CtrlNo.P_4DUP4_1.BELOPP75,
          CtrlNo.P_4DUP4_1.BELOPP85,
          CtrlNo.P_4DUP4_1.BELOPP95,
          CtrlNo.P_4DUP4_1.BELOPP105,
          CtrlNo.P_4DUP4_1.BELOPP115,
          CtrlNo.P_4DUP4_1.BELOPP135,
          CtrlNo.P_4DUP4_1.BELOPP155,
          CtrlNo.P_4DUP4_1.BELOPP165,
          CtrlNo.P_4DUP4_1.BELOPP175,
          CtrlNo.P_4DUP4_1.BELOPP185,
          CtrlNo.P_4DUP4_1.BELOPP195,
          CtrlNo.P_4DUP4_1.BELOPP205,
          CtrlNo.P_4DUP4_1.BELOPP215,
          CtrlNo.P_4DUP4_1.BELOPP225,
          CtrlNo.P_4DUP4_1.BELOPP235,
          CtrlNo.P_4DUP4_1.BELOPP245,
          CtrlNo.P_4DUP4_1.BELOPP255,
          CtrlNo.P_4DUP4_1.BELOPP265
        }
      ));
      // Runs last, so warnings see the totals just written.
      CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(
        FormNo, MultNo, PageNo);
    }
  }
}
