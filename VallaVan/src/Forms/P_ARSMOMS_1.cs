/*
 * Keeps a running VAT total. Whenever one of the seven amount fields changes, SumAll adds six of
 * them, subtracts the seventh and writes the result to KLART_ATT_MOMSA.
 */
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreInfo;

namespace Forms {
  public class P_ARSMOMS_1: WinSkattFormWorksheet {
    public P_ARSMOMS_1(long pageNo, long multNo):
        base (pageNo, multNo) {
    }

    public override int PreProcessForm() {
      base.PreProcessForm();
      return 0;
    }

    public override int PostProcessForm() {
      base.PostProcessForm();
      return 0;
    }

    public override int ProcessControl(long controlNo) {
      base.ProcessControl(controlNo);
      // Each listed amount triggers a full recalculation rather than an incremental update, so the
      // total always matches the current fields. Other controls only get base processing.
      switch(controlNo) {
        case CtrlNo.P_ARSMOMS_1.MOMSPLIKTIG_FORS_25:
        case CtrlNo.P_ARSMOMS_1.MOMSPLIKTIG_FORS_12:
        case CtrlNo.P_ARSMOMS_1.MOMSPLIKTIG_FORS_6:
        case CtrlNo.P_ARSMOMS_1.UTG_MOMS_25:
        case CtrlNo.P_ARSMOMS_1.UTG_MOMS_12:
        case CtrlNo.P_ARSMOMS_1.UTG_MOMS_6:
        case CtrlNo.P_ARSMOMS_1.IM_UTG_MOMS:
          SumAll();
          break;
      }
      return 0;
    }

    public override int ProcessLeftButtonClicked(long controlNo) {
      base.ProcessLeftButtonClicked(controlNo);
      return 0;
    }

    /// <summary>
    /// A right click is routed to the button-click handler.
    /// </summary>
    public override int ProcessRightMouseButtonDown(long controlNo, long choice) {
      ProcessButtonClicked(controlNo);
      return 0;
    }

    /// <summary>
    /// Example: sales fields 100, 0, 0 and output VAT fields 25, 0, 0 with IM_UTG_MOMS 30 give 100
    /// + 25 - 30 = 95 in KLART_ATT_MOMSA. Empty fields count as whatever GetField returns for them.
    /// </summary>
    public override void SumAll() {
      double dSum =
        GetField(CtrlNo.P_ARSMOMS_1.MOMSPLIKTIG_FORS_25) +
        GetField(CtrlNo.P_ARSMOMS_1.MOMSPLIKTIG_FORS_12) +
        GetField(CtrlNo.P_ARSMOMS_1.MOMSPLIKTIG_FORS_6) +
        GetField(CtrlNo.P_ARSMOMS_1.UTG_MOMS_25) +
        GetField(CtrlNo.P_ARSMOMS_1.UTG_MOMS_12) +
        GetField(CtrlNo.P_ARSMOMS_1.UTG_MOMS_6) -
        GetField(CtrlNo.P_ARSMOMS_1.IM_UTG_MOMS);
      SetField(CtrlNo.P_ARSMOMS_1.KLART_ATT_MOMSA, dSum);
    }

  }
}
