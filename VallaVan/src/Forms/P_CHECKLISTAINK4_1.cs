/*
 * Prepares a checklist form. On a new form it fills in today's date and the current handler's
 * name. After that it treats twelve fixed pairs of checkboxes as linked, so clicking either box in
 * a pair hands both boxes to ToggleCheckBoxStatusX.
 */
using System;
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreInfo;

namespace Forms {
  public class P_CHECKLISTAINK4_1: WinSkattFormWorksheet {
    public P_CHECKLISTAINK4_1(long pageNo, long multNo) :
      base(pageNo, multNo) {
    }

    /// <summary>
    /// Each default is written only when the field is empty and the user has not changed it.
    /// Reopening a saved form therefore keeps its date and author, and a field the user
    /// deliberately cleared stays empty.
    /// </summary>
    public override int PreProcessForm() {
      base.PreProcessForm();
      // Sätt datum och handläggare i fältet på ett nytt formulär
      if(!IsUserChangedField(CtrlNo.P_CHECKLISTAINK4_1.DATUM) &&
          EmptyField(CtrlNo.P_CHECKLISTAINK4_1.DATUM))
        SetField(
          CtrlNo.P_CHECKLISTAINK4_1.DATUM,
          System.DateTime.Today.Date.ToShortDateString());
      // The handler's name comes from the application's shared data, cast through object to
      // WinSkattAppData before HandlaggareNamn is read.
      if(!IsUserChangedField(CtrlNo.P_CHECKLISTAINK4_1.UPPRATTAD_AV) &&
          EmptyField(CtrlNo.P_CHECKLISTAINK4_1.UPPRATTAD_AV))
        SetField(
          CtrlNo.P_CHECKLISTAINK4_1.UPPRATTAD_AV,
          ((WinSkattInfo.WinSkattAppData)(object)WinSkattMainClass.WinSkattMain.Instance.AppData).HandlaggareNamn);
      return 0;
    }

    public override int PostProcessForm() {
      base.PostProcessForm();
      return 0;
    }
    public override int ProcessControl(long controlNo) {
      base.ProcessControl(controlNo);
      // A pair exists only because both of its controls are listed as cases and also placed in the
      // same array. To add a checkbox to a pair, update both places. Controls outside these cases
      // get only base processing.
      switch(controlNo) {

        // Every case passes the clicked control plus the full pair, so ToggleCheckBoxStatusX sees
        // which box of the pair was clicked.
        case CtrlNo.P_CHECKLISTAINK4_1.MOTJLISTA:
        case CtrlNo.P_CHECKLISTAINK4_1.JOBB_I_ANNAT_LAND:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.MOTJLISTA,
            CtrlNo.P_CHECKLISTAINK4_1.JOBB_I_ANNAT_LAND });
          break;

        case CtrlNo.P_CHECKLISTAINK4_1.TILLGODO_UTGIFTER:
        case CtrlNo.P_CHECKLISTAINK4_1.DUBBEL_BOSTADSKOSTNAD:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.TILLGODO_UTGIFTER,
            CtrlNo.P_CHECKLISTAINK4_1.DUBBEL_BOSTADSKOSTNAD });
          break;

        case CtrlNo.P_CHECKLISTAINK4_1.SKOGSAVDRAG:
        case CtrlNo.P_CHECKLISTAINK4_1.FORLUSTMELODI:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.SKOGSAVDRAG,
            CtrlNo.P_CHECKLISTAINK4_1.FORLUSTMELODI });
          break;

        case CtrlNo.P_CHECKLISTAINK4_1.KAPITALVARDEPAPPER1:
        case CtrlNo.P_CHECKLISTAINK4_1.KAPITALVARDEPAPPER2:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.KAPITALVARDEPAPPER1,
            CtrlNo.P_CHECKLISTAINK4_1.KAPITALVARDEPAPPER2 });
          break;

        case CtrlNo.P_CHECKLISTAINK4_1.PENSIONERAD_PREMIE:
        case CtrlNo.P_CHECKLISTAINK4_1.ARBGIV_PENSION:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.PENSIONERAD_PREMIE,
            CtrlNo.P_CHECKLISTAINK4_1.ARBGIV_PENSION });
          break;

        case CtrlNo.P_CHECKLISTAINK4_1.PENSION:
        case CtrlNo.P_CHECKLISTAINK4_1.PENSION_ENSAM:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.PENSION,
            CtrlNo.P_CHECKLISTAINK4_1.PENSION_ENSAM });
          break;
        case CtrlNo.P_CHECKLISTAINK4_1.PERMITTERING:
        case CtrlNo.P_CHECKLISTAINK4_1.SJUK_LEK_SOC:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.PERMITTERING,
            CtrlNo.P_CHECKLISTAINK4_1.SJUK_LEK_SOC });
          break;
        case CtrlNo.P_CHECKLISTAINK4_1.VIKARIE:
        case CtrlNo.P_CHECKLISTAINK4_1.ARBGIV_MER_LAN:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.VIKARIE,
            CtrlNo.P_CHECKLISTAINK4_1.ARBGIV_MER_LAN });
          break;
        case CtrlNo.P_CHECKLISTAINK4_1.STUDIESTODSYSTEM:
        case CtrlNo.P_CHECKLISTAINK4_1.ATAG_FOR_ANDRAD_ARBPLATS:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.STUDIESTODSYSTEM,
            CtrlNo.P_CHECKLISTAINK4_1.ATAG_FOR_ANDRAD_ARBPLATS });
          break;
        case CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_DAGMANS:
        case CtrlNo.P_CHECKLISTAINK4_1.KALLUTREDSVANDRING:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_DAGMANS,
            CtrlNo.P_CHECKLISTAINK4_1.KALLUTREDSVANDRING });
          break;
        case CtrlNo.P_CHECKLISTAINK4_1.ALDERSPENSION:
        case CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_BTP:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.ALDERSPENSION,
            CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_BTP });
          break;
        case CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_BTPB:
        case CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_BTPB2:
          ToggleCheckBoxStatusX(controlNo, new long[] { CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_BTPB,
            CtrlNo.P_CHECKLISTAINK4_1.ALDERSFORMAN_BTPB2 });
          break;

      }
      return 0;
    }

    /// <summary>
    /// A right click is handled the same way as a button click.
    /// </summary>
    public override int ProcessRightMouseButtonDown(long controlNo, long choice) {
      ProcessButtonClicked(controlNo);
      return 0;
    }

  }
}
