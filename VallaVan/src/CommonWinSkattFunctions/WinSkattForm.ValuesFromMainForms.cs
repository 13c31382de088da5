/*
 * Copies and sums field values between tax forms and their multiples, writing the results into
 * fields of the current form. Multiples of a form are walked by starting with GetFirstMultNoInForm
 * and calling GetNextMultNoInForm until it returns 0. That walk drives the plain field sum, the
 * back- and forward-summing of linked forms, and the gathering of gains across multiples. The
 * import methods first blank or null their target fields and then copy source fields into them.
 * Many copies pick between a value and a fallback field, and some steps first ask the user through
 * a message box, a multiple picker or a file dialog.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Windows.Forms;
using System.IO;

using CommonWinSkattFunctions;

using CoreMainForm;
using CoreInfo;
using CoreUtilities;
using CoreFormModel;
using CoreCommonTypes;
using CoreSharedResources.Dialogs;
using CoreSharedResources;
using ActiproSoftware.Windows;


#endregion

namespace CommonWinSkattFunctions
{
	public partial class WinSkattForm: MainForm
	{
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public double	SumFieldsOnAllMultiples(long controlNo)
		{
			// Starting at 0.0 means a form with no multiples sums to 0.0, because the loop body
			// never runs.
			double retVal = 0.0;

			// Multiples belong to a form, so the form number is derived from the control number
			// before walking its multiples.
			long formNo = MainForm.ControlNoToFormNo(controlNo);

			long multNo = GetFirstMultNoInForm(formNo);
			// A multiple number of 0 marks the end of the walk, so 0 is never used as a real
			// multiple here.
			while (multNo != 0)
			{
				// The same control is read on each multiple. For example, values 100, 250 and 0 on
				// three multiples give a return of 350.
				retVal += GetField(controlNo, multNo);

				// Advancing from the current multiple keeps the walk in the form's own order and
				// ends when 0 comes back.
				multNo = GetNextMultNoInForm(formNo, multNo);
			}

			return retVal;
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public void SumLinkedForms(long fatherFormNo, long childFormNo, bool sumChildForm = false)
		{
			// En bilaga kan kan sitta under flera blanketter ex. 125 sitter på 115, 116 och 154
			// Om vi ska summera alla fält i 125 så måste vi "det rätta" bakåtsummera 115, 116 och 154
			// Därför summerar vi alltid dom blanketter som länkar till aktuell bilaga EXEMPELVIS FormNo 115 och Mult No 1
			// Detta görs med metoden IsLinkedTo

			// Bakåtsumma father form

			if (!sumChildForm)
			{
				// Backward mode walks every multiple of the father form, using the shared AnyForm
				// instance rather than this form.
				long fatherMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(fatherFormNo);
				while (fatherMultNo != 0)
				{
					// Only father multiples linked to this form's current multiple are re-summed.
					// Unlinked multiples of the same father form are left untouched.
					if (FormModel.IsLinkedTo(childFormNo, GetMultNo(), fatherFormNo, fatherMultNo))
					{
						// The model form supplies the first page and multiple number needed to
						// build a worksheet for it.
						CoreFormModel.Form form = FormModel.GetForm(fatherFormNo, fatherMultNo);

						// Each re-sum runs on a temporary worksheet in a fixed order: set up,
						// FarPreProcessForm, FarSumAll, then CleanTemporary. Keep that order, so
						// preprocessing has run before summing and each worksheet is passed to
						// CleanTemporary before the next multiple.
						WinSkattFormWorksheet ws = WinSkattFormWorksheet.SetupTemporary(form.GetFirstPageNo(), form.MultNo);
						ws.FarPreProcessForm();
						ws.FarSumAll();
						WinSkattFormWorksheet.CleanTemporary(ws);


						// om 102 måste även dess två andra multipler summeras (ledigt jordbruk och fastighetsavgift)
						if (fatherFormNo == 102)
						{
							// This second worksheet comes from the form's last page through
							// CreateTemplateForm rather than SetupTemporary. It is still
							// preprocessed, summed and passed to CleanTemporary like the first.
							ws = (WinSkattFormWorksheet)WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(form.GetLastPageNo(), form.MultNo);
							ws.FarPreProcessForm();
							ws.FarSumAll();
							WinSkattFormWorksheet.CleanTemporary(ws);


						}
					}

					// The father-form walk advances after the linked check, so every father
					// multiple is visited once whether or not it was linked.
					fatherMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(fatherFormNo, fatherMultNo);
				}
			}
			else
			{
				// Framåtsumma child form
				long childMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(childFormNo);
				// Forward mode mirrors the backward loop but walks the child form's multiples
				// instead.
				while (childMultNo != 0)
				{
					// Here this form's current multiple is the father side of the link, the
					// reverse of the backward check.
					if (FormModel.IsLinkedTo(childFormNo, childMultNo, fatherFormNo, GetMultNo()))
					{
						CoreFormModel.Form form = FormModel.GetForm(childFormNo, childMultNo);

						// Same set-up, preprocess, sum and clean sequence as in backward mode,
						// applied to the linked child multiple.
						WinSkattFormWorksheet ws = WinSkattFormWorksheet.SetupTemporary(form.GetFirstPageNo(), form.MultNo);
						ws.FarPreProcessForm();
						ws.FarSumAll();
						WinSkattFormWorksheet.CleanTemporary(ws);
					}

					// As in the father loop, every child multiple is visited once and the loop
					// stops when 0 is returned.
					childMultNo = WinSkattMainClass.WinSkattMain.Instance.AnyForm.GetNextMultNoInForm(childFormNo, childMultNo);
				}
			}

		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public void GetValuesFromNENEA()
		{
			// A value of 0 means no source form was chosen, and the method then exits without
			// changing anything.
			long formNoToUse = 0;
			// The default source multiple is the first multiple of form 188. It is only replaced
			// when the user picks another one.
			long multNoToUse = GetFirstMultNoInForm(188);

			// Existence is checked with multiple 0 for both forms, and the prompt appears only
			// when both exist.
			if ((FormExist(187, 0)) && (FormExist(188, 0)))
			{
				QuickMessage.ReturnValue retVal = QuickMessage.Show("Du har skapat både en NE och en NEA. 2150 kan hämta från någon av dessa blanketter. " +
																	"Vill du hämta från NE?", "",
																	QuickMessage.Type.YesNo,
																	QuickMessage.Image.Question,false, "");

				// Answering Yes selects form 187, which the prompt calls NE. Any other answer
				// selects 188, which it calls NEA.
				if (retVal == QuickMessage.ReturnValue.Yes)
					formNoToUse = 187;
				else
					formNoToUse = 188;
			}
			else
			{
				// With only one of the two forms present, that form is used without asking.
				if ((FormExist(187, 0)) && (!FormExist(188, 0)))
					formNoToUse = 187;
				else
				{
					// When neither form exists, formNoToUse stays 0.
					if ((!FormExist(187, 0)) && (FormExist(188, 0)))
						formNoToUse = 188;
				}
			}



			// Returning here when no source form exists leaves every target field as it was.
			if (formNoToUse == 0)
				return;

			// The picker opens only if form 188 has a second multiple after the first. With a
			// single multiple, that one is used directly.
			if ((formNoToUse == 188) && (GetNextMultNoInForm(188, multNoToUse) != 0))
			{
				// AskForMultiple is opened for the chosen form, and its Cancel flag and GetMultNo
				// are read afterwards.
				WinSkattDialogs.AskForMultiple.Open(formNoToUse, "Välj vilken NEA att hämta från");

				// If the user cancels, the first multiple of 188 stays selected and the copy still
				// goes ahead.
				if (!WinSkattDialogs.AskForMultiple.Cancel)
					multNoToUse = WinSkattDialogs.AskForMultiple.GetMultNo();
			}

			// Form 187 is always read from multiple 1. Form 188 is read from the chosen multiple.
			if (formNoToUse == 187)
			{

				// This field is blanked before the copy, and each target field shares its trailing
				// digits with its source field.
				SetField(354000009, "");
				// These two fields are copied with GetXField and then flagged through
				// SetUserChangedField, unlike the plain numeric copies below.
				SetField(354000012, GetXField(187000012, 1));
				SetUserChangedField(354000012, true);

				SetField(354000013, GetXField(187000013, 1));
				SetUserChangedField(354000013, true);

				// Numeric fields are copied one for one, and the target keeps the same trailing
				// digits as the source.
				SetField(354000030, GetField(187000030, 1));
				SetField(354000031, GetField(187000031, 1));
				SetField(354000032, GetField(187000032, 1));
				SetField(354000033, GetField(187000033, 1));
				SetField(354000034, GetField(187000034, 1));

				SetField(354000040, GetField(187000040, 1));
				SetField(354000041, GetField(187000041, 1));
				SetField(354000042, GetField(187000042, 1));
				SetField(354000043, GetField(187000043, 1));

				SetField(354000050, GetField(187000050, 1));
				SetField(354000051, GetField(187000051, 1));
				SetField(354000052, GetField(187000052, 1));
				SetField(354000053, GetField(187000053, 1));

				SetField(354000060, GetField(187000060, 1));
				SetField(354000061, GetField(187000061, 1));
				SetField(354000062, GetField(187000062, 1));
				SetField(354000063, GetField(187000063, 1));

				SetField(354000070, GetField(187000070, 1));

				SetField(354000100, GetField(187000100, 1));
				SetField(354000101, GetField(187000101, 1));
				SetField(354000102, GetField(187000102, 1));
				SetField(354000103, GetField(187000103, 1));

				SetField(354000110, GetField(187000110, 1));
				SetField(354000111, GetField(187000111, 1));
			}
			else
			{
				// This branch matches the 187 branch field for field, but reads form 188 at
				// multNoToUse.
				SetField(354000009, "");
				// These are the GetXField copies again, each followed by a SetUserChangedField
				// flag, as in the 187 branch.
				SetField(354000012, GetXField(188000012, multNoToUse));
				SetUserChangedField(354000012, true);

				SetField(354000013, GetXField(188000013, multNoToUse));
				SetUserChangedField(354000013, true);

				SetField(354000030, GetField(188000030, multNoToUse));
				SetField(354000031, GetField(188000031, multNoToUse));
				SetField(354000032, GetField(188000032, multNoToUse));
				SetField(354000033, GetField(188000033, multNoToUse));
				SetField(354000034, GetField(188000034, multNoToUse));

				SetField(354000040, GetField(188000040, multNoToUse));
				SetField(354000041, GetField(188000041, multNoToUse));
				SetField(354000042, GetField(188000042, multNoToUse));
				SetField(354000043, GetField(188000043, multNoToUse));

				SetField(354000050, GetField(188000050, multNoToUse));
				SetField(354000051, GetField(188000051, multNoToUse));
				SetField(354000052, GetField(188000052, multNoToUse));
				SetField(354000053, GetField(188000053, multNoToUse));

				SetField(354000060, GetField(188000060, multNoToUse));
				SetField(354000061, GetField(188000061, multNoToUse));
				SetField(354000062, GetField(188000062, multNoToUse));
				SetField(354000063, GetField(188000063, multNoToUse));

				SetField(354000070, GetField(188000070, multNoToUse));

				SetField(354000100, GetField(188000100, multNoToUse));
				SetField(354000101, GetField(188000101, multNoToUse));
				SetField(354000102, GetField(188000102, multNoToUse));
				SetField(354000103, GetField(188000103, multNoToUse));

				SetField(354000110, GetField(188000110, multNoToUse));
				SetField(354000111, GetField(188000111, multNoToUse));
			}
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public bool DisableRakenField()
		{
			// kolla om ne, völ, kok, skogsavdrag, deklset finns...
			List<long> disablers = new List<long>();
			// Presence is tested only on multiple 1 of each listed form.
			disablers.Add(135);
			disablers.Add(190);
			disablers.Add(140);
			disablers.Add(182);
			disablers.Add(214);
			disablers.Add(217);

			// The loop returns on the first listed form found, so one present form is enough to
			// return true.
			for (int i = 0; i < disablers.Count; i++)
				if (FormModel.GetForm(disablers[i], 1) != null)
					return true;

			// The result is false only when none of the six forms has a multiple 1.
			return false;
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public void GetValuesFromHB()
		{
			// The last-used folder is read from a value named data under this current-user
			// registry subkey.
			ModifyRegistry myRegistry = new ModifyRegistry();
			myRegistry.BaseRegistryKey = Registry.CurrentUser;
			// The registry location is fixed in the code, so a changed location means editing this
			// string.
			myRegistry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";
			string filter = "Deklarationsfiler (*.sk3)|*.sk3|Alla filer (*.*)|*.*";

			System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
			// A null, empty or nonexistent registry path falls back to the user's Personal folder
			// as the start directory.
			string dataPath = myRegistry.Read("data");
			string documentFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// Length is checked before Directory.Exists, and the null check comes first so Length
			// is never read on null.
			if ((dataPath != null) && (dataPath.Length != 0) && (Directory.Exists(dataPath)))
				openFileDialog.InitialDirectory = dataPath;
			else
				openFileDialog.InitialDirectory = documentFolder;
			openFileDialog.Filter = filter;
			openFileDialog.FilterIndex = 1;
			openFileDialog.RestoreDirectory = true;
			// Only an OK result stores the file. Any other result clears both name fields.
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				String fileName = openFileDialog.FileName;
				// The full path is stored in 196000942 and the bare file name in 196000940.
				SetField(196000942, fileName);
				// The file name is the text after the last backslash. For example, C:\data\a.sk3
				// splits into C:, data and a.sk3, giving a.sk3.
				String[] fileNameItems = fileName.Split('\\');
				String justFileName = fileNameItems[fileNameItems.Length - 1];
				SetField(196000940, justFileName);
				// GetIncomeFromHB is called only after both file fields have been set.
				GetIncomeFromHB();
			}
			else
			{
				// On cancel both fields are cleared, so no earlier selection remains shown.
				SetField(196000940, "");
				SetField(196000942, "");
			}
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public void GetValuesFromINK2()
		{
			// Values are written to the active form's multiple, while all sources are read from
			// multiple 1.
			long multNoToSave = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.MultNo;

			// The period string chooses the source form. P4 reads from 182 and any other period
			// reads from 135.
			if (WinSkattMainClass.WinSkattMain.Instance.Period == "P4")
			{
				// Target 409000031 is never written in either branch, and source numbers do not
				// follow target order.
				SetField(409000030, GetField(182000012, 1), multNoToSave);

				SetField(409000032, GetField(182000021, 1), multNoToSave);
				SetField(409000033, GetField(182000023, 1), multNoToSave);
				SetField(409000034, GetField(182000024, 1), multNoToSave);

				SetField(409000050, GetField(182000052, 1), multNoToSave);
				SetField(409000051, GetField(182000062, 1), multNoToSave);
				SetField(409000052, GetField(182000065, 1), multNoToSave);
				SetField(409000053, GetField(182000077, 1), multNoToSave);
				SetField(409000054, GetField(182000082, 1), multNoToSave);
				SetField(409000055, GetField(182000086, 1), multNoToSave);
				SetField(409000056, GetField(182000088, 1), multNoToSave);
				SetField(409000057, GetField(182000072, 1), multNoToSave);
				SetField(409000058, GetField(182000074, 1), multNoToSave);
				SetField(409000059, GetField(182000064, 1), multNoToSave);
			}
			else
			{
				// This is the same mapping as the P4 branch, field for field, but taken from form
				// 135.
				SetField(409000030, GetField(135000012, 1), multNoToSave);

				SetField(409000032, GetField(135000021, 1), multNoToSave);
				SetField(409000033, GetField(135000023, 1), multNoToSave);
				SetField(409000034, GetField(135000024, 1), multNoToSave);

				SetField(409000050, GetField(135000052, 1), multNoToSave);
				SetField(409000051, GetField(135000062, 1), multNoToSave);
				SetField(409000052, GetField(135000065, 1), multNoToSave);
				SetField(409000053, GetField(135000077, 1), multNoToSave);
				SetField(409000054, GetField(135000082, 1), multNoToSave);
				SetField(409000055, GetField(135000086, 1), multNoToSave);
				SetField(409000056, GetField(135000088, 1), multNoToSave);
				SetField(409000057, GetField(135000072, 1), multNoToSave);
				SetField(409000058, GetField(135000074, 1), multNoToSave);
				SetField(409000059, GetField(135000064, 1), multNoToSave);
			}

		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public bool GetValuesFromK10()
		{
			// With exactly one K10 multiple, first equals last and it is used without asking.
			long multNoToSave = GetFirstMultNoInForm(205);
            // More than one multiple opens ChooseK10 so the user can pick one.
            if (multNoToSave != GetLastMultNoInForm(205))
            {
                // The dialog result is read through its Cancel flag and GetMultNo after Open
                // returns.
                WinSkattDialogs.ChooseK10.Open();

                // Cancelling returns false before any target field is cleared, so the earlier
                // values stay in place.
                if (!WinSkattDialogs.ChooseK10.Cancel)
                    multNoToSave = WinSkattDialogs.ChooseK10.GetMultNo();
                else
                    return false;
            }


            // The numeric targets are set to null before the copy.
            SetField(784000020, null);
            SetField(784000021, null);
            SetField(784000022, null);
            SetField(784000023, null);

            // These two targets are blanked with empty strings before the copy.
            SetField(784000010, "");
            SetField(784000011, "");


            // Which rule applies is read from X flags. 205000007 takes 205000025, else 205000008
            // takes 205005055.
            if (IsXSet(205000007, multNoToSave))
                SetField(784000020, GetField(205000025, multNoToSave));
            else if (IsXSet(205000008, multNoToSave))
                SetField(784000020, GetField(205005055, multNoToSave));
            else
            {
                // When neither flag is set, the user is told that the higher of the two values was
                // used and asked to check it.
                QuickMessage.Show("Du har på blankett K10 inte valt vilken regel du vill tillämpa.\n" +
                                  "Vi har hämtat det högsta värdet av sidan 1 och 2.\n" +
                                  "Du bör kontrollera detta!");

                // CTMath.MaxValue picks between the two candidates. For example, 40000 and 55000
                // give 55000.
                SetField(784000020, CTMath.MaxValue(GetField(205000025, multNoToSave), GetField(205005055, multNoToSave)));
            }

            // These two fields are copied straight across from the chosen multiple.
            SetField(784000021, GetField(205000905, multNoToSave));
            SetField(784000022, GetField(205000011, multNoToSave));
            // The difference goes through CTMath.PosValue. For example, 3000 minus 5000 gives
            // -2000, which PosValue turns into the stored value.
            SetField(784000023, CTMath.PosValue(GetField(205000306, multNoToSave) - GetField(205010021, multNoToSave)));

            // Flag-type values are copied with GetXField.
            SetField(784000010, GetXField(205000005, multNoToSave));
            SetField(784000011, GetXField(205000003, multNoToSave));

            // True signals that the chosen K10 multiple was copied.
            return true;
		}

		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		public void GetValuesFromINK1()
		{
			// This information message is shown before any field is touched, and nothing is copied
			// until it is closed.
			QuickMessage.Show("Vid hämtningen så förs inga uppgifter över beträffande schablonintäkter och skattereduktioner för Rot-/rutarbete samt gåva. Inte heller beträffande inkomst från utländsk arbetsgivare samt uppgifter för sjömän.", "BL Skatt 2013.13.106",
							  QuickMessage.Type.OK,
							  QuickMessage.Image.Information, false, "");

			//--------------------------------
			// hämta
			//--------------------------------
			long multNoToSave = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.MultNo;

			// nolla först
			long controlNo;
			// Every control number in this range is tried, including gaps. GetIsFieldValid skips
			// numbers that are not fields on this multiple.
			for (controlNo = 410000020; controlNo <= 410000131; controlNo++)
				if (GetIsFieldValid(controlNo, multNoToSave))
					SetField(controlNo, null, multNoToSave);

			// The second clearing range works the same way, covering the 410005040 to 410005211
			// controls.
			for (controlNo = 410005040; controlNo <= 410005211; controlNo++)
				if (GetIsFieldValid(controlNo, multNoToSave))
					SetField(controlNo, null, multNoToSave);

			// These controls sit outside both ranges, so they are nulled one by one without a
			// validity check.
			SetField(410005923, null, multNoToSave);
			SetField(410005924, null, multNoToSave);
			SetField(410005926, null, multNoToSave);
			SetField(410005927, null, multNoToSave);

			// These are nulled now and refilled later from the farm-property source fields.
			SetField(410005920, null, multNoToSave);
			SetField(410005921, null, multNoToSave);
			SetField(410005922, null, multNoToSave);
			SetField(410005925, null, multNoToSave);

			// Skatt på inkomst av tjänst
			SetField(410000020, GetField(102005028, 1), multNoToSave);
			// These are direct copies from multiple 1 of form 102, and target order does not
			// follow source order.
			SetField(410000021, GetField(102005029, 1), multNoToSave);
			SetField(410000023, GetField(102005034, 1), multNoToSave);
			SetField(410000024, GetField(102005035, 1), multNoToSave);
			SetField(410000025, GetField(102005042, 1), multNoToSave);
			SetField(410000026, GetField(102005041, 1), multNoToSave);
			SetField(410000027, GetField(102005043, 1), multNoToSave);
			SetField(410000028, GetField(102005058, 1), multNoToSave);
			SetField(410000029, GetField(102005059, 1), multNoToSave);
			SetField(410000080, GetField(102005080, 1), multNoToSave);
			SetField(410005190, GetField(102005120, 1), multNoToSave);
			SetField(410005191, GetField(102005123, 1), multNoToSave);
			SetField(410005192, GetField(102005125, 1), multNoToSave);
			SetField(410005193, GetField(102005129, 1), multNoToSave);
			SetField(410005194, GetField(102005132, 1), multNoToSave);
			SetField(410005195, GetField(102005134, 1), multNoToSave);
			SetField(410005196, GetField(102005136, 1), multNoToSave);
			SetField(410005197, GetField(102000080, 1), multNoToSave);
			SetField(410005198, GetField(102000083, 1), multNoToSave);
			SetField(410005199, GetField(102000089, 1), multNoToSave);
			// A source counts as set if it is non-zero or flagged by IsShowZero; otherwise the
			// fallback field is used. For example, with 102000062 at 0 and not flagged, 410005210
			// receives 102000061.
			if ((GetField(102000062, 1) != 0) || (IsShowZero(102000062, 1)))
				SetField(410005210, GetField(102000062, 1), multNoToSave);
			else
				SetField(410005210, GetField(102000061, 1), multNoToSave);

			// The same value-or-fallback rule is applied, here with 102000091 as the fallback.
			if ((GetField(102000063, 1) != 0) || (IsShowZero(102000063, 1)))
				SetField(410005211, GetField(102000063, 1), multNoToSave);
			else
				SetField(410005211, GetField(102000091, 1), multNoToSave);

			SetField(410000040, GetField(102005039, 1), multNoToSave);
			SetField(410000041, GetField(102005040, 1), multNoToSave);


            // Skatt på kapitalvinst m.m.
            long multNo = GetFirstMultNoInForm(187);
			// The gain starts at 0, so when neither form qualifies, 410000022 is written as 0.
			double value = 0;
			// Form 187 adds value only from its first multiple, and only if 187000023 is not X-set
			// and 187005075 is non-zero.
			if (FormExist(187, multNo) && !IsXSet(187000023, multNo) && GetField(187005075, multNo) != 0)
				value = GetField(187005072, multNo);

			// Every multiple of form 196 is then walked and added with the same kind of test.
			multNo = GetFirstMultNoInForm(196);
			while (multNo != 0)
			{
				// For example, 187 gives 1000 and two qualifying 196 multiples give 200 and 300,
				// so 1500 is stored.
				if (FormExist(196, multNo) && !IsXSet(196000011, multNo) && GetField(196000049, multNo) != 0)
					value += GetField(196000048, multNo);

				multNo = GetNextMultNoInForm(196, multNo);
			}

			// The gathered total is written once, after both forms have been processed.
			SetField(410000022, value, multNoToSave);

			// Avdragen preliminär skatt
			double value2 = GetField(102000928, 1);
			// The deducted tax is stored as it is, then reused as the subtrahend below.
			SetField(410000101, value2, multNoToSave);

			// The chosen field follows the value-or-fallback rule. For example, 5000 chosen minus
			// 3000 deducted stores 2000 in 410000104.
			if ((GetField(102000011, 1) != 0) || (IsShowZero(102000011, 1)))
				value2 = GetField(102000011, 1) - value2;
			else
				value2 = GetField(102000010, 1) - value2;
			// A negative difference is stored as computed, since nothing clamps it.
			SetField(410000104, value2, multNoToSave);


			//  Skatt på förmåner
			double value12 = 0;
			// Each of the two parts picks its own value or fallback, and the picked parts are
			// added together.
			if ((GetField(102000021, 1) != 0) || (IsShowZero(102000021, 1)))
				value12 = GetField(102000021, 1);
			else
				value12 = GetField(102000020, 1);

			// For example, 1200 from 102000021 and a fallback of 800 from 102000022 give 2000.
			if ((GetField(102000023, 1) != 0) || (IsShowZero(102000023, 1)))
				value12 += GetField(102000023, 1);
			else
				value12 += GetField(102000022, 1);

			// Only the combined amount is written.
			SetField(410000102, value12, multNoToSave);

			// Inbetald preliminär A-skatt under året
			if ((GetField(102000013, 1) != 0) || (IsShowZero(102000013, 1)))
				SetField(410000105, GetField(102000013, 1), multNoToSave);
			else
				SetField(410000105, GetField(102000012, 1), multNoToSave);

			// Avdrag för f_r_v_rvad r_ntekostnad
			if ((GetField(102000028, 1) != 0) || (IsShowZero(102000028, 1)))
				SetField(410005040, GetField(102000028, 1), multNoToSave);
			else
				SetField(410005040, GetField(102000027, 1), multNoToSave);

			// This is a direct copy with no fallback.
			SetField(410005041, GetField(102000029, 1), multNoToSave);

			// Avdrag för kostnader för r_ntefria anst_llningsf_rm_nsv_rden
			if ((GetField(102000025, 1) != 0) || (IsShowZero(102000025, 1)))
				SetField(410005042, GetField(102000025, 1), multNoToSave);
			else
				SetField(410005042, GetField(102000024, 1), multNoToSave);

			// Fackf_reningsavgift
			if ((GetField(102000041, 1) != 0) || (IsShowZero(102000041, 1)))
				SetField(410005070, GetField(102000041, 1), multNoToSave);
			else
				SetField(410005070, GetField(102000040, 1), multNoToSave);

			// Allm_nna avdr
			if ((GetField(102000051, 1) != 0) || (IsShowZero(102000051, 1)))
				SetField(410005075, GetField(102000051, 1) + GetField(102005071, 1), multNoToSave);
			else
				SetField(410005075, GetField(102000050, 1) + GetField(102005071, 1), multNoToSave);

			// Avdr sparande
			if ((GetField(102000033, 1) != 0) || (IsShowZero(102000033, 1)))
				SetField(410005060, GetField(102000033, 1), multNoToSave);
			else
				SetField(410005060, GetField(102000032, 1), multNoToSave);

			// These four fields are copied directly.
			SetField(410005050, GetField(102000014, 1), multNoToSave);
			SetField(410005051, GetField(102000016, 1), multNoToSave);
			SetField(410005052, GetField(102000017, 1), multNoToSave);
			SetField(410005053, GetField(102000018, 1), multNoToSave);

			SetField(410005073, GetField(102000046, 1), multNoToSave);
			SetField(410005076, GetField(102000056, 1), multNoToSave);

			// 410000080 was already set from the same source above, so this line writes the same
			// value again.
			SetField(410005071, GetField(102005070, 1), multNoToSave);
			SetField(410000080, GetField(102005080, 1), multNoToSave);

			// ROT-/RUT avdrag
			SetField(410005923, GetField(102000049, 1), multNoToSave);
			SetField(410005924, GetField(102000052, 1), multNoToSave);
			SetField(410005926, GetField(102000066, 1), multNoToSave);
			SetField(410005927, GetField(102000067, 1), multNoToSave);

			// Jordbruksfastighetsavdrag etc.
			if ((GetField(102000043, 1) != 0) || (IsShowZero(102000043, 1)))
				SetField(410005920, GetField(102000043, 1), multNoToSave);
			else
				SetField(410005920, GetField(102000042, 1), multNoToSave);

			if ((GetField(102000058, 1) != 0) || (IsShowZero(102000058, 1)))
				SetField(410005921, GetField(102000058, 1), multNoToSave);
			else
				SetField(410005921, GetField(102000057, 1), multNoToSave);

			if ((GetField(102000048, 1) != 0) || (IsShowZero(102000048, 1)))
				SetField(410005922, GetField(102000048, 1), multNoToSave);
			else
				SetField(410005922, GetField(102000047, 1), multNoToSave);

			// This is the last of the fallback pairs.
			if ((GetField(102000065, 1) != 0) || (IsShowZero(102000065, 1)))
				SetField(410005925, GetField(102000065, 1), multNoToSave);
			else
				SetField(410005925, GetField(102000064, 1), multNoToSave);

			// Avdrag för autostatskölare
			SetField(410005078, GetField(102005928, 1), multNoToSave);


			// The 410000106 copy runs only when form 900 has a multiple 1.
			if (FormExist(900, 1))
			{
				// A non-zero 900005047 blocks the copy, and the user is told to fill the field by
				// hand instead.
				if (GetField(900005047, 1) == 0)
					SetField(410000106, GetField(900005033, 1) + GetField(900005035, 1), multNoToSave);
				else
                    QuickMessage.Show("Du har fyllt i övrig preliminär skatt i dialogen \"Prel. skatt besk. 2013\" . Då sker ingen hämtning till fält 01 \"Avdragen A-skatt\". Du får manuellt fylla i fält 01 \"Avdragen A-skatt\"", QuickMessage.Image.Information);
			}

			// A Spec dialog is created and run through PreProcessDialog and PostProcessDialog for
			// the target multiple, after all fields are written.
			WinSkattDialogs.Spec txtSpec = new WinSkattDialogs.Spec();
			// PreProcessDialog receives the multiple so the processing works on the same multiple
			// that was just filled.
			txtSpec.PreProcessDialog(multNoToSave);
			txtSpec.PostProcessDialog();
			txtSpec = null;
		}
	}

}
