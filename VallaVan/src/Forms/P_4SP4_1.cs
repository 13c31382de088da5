/*
 * Keeps the worksheet for form 218 in step with the forms linked to it and works out its net
 * result. On open, PreProcessForm writes the barcode, splits RakenAr into start and end dates, and
 * pulls totals from linked forms 241 and 219. It then runs SumAll and sets three hyperlinks.
 * SumAll first collects opening values from five attachment forms, then sums the form 223 copies
 * linked to copy 1 of form 218 and derives the tax row. Last, it splits the net of two field
 * groups into surplus and deficit. Fields filled from linked forms are locked, and unlocked when
 * no link exists.
 */
#region Using

using CommonWinSkattFunctions;
using CoreCommonTypes;
using CoreFormModel;
using CoreInfo;
using CoreMain;
using CoreMainForm;
using CoreUtilities;
using CoreWarningManager;
using System;
using System.Windows;
using WinSkattMainClass;

#endregion

namespace Forms
{
	public class P_4SP4_1 : WinSkattFormWorksheet
	{
		public P_4SP4_1(long pageNo, long multNo) : base(pageNo, multNo)
		{ 
		}

		#region PrePostFilesProcess

		public override int PreProcessForm()
		{
			base.PreProcessForm();

			// The worksheet barcode for form 218 is rewritten on every open.
			SetField(218000799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(218, "1"));

			if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
			{
				// With no '-' in RakenAr only the start date 218000002 is set.
				string[] rakenDates = WinSkattMain.Instance.AppData.RakenAr.Split('-');
				SetField(218000002, rakenDates[0]);
				if (rakenDates.Length > 1)
					SetField(218000003, rakenDates[1]);
			}

			GetValuesFromLinkedForms();

			// The four checkbox controls are flagged as user-changed on every open, before SumAll
			// runs.
			SetUserChangedField(218000080);
			SetUserChangedField(218000081);
			SetUserChangedField(218000090);
			SetUserChangedField(218000091);

			SumAll();

			#region HYPERLÄNKAR
			SetHyperlinkText(218000900, "N3B");
			SetHyperlinkText(218000901, "N3B");
			SetHyperlinkText(218000904, "4DU");
			#endregion
			return 0;
		}
        public override int PostProcessForm()
        {
            base.PostProcessForm();
            return 0;
        }
		#endregion

		#region TextEvents

		public override int ProcessControl(long controlNo)
		{
			base.ProcessControl(controlNo);

			switch (controlNo)
			{
				#region CheckBoxControls
				case 218000080:
				case 218000081:
					// Both members of a checkbox pair are passed, so ToggleCheckBoxStatusX
					// receives the whole pair whichever one was changed.
					ToggleCheckBoxStatusX(controlNo, 218000080, 218000081);
					break;
				case 218000090:
				case 218000091:
					ToggleCheckBoxStatusX(controlNo, 218000090, 218000091);
					break;

				#endregion
				
				#region SumFields

				// Any other control, not only amount fields, triggers a full SumAll with all its
				// scans of linked forms.
				default:
					SumAll();
					break;

				#endregion
			}

			return 0;
		}

		public override int ProcessRightMouseButtonDown(long controlNo, long choice)
		{
			base.ProcessButtonClicked(controlNo);

			return 0;
		}

		public override int ProcessLeftButtonClicked(long controlNo)
		{
			base.ProcessLeftButtonClicked(controlNo);

			switch (controlNo)
			{
				case 218000900:
				case 218000901:
				case 218000904:
					#region Hyperlänkar

					string hyperLinkText = GetHyperlinkText(controlNo);

					long firstFieldOnLinkedForm = 0;
					// The N3B links focus field 241000010 on the target; the 4DU link focuses
					// field 221000100.
					switch (controlNo)
					{
						case 218000900:
						case 218000901:
							#region N3B

							firstFieldOnLinkedForm = 241000010;

							#endregion
							break;
						case 218000904:
							#region 4DU

							firstFieldOnLinkedForm = 221000100;

							#endregion
							break;
					}

					long hyperLinkFormNo = GetFormNoFromHyperlinkText(hyperLinkText);
					long firstFreeCopyNo = GetFirstFreeMultNoInForm(hyperLinkFormNo);

					Form activeForm = FormModel.GetForm(FormNo, MultNo);

					// Copy selection matches the other worksheets. A copy already linked to this
					// form is reused; otherwise, for a multiple form whose first free number is
					// above 1, the first existing copy opens.
					if (FormExist(hyperLinkFormNo))
					{
						if (!ApplicationInfo.FormInfo.IsMainForm(hyperLinkFormNo))
						{
							if (FormModel.GetFirstFormLinkedToForm(hyperLinkFormNo, activeForm) != null)
							{
								firstFreeCopyNo = FormModel.GetFirstFormLinkedToForm(hyperLinkFormNo, activeForm).MultNo;
							}
							else if (ApplicationInfo.FormInfo.IsMultiple(hyperLinkFormNo))
							{
								if (firstFreeCopyNo > 1)
									firstFreeCopyNo = GetFirstMultNoInForm(hyperLinkFormNo);
							}
						}
					}
					WinSkattMain.Instance.ShowForm(hyperLinkFormNo, 0, MainForm.ControlNoToFieldNo(firstFieldOnLinkedForm), firstFreeCopyNo);

					#endregion
					break;
			}
			return 0;
		}

		public override void SumAll()
		{
			// Fields 218000070 and 218000071 are refreshed from the attachment forms before any
			// totals are computed.
			GetValuesFromAvskrivningsbilagor();

			#region 4BU Snabb avskrivning (ska summeras)

			long fbMultNo = GetFirstMultNoInForm(223);
			bool isLinked = false;

			double fbOvrigaBelaggningar = 0;
			double fbInventarier = 0;

			// Every copy of form 223 is scanned, and only copies linked to copy 1 of form 218 add
			// to the two sums; isLinked records whether any such copy exists.
			while (fbMultNo != 0)
			{
				if (FormModel.IsLinkedTo(223, fbMultNo, 218, 1)) //  4B
				{
					isLinked = true;
					fbOvrigaBelaggningar = fbOvrigaBelaggningar + GetField(223000081, fbMultNo) + GetField(223000111, fbMultNo);
					fbInventarier = fbInventarier + GetField(223000061, fbMultNo) + GetField(223000091, fbMultNo);
				}
				fbMultNo = GetNextMultNoInForm(223, fbMultNo);
			}


			// Example: one linked copy with 223000081 = 300 and 223000111 = 200, plus 218000039 =
			// 100, gives 218000038 = 600. Without links, 218000038 just mirrors 218000039 and
			// 218000034 becomes editable.
			if (isLinked)
			{//  4B
				SetReadOnlyOnControl(218000034, true, true);

				SetField(218000038, (fbOvrigaBelaggningar) + GetField(218000039));

				SetField(218000034, fbInventarier);
			}
			else
			{
				SetReadOnlyOnControl(218000034, false);
				SetField(218000038, GetField(218000039));
			}
			#endregion

			#region moms
			//  Momsrad i fält 5.8 ska beräknas med 0.4 % av tomtvärde
			SetField(218000055, GetField(218000007) * 0.004);

			#endregion

			// Net is the first group minus the second, e.g. 1000 in the first group and 400 in the
			// second gives 600.
			double tempAmount = SumFields(218000030, 218000032, 218000033, 218000038, 218000040, 218000043, 218000044
				, 218000046, 218000049, 218000051,218000055);
			double diffAmount = tempAmount - SumFields(218000031,218000034,218000035, 218000036, 218000037, 218000041
				,218000042, 218000045, 218000047, 218000048, 218000050);

			// PosValue and AbsNegValue route the net into the surplus field 218000060 and the
			// deficit field 218000061.
			SetField(218000060, diffAmount.PosValue()); //  Överskott av passiv skogs
			SetField(218000061, diffAmount.AbsNegValue()); //  Underskott av passiv sk

			#region Välling av fastigheter
			// A note is cleared when its trigger field is 0, so it does not linger after the
			// amount is removed.
			if (GetField(218000151) != 0)
			{
				SetField(218000902, "Marknadsvärdet av gjorda uttag ska manuellt läggas in på N3A");
			}
			else
			{
				SetField(218000902, "");
			}

			if (GetField(218000041) != 0)
			{
				SetField(218000903, "Ta upp marknadsvärdet på delägarnas N3A kod 803 (ev. 802)");
			}
			else
			{
				SetField(218000903, "");
			}
			#endregion
		}

		public void GetValuesFromLinkedForms()
		{
            double preSamladeInkomsterAvBelaggningsvinster = 0.0;
            double preSamladeUnderskottAvBelaggningsvinster = 0.0;
            // While linked to form 241, fields 218000044 and 218000045 are locked and filled from
            // 241000024 and 241000025, summed over all linked copies of form 241. P_N3BP4_1 writes
            // those two source fields.
            if (FormModel.IsLinkedTo(218, 241))
            {
                SetReadOnlyOnControls(true, true, 218000044, 218000045);
                preSamladeInkomsterAvBelaggningsvinster += SumFieldsOnAllConnectedMultiples(218, 241, 241000024);
                preSamladeUnderskottAvBelaggningsvinster += SumFieldsOnAllConnectedMultiples(218, 241, 241000025);
                SetField(218000044, preSamladeInkomsterAvBelaggningsvinster); // Samlade inkomster av belägningsvinster
                SetField(218000045, preSamladeUnderskottAvBelaggningsvinster); // Samlade underskott av belägningsvinster
            }
            else
            {
                SetReadOnlyOnControls(false, false, 218000044, 218000045);
            }

            // The accumulators are reset so the form 219 totals do not include the form 241
            // amounts.
            preSamladeInkomsterAvBelaggningsvinster = 0.0;
            preSamladeUnderskottAvBelaggningsvinster = 0.0;

            // Same pattern for form 219, whose fields 219005052 and 219005053 feed 218000030 and
            // 218000031.
            if (FormModel.IsLinkedTo(218, 219))
			{
				SetReadOnlyOnControls(true, true, 218000030, 218000031);
				preSamladeInkomsterAvBelaggningsvinster += SumFieldsOnAllConnectedMultiples(218, 219, 219005052);
				preSamladeUnderskottAvBelaggningsvinster += SumFieldsOnAllConnectedMultiples(218, 219, 219005053);
				SetField(218000030, preSamladeInkomsterAvBelaggningsvinster); // Samlade inkomster av belägningsvinster
				SetField(218000031, preSamladeUnderskottAvBelaggningsvinster); // Samlade underskott av belägningsvinster
			}
			else
			{
				SetReadOnlyOnControls(false, false, 218000030, 218000031);
			}
		}

        private void GetValuesFromAvskrivningsbilagor()
        {
            double summaDjurIbOv4120 = 0.0;
            double summaLoneforbEjAvdragsgOv4120 = 0.0;

            // lock070 is set by any linked copy of forms 330, 515, 510 or 505, all added into one
            // sum; lock071 is set only by form 525.
            bool lock070 = false;
            bool lock071 = false;

            #region 4AGFIB

            long forNo = GetFirstMultNoInForm(330);

            // Each scan walks every copy of one form until the next copy number is 0, counting
            // only copies linked to copy 1 of form 218.
            while (forNo != 0)
            {
                if (FormModel.IsLinkedTo(330, forNo, 218, 1)) //  4B
                {
                    lock070 = true;
                    summaDjurIbOv4120 += GetField(330000173, forNo);
                }

                forNo = GetNextMultNoInForm(330, forNo);
            }

            #endregion
            #region 4EMPIB
            forNo = GetFirstMultNoInForm(525);

            while (forNo != 0)
            {
                if (FormModel.IsLinkedTo(525, forNo, 218, 1)) //  4B
                {
                    lock071 = true;
                    // Each linked copy of form 525 contributes two fields, 525000327 and
                    // 525005230.
                    summaLoneforbEjAvdragsgOv4120 += GetField(525000327, forNo) + GetField(525005230, forNo);
                }

                forNo = GetNextMultNoInForm(525, forNo);
            }

            #endregion
            #region 4LIFOIB
            forNo = GetFirstMultNoInForm(515);

            while (forNo != 0)
            {
                if (FormModel.IsLinkedTo(515, forNo, 218, 1)) //  4B
                {
                    lock070 = true;
                    summaDjurIbOv4120 += GetField(515000173, forNo);
                }

                forNo = GetNextMultNoInForm(515, forNo);
            }

            #endregion
            #region 4LIAVIB
            forNo = GetFirstMultNoInForm(510);

            while (forNo != 0)
            {
                if (FormModel.IsLinkedTo(510, forNo, 218, 1)) //  4B
                {
                    lock070 = true;
                    summaDjurIbOv4120 += GetField(510000181, forNo);
                }

                forNo = GetNextMultNoInForm(510, forNo);
            }

            #endregion
            #region 4LIGKOIB
            forNo = GetFirstMultNoInForm(505);

            while (forNo != 0)
            {
                if (FormModel.IsLinkedTo(505, forNo, 218, 1)) //  4B
                {
                    lock070 = true;
                    summaDjurIbOv4120 += GetField(505000179, forNo);
                }

                forNo = GetNextMultNoInForm(505, forNo);
            }
            #endregion

            // A field is locked and given the sum whenever at least one linked copy was found,
            // even if that sum is 0. Otherwise only the one-argument SetReadOnlyOnControl is
            // called and the field value is not written.
            if (lock070)
            {
                SetReadOnlyOnControl(218000070, true, true);
                SetField(218000070, summaDjurIbOv4120);
            }
            else
            {
                SetReadOnlyOnControl(218000070);
            }
            if (lock071)
            {
                SetReadOnlyOnControl(218000071, true, true);
                SetField(218000071, summaLoneforbEjAvdragsgOv4120);
            }
            else
            {
                SetReadOnlyOnControl(218000071);
            }
        }
        #endregion
    }
}
