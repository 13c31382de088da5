/*
 * Fills in and totals a worksheet page of 23 rows, each with a person number field and amount
 * columns. Each showing writes the barcode, personal identity number and accounting year, and
 * calls SumAll. When a field is left, person number fields and control 145000003 are checked, and
 * every other control calls SumAll. SumAll takes field 21 from form 209 and totals two columns
 * across every linked copy under form 140, giving their difference in field 31. It totals three
 * more columns on this copy only, then refreshes the warnings for the page.
 */
using System;
using CommonWinSkattFunctions;
using CoreMainForm;
using CoreCommonTypes;
using CoreFormModel;
using CoreInfo;
using WinSkattMainClass;
using CoreWarningManager;


namespace Forms
{
  ////////////////////////////////////////////////////////////////////////////
  //
  // Class:        P_4DU_1 BL2
  //
  ////////////////////////////////////////////////////////////////////////////
  public class P_4DU_1 : WinSkattFormWorksheet
  {
    //////////////////////////////////////////////////////////////////////////
    // Constructor
    //////////////////////////////////////////////////////////////////////////
    public P_4DU_1(long pageNo, long multNo)
      : base(pageNo, multNo)
    {
    }

    //////////////////////////////////////////////////////////////////////////
    // Processmetoder
    //////////////////////////////////////////////////////////////////////////

    // Metoden körs innan formuläret ritas upp.
    public override int PreProcessForm()
    {
      // Base preprocessing runs first, so the header values and totals set below are the last ones
      // written before the page is drawn.
      base.PreProcessForm();
      
      // The barcode and the personal identity number are set on every showing, so they follow the
      // current return.
      SetField(145000799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(145, "1"));
      SetField(145000002, WinSkattMain.Instance.BasInfo.PersonNo);

      // Totals are recalculated on every showing, so sums that depend on other linked copies or on
      // form 209 are current even when nothing on this page was edited. SumAll refreshes warnings
      // before the accounting year fields are written further down.
      SumAll();

      // The accounting year is split at '-' into start and end. A value without '-' only sets
      // the start.
      if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
      {
        // A value with one '-' gives two parts. A value with several gives more parts, and only
        // the first two are used.
        string[] rakenar = WinSkattMain.Instance.AppData.RakenAr.Split('-');
        // Split always returns at least one element and the length check above rules out an empty
        // string, so index 0 is always present.
        SetField(145000006, rakenar[0]);
        // This guard is what keeps a year without '-' from indexing past the array.
        if (rakenar.Length > 1)
          SetField(145000007, rakenar[1]);
      }

      // The method always reports 0, whatever was set above.
      return (0);
    }

    // Metoden körs när användaren lämnat formuläret.
    public override int PostProcessForm()
    {
      // Leaving the page adds nothing of its own, so totals are only as current as the last SumAll
      // run from showing or leaving a field.
      base.PostProcessForm();

      // Always 0.
      return 0;
    }

    // Metoden körs när användaren lämnar ett kontrollfält.
    public override int ProcessControl(long controlNo)
    {
      // The base handling for the control runs before this page's own validation or recalculation.
      base.ProcessControl(controlNo);
      // Person number fields are only validated; every other control leaves the switch through the
      // default and recalculates all totals.
      switch (controlNo)
      {
        // Control 145000003 is only checked as a date and does not trigger a recalculation.
        case 145000003:
          CheckDate(controlNo);
          break;
        // These 23 controls, from 145000040 to 145000260 in steps of 10, are the first field of
        // each row. The amount fields of that row are the next numbers, 1 to 5 higher.
        case 145000040:
        case 145000050:
        case 145000060:
        case 145000070:
        case 145000080:
        case 145000090:
        case 145000100:
        case 145000110:
        case 145000120:
        case 145000130:
        case 145000140:
        case 145000150:
        case 145000160:
        case 145000170:
        case 145000180:
        case 145000190:
        case 145000200:
        case 145000210:
        case 145000220:
        case 145000230:
        case 145000240:
        case 145000250:
        case 145000260:
          // Leaving a person number field runs only this check, so it never changes the totals.
          CheckPersonNumber(controlNo);
          break;
        default:
          // Every amount field falls through to here, as do any other controls not listed, so
          // editing a single row amount recalculates all totals and warnings.
          SumAll();
          break;


      }
      // Always 0, whichever branch ran.
      return (0);
    }

    // Metoden körs när användaren klickar med högra musknappen.
    public override int ProcessRightMouseButtonDown(long controlNo, long choice)
    {
      // A right-click is handled as a plain button click. The empty switch below adds nothing for
      // any control.
      ProcessButtonClicked(controlNo);

      switch (controlNo)
      {
      }
      return 0;
    }

    /// <summary>
    /// Runs from PreProcessForm and from ProcessControl for any control not listed in its switch.
    /// Each of the five totals reads one offset in every row. The cross-copy columns use offsets 1
    /// and 2, and the same-copy columns use 3, 4 and 5.
    /// </summary>
    public override void SumAll()
    {
      // Field 21 is taken from the first copy of form 209, and only when that copy exists;
      // otherwise it keeps its previous value.
      if (FormExist(209, 1))
        SetField(145000021, GetField(209000060, 1) - GetField(209000061, 1));

      // Total of column offset 1 over all linked copies.
      double sumt;
      // Total of column offset 2 over all linked copies.
      double suml;

      // The two columns are summed across every linked copy of this worksheet under form 140, not
      // just this page, and field 31 is their difference.
      sumt = SumFieldsOnAllConnectedMultiples(140, 145, new long[] {
                                                                                145000041,
                                                                                145000051,
                                                                                145000061,
                                                                                145000071,
                                                                                145000081,
                                                                                145000091,
                                                                                145000101,
                                                                                145000111,
                                                                                145000121,
                                                                                145000131,
                                                                                145000141,
                                                                                145000151,
                                                                                145000161,
                                                                                145000171,
                                                                                145000181,
                                                                                145000191,
                                                                                145000201,
                                                                                145000211,
                                                                                145000221,
                                                                                145000231,
                                                                                145000241,
                                                                                145000251,
                                                                                145000261
                                                                              }
                                       );
      // Same 23 rows as above, shifted by one field, and likewise summed over every copy linked
      // under form 140.
      suml = SumFieldsOnAllConnectedMultiples(140, 145, new long[] {
                                                                                145000042,
                                                                                145000052,
                                                                                145000062,
                                                                                145000072,
                                                                                145000082,
                                                                                145000092,
                                                                                145000102,
                                                                                145000112,
                                                                                145000122,
                                                                                145000132,
                                                                                145000142,
                                                                                145000152,
                                                                                145000162,
                                                                                145000172,
                                                                                145000182,
                                                                                145000192,
                                                                                145000202,
                                                                                145000212,
                                                                                145000222,
                                                                                145000232,
                                                                                145000242,
                                                                                145000252,
                                                                                145000262
                                                                              }
                                       );
      // The difference can be negative. For example, sumt = 120000 and suml = 45000 gives 75000,
      // while swapping them gives -75000.
      SetField(145000031, sumt - suml);

      // The columns below are summed on the current copy only, unlike the two above.
      SetField(145000364, SumFields(new long[] {
                                                  145000044,
                                                  145000054,
                                                  145000064,
                                                  145000074,
                                                  145000084,
                                                  145000094,
                                                  145000104,
                                                  145000114,
                                                  145000124,
                                                  145000134,
                                                  145000144,
                                                  145000154,
                                                  145000164,
                                                  145000174,
                                                  145000184,
                                                  145000194,
                                                  145000204,
                                                  145000214,
                                                  145000224,
                                                  145000234,
                                                  145000244,
                                                  145000254,
                                                  145000264
                                                }));

      // Ersättningar

      SetField(145000365, SumFields(new long[] {
                                                  145000045,
                                                  145000055,
                                                  145000065,
                                                  145000075,
                                                  145000085,
                                                  145000095,
                                                  145000105,
                                                  145000115,
                                                  145000125,
                                                  145000135,
                                                  145000145,
                                                  145000155,
                                                  145000165,
                                                  145000175,
                                                  145000185,
                                                  145000195,
                                                  145000205,
                                                  145000215,
                                                  145000225,
                                                  145000235,
                                                  145000245,
                                                  145000255,
                                                  145000265
                                                }));

      // K belopp

      SetField(145000363, SumFields(new long[] {
                                                  145000043,
                                                  145000053,
                                                  145000063,
                                                  145000073,
                                                  145000083,
                                                  145000093,
                                                  145000103,
                                                  145000113,
                                                  145000123,
                                                  145000133,
                                                  145000143,
                                                  145000153,
                                                  145000163,
                                                  145000173,
                                                  145000183,
                                                  145000193,
                                                  145000203,
                                                  145000213,
                                                  145000223,
                                                  145000233,
                                                  145000243,
                                                  145000253,
                                                  145000263
                                                }));
      // Warnings are refreshed after every recalculation so they match the new totals.
      WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);
    }
  }
}
