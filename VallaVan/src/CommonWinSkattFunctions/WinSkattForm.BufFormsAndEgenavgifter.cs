/*
 * Sums selected fields from linked instances of four child forms into several parent forms, and
 * picks default percentage values for a percentage field from a person's status flags.
 * SetValuesFromBUF_Forms walks every instance of forms 565, 560, 570 and 575. It adds the chosen
 * fields of those instances linked to the given father form at the current instance. Then, for
 * each listed father form number, it writes the sums into that form's own field ids and locks
 * them, or unlocks those fields when the link is absent. The three default methods read two flags
 * from form 900 or 910, chosen by thisYear, and query status helpers for a person number. Unless
 * the user has already edited the percentage field, they set it from a fixed priority chain of
 * checks. All shared state lives in form fields reached through GetField, SetField and the
 * base-class field methods.
 */
using System.Windows.Controls;
using System.Windows;


using CoreMainForm;
using CoreMain;
using CoreFormModel;
using CoreInfo;
using CoreBotManager;
using CoreCommonTypes;
using CoreConversionManager;
using CorePrintEngine;
using CoreSharedResources;
using CoreEventManager;

using WinSkattMainClass;

namespace CommonWinSkattFunctions
{
  public partial class WinSkattForm : MainForm
  {

    #region Public Methods

    #region Ändra framåt

    ///////////////////////////////////////////////////////////////////////////////////////////
    public void SetValuesFromBUF_Forms(long aFatherFormNo)
    {
      // Per-call totals. The names do not follow the source form: sumSubA, sumxSum2, sumxSum3 and
      // sumSum4 come from form 560, sumSum1 and sumSum3 from form 565, sumSum6 from 570, and
      // sumSub2 and sumSub3 from 575.
      double sumSum1, sumSum3, sumSum4, sumSum6, sumSub2, sumSub3, sumSubA;
      sumSum1 = sumSum3 = sumSum4 = sumSum6 = sumSub2 = sumSub3 = sumSubA = 0.0;

      double sumxSum2, sumxSum3;
      sumxSum2 = sumxSum3 = 0;

      // Instances are visited by asking for the first instance number and then each next one, and
      // a result of 0 ends the loop. A form with no instances therefore contributes nothing, and
      // its totals stay at 0.0.
      long formNo = 565;
      long mult = GetFirstMultNoInForm(formNo);
      while (mult != 0)
      {
        // Only instances linked to aFatherFormNo at the current instance number (GetMultNo) are
        // added, so children of other parent instances are left out. Example: if instances 1 and 3
        // of form 565 are linked and hold 100 and 50 in the first field, sumSum1 ends at 150.
        if (FormModel.IsLinkedTo(formNo, mult, aFatherFormNo, GetMultNo()))
        {
          sumSum1 += GetField(565000146, mult);
          sumSum3 += GetField(565000147, mult);
        }
        // Advancing sits outside the link check on purpose. If it moved inside, the first unlinked
        // instance would keep mult unchanged and the loop would never end.
        mult = GetNextMultNoInForm(formNo, mult);
      }

      // Same walk for form 560, which feeds four totals from one pass over its instances.
      formNo = 560;
      mult = GetFirstMultNoInForm(formNo);
      while (mult != 0)
      {
        if (FormModel.IsLinkedTo(formNo, mult, aFatherFormNo, GetMultNo()))
        {
          sumSubA += GetField(560000380, mult);
          sumxSum2 += GetField(560000146, mult);
          sumxSum3 += GetField(560000147, mult);
          sumSum4 += GetField(560000148, mult);
        }
        mult = GetNextMultNoInForm(formNo, mult);
      }

      // Form 570 contributes a single total, sumSum6.
      formNo = 570;
      mult = GetFirstMultNoInForm(formNo);
      while (mult != 0)
      {
        if (FormModel.IsLinkedTo(formNo, mult, aFatherFormNo, GetMultNo()))
        {
          sumSum6 += GetField(570000076, mult);
        }
        mult = GetNextMultNoInForm(formNo, mult);
      }

      // Form 575 contributes sumSub2 and sumSub3 from two different fields of each linked
      // instance.
      formNo = 575;
      mult = GetFirstMultNoInForm(formNo);
      while (mult != 0)
      {
        if (FormModel.IsLinkedTo(formNo, mult, aFatherFormNo, GetMultNo()))
        {
          sumSub2 += GetField(575000076, mult);
          sumSub3 += GetField(575000126, mult);
        }
        mult = GetNextMultNoInForm(formNo, mult);
      }

      // Each case maps the same totals onto that parent form's own field ids. For a father form
      // number not listed here, no field is touched, although all four summing loops above have
      // already run.
      switch (aFatherFormNo)
      {
        case 102:
          //Summering på k10
          if (this.IsLinked(102, 560))
          {
            // When the link exists, the target fields are zeroed, locked and then overwritten with
            // the sums. Any value the user typed is replaced, and the field is no longer editable
            // while the link holds.
            base.SetZeroField(102000080, 102000083, 102000089);
            base.SetReadOnlyOnControls(true, true, 102000080, 102000083, 102000089);

            base.SetField(102000080, sumxSum2);
            base.SetField(102000083, sumxSum3);
            base.SetField(102000089, sumSubA);
          }
          else
          {
            // Without a link, the fields only become editable again. This branch writes no value,
            // so whatever the fields last held stays in place.
            base.SetReadOnlyOnControls(false, false, 102000080, 102000083, 102000089);
          }

          //Summering på k10
          if (this.IsLinked(102, 570))
          {
            // In this single-field block the lock comes before the zeroing, the reverse of the 560
            // block above. Both calls happen before SetField, so the final value is sumSum6 either
            // way.
            base.SetReadOnlyOnControl(102005129, true, true);
            base.SetZeroField(102005129);

            base.SetField(102005129, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(102005129, false);
          }

          // Form 575 totals go to two fields; sumSub2 goes to the first id and sumSub3 to the
          // second.
          if (this.IsLinked(102, 575))
          {
            base.SetReadOnlyOnControls(true, true, 102005132, 102005134);
            base.SetZeroField(102005132, 102005134);

            base.SetField(102005132, sumSub2);
            base.SetField(102005134, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 102005132, 102005134);
          }

          //Summering på k9
          if (this.IsLinked(102, 565))
          {
            // Form 565 totals: sumSum1 goes to the first field and sumSum3 to the second.
            base.SetReadOnlyOnControls(true, true, 102005120, 102005123);
            base.SetZeroField(102005120, 102005123);

            base.SetField(102005120, sumSum1);
            base.SetField(102005123, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 102005120, 102005123);
          }

          break;

        // Same four link checks as case 102, but with this form's ids and with the 560 check
        // followed by 565 before 570 and 575.
        case 135:
          if (this.IsLinked(135, 560))
          {
            base.SetZeroField(135000064, 135000072, 135000074);
            base.SetReadOnlyOnControls(true, true, 135000064, 135000072, 135000074);

            // Here sumSubA goes to the first of the three ids, whereas case 102 put it in the
            // third. The mapping follows each form's own ids, not a shared position.
            base.SetField(135000064, sumSubA);
            base.SetField(135000072, sumxSum2);
            base.SetField(135000074, sumxSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 135000064, 135000072, 135000074);
          }

          if (this.IsLinked(135, 565))
          {
            base.SetZeroField(135000052, 135000062);
            base.SetReadOnlyOnControls(true, true, 135000052, 135000062);

            base.SetField(135000052, sumSum1);
            base.SetField(135000062, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 135000052, 135000062);
          }

          if (this.IsLinked(135, 570))
          {
            base.SetZeroField(135000077);
            base.SetReadOnlyOnControl(135000077, true, true);

            base.SetField(135000077, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(135000077, false);
          }

          if (this.IsLinked(135, 575))
          {
            base.SetZeroField(135000082, 135000086);
            base.SetReadOnlyOnControls(true, true, 135000082, 135000086);

            base.SetField(135000082, sumSub2);
            base.SetField(135000086, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 135000082, 135000086);
          }
          break;

        // Uses the same field-id endings as case 135; only the leading form number differs, so a
        // change to one mapping usually needs the matching change here.
        case 182:
          if (this.IsLinked(182, 560))
          {
            base.SetZeroField(182000064, 182000072, 182000074);
            base.SetReadOnlyOnControls(true, true, 182000064, 182000072, 182000074);

            base.SetField(182000064, sumSubA);
            base.SetField(182000072, sumxSum2);
            base.SetField(182000074, sumxSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 182000064, 182000072, 182000074);
          }

          if (this.IsLinked(182, 565))
          {
            base.SetZeroField(182000052, 182000062);
            base.SetReadOnlyOnControls(true, true, 182000052, 182000062);

            base.SetField(182000052, sumSum1);
            base.SetField(182000062, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 182000052, 182000062);
          }

          if (this.IsLinked(182, 570))
          {
            base.SetZeroField(182000077);
            base.SetReadOnlyOnControl(182000077, true, true);

            base.SetField(182000077, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(182000077, false);
          }

          if (this.IsLinked(182, 575))
          {
            base.SetZeroField(182000082, 182000086);
            base.SetReadOnlyOnControls(true, true, 182000082, 182000086);

            base.SetField(182000082, sumSub2);
            base.SetField(182000086, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 182000082, 182000086);
          }
          break;

        // Shares its field-id endings with case 214, so both cases are kept in step.
        case 190:
          if (this.IsLinked(190, 560))
          {
            base.SetZeroField(190000146, 190000150, 190000160);
            base.SetReadOnlyOnControls(true, true, 190000146, 190000150, 190000160);

            base.SetField(190000146, sumSubA);
            base.SetField(190000150, sumxSum2);
            base.SetField(190000160, sumxSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 190000146, 190000150, 190000160);
          }

          // Form 565 totals land in two fields that are both locked before sumSum1 and sumSum3 are
          // written.
          if (this.IsLinked(190, 565))
          {
            base.SetZeroField(190000140);
            base.SetReadOnlyOnControls(true, true, 190000140, 190000144);

            base.SetField(190000140, sumSum1);
            base.SetField(190000144, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 190000140, 190000144);
          }

          if (this.IsLinked(190, 570))
          {
            base.SetZeroField(190000094);
            base.SetReadOnlyOnControl(190000094, true, true);

            base.SetField(190000094, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(190000094, false);
          }

          if (this.IsLinked(190, 575))
          {
            base.SetZeroField(190000104, 190000112);
            base.SetReadOnlyOnControls(true, true, 190000104, 190000112);

            base.SetField(190000104, sumSub2);
            base.SetField(190000112, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 190000104, 190000112);
          }
          break;

        // Same layout as case 190 with the 214 prefix.
        case 214:
          if (this.IsLinked(214, 560))
          {
            base.SetZeroField(214000146, 214000150, 214000160);
            base.SetReadOnlyOnControls(true, true, 214000146, 214000150, 214000160);

            base.SetField(214000146, sumSubA);
            base.SetField(214000150, sumxSum2);
            base.SetField(214000160, sumxSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 214000146, 214000150, 214000160);
          }

          if (this.IsLinked(214, 565))
          {
            base.SetZeroField(214000140);
            base.SetReadOnlyOnControls(true, true, 214000140, 214000144);

            base.SetField(214000140, sumSum1);
            base.SetField(214000144, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 214000140, 214000144);
          }

          if (this.IsLinked(214, 570))
          {
            base.SetZeroField(214000094);
            base.SetReadOnlyOnControl(214000094, true, true);

            base.SetField(214000094, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(214000094, false);
          }

          if (this.IsLinked(214, 575))
          {
            base.SetZeroField(214000104, 214000112);
            base.SetReadOnlyOnControls(true, true, 214000104, 214000112);

            base.SetField(214000104, sumSub2);
            base.SetField(214000112, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 214000104, 214000112);
          }
          break;

        // sumSubA is written last here, to the first id of the three, after the two 560 sums. The
        // write order makes no difference, because each call sets a distinct field.
        case 140:
          if (this.IsLinked(140, 560))
          {
            base.SetZeroField(140000075, 140000130, 140000132);
            base.SetReadOnlyOnControls(true, true, 140000075, 140000130, 140000132);

            base.SetField(140000130, sumxSum2);
            base.SetField(140000132, sumxSum3);
            base.SetField(140000075, sumSubA);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 140000075, 140000130, 140000132);
          }

          if (this.IsLinked(140, 565))
          {
            base.SetZeroField(140000073, 140000074);
            base.SetReadOnlyOnControls(true, true, 140000073, 140000074);

            base.SetField(140000073, sumSum1);
            base.SetField(140000074, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 140000073, 140000074);
          }

          if (this.IsLinked(140, 570))
          {
            base.SetZeroField(140000081);
            base.SetReadOnlyOnControl(140000081, true, true);

            base.SetField(140000081, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(140000081, false);
          }

          // The two 575 sums are written after both fields are locked.
          if (this.IsLinked(140, 575))
          {
            base.SetZeroField(140000086);
            base.SetReadOnlyOnControls(true, true, 140000086, 140000090);

            base.SetField(140000086, sumSub2);
            base.SetField(140000090, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 140000086, 140000090);
          }
          break;

        // Same layout as case 140 with the 217 prefix.
        case 217:
          if (this.IsLinked(217, 560))
          {
            base.SetZeroField(217000075, 217000130, 217000132);
            base.SetReadOnlyOnControls(true, true, 217000075, 217000130, 217000132);

            base.SetField(217000130, sumxSum2);
            base.SetField(217000132, sumxSum3);
            base.SetField(217000075, sumSubA);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 217000075, 217000130, 217000132);
          }

          if (this.IsLinked(217, 565))
          {
            base.SetZeroField(217000073, 217000074);
            base.SetReadOnlyOnControls(true, true, 217000073, 217000074);

            base.SetField(217000073, sumSum1);
            base.SetField(217000074, sumSum3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 217000073, 217000074);
          }

          if (this.IsLinked(217, 570))
          {
            base.SetZeroField(217000081);
            base.SetReadOnlyOnControl(217000081, true, true);

            base.SetField(217000081, sumSum6);
          }
          else
          {
            base.SetReadOnlyOnControl(217000081, false);
          }

          if (this.IsLinked(217, 575))
          {
            base.SetZeroField(217000086);
            base.SetReadOnlyOnControls(true, true, 217000086, 217000090);

            base.SetField(217000086, sumSub2);
            base.SetField(217000090, sumSub3);
          }
          else
          {
            base.SetReadOnlyOnControls(false, false, 217000086, 217000090);
          }
          break;
      }
    }
    //////////////////////////////////////////////////////////////////////////////////////////////////

    #endregion // Ändra framåt

    #region Default

    /// <summary>
    /// Sätter default för X60 och X61 fälten
    /// </summary>
    public void SetDefaultEgenavgiftsProcentOneFieldPassiv(long passivCNo, long procentCNo, bool thisYear)
    {
      // All flags start false. When the flag form instance is missing, the two page flags stay
      // false, and only the person-status helpers drive the result.
      bool isAktiviatetPaSidan11 = false;
      bool isBruttopensionarFritid = false;
      bool isPensionar = false;
      bool isUndantagPension = false;
      bool isUngdom = false;
      bool isDödsår = false;

      // Status checks in this overload use the person number from the shared base info, not a
      // field on the current form.
      string aPersonNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;

      // thisYear picks form 900 and the helpers that take the person number. Otherwise it picks
      // form 910 and the NextYear helpers, which here are called without it.
      if (thisYear)
      {
        // The flags are read only from instance 1 of the form, and only when that instance exists,
        // so a missing form never reaches GetField.
        if (this.FormExist(900, 1))
        {
          isAktiviatetPaSidan11 = FormatString.DoubleToBool(GetField(900000067, 1));
          isBruttopensionarFritid = FormatString.DoubleToBool(GetField(900000068, 1));
        }

        isPensionar = IsPensionar(aPersonNo);
        isUndantagPension = IsUndantagPension(aPersonNo);
        isUngdom = IsUngdom(aPersonNo);
        // isDödsår compares the stored death year with a fixed year parsed from a string literal.
        // It is computed identically in both branches, so thisYear does not affect it.
        isDödsår = (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr == FormatString.StringToDouble("2013"));
      }
      else
      {
        if (this.FormExist(910, 1))
        {
          isAktiviatetPaSidan11 = FormatString.DoubleToBool(GetField(910000067, 1));
          isBruttopensionarFritid = FormatString.DoubleToBool(GetField(910000068, 1));
        }

        isPensionar = IsPensionarNextYear();
        isUndantagPension = IsUndantagPensionNextYear();
        isUngdom = IsUngdomNextYear();
        isDödsår = (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr == FormatString.StringToDouble("2013"));
      }

      // Bara om användaren inte har ändrat:
      if (!IsUserChangedField(procentCNo))
      {
        // The passive field picks between two chains that test the same conditions in the same
        // order and differ only in the values they set.
        if (!IsXSet(passivCNo))
        {
          // Priority order: isUngdom beats everything, then a non-pensioner with either page flag,
          // then isUndantagPension, then an old-system pensioner, else the default. Example: a
          // person who is not ungdom, not a pensioner and has isBruttopensionarFritid true gets
          // 10.00, even if isUndantagPension is also true.
          if (isUngdom)
          {
            SetField(procentCNo, 14.00);
          }
          else
          {
            if (!isPensionar && (isAktiviatetPaSidan11 || isBruttopensionarFritid))
            {
              SetField(procentCNo, 10.00);
            }
            else
            {
              if (isUndantagPension)
              {
                SetField(procentCNo, 10.00);
              }
              else if(IsPensionarGamlaSystemet(aPersonNo))
              {
                SetField(procentCNo, 0.00);
              }
              else
              {
                SetField(procentCNo, 25.00);
              }
            }
          }

          // The death-year override runs after the chain and replaces its value with 20.00. It is
          // skipped when there is no active form or when the active form number is 414, and then
          // the chain's value stands.
          if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null && WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo != 414)
          {
            if (isDödsår)
            {
              SetField(procentCNo, 20.00);
            }
          }
        }
        else
        {
          // With the passive field set, every outcome is 20.00 except a non-pensioner with either
          // page flag, who gets 10.00. Example: an ungdom person gets 20.00 here instead of 14.00.
          if (isUngdom)
          {
            SetField(procentCNo, 20.00);
          }
          else
          {
            if (!isPensionar && (isAktiviatetPaSidan11 || isBruttopensionarFritid))
            {
              SetField(procentCNo, 10.00);
            }
            else
            {
              if (isUndantagPension)
              {
                SetField(procentCNo, 20.00);
              }
              else if(IsPensionarGamlaSystemet(aPersonNo))
              {
                SetField(procentCNo, 20.00);
              }
              else
              {
                SetField(procentCNo, 20.00);
              }
            }
          }

          // The override is repeated because this branch's chain can still leave 10.00, and the
          // death year must replace it with 20.00.
          if (WinSkattMainClass.WinSkattMain.Instance.ActiveForm != null && WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo != 414)
          {
            if (isDödsår)
            {
                SetField(procentCNo, 20.00);
            }
          }
        }
      }
    }

    /// <summary>
    /// Sätter default för X60 och X61 fälten
    /// </summary>
    public void SetDefaultEgenavgiftsProcentAktiv(long procentCNo, bool thisYear)
    {
      bool isAktiviatetPaSidan11 = false;
      bool isBruttopensionarFritid = false;
      bool isPensionar = false;
      bool isUndantagPension = false;
      bool isUngdom = false;
      bool isDödsår = false;

      // The person number comes from shared base info, as in the first passive overload.
      string aPersonNo = WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo;

      // Flag and status gathering is the same as in the first overload, including the form 900/910
      // switch on thisYear.
      if (thisYear)
      {
        if (this.FormExist(900, 1))
        {
          isAktiviatetPaSidan11 = FormatString.DoubleToBool(GetField(900000067, 1));
          isBruttopensionarFritid = FormatString.DoubleToBool(GetField(900000068, 1));
        }

        isPensionar = IsPensionar(aPersonNo);
        isUndantagPension = IsUndantagPension(aPersonNo);
        isUngdom = IsUngdom(aPersonNo);
        isDödsår = (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr == FormatString.StringToDouble("2013"));
      }
      else
      {
        if (this.FormExist(910, 1))
        {
          isAktiviatetPaSidan11 = FormatString.DoubleToBool(GetField(910000067, 1));
          isBruttopensionarFritid = FormatString.DoubleToBool(GetField(910000068, 1));
        }

        isPensionar = IsPensionarNextYear();
        isUndantagPension = IsUndantagPensionNextYear();
        isUngdom = IsUngdomNextYear();
        isDödsår = (WinSkattMainClass.WinSkattMain.Instance.BasInfo.DodsAr == FormatString.StringToDouble("2013"));
      }

      // Bara om användaren inte har ändrat:
      if (!IsUserChangedField(procentCNo))
      {
          // There is no passive check here. The result always follows the chain used when the
          // passive field is unset, giving 14.00, 10.00, 10.00, 0.00 or 25.00 in priority order.
          if (isUngdom)
          {
            SetField(procentCNo, 14.00);
          }
          else
          {
            if (!isPensionar && (isAktiviatetPaSidan11 || isBruttopensionarFritid))
            {
              SetField(procentCNo, 10.00);
            }
            else
            {
              if (isUndantagPension)
              {
                SetField(procentCNo, 10.00);
              }
              else if (IsPensionarGamlaSystemet(aPersonNo))
              {
                SetField(procentCNo, 0.00);
              }
              else
              {
                SetField(procentCNo, 25.00);
              }
            }
          }

          // Unlike the passive overload, the death-year override here does not look at the active
          // form. A death-year match therefore always ends at 20.00 when the field has not been
          // user-changed.
          if (isDödsår)
          {
              SetField(procentCNo, 20.00);
          }
      }
    }

    /// <summary>
    /// Sätter default för X60 och X61 fälten
    /// </summary>
    public void SetDefaultEgenavgiftsProcentOneFieldPassiv(long pNrCNo, long passivCNo, long procentCNo, bool thisYear)
    {
      // This overload keeps no death-year flag, so there is no final override step.
      bool isAktiviatetPaSidan11 = false;
      bool isBruttopensionarFritid = false;
      bool isPensionar = false;
      bool isUndantagPension = false;
      bool isUngdom = false;

      // The person number is read from a field on this form rather than from base info. The status
      // checks therefore apply to whoever that field holds, and an empty field is passed on as-is
      // to the helpers.
      string aPersonNo = GetXField(pNrCNo);

      if (thisYear)
      {
        if (this.FormExist(900, 1))
        {
          isAktiviatetPaSidan11 = FormatString.DoubleToBool(GetField(900000067, 1));
          isBruttopensionarFritid = FormatString.DoubleToBool(GetField(900000068, 1));
        }

        isPensionar = IsPensionar(aPersonNo);
        isUndantagPension = IsUndantagPension(aPersonNo);
        isUngdom = IsUngdom(aPersonNo);
      }
      else
      {
        if (this.FormExist(910, 1))
        {
          isAktiviatetPaSidan11 = FormatString.DoubleToBool(GetField(910000067, 1));
          isBruttopensionarFritid = FormatString.DoubleToBool(GetField(910000068, 1));
        }

        // Here the NextYear helpers receive the person number, unlike the first overload, which
        // calls them without arguments.
        isPensionar = IsPensionarNextYear(aPersonNo);
        isUndantagPension = IsUndantagPensionNextYear(aPersonNo);
        isUngdom = IsUngdomNextYear(aPersonNo);
      }

      // Bara om användaren inte har ändrat:
      if (!IsUserChangedField(procentCNo))
      {
        // Same two chains as the first passive overload. With no death-year step afterwards, the
        // chain's value is final, e.g. 0.00 for an old-system pensioner when the passive field is
        // unset.
        if (!IsXSet(passivCNo))
        {
          if (isUngdom)
          {
            SetField(procentCNo, 14.00);
          }
          else
          {
            if (!isPensionar && (isAktiviatetPaSidan11 || isBruttopensionarFritid))
            {
              SetField(procentCNo, 10.00);
            }
            else
            {
              if (isUndantagPension)
              {
                SetField(procentCNo, 10.00);
              }
              else if (IsPensionarGamlaSystemet(aPersonNo))
              {
                SetField(procentCNo, 0.00);
              }
              else
              {
                SetField(procentCNo, 25.00);
              }
            }
          }
        }
        else
        {
          // With the passive field set, only a non-pensioner with either page flag gets 10.00, and
          // every other path yields 20.00.
          if (isUngdom)
          {
            SetField(procentCNo, 20.00);
          }
          else
          {
            if (!isPensionar && (isAktiviatetPaSidan11 || isBruttopensionarFritid))
            {
              SetField(procentCNo, 10.00);
            }
            else
            {
              if (isUndantagPension)
              {
                SetField(procentCNo, 20.00);
              }
              else if (IsPensionarGamlaSystemet(aPersonNo))
              {
                SetField(procentCNo, 20.00);
              }
              else
              {
                SetField(procentCNo, 20.00);
              }
            }
          }
        }
      }
    }
    #endregion // Default

    #endregion // Public Methods
  }
}
