/*
 * Drives worksheet form 505, a table of 19 depreciation rows of seven fields each (fields 10–142),
 * plus column results in 143–146, per-row sums in 160–178 and their total in 179. PreProcessForm
 * sets the accounting period in field 6 and runs SumAll, then sets which linked-form controls
 * show. ProcessControl handles one edited field, working out its column from the field number
 * modulo 7. SetThisYearsAvskr holds the current-year depreciation rule that both paths use, and
 * both paths pass changes on to linked forms 209 or 218, and to 187 and 188. IsConnectedToNEA
 * stores the linked instance in multNoNEA for UpdateRakenForInk1 to read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CoreCommonTypes;
using CoreSharedResources.Dialogs;
using CommonWinSkattFunctions;
using WinSkattMainClass;

namespace Forms
{
    /// <summary>
    /// Klass för formulär P_1212_1
    /// </summary>
    public class P_1212_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// Instance number of the first form-188 instance linked to this one. Only IsConnectedToNEA
        /// writes it, and only when it finds a link, so otherwise it keeps its old value; that call
        /// must run before UpdateRakenForInk1 reads it.
        /// </summary>
        long multNoNEA;

        /// <summary>
        /// Konstruktor för P_1212_1
        /// </summary>
        public P_1212_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        /// <summary>
        /// Anropas innan formuläret visas
        /// </summary>
        public override int PreProcessForm()
        {
            base.PreProcessForm();


            // The user may edit the period in field 6 only when the main form is 102; for any
            // other main form it is overwritten from AppData.RakenAr and locked.
            if (GetMainForm() == 102)
            {
                UpdateRakenForInk1();
                SetReadOnlyOnControl(505000006, false);// INK3
            }
            else
            {
                SetField(505000006, WinSkattMain.Instance.AppData.RakenAr);
                SetReadOnlyOnControl(505000006, true); // INK3
            }

            // Recomputes every row with the period just set, because the current year's
            // depreciation depends on field 6.
            SumAll();
            // Control state and warnings are updated only when IsFarProcess is false; the sums
            // above run either way.
            if (!IsFarProcess)
            {
                //connect to NE and NEA
                if ((GetMainForm() == 102) && (IsLinked(187, 505) || IsLinked(188, 505)))
                {
                    // Fields 889 and 890 are enabled only when both conditions hold: main form
                    // 102, and a link from form 187 or 188.
                    EnableControls(true, new long[] { 505000889, 505000890 });
                }
                else
                {
                    EnableControls(false, new long[] { 505000889, 505000890 });
                }

                TextBox tbox = (GetControlObject(505000183, null) as TextBox);
                if (IsLinked(187, 505) || IsLinked(188, 505))
                {
                    tbox.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden rather than Collapsed keeps the box's layout space when there is no
                    // link.
                    tbox.Visibility = Visibility.Hidden;
                }

                CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);
            }

            return 0;
        }

        /// <summary>
        /// Anropas efter formuläret visas
        /// </summary>
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }

        /// <summary>
        /// Anropas innan en kontroll uppdateras
        /// </summary>
        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);

            // The row and column arithmetic below uses fieldNo, while reads and writes use offsets
            // from controlNo, so the two must step together for neighbouring columns.
            long fieldNo = CoreMainForm.MainForm.ControlNoToFieldNo(controlNo);

            // Fields 10 to 142 are the table: rows start at 10, 17, …, 136, with seven columns
            // each.
            if (fieldNo <= 142 && fieldNo >= 10)
            {
                // Snapshot of three results taken before the edit; they are compared after
                // recomputation to decide whether linked forms need re-summing.
                double inkopsvarde = GetField(505000145);
                double avskrUnderlag = GetField(505000146);
                double obSum = GetField(505000179);




                // Rows start where fieldNo % 7 is 3, so the remainder identifies the column: 4 is
                // offset 1, 5 offset 2, 6 offset 3, 0 offset 4 and 1 offset 5. Offsets 0 and 6
                // (remainders 3 and 2) only refresh the totals. For example, field 26 (row 24)
                // gives 5, the rate column.
                switch (fieldNo % 7)
                {
                    case 4:
                        CheckYear(controlNo, 0);

                        // The message only informs; the year stays as entered.
                        if (FormatString.StringToDouble(GetXField(controlNo)) > FormatString.StringToDouble("1990"))
                        {
                            QuickMessage.Show("Bilaga 1212 beräknar avskrivningar före 1 juli 1990.\n"
                                + "Året du angav är efter 1990.", QuickMessage.Image.Info);
                        }



                        break;

                    // Rate column (offset 2): the current year's depreciation at offset 5 is
                    // recomputed from the basis at controlNo + 1, overwriting any entered value.
                    case 5://NYTT AVSKRIVNINGS: cols
                        SetThisYearsAvskr(controlNo + 1);
                        // Row index: for field 12 (row 10), (12 + 2) / 7 - 2 = 0, so the row sum
                        // lands in field 160. The later cases use the same formula with their own
                        // offset.
                        int field1 = Convert.ToInt32((fieldNo + 2) / 7 - 2);
                        SetField(505000160 + field1, GetField(controlNo + 2) + GetField(controlNo + 3));
                        // Remaining value at offset 6 is the basis minus earlier and current
                        // depreciation, passed through CTMath.PosValue.
                        SetField(controlNo + 4, CTMath.PosValue(GetField(controlNo + 1) - (GetField(controlNo + 2)) - (GetField(controlNo + 3))));
                        break;

                    // Basis column (offset 3): the same three steps as the rate column, with
                    // controlNo itself as the basis.
                    case 6://FORVARV: cols
                        SetThisYearsAvskr(controlNo);
                        int field2 = Convert.ToInt32((fieldNo + 1) / 7 - 2);
                        SetField(505000160 + field2, GetField(controlNo + 1) + GetField(controlNo + 2));
                        SetField(controlNo + 3, CTMath.PosValue(GetField(controlNo) - (GetField(controlNo + 1)) - (GetField(controlNo + 2))));
                        break;

                    // Earlier years' depreciation (offset 4): the message warns when it exceeds
                    // the basis at controlNo - 1, but the value is kept and the row is still
                    // recomputed.
                    case 0://Avskr får ej vara större än OB                              
                        if (GetField(controlNo) > GetField(controlNo - 1))
                        {
                            QuickMessage.Show("Tidigare års avskrivningar är större än avskrivningsunderlaget", QuickMessage.Image.Info);
                        }

                        SetThisYearsAvskr(controlNo - 1);
                        int field3 = Convert.ToInt32(fieldNo / 7 - 2);
                        SetField(505000160 + field3, GetField(controlNo) + GetField(controlNo + 1));
                        SetField(controlNo + 2, CTMath.PosValue(GetField(controlNo - 1) - (GetField(controlNo)) - (GetField(controlNo + 1))));
                        break;

                    // Current year's depreciation (offset 5): unlike the other columns, this one
                    // is never recalculated here, only lowered to the cap when the entry is
                    // higher.
                    case 1://UPPGIFTER: cols                            
                        double avskrbelopp = GetField(controlNo);

                        // Without a period in field 6 the length factor stays 1.
                        double months = 1;
                        if (GetXField(505000006) != "")
                        {
                            months = Date.GetExactAccountYearLength(GetXField(505000006), false);
                        }


                        // Worked case: rate 20, factor 1, basis 10000 and earlier 7000 give
                        // avskrProcent 0.2, a book value of 3000, and a cap equal to the smaller
                        // of RoundAvskr(2000) and 3000. An entry of 3500 is above any such cap and
                        // is replaced.
                        double avskrProcent = GetField(controlNo - 3) / 100 * months;

                        double narvarandeBokfVarde = CTMath.PosValue(GetField(controlNo - 2) - (GetField(controlNo - 1)));

                        double maxAvskrbelopp = CTMath.MinValue(CTMath.RoundAvskr(GetField(controlNo - 2) * avskrProcent), narvarandeBokfVarde);

                        if (avskrbelopp > maxAvskrbelopp)
                        {
                            SetField(controlNo, maxAvskrbelopp);
                        }


                        int field5 = Convert.ToInt32((fieldNo - 1) / 7 - 2);
                        SetField(505000160 + field5, GetField(controlNo - 1) + GetField(controlNo));
                        SetField(controlNo + 1, CTMath.PosValue(GetField(controlNo - 2) - (GetField(controlNo - 1)) - (GetField(controlNo))));
                        break;
                }

                // Rebuilt on every table edit: fields 143 to 146 come from GetLoopValues over
                // offsets 3 to 6 of each row with step 7, and 179 from the row sums in 160 to 178.
                SetField(505000143, GetLoopValues(505000013, 505000139, 7));
                SetField(505000144, GetLoopValues(505000014, 505000140, 7));
                SetField(505000145, GetLoopValues(505000015, 505000141, 7));
                SetField(505000146, GetLoopValues(505000016, 505000142, 7));
                SetField(505000179, GetLoopValues(505000160, 505000178, 1));

                // Linked forms are re-summed only when 145, 146 or 179 changed, so an edit that
                // leaves all three unchanged does not touch them.
                if (inkopsvarde != GetField(505000145) || avskrUnderlag != GetField(505000146) || obSum != GetField(505000179))
                {
                    // Period P4 targets form 218 and any other period targets form 209; forms 187
                    // and 188 are re-summed in both cases, each only if FormExist finds it.
                    if (WinSkattMain.Instance.Period == "P4")
                    {
                        if (FormExist(218, 0))
                            SumLinkedForms(218, 505);
                    }
                    else
                    {
                        if (FormExist(209, 0))
                            SumLinkedForms(209, 505);
                    }

                    if (FormExist(187, 0))
                        SumLinkedForms(187, 505);

                    if (FormExist(188, 0))
                        SumLinkedForms(188, 505);
                }
            }

            // These checks run for any control, after the table logic above.
            switch (controlNo)
            {
                case 505000006:
                    // A changed period alters every row's current depreciation, so the whole form
                    // is summed again and the warnings are refreshed.
                    CheckRYear(controlNo);
                    SumAll();
                    CoreWarningManager.WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);
                    break;

                case 505000183:
                    CheckPercent(controlNo);
                    break;
            }

            return 0;
        }


        /// <summary>
        /// Sets the current year's depreciation (controlNo + 2) from the rate at controlNo - 1 and
        /// the basis at controlNo, capped at the basis minus earlier depreciation at controlNo + 1.
        /// Callers pass the row's basis field.
        /// </summary>
        public void SetThisYearsAvskr(long controlNo)
        {
            double berAvskrProcent = 0;
            // The rate is scaled by the length of the period in field 6, or by the length of a
            // fixed full-year period when field 6 is empty.
            if (GetXField(505000006).Length != 0)
            {
                berAvskrProcent = GetField(controlNo - 1) / 100 * Date.GetExactAccountYearLength(GetXField(505000006), false);
            }
            else
            {
                berAvskrProcent = GetField(controlNo - 1) / 100 * Date.GetExactAccountYearLength("20130101-20131231", false);
            }
            // For a calendar-year period the scaling is dropped and the plain rate replaces the
            // value worked out above.
            if (IsKalendarYear(GetXField(505000006)))
            {
                berAvskrProcent = GetField(controlNo - 1) / 100;
            }
            double obal_varde = CTMath.PosValue(GetField(controlNo) - (GetField(controlNo + 1)));
            // Example: rate 30, calendar year, basis 5000 and earlier 4000 give the smaller of
            // RoundAvskr(1500) and 1000.
            SetField(controlNo + 2, CTMath.MinValue(CTMath.RoundAvskr(GetField(controlNo) * berAvskrProcent), obal_varde));
        }


        /// <summary>
        /// Summerar formuläret
        /// </summary>
        public override void SumAll()
        {
            //Gör för alla poster; i P_1212_1 ska alla uppdateras!

            long loopStart = 505000010;
            // Rows start at 10 and step by 7 while below 137, which gives 19 rows (10 to 136) and
            // row sums in 160 to 178.
            long loopStop = 505000137;
            int field = 0;

            while (loopStart < loopStop)
            {
                // Each pass does for one row what the rate and basis cases in ProcessControl do,
                // so the current depreciation is overwritten in every row.
                SetThisYearsAvskr(loopStart + 3);

                SetField(505000160 + field, GetField(loopStart + 4) + GetField(loopStart + 5));
                SetField(loopStart + 6, CTMath.PosValue(GetField(loopStart + 3) - (GetField(loopStart + 4)) - (GetField(loopStart + 5))));

                loopStart = loopStart + 7;
                field++;
            }

            SetField(505000143, GetLoopValues(505000013, 505000139, 7));
            SetField(505000144, GetLoopValues(505000014, 505000140, 7));
            SetField(505000145, GetLoopValues(505000015, 505000141, 7));
            SetField(505000146, GetLoopValues(505000016, 505000142, 7));
            SetField(505000179, GetLoopValues(505000160, 505000178, 1));

            // Unlike ProcessControl, this re-sums linked forms without first checking whether
            // anything changed.
            if (WinSkattMain.Instance.Period == "P4")
            {
                if (FormExist(218, 0))
                    SumLinkedForms(218, 505);
            }
            else
            {
                if (FormExist(209, 0))
                    SumLinkedForms(209, 505);
            }

            if (FormExist(187, 0))
                SumLinkedForms(187, 505);

            if (FormExist(188, 0))
                SumLinkedForms(188, 505);
        }

        private bool IsConnectedToNE()
        {
            // Checks only the first instance of form 187, whereas IsConnectedToNEA searches every
            // instance of form 188.
            return FormModel.IsLinkedTo(FormNo, GetMultNo(), 187, GetFirstMultNoInForm(187));
        }

        private bool IsConnectedToNEA()
        {
            bool isLinkedToNEA = false;
            long formNo = 188;

            long multNo = GetFirstMultNoInForm(formNo);

            // A multNo of 0 ends the walk, including when form 188 has no instances at all.
            while (multNo != 0)
            {
                if (FormModel.IsLinkedTo(FormNo, GetMultNo(), formNo, multNo))
                {
                    isLinkedToNEA = true;
                    // Only the first linked instance is kept.
                    multNoNEA = multNo;
                    break;
                }

                multNo = GetNextMultNoInForm(formNo, multNo);
            }

            return isLinkedToNEA;
        }

        /// <summary>
        /// Uppdaterar räkenskapsperioden på ink1-sidan om fältet inte
        /// ändrats av användaren och formuläret
        /// är kopplat till NE eller NEA.
        /// </summary>
        private void UpdateRakenForInk1()
        {
            // A value the user entered in field 6 is never overwritten here.
            if (!this.IsUserChangedField(505000006))
            {
                bool ne = this.IsConnectedToNE();
                // Must run before the NEA branch below, since it sets multNoNEA.
                bool nea = this.IsConnectedToNEA();
                if (ne || nea)
                {
                    string fromDate = string.Empty;
                    if (ne)
                    {
                        long neMultNo = this.GetFirstMultNoInForm(187);
                        // Dashes are stripped from each date, and the two dates are joined by a
                        // single dash, the same shape as the fixed period string.
                        string from = this.GetXField(187000012, neMultNo).Replace("-", "");
                        string to = this.GetXField(187000013, neMultNo).Replace("-", "");
                        fromDate = from + "-" + to;
                    }
                    // When both forms are linked, the NEA period wins because it is assigned last.
                    if (nea)
                    {
                        string from = this.GetXField(188000012, this.multNoNEA).Replace("-", "");
                        string to = this.GetXField(188000013, this.multNoNEA).Replace("-", "");
                        fromDate = from + "-" + to;
                    }
                    // If both date fields are empty the joined text is just the single dash
                    // (length 1), and the fixed period is used instead.
                    if (fromDate.Length != 1) // if fromDate is not the default char - set it, otherwise let 2013-01-01 - 2013-12-31
                        this.SetField(505000006, fromDate);
                    else
                        this.SetField(505000006, "20130101-20131231");
                }
                else
                {
                    // Without any links, the fixed period is set first and then replaced by
                    // AppData.RakenAr when that is non-empty.
                    this.SetField(505000006, "20130101-20131231");
                    if (WinSkattMain.Instance.AppData.RakenAr.Length != 0)
                    {
                        this.SetField(505000006, WinSkattMain.Instance.AppData.RakenAr);
                    }
                }
            }
        }
    }
}
