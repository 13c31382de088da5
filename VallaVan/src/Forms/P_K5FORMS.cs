/*
 * Two worksheet pages for a deferral calculation share the base class P_K5. P_K5 holds the page 1
 * totals in SumAll and the page 2 limits in UpdatePage2, and P_K5_1 and P_K5_2 connect user events
 * to them. SumAll keeps the old values of 180000070 and 180000071, recalculates, and then calls
 * UpdatePage2 with a flag that says whether either value changed. UpdatePage2 clamps the amount in
 * 180000068, recomputes 180000067, and calls SumLinkedForms(IC_BL, 180) when 180000067 moved or
 * the flag is set. Both pages run SumAll before they are drawn, and page 2 calls UpdatePage2
 * directly for its own inputs.
 */
using System;
using System.Globalization;
using CommonWinSkattFunctions;
using CoreMainForm;
using CoreCommonTypes;
using CoreFormModel;
using CoreInfo;
using WinSkattMainClass;
using CoreWarningManager;
using CoreSharedResources.Dialogs;


/// <summary>
/// UpdatePage2 writes the page 2 fields (1800050xx) and reads page 1 fields, whichever page
/// instance calls it.
/// </summary>
public class P_K5 : WinSkattFormWorksheet
{
    public P_K5(long pageNo, long multNo)
        : base(pageNo, multNo)
  {
  }

  /// <summary>
  /// Turns a one-character entry into its Swedish label, ignoring case through the invariant
  /// culture, so "v" gives "Värdehöjande reparationer". Empty text, longer text or any other letter
  /// comes back unchanged.
  /// </summary>
  public string GetTxt(long controlNo)
  {
    // Hämta värdet från kontrollfältet.
    var utdelning = "";
    var tmp_value = GetXField(controlNo);
    if (tmp_value.Length == 1)
    {
      utdelning = tmp_value.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture);
      switch (utdelning)
      {
        case "N":
          return "Nybyggnad";
        case "T":
          return "Tillbyggnad";
        case "O":
          return "Ombyggnad";
        case "V":
          return "Värdehöjande reparationer";
        case "U":
          return "Underhåll";
      }
    }
    return tmp_value;
  }

  public override void SumAll()
  {
    var utdelning = GetField(180000070);
    var uppskovMax = GetField(180000071);
    var popUpDisplayed = false;

    if ((!IsXSet(180000045) && !IsXSet(180000046)) || IsXSet(180000045))
      SetField(180000075, 0);

    // Beräkna uppskov med sammansatta blanketter
    if (IsLinked(180, 181))
    {
      // While form 180 is linked to 181, fields 180000016 and 180000017 hold the sums of 181000262
      // and 181005293 over the connected multiples. They are locked so those sums can't be
      // overwritten, and they become editable again when the link is gone.
      SetField(180000016, SumFieldsOnAllConnectedMultiplesFatherMultNo(GetMultNo(), 180, 181, new long[] { 181000262 }));
      SetField(180000017, SumFieldsOnAllConnectedMultiplesFatherMultNo(GetMultNo(), 180, 181, new long[] { 181005293 }));
      SetReadOnlyOnControls(true, true, new long[] { 180000016, 180000017 });
    }
    else
      SetReadOnlyOnControls(false, false, new long[] { 180000016, 180000017 });

    // Kompletteringsmetoden
    SetField(180000043, GetField(180000011) - SumFields(new long[] { 180000012, 180000015, 180000016, 180000017 }));

    // Beräkna uppskovsmöjligheten.
    if (IsXSet(180000025))
    {
      // Delägare
      SetField(180000042, GetField(180000043) * (GetField(180000030) / 100.0));
    }
    else
    {
      // Andelsägare
      SetField(180000042, GetField(180000043));
    }

    // The same sum, 180000042 + 180000019, is passed through CTMath.PosValue into 180000070 and
    // through CTMath.AbsNegValue into 180000071.
    SetField(180000070, CTMath.PosValue(GetField(180000042) + GetField(180000019)));
    SetField(180000071, CTMath.AbsNegValue(GetField(180000042) + GetField(180000019)));

    // These are exact comparisons of doubles, so any change at all forces the linked-form update
    // in UpdatePage2.
    if (utdelning != GetField(180000070) || uppskovMax != GetField(180000071))
      popUpDisplayed = true;  // Vi vill poppa upp om utdelningen på blanketten förändrats

    // For example, at 50 percent with 800 000 in 180000070, the result is min(725 000, 800 000) =
    // 725 000.
    if(IsXSet(180000046))
      SetField(180000075, CTMath.MinValue(1450000 * (GetField(180000030) / 100.0), GetField(180000070)));

    UpdatePage2(popUpDisplayed);
  }

  /// <summary>
  /// updateInk1 forces the SumLinkedForms call at the end, even when 180000067 did not change.
  /// </summary>
  public void UpdatePage2(bool updateInk1)
  {
     double returnRestKostnad = GetField(180000067);

    SetField(180005072, GetField(180000030));
    // 180005073 is 1 450 000 scaled by the percentage, for example 725 000 at 50. It serves below
    // as an upper limit for 180000068.
    SetField(180005073, 1450000 * (GetField(180005072) / 100.0));

    // The page 2 results and 180000067/068 are zeroed when neither checkbox is set or when
    // 180000046 is set. They are computed only when 180000045 is set and 180000046 is not.
    if ((!IsXSet(180000045) && !IsXSet(180000046)) || IsXSet(180000046))
    {
      SetZeroField(new long[]{180005022, // Sammanlagt
                              180005024, // Investering i företagets anläggningstillgångar
                              180005037, // Nettokostnad för lagerinvestering
                              180005056, // Investeringskostnad för anmält i BL avsnitt 7.6 med hänsyn till egen/minoritetens andel
                              180005057, // Nettokostnad för lagerinvestering med hänsyn till egen/minoritetens andel
                              180005061, // Uppskovsmöjlighet med avseende på lagerinvestering
                              180005062, // Uppskovsmöjlighet genom värdehöjande investeringar
                              180000067, // Kompletteringsbelopp på sidan 1
                              180000068,});// Uppskovsbeloppet på sidan 1
    }
    else
    {
      SetField(180005022, GetField(180005020) + GetField(180005021));
      // Förändring av lagret:
      SetField(180005024, GetField(180005022) * GetField(180005023) / 100); // Investering i företagets anläggningstillgångar
      SetField(180005037, GetField(180005035) * GetField(180005036) / 100); // Nettokostnad för lagerinvestering
     
      double maxUppskov = CTMath.MaxValue(GetField(180005024), GetField(180005037)); // Ger störst uppskovsmöjlighet automatisk uppskovsmöjlighet
      // For example, (500 000 − 100 000) × 50 / 100 gives 200 000.
      double minRestv = CTMath.PosValue((GetField(180000011) - GetField(180000012)) * (GetField(180000030) / 100)); // Minsta uppskov som krävs för uppskov

      // The four fields are filled only when the larger investment amount is below minRestv. Field
      // 062 = 056 + 057 − 061, so 300 000 + 60 000 − 200 000 gives 160 000. Otherwise all four are
      // zero.
      if (maxUppskov < minRestv) // Lagerinvestering eller investering
      {
        SetField(180005056, GetField(180000070));  // Hämta belopp från huvudblanketten
        SetField(180005057, maxUppskov);           // Den uppskovsmöjlighet som är störst sätter komplettingsbeloppet
        SetField(180005061, minRestv);             // Minsta uppskov som krävs för uppskov
        SetField(180005062, GetField(180005056) + GetField(180005057) - GetField(180005061)); // Möjligt uppskov
      }
      else
      {
        SetField(180005056, 0);     // Ingen lagerändring
        SetField(180005057, 0);     // Ingen ändring av maximal möjlig uppskov
        SetField(180005061, 0);     // Ingen ändring av maximal möjlig uppskov
        SetField(180005062, 0);     // Ingen ändring, värdeökningen kompenseras av lagerändring

      }
      // The result of GetOneOfTwoValues on 180005024 and 180005037 is used only in the first check
      // below.
      double uppskov = GetOneOfTwoValues(180005024, 180005037);  // Ta det skov som är nödvändig för självbehållsamhet av företaget
      

      // Är det inte tillräckligt för att avtäcka hushållets utdelningsbelopp
      if (GetField(180000068) > 0 && GetField(180005062) < 50000 &&
          uppskov < (GetField(180000011) - GetField(180000012)) * (GetField(180000030) / 100))
      {
        QuickMessage.Show("Du har inget uppskovsbelopp att göra avdrag för.", "BL Skatt 2013.13.106",
                          QuickMessage.Type.Ok, QuickMessage.Image.Warning);
        SetField(180000068, 0);
      }
      else if (GetField(180000068) > 0 && GetField(180000068) < 50000)
      {
        QuickMessage.Show("Minimala uppskovsbeloppet är 50 000 kr.", "BL Skatt 2013.13.106",
                          QuickMessage.Type.Ok, QuickMessage.Image.Warning);
        SetField(180000068, 0);
      }
      else if (GetField(180005062) > 0)
      {
        // The upper limit is the smallest of 180005073, 180000070 and 180005062. With 725 000, 300
        // 000 and 160 000, a requested 200 000 is cut to 160 000.
        if (GetField(180000068) > CTMath.MinValue(CTMath.MinValue(GetField(180005073), GetField(180000070)), (GetField(180005062))))
        {
          QuickMessage.Show("Maximala uppskovsbeloppet är " +
                            FormatString.DoubleToString(CTMath.MinValue(CTMath.MinValue(GetField(180005073), GetField(180000070)), (GetField(180005062)))) +
                            " kr enligt de uppgifter som fyllts i på sidan 2.",
                            "BL Skatt 2013.13.106",
                            QuickMessage.Type.Ok, QuickMessage.Image.Warning);
          SetField(180000068, CTMath.MinValue(CTMath.MinValue(GetField(180005073), GetField(180000070)), (GetField(180005062))));
        }
      }
      else
      {
        // When 180005062 is not positive, only 180005073 and 180000070 limit the amount.
        if (GetField(180000068) > CTMath.MinValue(GetField(180005073), GetField(180000070)))
        {
          QuickMessage.Show("Maximala uppskovsbeloppet är " +
                     FormatString.DoubleToString(CTMath.MinValue(GetField(180005073), GetField(180000070))) +
                      " kr enligt de uppgifter som fyllts i på sidan 2.",
                            "BL Skatt 2013.13.106",
                            QuickMessage.Type.Ok, QuickMessage.Image.Warning);
          SetField(180000068, CTMath.MinValue(GetField(180005073), GetField(180000070)));
        }
      }
    }

    // For example, 300 000 − 0 − 160 000 gives 140 000 in 180000067.
    if (IsXSet(180000045) || IsXSet(180000046))
      SetField(180000067, GetField(180000070) - GetField(180000075) - GetField(180000068));
    else
      SetField(180000067, 0);


    // The main form is re-summed only on a change or when the caller asks for it, which avoids a
    // linked-form update on every field exit.
    if (returnRestKostnad != GetField(180000067) || updateInk1)
      SumLinkedForms(IC_BL, 180);
  }
}


namespace Forms
{
////////////////////////////////////////////////////////////////////////////
//
// Class:        P_K5_1
//
////////////////////////////////////////////////////////////////////////////
public class P_K5_1 : P_K5
{
  //////////////////////////////////////////////////////////////////////////
  // Constructor
  //////////////////////////////////////////////////////////////////////////
  public P_K5_1(long pageNo, long multNo)
    : base(pageNo, multNo)
  {
  }


  //////////////////////////////////////////////////////////////////////////
  // Processmetoder
  //////////////////////////////////////////////////////////////////////////

  // Metoden körs innan formuläret ritas upp.
  public override int PreProcessForm()
  {
    // The base processing runs first, then this page's defaults and the recalculation.
    base.PreProcessForm();

    SetBeskattningsAr(180000004, false);

    // Uppskovsåterföringsform
    if (EmptyField(180000030))
      SetField(180000030, 100);
    SumAll();
    // The links to the main form are active only when this page belongs to IC_BL or to no main
    // form. In the other case only 180000921 and 180000920 are disabled.
    if (GetMainForm() == IC_BL || GetMainForm() == 0)
    {
      EnableControls(true, new long[] { 180000902, 180000921, 180000920 });
      SetHyperlinkText(180000902, "7.6");
      SetHyperlinkText(180000921, "8.5");
      SetHyperlinkText(180000920, "7.6");      
    }
    else
      EnableControls(false, new long[] { 180000921, 180000920 });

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

    switch (controlNo)
    {
      case 180000003:
        // Leaving 180000003 refreshes the warning list for this form, multiple and page.
        WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);
        break;
      case 180000007:
        ToggleCheckBoxStatusX(controlNo, new long[] { 180000007 });
        break;
      case 180000010:
      case 180000035:
      case 180000055:
      case 180000065:
      case 180000066:
        CheckDate(controlNo, 0);
        break;
      case 180000025:
      case 180000026:
        // Each pair acts as mutually exclusive checkboxes. The 025/026 pair decides the share
        // branch in SumAll, so a recalculation follows.
        ToggleCheckBoxStatusX(controlNo, new long[] { 180000025, 180000026 });
        SumAll();
        break;
      case 180000027:
      case 180000028:
        ToggleCheckBoxStatusX(controlNo, new long[] { 180000027, 180000028 });
        break;
      case 180000006:
      case 180000030:
        // The percentage is checked before SumAll uses it for scaling.
        CheckPercent(controlNo);
        SumAll();
        break;
      case 180000045:
      case 180000046:
        // These checkboxes choose the branch in SumAll and UpdatePage2. SumLinkedForms is called
        // again here because UpdatePage2 pushes totals only when 180000067 changed.
        ToggleCheckBoxStatus(controlNo, new long[] { 180000045, 180000046 });
        SumAll();
        SumLinkedForms(IC_BL, 180);
        break;
      case 180000011:
      case 180000012:
      case 180000015:
      case 180000016:
      case 180000017:
      case 180000019:
      // 180000068 is included so that a newly typed amount is checked against the limits in
      // UpdatePage2 at once.
      case 180000068:
        SumAll();
        break;
    }
    return (0);
  }

  // Metoden körs när användaren klickar med vänster musknapp.
  public override int ProcessLeftButtonClicked(long controlNo)
  {
    base.ProcessLeftButtonClicked(controlNo);

    switch (controlNo)
    {
      case 180000902:
        // This opens the main form at the field for control 102000047.
        WinSkattMain.Instance.ShowForm(IC_BL, 0, ControlNoToFieldNo(102000047), 1);
        break;
      case 180000920:
      case 180000921:
        // Control 180000921 jumps to 102000064, and 180000920 jumps to 102000047.
        long part = 0;
        if(controlNo == 180000921)
          part = 102000064;
        else
          part = 102000047;
        WinSkattMain.Instance.ShowForm(IC_BL, 0, ControlNoToFieldNo(part), 1);
        break;
    }
    return 0;

  }
}




////////////////////////////////////////////////////////////////////////////
//
// Class:        P_K5_2
//
////////////////////////////////////////////////////////////////////////////
public class P_K5_2 : P_K5
{
  //////////////////////////////////////////////////////////////////////////
  // Constructor
  //////////////////////////////////////////////////////////////////////////
  public P_K5_2(long pageNo, long multNo)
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
    // The person number is rewritten into 180005010 each time the page is drawn.
    SetField(180005010, WinSkattMain.Instance.BasInfo.PersonNo);
    // Unlike page 1, this link is enabled only for IC_BL and not when there is no main form.
    if (GetMainForm() == IC_BL)
    {
      EnableControls(true, new long[] { 180005900 });
      SetHyperlinkText(180005900, "7.6");
    }
    else
      EnableControls(false, new long[] { 180005900 });
    SumAll();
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
    switch (controlNo)
    {
      case 180005016:
      case 180005017:
      case 180005033:
      case 180005034:
      case 180005060:
      case 180005063:
        CheckDate(controlNo, 0);
        break;
      case 180005020:
      case 180005021:
      case 180005023:
      case 180005035:
      case 180005036:
        // Page 2 inputs skip SumAll, so the page 1 totals stay as they are. The linked form is
        // re-summed only if 180000067 changes.
        UpdatePage2(false);
        break;
      case 180005053:
      case 180005054:
        ToggleCheckBoxStatusX(controlNo, new long[] { 180005053, 180005054 });
        break;
      case 180005064:
      case 180005065:
        ToggleCheckBoxStatusX(controlNo, new long[] { 180005064, 180005065 });
        break;
      case 180005092: // Landskod i Europeiska samarbetsområdet
        CheckCountryCodeEES(controlNo);
        break;
    }
    return (0);
  }

  // Metoden körs när användaren klickar med vänster musknapp.
  public override int ProcessLeftButtonClicked(long controlNo)
  {
    base.ProcessLeftButtonClicked(controlNo);

    switch (controlNo)
    {
      case 180005900:
        // This opens the main form at the field for control 102000047, as the page 1 link does.
        WinSkattMain.Instance.ShowForm(IC_BL, 0, ControlNoToFieldNo(102000047), 1);
        break;
    }
    return 0;

  }

}
}
