/*
 * Maintains worksheet form 241: it fills dates and barcode, imports amounts from linked forms 548
 * and 242, and computes a two-stage result. SumAll nets income against deductions into
 * 241000024/241000025 and 241000032/241000037, then nets a second group into 241000038/241000039.
 * When form 182 exists, that second stage is zeroed. When 241000024 or 241000025 change, SumAll
 * asks forms 216, 213 and 218 to re-sum their links to 241; P_4SP4_1 reads those two fields.
 * Hyperlink targets depend on main form 102, 182 or 217.
 */
#region Using

using System;
using System.Windows;

using CommonWinSkattFunctions;
using CoreConversionManager;
using CoreDataBase;
using CoreFormModel;
using CoreMain;
using CoreMainForm;
using CoreTableModel;
using CoreInfo;
using CoreCommonTypes;

using WinSkattMainClass;
using CoreUtilities;
using CoreWarningManager;
using CoreFormMode;

#endregion

namespace Forms
{
	public class P_N3BP4_1 : WinSkattFormWorksheet
	{
		public P_N3BP4_1(long pageNo, long multNo) : base(pageNo, multNo)
		{ 
		}

		#region PrePostFilesProcess
		public override int PreProcessForm()
		{
			base.PreProcessForm();

			// The worksheet barcode for form 241 is rewritten on every open.
			SetField(241000799, ApplicationInfo.FormInfo.GetWorkSheetBarCode(241, "1"));

			string[] rakenDates;
			// RakenAr holds a '-' between start and end; with no '-', only the start is set.
			if (WinSkattMain.Instance.AppData.RakenAr.Length > 0)
			{
				rakenDates = WinSkattMain.Instance.AppData.RakenAr.Split('-');
				SetField(241000008, rakenDates[0]);
				if (rakenDates.Length > 1)
					SetField(241000009, rakenDates[1]);
			}

			GetValuesFromBAAHB();
			GetValuesFromN4();
			SumAll();

			#region CreateHyperLinks
			// HYPERLÄNKAR
			SetHyperlinkText(241000901, "N4");
			// The N4 link is disabled only under main form 217.
			if (GetMainForm() != 217)
				EnableControl(241000901, true);
			else
				EnableControl(241000901, false);

			// The link is enabled first, so only the default branch below leaves it disabled.
			EnableControl(241000900, true);
			switch (GetMainForm())
			{
				case 102:
					SetHyperlinkText(241000900, "K13");
					break;
				case 182:
					SetHyperlinkText(241000900, "INK2");
					break;
				case 217:
					SetHyperlinkText(241000900, "4S");
					break;
				default:
					EnableControl(241000900, false);
					break;
			}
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
				#region DatumFields
				case 241000004:
					CheckPersonNumber(controlNo);
					break;
				case 241000005:
					CheckDate(controlNo);
					break;
				#endregion

				#region SumFields
				case 241000010:
				case 241000011:
				case 241000014:
				case 241000015:
				case 241000016:
				case 241000017:
				case 241000018:
				case 241000019:
				case 241000020:
				case 241000023:

				case 241000027:
				case 241000028:
				case 241000029:
				case 241000031:
				case 241000032:
				
				case 241000033:
				case 241000035:
				case 241000037:
				case 241000038:
				case 241000039:
					SumAll();

					break;
				#endregion
			}

			return 0;
		}

		public override int ProcessLeftButtonClicked(long controlNo)
		{
			base.ProcessLeftButtonClicked(controlNo);

			if (controlNo == 241000901 || controlNo == 241000900)
			{
				string hyperLinkText = GetHyperlinkText(controlNo);

				long firstFieldOnLinkedForm = 0;
				switch (controlNo)
				{
					case 241000900:
						#region Blankett koder

						switch (GetMainForm())
						{
							case 102:
								firstFieldOnLinkedForm = 227000004;
								break;
							case 182:
								// Under main form 182 only the last character of the link text is
								// used for the form lookup, so "INK2" becomes "2".
								hyperLinkText = hyperLinkText.Substring(hyperLinkText.Length - 1, 1);
								firstFieldOnLinkedForm = 182000001;
								break;
							case 217:
								firstFieldOnLinkedForm = 218000035;
								break;
						}

						#endregion
						break;

					case 241000901:
						#region N4

						firstFieldOnLinkedForm = 242000016;

						#endregion
						break;

				}
				// Copy selection matches the other worksheets. A copy already linked to this form
				// is reused; otherwise, for a multiple form whose first free number is above 1,
				// the first existing copy opens.
				long hyperLinkFormNo = GetFormNoFromHyperlinkText(hyperLinkText);
				long firstFreeCopyNo = GetFirstFreeMultNoInForm(hyperLinkFormNo);

				Form activeForm = FormModel.GetForm(FormNo, MultNo);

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
			}
			return 0;
		}
		public override int ProcessRightMouseButtonDown(long controlNo, long choice)
		{
			base.ProcessButtonClicked(controlNo);

			return 0;
		}

		public void GetValuesFromN4()
		{
			if (FormModel.IsLinkedTo(241, 242))
			{
				SetReadOnlyOnControls(true, true, 241000014, 241000019);
				// Both sums pass this copy's number as the father copy number; 241000019 takes two
				// source fields, 242000112 and 242000152.
				SetField(241000014, SumFieldsOnAllConnectedMultiplesFatherMultNo(GetMultNo(), 241, 242, 242000034));
				SetField(241000019, SumFieldsOnAllConnectedMultiplesFatherMultNo(GetMultNo(), 241, 242, 242000112, 242000152));
			}
			else
			{
				SetReadOnlyOnControls(false, false, 241000014, 241000019);
			}
		}

		public void GetValuesFromBAAHB()
		{
			if (FormModel.IsLinkedTo(241, 548))
			{
				// 241000016 gets 548000242 plus 548000444.
				double summaSom = GetLinkValue(241, 548, 548000242) + GetLinkValue(241, 548, 548000444);

				double beloppRantefordelning = 0;

				// Takes the smaller of 548000445 and 548000444, e.g. 300 and 200 gives 200.
				if (GetLinkValue(241, 548, 548000445) <= GetLinkValue(241, 548, 548000444))
				{
					beloppRantefordelning = GetLinkValue(241, 548, 548000445);
				}
				else if (GetLinkValue(241, 548, 548000445) > GetLinkValue(241, 548, 548000444))
				{
					beloppRantefordelning = GetLinkValue(241, 548, 548000444);
				}
				// To that are added 548000244, 548000253 and the PosValue of 548000251 minus
				// 548000252. The total is stored through AbsValue in 241000017.
				beloppRantefordelning = beloppRantefordelning + GetLinkValue(241, 548, 548000244) + GetLinkValue(241, 548, 548000253) + (GetLinkValue(241, 548, 548000251) - GetLinkValue(241, 548, 548000252)).PosValue();

				SetReadOnlyOnControls(true, true, 241000016, 241000017);
				SetField(241000016, summaSom);
				SetField(241000017, beloppRantefordelning.AbsValue());
			}
			else
			{
				SetReadOnlyOnControls(false, false, 241000016, 241000017);
			}
		}

		public override void SumAll()
		{
			double diffBelopp = 0.0;

			// These values are snapshotted before recalculation and compared at the end to decide
			// whether linked forms must be re-summed.
			double preInkomstUnderSkogsarret = GetField(241000024);
			double preUnderskottAvKapital = GetField(241000025);

			// When form 216 links to 241, field 241000020 is locked and control 241000889 is
			// disabled.
			if (IsLinked(216, 241))
			{
				SetReadOnlyOnControl(241000020, true, true);
				EnableControl(241000889, false);
			}
			else
			{
				SetReadOnlyOnControl(241000020);
				EnableControl(241000889);
			}

			// Refreshed here because 241000014 and 241000019 enter the sums below.
			GetValuesFromN4();

			// Example: income group 1000 and deduction group 1300 give diffBelopp -300.
			double tempBelopp = SumFields(241000010, 241000015, 241000027, 241000016, 241000019, 241000029);

			diffBelopp = tempBelopp - SumFields(241000011, 241000023, 241000028, 241000017,241000018,241000014);

			SetField(241000032, diffBelopp + (GetField(241000020)).PosValue()); //  Kapitalvinst 
			SetField(241000024, diffBelopp.PosValue()); //  H29
			SetField(241000025, diffBelopp.AbsNegValue()); //  H31
			// Example: diffBelopp 400 with 241000020 = 50 sets 241000032 to 450 and 241000037 to
			// 0. A negative diffBelopp zeroes 241000032 and puts its AbsNegValue in 241000037.
			if (diffBelopp >= 0)
			{
				SetField(241000032, diffBelopp + GetField(241000020));
				SetField(241000037, 0);
			}
			else
			{
				SetField(241000037, diffBelopp.AbsNegValue());
				SetField(241000032, 0);
			}

			// The second stage reads 241000032 and 241000037 as written just above, so it must run
			// after the first stage.
			tempBelopp = SumFields(241000031, 241000032, 241000033);

			diffBelopp = tempBelopp - SumFields(241000035, 241000037);

			//  Förda till samlat
			SetField(241000038, diffBelopp.PosValue()); //  Samlad överskott
			SetField(241000039, diffBelopp.AbsNegValue()); //  Samlat underskott
			// 1.3 Delägare i svenskt handelsbolag och enkelt bolag

			#region Beräkning sambeskatning
			if (FormExist(182, 1))
			{
				SetField(241000031, 0);
				SetField(241000032, 0);
				SetField(241000033, 0);
				SetField(241000035, 0);
				SetField(241000037, 0);
				SetField(241000038, 0);
				SetField(241000039, 0);
				SetReadOnlyOnControls(true, true, 241000031, 241000033, 241000035);
			}
			else
			{
				SetReadOnlyOnControls(false, false, 241000031, 241000033, 241000035);
			}
			#endregion
			#region sum upp linked forms
			// Linked forms are re-summed only when a result changed, and each of forms 216, 213
			// and 218 only if its copy 1 exists.
			if ((preInkomstUnderSkogsarret != GetField(241000024)) || (preUnderskottAvKapital != GetField(241000025)))
			{
				if (FormExist(216, 1))
				{//  "4NE"
					SumLinkedForms(216, 241, false);
				}
				if (FormExist(213, 1))
				{
					SumLinkedForms(213, 241, false);
				}
				if (FormExist(218, 1))
				{//  4B
					SumLinkedForms(218, 241, false);
				}

			}
			#endregion
		}
		#endregion
    }
}
