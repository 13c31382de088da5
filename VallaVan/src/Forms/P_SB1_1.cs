/*
 * Keeps this worksheet page's totals up to date and manages a group of four mutually exclusive
 * deduction-type checkboxes. SumAll writes the total of 23 amount fields into 540000075, derives
 * 540000077 from that total and 540000076, and recalculates form 102 (multiple 1) whenever
 * 540000077 changes. ProcessControl runs SumAll after amount edits and handles checkbox clicks,
 * which can clear a value on form 102 and then recalculate that form. The two state fields carry
 * the selected checkbox between calls, so the checkbox handling relies on PreProcessForm having
 * set them from the saved checkboxes.
 */
#region

using System;
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreSharedResources.Dialogs;

#endregion

namespace Forms
{
    public class P_SB1_1 : WinSkattFormWorksheet
    {
        /// <summary>
        /// Becomes true once any deduction-type checkbox is found set or is clicked; while true, a
        /// checkbox click asks the user before switching types.
        /// </summary>
        private bool ChangeAvdragsTyp;
        /// <summary>
        /// Control number of the currently selected deduction-type checkbox, or 0 when none has
        /// been selected, which matches none of the clearing branches in ProcessControl.
        /// </summary>
        private long LastClickedControlNo;

        public P_SB1_1(long pageNo, long multNo)
            : base(pageNo, multNo)
        {
        }

        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // Set popupmeny for budget
            InitializePopupMenu(540000077);

            if (IsXSet(540000008) || IsXSet(540000011) || IsXSet(540000014) || IsXSet(540000017))
            {
                // Avklara vilken knapp som var senast intryckt.
                // LastClickedControlNo = 540000008 = Skogsbruk
                //                        540000011 = Jordbruk
                //                        540000014 = Hemslöjd
                //                        540000017 = Kulturhistoriskbyggnad
                ChangeAvdragsTyp = true;
                // The checks run in ascending order and each overwrites the last, so if several
                // boxes are saved as set, the highest number wins; with 540000008 and 540000014
                // both set, 540000014 is kept.
                if (IsXSet(540000008))
                {
                    LastClickedControlNo = 540000008;
                }
                if (IsXSet(540000011))
                {
                    LastClickedControlNo = 540000011;
                }
                if (IsXSet(540000014))
                {
                    LastClickedControlNo = 540000014;
                }
                if (IsXSet(540000017))
                {
                    LastClickedControlNo = 540000017;
                }
            }
            SumAll();
            return 0;
        }

        public override int PostProcessForm()
        {
            base.PostProcessForm();


            return 0;
        }

        public override int ProcessControl(long controlNo)
        {
            base.ProcessControl(controlNo);
            switch (controlNo)
            {
                // These 23 controls are exactly the fields summed into 540000075 by SumAll.
                case 540000007:
                case 540000010:
                case 540000013:
                case 540000016:
                case 540000019:
                case 540000022:
                case 540000025:
                case 540000028:
                case 540000031:
                case 540000034:
                case 540000037:
                case 540000040:
                case 540000043:
                case 540000046:
                case 540000049:
                case 540000052:
                case 540000055:
                case 540000058:
                case 540000061:
                case 540000064:
                case 540000067:
                case 540000070:
                case 540000073:
                    // Summera anskaffning.
                    SumAll();
                    break;
                case 540000008:
                case 540000011:
                case 540000014:
                case 540000017:
                {
                    // Defaults to Yes, so with no earlier selection the switch goes ahead without
                    // a prompt; clearing then matches nothing because LastClickedControlNo is
                    // still 0.
                    QuickMessage.ReturnValue returnValue = QuickMessage.ReturnValue.YesButton;
                    // Ändringar möjlig endast om andra finns sparade
                    if (ChangeAvdragsTyp)
                    {
                        returnValue = QuickMessage.Show("Du håller på att byta avdragstyp.\nVill du ta bort redan överförda värden?", "", QuickMessage.Type.YesNo,
                                                        QuickMessage.Image.Warning, false, "");
                    }

                    // Ska ändringen ske?
                    if (returnValue != QuickMessage.ReturnValue.NoButton)
                    {
                        // Sök den ifyllda rutan och slå ifrån alla andra.
                        ToggleCheckBoxStatus(controlNo, new long[] {540000008, 540000011, 540000014, 540000017});

                        //Ta bort ev data från NE-formet, uppräkning.
                        if (FormExist(102, 1))
                        {
                            /// Avdragsbelopp, Uppräkning brukningsvärde
                            if (returnValue == QuickMessage.ReturnValue.YesButton)
                            {
                                // The previous selection decides which form 102 field is emptied;
                                // for example, going from Jordbruk (540000011) to Skogsbruk with
                                // Yes clears 102000709 on multiple 1 before the recalculation.
                                if (LastClickedControlNo == 540000017)
                                {
                                    SetField(102000014, null, 1);
                                } // KulturhistoriskBebyggelse
                                if (LastClickedControlNo == 540000008)
                                {
                                    SetField(102000016, null, 1);
                                } // Skogsbruk
                                if (LastClickedControlNo == 540000014)
                                {
                                    SetField(102000018, null, 1);
                                } // Hemslöjd
                                if (LastClickedControlNo == 540000011)
                                {
                                    SetField(102000709, null, 1);
                                } // Jordbruk
                            }

                            // Uppdatera NE för att bryta nya avdraget
                            Form ink1Form = FormModel.GetForm(102, 1);
                            // A worksheet is built for form 102's first page and run through
                            // PreProcessForm and SumAll, so that form's totals are recalculated
                            // from the cleared or changed values.
                            WinSkattFormWorksheet ink1Worksheet = (WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(ink1Form.GetFirstPageNo(), ink1Form.MultNo);
                            ink1Worksheet.PreProcessForm();
                            ink1Worksheet.SumAll();
                        }

                        // Uppdatera lastcontrolnumber
                        LastClickedControlNo = controlNo;
                    }
                    else
                    {
                        // Fel inmatning, inga ändringar ska göra. Slå på senast aktuella avdragstyp.
                        ToggleCheckBoxStatus(LastClickedControlNo, new long[] {540000008, 540000011, 540000014, 540000017});
                    }
                    // Set after every click, whether accepted or refused, so every later click
                    // prompts.
                    ChangeAvdragsTyp = true;

                    break;
                }
                case 540000075:
                case 540000077:
                    // Summera [AFSAvdragsRakning]Pågående nyanskaffning
                    SumAll();
                    break;
                case 540000076:
                    // The share input is validated first, then 540000077 is derived from the total
                    // and the share without a full SumAll.
                    CheckPercent(540000076, 0);
                    SetAndel(540000077, 540000075, 540000076, GetMultNo());
                    break;
            }
            return 0;
        }

        public override int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            base.ProcessButtonClicked(controlNo);
            switch (controlNo)
            {
                // For 540000077 the user-changed flag is cleared, handing the field back to
                // automatic calculation, and its value is derived again at once.
                case 540000077:
                    //Budget AFS
                    SetUserChangedField(controlNo, false);
                    SetAndel(540000077, 540000075, 540000076, GetMultNo());

                    break;

                default:
                    // Make code more sharable between forms
                    WinSkattFormWorksheet.ProcessRightMouseButtonDown_External(controlNo, choice, this);
                    break;
            }
            return 0;
        }

        public override string[] ProcessDynamicContextPopUpMenuItems(long controlNo)
        {
            // Stays null for every control except 540000077, so only that field gets these dynamic
            // menu entries.
            string[] MyMenuItems = null;

            switch (controlNo)
            {
                case 540000077:
                    //Budget AFS
                    if (IsUserChangedField(controlNo))
                    {
                        MyMenuItems = new[] { "Koppla på automatiken igen" };
                    }
                    else
                    {
                        MyMenuItems = new[] { "Automatiken är påslagen..." };
                    }

                    break;
            }
            return MyMenuItems;
        }

        public override void SumAll()
        {
            // Memory for also this pages SumAll
            double maskiner = GetField(540000077);
            // The 23 fields run from 540000007 to 540000073 in steps of 3.
            SetField(540000075, SumFields(new long[]
                {
                    540000007,
                    540000010,
                    540000013,
                    540000016,
                    540000019,
                    540000022,
                    540000025,
                    540000028,
                    540000031,
                    540000034,
                    540000037,
                    540000040,
                    540000043,
                    540000046,
                    540000049,
                    540000052,
                    540000055,
                    540000058,
                    540000061,
                    540000064,
                    540000067,
                    540000070,
                    540000073
                }));

            SetAndel(540000077, 540000075, 540000076, GetMultNo());
            // The form 102 recalculation is skipped when that form does not exist, and also when
            // 540000077 is unchanged, which saves rebuilding its worksheet on every edit.
            if (maskiner != GetField(540000077) && FormExist(102, 1))
            {
                Form ink1Form = FormModel.GetForm(102, 1);
                WinSkattFormWorksheet ink1Worksheet = (WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(ink1Form.GetFirstPageNo(), ink1Form.MultNo);
                ink1Worksheet.PreProcessForm();
                ink1Worksheet.SumAll();
            }
        }
    }
}
