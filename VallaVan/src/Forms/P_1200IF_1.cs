/*
 * Fills and checks a worksheet's period field 527000004, keeps one total over 24 amount fields,
 * and opens a linked form from one hyperlink. On open, PreProcessForm picks the period source by
 * main form, runs SumAll, then refreshes warnings. Editing the period or any amount field re-runs
 * the matching step. The period comes from the first linked copy of form 187 or 188, from the
 * application-wide RakenAr, or from a fixed default. Under main form 102 a period the user edited
 * is left as it is.
 */
#region Using
using System;
using System.Windows;

using CommonWinSkattFunctions;
using CoreInfo;
using CoreCommonTypes;
using WinSkattMainClass;
using CoreTableModel;
using CoreConversionManager;
using CoreFormMode;
using CoreWarningManager;
using CoreFormModel;
using CoreMainForm;
#endregion

namespace Forms
{
	public class P_1200IF_1 : WinSkattFormWorksheet
	{
		public P_1200IF_1(long pageNo, long multNo) : base(pageNo, multNo)
		{ 
		}
        #region PrePostFilesProcess
        public override int PreProcessForm()
        {
            base.PreProcessForm();

            // Under main form 102 the period is derived and stays editable; under any other main
            // form it is copied from RakenAr and locked.
            if (GetMainForm() == 102)
            {
                UpdateRakenForInk1();
                SetReadOnlyOnControl(527000004, false, false);
            }
            else
            {
                SetField(527000004, WinSkattMain.Instance.AppData.RakenAr);
                SetReadOnlyOnControl(527000004, true, true);
            }
            SetHyperlinkText(527000900, "1200F");

            // Totals are recomputed before the warning refresh so warnings are evaluated against
            // the current sum.
            SumAll();
            WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);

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
				case 527000004:
					CheckRYear(controlNo);
					WarningManager.Instance.UpdateCurrentForm(FormNo, MultNo, PageNo);
					break;
				#endregion
				#region SumFields
				//Summa hel
				case 527000015:
				// The 24 amount inputs run from 527000015 to 527000245 in steps of 10, and a
				// change to any of them re-runs SumAll.
				case 527000025:
				case 527000035:
				case 527000045:
				case 527000055:
				case 527000065:
				case 527000075:
				case 527000085:
				case 527000095:
				case 527000105:
				case 527000115:
				case 527000125:
				case 527000135:
				case 527000145:
				case 527000155:
				case 527000165:
				case 527000175:
				case 527000185:
				case 527000195:
				case 527000205:
				case 527000215:
				case 527000225:
				case 527000235:
				case 527000245:
					SumAll();
					break;
				#endregion

			}
			return 0;
		}
		public override int ProcessLeftButtonClicked(long controlNo)
		{
			base.ProcessLeftButtonClicked(controlNo);
			switch (controlNo)
			{
				#region Hyperlänkar
				case 527000900://  1200F legitimation anställd
					
					string hyperLinkText = GetHyperlinkText(controlNo);

					long firstFieldOnLinkedForm = 526000010;
					
					long hyperLinkFormNo = GetFormNoFromHyperlinkText(hyperLinkText);
					// By default the first free copy opens. For an existing non-main target, a
					// copy already linked to this form is reused. Otherwise, for a multiple form
					// whose first free number is above 1, the first existing copy opens instead.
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
					break;
				#endregion
			}
			return 0;
		}
		#endregion
		#region Övrigt
		public override void SumAll()
		{
			// The range 527000015 to 527000245 with step 10 covers exactly the 24 controls listed
			// in ProcessControl; the result goes to 527000345.
			double k8 = GetLoopValues(527000015, 527000245, 10);
			SetField(527000345, k8);
		}
		private bool IsConnectedToNE()
		{
			// Only the first copy of form 187 is checked for a link.
			return FormModel.IsLinkedTo(this.FormNo, GetMultNo(), 187, GetFirstMultNoInForm(187));
		}

		/// <summary>
		/// Written only by IsConnectedToNEA when it finds a link; UpdateRakenForInk1 reads it only
		/// after that call returned true.
		/// </summary>
		private long multNoNEA;
		private bool IsConnectedToNEA()
		{
			bool isLinked = false;

			long formNo188 = 188;
			long multNo188 = GetFirstMultNoInForm(formNo188);

			// Walks the copies of form 188 until GetNextMultNoInForm returns 0, stopping at the
			// first copy linked to this form.
			while (multNo188 != 0)
			{
				if (FormModel.IsLinkedTo(FormNo, GetMultNo(), formNo188, multNo188))
				{
					isLinked = true;
					multNoNEA = multNo188;
					break;
				}

				multNo188 = GetNextMultNoInForm(formNo188, multNo188);
			}

			return isLinked;
		}

		private void UpdateRakenForInk1()
		{
            // A period the user typed is kept; only an untouched field is filled.
            if (!IsUserChangedField(527000004))
			{
				bool isConnectedToNE = IsConnectedToNE();
				bool isConnectedToNEA = IsConnectedToNEA();
				if (isConnectedToNE || isConnectedToNEA)
				{
					string date = String.Empty;
					
					if (isConnectedToNE)
					{
						long multNo187 = GetFirstMultNoInForm(187);
						// Hyphens inside each date are removed so the joined value carries a
						// single '-' between start and end.
						string date1 = GetXField(187000012, multNo187).Replace("-", "");
						string date2 = GetXField(187000013, multNo187).Replace("-", "");;
						date = date1 + "-" + date2;
					}

					// When both forms are linked, form 188 wins because its dates are assigned
					// last.
					if (isConnectedToNEA)
					{
						string date1 = GetXField(188000012, multNoNEA).Replace("-", "");
						string date2 = GetXField(188000013, multNoNEA).Replace("-", "");
						date = date1 + "-" + date2;
					}
					// If both dates are empty the joined value is just "-", length 1, so the fixed
					// default is used instead.
					if (date.Length > 1)
						SetField(527000004, date);
					else
						SetField(527000004, "20130101-20131231");
				}
				else
				{
					// The fixed default stands only while RakenAr is empty; a non-empty RakenAr
					// overwrites it at once.
					SetField(527000004, "20130101-20131231");
					if (WinSkattMain.Instance.AppData.RakenAr.Length > 0) SetField(527000004, WinSkattMain.Instance.AppData.RakenAr);
				}
			}
		}
		#endregion
    }
}
