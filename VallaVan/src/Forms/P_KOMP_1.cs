/*
 * P_KOMP_1 fills a page about a supplementary payment to the tax account. Before each draw it
 * copies the first three fields of whichever main form it belongs to, builds a heading with the
 * person number, and fills the date and name only when they are empty. P_EGEN2_1 passes its events
 * on to the base class. Both classes treat a right-button press as a button click.
 */
using System;
using CommonWinSkattFunctions;
using CoreMainForm;
using CoreCommonTypes;
using CoreFormModel;
using CoreInfo;
using WinSkattMainClass;


namespace Forms
{
  ////////////////////////////////////////////////////////////////////////////
  //
  // Class:        P_Komp_1
  //
  ////////////////////////////////////////////////////////////////////////////
  public class P_KOMP_1 : WinSkattFormWorksheet
  {
    //////////////////////////////////////////////////////////////////////////
    // Constructor
    //////////////////////////////////////////////////////////////////////////
    public P_KOMP_1(long pageNo, long multNo)
      : base(pageNo, multNo)
    {
    }


    //////////////////////////////////////////////////////////////////////////
    // Processmetoder
    //////////////////////////////////////////////////////////////////////////

    // Metoden körs innan formuläret ritas upp.
    public override int PreProcessForm()
    {
      base.PreProcessForm();

      string knytNamn = "";
      string knytAvdelning = "";
      string postAdress = "";

      // Each known main form supplies its fields NNN000001 to NNN000003. For any other form number
      // the three strings stay empty, so the targets are blanked.
      switch (GetMainForm())
      {
        case 102:
          // BL
          knytNamn = GetXField(102000001);
          knytAvdelning = GetXField(102000002);
          postAdress = GetXField(102000003);
          break;
        case 135:
          // BT
          knytNamn = GetXField(135000001);
          knytAvdelning = GetXField(135000002);
          postAdress = GetXField(135000003);
          break;
        case 182:
          // KU
          knytNamn = GetXField(182000001);
          knytAvdelning = GetXField(182000002);
          postAdress = GetXField(182000003);
          break;
        case 140:
          // HH
          knytNamn = GetXField(140000001);
          knytAvdelning = GetXField(140000002);
          postAdress = GetXField(140000003);
          break;
        case 217:
          // K10
          knytNamn = GetXField(217000001);
          knytAvdelning = GetXField(217000002);
          postAdress = GetXField(217000003);
          break;
      }
      // These fields are overwritten on every draw, so edits made to them on this page do not
      // last.
      SetField(292000006, knytNamn);
      SetField(292000007, knytAvdelning);
      SetField(292000008, postAdress);

      SetField(292000009, "Angående kompletteringsbetalning till skattekontot för " +
                           WinSkattMain.Instance.BasInfo.PersonNo);
      // The date is set only when the field is empty, so a date already entered is kept.
      // ToShortDateString formats it in the current culture.
      if (EmptyField(292000005))
        SetField(292000005, DateTime.Now.ToShortDateString());

      // As with the date, the name from BasInfo is only a default for an empty field.
      if (EmptyField(292000022))
        SetField(292000022, WinSkattMain.Instance.BasInfo.Name);

      return 0;
    }

    // Metoden körs när användaren lämnat formuläret.
    public override int PostProcessForm()
    {
      base.PostProcessForm();
      return 0;
    }

    // Metoden körs när användaren lämnar ett kontrollfält.
    public override int ProcessControl(long controlNo)
    {
      base.ProcessControl(controlNo);
      return (0);
    }

    /// <summary>
    /// A right-button press is routed to ProcessButtonClicked before the switch.
    /// </summary>
    public override int ProcessRightMouseButtonDown(long controlNo, long choice)
    {
      ProcessButtonClicked(controlNo);

      switch (controlNo)
      {
      }
      return (0);
    }

  }
  ////////////////////////////////////////////////////////////////////////////
  //
  // Class:        P_EGEN2_1
  //
  ////////////////////////////////////////////////////////////////////////////
  public class P_EGEN2_1 : WinSkattFormWorksheet
  {
    //////////////////////////////////////////////////////////////////////////
    // Constructor
    //////////////////////////////////////////////////////////////////////////
    public P_EGEN2_1(long pageNo, long multNo)
      : base(pageNo, multNo)
    {
    }


    //////////////////////////////////////////////////////////////////////////
    // Processmetoder
    //////////////////////////////////////////////////////////////////////////

    // Metoden körs innan formuläret ritas upp.
    public override int PreProcessForm()
    {
      // Only the base processing runs for this page.
      base.PreProcessForm();

      return 0;
    }

    // Metoden körs när användaren lämnat formuläret.
    public override int PostProcessForm()
    {
      base.PostProcessForm();
      return 0;
    }

    // Metoden körs när användaren lämnar ett kontrollfält.
    public override int ProcessControl(long controlNo)
    {
      base.ProcessControl(controlNo);
      return (0);
    }

    public override int ProcessRightMouseButtonDown(long controlNo, long choice)
    {
      // A right-button press is routed to ProcessButtonClicked, as in P_KOMP_1.
      ProcessButtonClicked(controlNo);

      switch (controlNo)
      {
      }
      return (0);
    }
  }


}
