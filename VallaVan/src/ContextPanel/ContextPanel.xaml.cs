/*
 * Handles the context-panel events declared in ContextPanel.xaml. Each handler reads or changes
 * the form that WinSkattMain.Instance reports as active, then asks it to recompute
 * (PreProcessForm, SumAll) or redraw (UpdateCtrls). Per-form toggle state is kept in AppData,
 * keyed by form number, mult number and a button key such as "rbDoljNoll" or
 * "rbHamtaVardenFranBilaga", so labels and checks follow the form rather than the control. Popup
 * handlers share one convention: a handler that reopens its popup sets the PopupButton's Uid to
 * "Ignore" while doing so, and the popup's opening handler returns early on that value.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreMain;
using CoreMainForm;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using GeneralFormsInit;
using SkatteberakningDialogs;
using WinSkattDialogs;
using WinSkattEventManager;
using WinSkattFaab;
using WinSkattInfo;
using WinSkattMainClass;
using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
using Control = ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.ControlBase;
using ExecuteRoutedEventArgs = ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs;
using Menu = ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
using MenuItem = System.Windows.Controls.MenuItem;
using PopupButton = ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton;
using RadioButton = ActiproSoftware.Windows.Controls.Ribbon.Controls.RadioButton;

namespace ContextPanel
{
	public partial class Callbacks : ResourceDictionary
	{
		/// <summary>
		/// Loads the context panel templates of ContextPanel.xaml, whose buttons call the methods below.
		/// </summary>
		public Callbacks()
		{
			InitializeComponent();
		}

		#region Callback methods for the named buttons

		#region BAS

		private bool GetAktieKurserFromSIX = false;

		private void Undo(object sender, RoutedEventArgs e)
		{
			WinSkattEventManager.WinSkattEventManager.Instance.Undo();
		}

		private void Redo(object sender, RoutedEventArgs e)
		{
			WinSkattEventManager.WinSkattEventManager.Instance.Redo();
		}

		/// <summary>
		/// Restore is given the form-model entry for the active form's number and mult, looked up
		/// again through FormModel.GetForm. The active form must be a FormControlEvent, because
		/// MultNo is only read through that cast.
		/// </summary>
		private void RestoreWorksheet(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.Restore(WinSkattMain.Instance.FormModel.GetForm(WinSkattMain.Instance.ActiveForm.FormNo,((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).MultNo));
		}

		/// <summary>
		/// The print and PDF buttons make the same PrintCurrentForm call except for the second
		/// argument, which is true here and false in PrintCurrentFormPDF.
		/// </summary>
		private void PrintCurrentForm(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.PrintCurrentForm(true, true, false, true, 0);
			}

		private void PrintCurrentFormPDF(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.PrintCurrentForm(true, false, false, true, 0);
			}

		/// <summary>
		/// The follow-up runs only when OnGuideSIEClick reports success. Form 1 skips it. Any other
		/// active form is cast to WinSkattFormWorksheet, summed and redrawn, so it must be a
		/// worksheet.
		/// </summary>
		private void ImportSIE(object sender, RoutedEventArgs e)
		{
			if (WinSkattMain.Instance.OnGuideSIEClick(sender, e))
			{
				if (WinSkattMain.Instance.ActiveForm.FormNo != 1)
				{
					((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).SumAll();
					((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).UpdateCtrls();
				}
			}
		}

		/// <summary>
		/// Remembers which worksheet and mult the user came from by writing them into form 800 mult
		/// 1. SruKontrollGoToForm reads the same two fields back for main form 102 to return there.
		/// </summary>
		private void ShowSRU(object sender, RoutedEventArgs e)
		{
				// Precondition: the active form must be a WinSkattFormWorksheet, otherwise this
				// cast throws before any form is switched.
				long sourceFormNo = ((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).FormNo;
				long sourceMultNo = ((FormControlEvent)WinSkattMain.Instance.ActiveForm).MultNo;

				// ShowForm replaces ActiveForm, so both values are read first. The SetField calls
				// below then write to form 800 mult 1, not to the source form.
				WinSkattMain.Instance.ShowForm(800,1);
				WinSkattMain.Instance.ActiveForm.SetField(800000004, sourceFormNo, 1);
				WinSkattMain.Instance.ActiveForm.SetField(800000005, sourceMultNo, 1);
		}

		/// <summary>
		/// Opens a PDF, named by the clicked element's Tag, from the Resources\PDF folder under the
		/// application path. ShellExecute hands the file to the program registered for PDF files.
		/// Every exception is swallowed, whether from a missing file, a null Tag or a sender that
		/// is not a FrameworkElement, so the click then does nothing.
		/// </summary>
		private void ShowBook(object sender, RoutedEventArgs e)
		{
				// Skatteboken
				try
				{
						FrameworkElement btn = sender as FrameworkElement;
						string installationPath = WinSkattMain.Instance.ApplicationPath + @"\Resources\PDF\";

						// Example: with Tag "abc" the file opened is
						// ApplicationPath\Resources\PDF\abc.pdf.
						Process.Start(new ProcessStartInfo(installationPath + btn.Tag.ToString() + ".pdf") { UseShellExecute = true });
				}
				catch
				{
				}
		}

		/// <summary>
		/// ExtractFormNoFromSender reads the form number from the clicked control. The switch is
		/// skipped when that number equals the form already shown, so the current form is not
		/// reloaded. The target form always opens at mult 1.
		/// </summary>
		private void ShowForm(object sender, RoutedEventArgs e)
		{
				long formNo = WinSkattMain.Instance.ExtractFormNoFromSender(sender);

				if (formNo != WinSkattMain.Instance.FormNo)
				{
						WinSkattMain.Instance.ShowForm(formNo, 1);
				}
		}

		private void ShowK4(object sender, RoutedEventArgs e)
		{
		}

		private void GetSkatteKontorAdress(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.GetAdress();
		}
		#endregion

		#region Fordel
		/// <summary>
		/// The share prices are fetched first and PreProcessForm runs afterwards, so the active
		/// form is recomputed with the new prices. The active form must be a FormControlEvent.
		/// </summary>
		private void GetAktieKurser(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.GetAktieKurser();
			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
		}

		/// <summary>
		/// Prepares and opens the market-value dialog for the depot named in field 750000003. It
		/// passes the depot's distribution percentage as a fraction and re-runs the active form
		/// afterwards, whether or not anything changed in the dialog.
		/// </summary>
		private void SetMarknadsvarde(object sender, RoutedEventArgs e)
		{
			string depa = WinSkattMain.GetDepaWithOutProcentSign(WinSkattMain.Instance.AnyForm.GetXField(750000003));
			double procent = 1;

			// double.TryParse writes 0 into procent when parsing fails, so the initial value of 1
			// is lost there. The next line brings it back.
			double.TryParse(WinSkattMain.Instance.GetProcFordelning(depa), out procent);

			// Turns a percentage into a fraction: "50" gives 0.5 and "100" gives 1. A stored 0, a
			// negative value or a failed parse all end at 0 or below after the division and fall
			// back to 1.
			procent = procent/100 > 0 ? procent / 100 : 1;

			// The dialog takes its inputs through static properties, so Procent and Depa must be
			// assigned before Open is called.
			MarknadsvardeDlg.Procent = procent;
			MarknadsvardeDlg.Depa = depa;
			MarknadsvardeDlg.Open();

			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
		}
		#endregion

		#region Relationer
		/// <summary>
		/// Only a button whose Name contains "VardePapperSkrivUt" opens the "Innehav" preview. Any
		/// other ribbon button does nothing. A sender that is not a ribbon Button leaves btn null,
		/// and reading Name then throws.
		/// </summary>
		private void Print(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;

			if (btn.Name.Contains("VardePapperSkrivUt"))
			{
				PreviewDialog.Show("Innehav");
			}
		}

		/// <summary>
		/// The button's current label decides the direction of the toggle. While it contains
		/// "Dölj", the "rbDoljNoll" flag is stored for this form and mult and the label flips.
		/// Otherwise the flag is removed and the label flips back. The label is the only state read
		/// here, so it must stay in step with the stored flag. PreProcessForm then makes the form
		/// pick up the change.
		/// </summary>
		private void ShowZero(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			long formNo = WinSkattMain.Instance.ActiveForm.FormNo;
			long multNo = ((FormControlEvent) (WinSkattMain.Instance.ActiveForm)).MultNo;

			if (btn.Label.Contains("Dölj"))
			{
				// AddContextButtonStatus is a setter that takes an array of form number, mult
				// number, key and value in that order, the same layout used by the K4 date toggle
				// below.
				WinSkattMain.Instance.AppData.AddContextButtonStatus = new object[] {formNo, multNo, "rbDoljNoll", true};
				btn.Label = "Visa vp antal 0";
			}
			else
			{
				WinSkattMain.Instance.AppData.RemoveContextButtonStatus(formNo, multNo, "rbDoljNoll");
				btn.Label = "Dölj vp antal 0";
			}
			
			((FormControlEvent) WinSkattMain.Instance.ActiveForm).PreProcessForm();
		}

		/// <summary>
		/// PreProcessForm runs after the dialog closes, whatever the user did in it.
		/// </summary>
		private void Depaer(object sender, RoutedEventArgs e)
		{
			DepaDlg.Open();

			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
		}

		/// <summary>
		/// The dialog is configured through static properties before Open: buttons enabled,
		/// transaction type "Köp" and depot "Värdepappersdepå". The active form is re-run after the
		/// dialog closes.
		/// </summary>
		private void KopSaljAktier(object sender, RoutedEventArgs e)
		{
			// 2013-04-02 Nytt sätt att hämta aktiedetaljer
			AktierKopSaljDlg.DisableButtons = false;
			AktierKopSaljDlg.TransaktionsTyp = "Köp";
			AktierKopSaljDlg.Depa = "Värdepappersdepå";
			AktierKopSaljDlg.Open();
			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
		}
		#endregion

		#region Inkomstdeklarationen
		private void K4Totalt_Clicked(object sender, RoutedEventArgs e)
		{
			PreviewDialog.Show("K4Total");
		}

		/// <summary>
		/// Chooses the preliminary-tax dialog by the main form returned by GetMainForm. Main form
		/// 102 uses PreliminarskattINK1 with mode 1. 135 and 182 use mode 3, 190 and 214 use mode
		/// 5, and 140 and 217 use mode 7, all with PreliminarSkatt. The same mode number goes to
		/// both Initialize and ProcessDialog. Any other main form matches no case and only marks
		/// the event handled.
		/// </summary>
		private void OpenPreliminarDialog(object sender, RoutedEventArgs e)
		{
			PreliminarskattINK1 dlgINK1;
			PreliminarSkatt dlg = null;
			long mainform = WinSkattMain.Instance.AnyForm.GetMainForm();

			switch (mainform)
			{
				// The calculation for 102 is built before the dialog opens, so the dialog starts
				// from current figures. It is built again after processing unless the calculation
				// dialog is open.
				case 102: // INK1
					SkatteberakningMain.Skatteberakning.CreateBerakning(102);
					dlgINK1 = new PreliminarskattINK1(null);
					dlgINK1.Initialize(1);
					dlgINK1.ShowDialog();
					// Cancellation is read from the static PreliminarSkatt.Cancel for this dialog
					// as well.
					if (!PreliminarSkatt.Cancel)
					{
						dlgINK1.ProcessDialog(1);
						// When the tax-calculation dialog is open it is only flagged for update
						// through the two properties. Otherwise the calculation is rebuilt here.
						if (WinSkattMain.Instance.SkatteberakningDialogOpen)
						{
								SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
								SkatteberakningMain.Skatteberakning.UpdateDialogBerakning = true;
						}
						else
						{
							SkatteberakningMain.Skatteberakning.CreateBerakning(102);
						}
					}

					dlgINK1 = null;
					break;
				
				case 135: // NE
				case 182:
					// Form 935 mult 1 is created if it is missing, before the dialog opens in mode
					// 3.
					if (!WinSkattMain.Instance.AnyForm.FormExist(935,1)) WinSkattMain.Instance.CreateForm(935,1);
					dlg = new PreliminarSkatt(null);
					dlg.Initialize(3);
					dlg.ShowDialog();

					if (!PreliminarSkatt.Cancel)
					{
						dlg.ProcessDialog(3);

						if (WinSkattMain.Instance.SkatteberakningDialogOpen)
						{
							SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
							SkatteberakningMain.Skatteberakning.UpdateDialogBerakning = true;
						}
						else
						{
							// With no calculation dialog open, this branch recomputes with
							// SumAll(true) instead of the CreateBerakning call used for main form
							// 102.
							SkatteberakningMain.Skatteberakning.SumAll(true);
						}
					}
					dlg = null;
					break;
				case 190:
				case 214:
					// Same flow as the previous case, but ensuring form 939 mult 1 and using mode
					// 5.
					if (!WinSkattMain.Instance.AnyForm.FormExist(939, 1)) WinSkattMain.Instance.CreateForm(939, 1);
					dlg = new PreliminarSkatt(null);
					dlg.Initialize(5);
					dlg.ShowDialog();

					if (!PreliminarSkatt.Cancel)
					{
						dlg.ProcessDialog(5);

						if (WinSkattMain.Instance.SkatteberakningDialogOpen)
						{
							SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
							SkatteberakningMain.Skatteberakning.UpdateDialogBerakning = true;
						}
						else
						{
							SkatteberakningMain.Skatteberakning.SumAll(true);
						}
					}
					dlg = null;
					break;
				case 140:
				case 217:
                    // Main forms 140 and 217 build calculation 140 up front. Unlike the other
                    // branches, only UpdateBerakning is set when the calculation dialog is open.
                    SkatteberakningMain.Skatteberakning.CreateBerakning(140);
					dlg = new PreliminarSkatt(null);
					dlg.Initialize(7);
					dlg.ShowDialog();

					if (!PreliminarSkatt.Cancel)
					{
						dlg.ProcessDialog(7);

						if (WinSkattMain.Instance.SkatteberakningDialogOpen)
						{
								SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
						}
						else
						{
                            SkatteberakningMain.Skatteberakning.CreateBerakning(140);
						}
					
						dlg = null;
					}

					break;
			}
			
            // Runs for every main form, including those that match no case.
            e.Handled = true;	// 2013-03-18 Skatteberäkningen skulle stängas av vid byte till ett Trumfblad
		}

		/// <summary>
		/// The dialog is opened with the arguments false, false and -1. The active form is
		/// refreshed only when the dialog was not cancelled. Here UpdateCtrls runs before
		/// PreProcessForm.
		/// </summary>
		private void OpenJobbSkatteAvdragDialog(object sender, RoutedEventArgs e)
		{
			JobbSkatteAvdrag.Open(false, false, -1);

			if (!JobbSkatteAvdrag.Cancel)
			{
				WinSkattMain.Instance.ActiveForm.UpdateCtrls();
				((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
			}
		}
		#endregion

		#region Näringsbil
		private void GrunddataK10_Click(object sender, RoutedEventArgs e)
		{
				WinSkattMain.Instance.ActiveForm.GrunddataK10();
		}
		/// <summary>
		/// Values are pulled in first, then PreProcessForm recomputes, and UpdateCtrls redraws
		/// last, so the display shows the recomputed figures.
		/// </summary>
		private void GetValuesFromNE_NEA_Click(object sender, RoutedEventArgs e)
		{
				WinSkattMain.Instance.ActiveForm.GetValuesFromNENEA();
				((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
				WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			}


		/// <summary>
		/// Disables whichever of the popup's first five menu buttons has a Tag equal to the active
		/// form's worksheet name, and enables the others. The form already open therefore cannot be
		/// chosen. Example: if the third item's Tag matches, items 1, 2, 4 and 5 are enabled and
		/// item 3 is disabled. The popup must hold at least five ribbon Buttons, each with a Tag,
		/// or this throws.
		/// </summary>
		private void RBBil_Opened(object sender, RoutedEventArgs e)
		{
			PopupButton pb = sender as PopupButton;
			Menu menu = pb.PopupContent as Menu;

			// Worksheet name of the active form. It is compared with each item's Tag below, and
			// RBBil_Click maps the same Tag back to a form number.
			string open_Form = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(WinSkattMain.Instance.ActiveForm.FormNo);

			string formName;

			formName = (menu.Items[0] as Button).Tag.ToString();
			(menu.Items[0] as Button).IsEnabled = (formName == open_Form ? false : true);

			formName = (menu.Items[1] as Button).Tag.ToString();
			(menu.Items[1] as Button).IsEnabled = (formName == open_Form ? false : true);

			formName = (menu.Items[2] as Button).Tag.ToString();
			(menu.Items[2] as Button).IsEnabled = (formName == open_Form ? false : true);

			formName = (menu.Items[3] as Button).Tag.ToString();
			(menu.Items[3] as Button).IsEnabled = (formName == open_Form ? false : true);

			formName = (menu.Items[4] as Button).Tag.ToString();
			(menu.Items[4] as Button).IsEnabled = (formName == open_Form ? false : true);
		}

		/// <summary>
		/// Reverse of RBBil_Opened. The clicked button's Tag is a worksheet name, which
		/// GetWorksheetNo turns into a form number that is shown at mult 1.
		/// </summary>
		private void RBBil_Click(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;

			string formName = btn.Tag.ToString();
			long formNo = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetNo(formName);

			WinSkattMain.Instance.ShowForm(formNo, 1);
		}

		/// <summary>
		/// After confirmation, writes the default text of fields 125000040, 125000050, 125000060
		/// and 125000070 back into those fields on the first mult of form 125, then redraws the
		/// active form. A field missing from the page is skipped. If GetForm finds no form 125,
		/// nothing is written but the redraw still happens.
		/// </summary>
		private void RestoreUserinfo(object sender, RoutedEventArgs e)
		{
			QuickMessage.ReturnValue dialogResult =
							QuickMessage.Show(
								"Vill du återställa texterna till programmets ursprungsförslag?",
								"",QuickMessage.Type.OkCancel,QuickMessage.Image.Information,false);
			// Only Cancel stops the restore. OK continues.
			if (dialogResult == QuickMessage.ReturnValue.Cancel) return;

			long cM = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(125);
			CoreFormModel.Form frm = WinSkattMain.Instance.AnyForm.FormModel.GetForm(125, cM);
			if (frm != null)
			{
				string s = string.Empty;
				// Only the first page of form 125 is searched for the four fields.
				CoreFormModel.Page P = frm.GetPage(frm.GetFirstPageNo());
				CoreFormModel.Field F = P.GetField(125000040);
				if (F != null)
				{
					// The text goes back through AnyForm.SetField for mult cM rather than onto the
					// model field directly, so the usual field update path is used.
					s = F.GetCurrent().DefaultText;
					WinSkattMain.Instance.AnyForm.SetField(125000040, s, cM);
				}
				F = P.GetField(125000050);
				if (F != null)
				{
					s = F.GetCurrent().DefaultText;
					WinSkattMain.Instance.AnyForm.SetField(125000050, s, cM);
				}
				F = P.GetField(125000060);
				if (F != null)
				{
					s = F.GetCurrent().DefaultText;
					WinSkattMain.Instance.AnyForm.SetField(125000060, s, cM);
				}
				F = P.GetField(125000070);
				if (F != null)
				{
					s = F.GetCurrent().DefaultText;
					WinSkattMain.Instance.AnyForm.SetField(125000070, s, cM);
				}

			}
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
		}
		#endregion
		#region Ny mult/sida metoder
		private void CreateMult(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.CreateMult();

			e.Handled = true;
		}

		private void DeleteMult(object sender, RoutedEventArgs e)
		{
			const string message = "Är du säker på att du vill ta bort blanketten?";
			// The same text is passed as both the message and the title. Any answer other than Yes
			// keeps the form.
			QuickMessage.ReturnValue dialogResult = QuickMessage.Show(message, message, QuickMessage.Type.YesNo, QuickMessage.Image.Information, false);
			// Anything other than Yes keeps the form.
			if (dialogResult != QuickMessage.ReturnValue.Yes) return;

			WinSkattMain.Instance.DeleteMult();

			// After the deletion, an open tax-calculation dialog is told to redo its layout
			// through Update_Layout.
			if (WinSkattMain.Instance.SkatteberakningDialogOpen)
				SkatteberakningMain.Skatteberakning.Update_Layout = true;

			e.Handled = true;
		}

		private void CreateSingularMult(object sender, RoutedEventArgs e)
		{
			long formNo = WinSkattMain.Instance.ActiveForm.FormNo;
			// The new mult is numbered one past the last existing mult of the active form.
			// Example: with mults 1 and 2 present, ShowForm is asked for mult 3.
			long multNo = WinSkattMain.Instance.ActiveForm.GetLastMultNoInForm(formNo) + 1;

			WinSkattMain.Instance.ShowForm(formNo, multNo);

			e.Handled = true;
		}
		# endregion
		#region Huvudbok
		private void OpenAccountView(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}

		private void NoterBytTecken(object sender, RoutedEventArgs e)
		{

			var mult = WinSkattMain.Instance.ActiveForm;
		}

		private void CreateVer(object sender, RoutedEventArgs e)
		{

		}

		private void GoToVer(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Import
		/// <summary>
		/// The chosen company is read from the static FAABForetagsLista.ftg after Open returns, and
		/// the K10 import runs only when the list was not cancelled.
		/// </summary>
		private void ImportFaab(object sender, RoutedEventArgs e)
		{
			FAABForetagsLista.Open();
			if (!FAABForetagsLista.Cancel)
				WinSkattMain.Instance.ImportToK10FromFAAB(FAABForetagsLista.ftg);
		}

		/// <summary>
		/// Finds an export folder through the default value of a current-user registry subkey and
		/// stops with a warning when the folder is missing. After OK, it replaces the K4
		/// transactions from that folder and refreshes. Cancel leaves the form untouched.
		/// </summary>
		private void ImportK4Gen1(object sender, RoutedEventArgs e)
		{
            // 2012-04-25 Import av K4 AKT från WinPortfölj v7.
			ModifyRegistry reg = new ModifyRegistry();
			reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
			reg.SubKey = @"Software\Programgruppen\winport2014\mappar\data";

			// reg.Read("") returns the subkey's default value. The fixed subfolder is appended
			// with a trailing backslash, so sPath is the stored base path followed by that
			// subfolder.
			string sPath = reg.Read("");
			sPath += @"\exportwinportfölj\";

			// The folder test happens before any question is asked, so a missing export ends the
			// handler with the warning only.
			if (!Directory.Exists(sPath))
			{
				string message = "Du har inga filer exporterade från Winportfölj. Importen avbryts.";
				QuickMessage.Show(
					message, "Import K4 WinPortfölj", QuickMessage.Type.OK, QuickMessage.Image.Warning, false);
				return;
			}

			string message2 = "Om det finns transaktioner registrerade på blanketten kommer dessa att ersättas av dem du importerar från WinPortfölj. Vill du fortsätta?";
			QuickMessage.ReturnValue dialogResult = QuickMessage.Show(
				message2, "Import K4 WinPortfölj", QuickMessage.Type.OkCancel, QuickMessage.Image.Information, false);
			if (dialogResult != QuickMessage.ReturnValue.OK) return;


			// The active mult is captured before the import, and the refresh below branches on it.
			// On mult 1 the active form is recomputed and redrawn in place. On any other mult,
			// form 225 mult 1 is shown instead.
			long cMult = ((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).MultNo;
			WinSkattMain.Instance.ImportK4Gen1(sPath);

			if (cMult == 1)
			{
				((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
				WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			}
			else
			{
				WinSkattMain.Instance.ShowForm(225, 1);
			}

		}

		/// <summary>
		/// Same registry lookup, folder check and confirmation as ImportK4Gen1, importing BFU data
		/// through ImportBFUGen1.
		/// </summary>
		private void ImportBFUGen1(object sender, RoutedEventArgs e)
		{
            // 2012-04-25 Import av BFU från WinPortfölj v7.
			ModifyRegistry reg = new ModifyRegistry();
			reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
			reg.SubKey = @"Software\Programgruppen\winport2014\mappar\data";

			string sPath = reg.Read("");
			sPath += @"\exportwinportfölj\";

			if (!Directory.Exists(sPath))
			{
				string message = "Du har inga filer exporterade från Winportfölj. Importen avbryts.";
				QuickMessage.Show(
					message, "Import BFU WinPortfölj", QuickMessage.Type.OK, QuickMessage.Image.Warning, false);
				return;
			}

			string message2 = "Om det finns transaktioner registrerade på blanketten kommer dessa att ersättas av dem du importerar från WinPortfölj. Vill du fortsätta?";
			QuickMessage.ReturnValue dialogResult = QuickMessage.Show(
				message2, "Import BFU WinPortfölj", QuickMessage.Type.OkCancel, QuickMessage.Image.Information, false);
			if (dialogResult != QuickMessage.ReturnValue.OK) return;


			long cMult = ((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).MultNo;
			WinSkattMain.Instance.ImportBFUGen1(sPath);

			// beräkna preliminär skatt
			if (cMult == 1)
			{
				((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm(); 
				// On mult 1, template form 613000 is created for mult cMult, which is always 1 in
				// this branch, as a worksheet. SetPrelSkatt runs on it before the active form is
				// redrawn.
				WinSkattFormWorksheet f = (WinSkattFormWorksheet)(WinSkattMain.Instance.CreateTemplateForm(613000, cMult));
				f.SetPrelSkatt();
				WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			}
			else
			{
				// Any other mult switches to form 613 mult 1 and does not call SetPrelSkatt.
				WinSkattMain.Instance.ShowForm(613, 1);
			}

		}

		/// <summary>
		/// After confirmation, rebuilds the active worksheet's K4 from the stored transactions for
		/// the depot "All", then recomputes and redraws the form.
		/// </summary>
		private void ImportTransaktioner(object sender, RoutedEventArgs e)
		{
			const string message = "Om det finns transaktioner registrerade på blanketten kommer dessa att ersättas av dem du importerar från Värdepappersmodulen. Vill du fortsätta?";
			QuickMessage.ReturnValue dialogResult = QuickMessage.Show(message, "Import transaktioner", QuickMessage.Type.OkCancel, QuickMessage.Image.Information, false);
			if (dialogResult != QuickMessage.ReturnValue.OK) return;

			// Vi importerar alltid All i K4.
			Specifikation.Depa = "All";

			// The user has already agreed to replacement above, so ShowDeleteWarningK4 is switched
			// off while the K4 is rebuilt. It is set back to true once the form has been redrawn.
			WinSkattMain.Instance.ShowDeleteWarningK4 = false;

			((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).MakeK4FromTransactions();

			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();

			WinSkattMain.Instance.ShowDeleteWarningK4 = true;
		}

		/// <summary>
		/// Rebuilds K4 from an existing BAT, form 272. The K4 delete-warning flag is switched off
		/// around the rebuild, as in ImportTransaktioner.
		/// </summary>
		private void ImportBAT(object sender, RoutedEventArgs e)
		{
      long mult = WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(272);
      // GetFirstMultNoInForm returns 0 when form 272 has no mult, so the import stops with an
      // error before any question is asked.
      if (mult == 0)
      {
        QuickMessage.Show("BAT existerar inte. Inget kan importeras.", "Import BAT", QuickMessage.Type.OK, QuickMessage.Image.Error, false);
        return;
      }

			const string message = "Om det finns transaktioner registrerade på blanketten kommer dessa att ersättas av dem du importerar från BAT. Vill du fortsätta?";
			QuickMessage.ReturnValue dialogResult = QuickMessage.Show(message, "Import BAT", QuickMessage.Type.OkCancel, QuickMessage.Image.Information, false);
			if (dialogResult != QuickMessage.ReturnValue.OK) return;

			WinSkattMain.Instance.ShowDeleteWarningK4 = false;

			// The active form's mult is captured before the rebuild. On mult 1 the active form is
			// refreshed in place; on any other mult, form 225 mult 1 is shown.
			long cMult = ((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).MultNo;
			
			// Template form 272000 is created for the first BAT mult found above, not for the
			// active mult, and MakeK4FromBAT runs on it.
			WinSkattFormWorksheet f = (WinSkattFormWorksheet) (WinSkattMain.Instance.CreateTemplateForm(272000, mult));
			f.MakeK4FromBAT();

			if (cMult == 1)
			{
				((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm(); 
				WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			}
			else
			{
				WinSkattMain.Instance.ShowForm(225, 1);
			}

			WinSkattMain.Instance.ShowDeleteWarningK4 = true;
		}

		#endregion
		#endregion
		#region Control dependent methods

		#region BAS
		/// <summary>
		/// Sets the label and tooltip from the stored "rbK4Datum" flag when the button loads.
		/// K4DatumClicked writes the same flag and uses the same two label and tooltip pairs, so
		/// the texts in both methods must match.
		/// </summary>
		public void K4DatumButtonLoaded(object sender, RoutedEventArgs e)
		{
				Button btn = sender as Button;

				// The form and mult are read from WinSkattMain itself here. The click handler
				// reads them from ActiveForm.
				long formId = WinSkattMain.Instance.FormNo;
				long multNo = WinSkattMain.Instance.MultNo;

				if (!WinSkattMain.Instance.AppData.GetContextButtonStatus(formId, multNo, "rbK4Datum"))
				{
						btn.Label = "Dölj datumruta";
						btn.ToolTip = "Om du väljer detta alternativ så sker ej hämtning från blankett 2198";
				}
				else
				{
						btn.Label = "Visa datumruta";
						btn.ToolTip = "Möjliggör hämtning från blankett 2198";
				}
		}

		/// <summary>
		/// Flips the per-form, per-mult "rbK4Datum" flag. If it is absent, it is stored as true and
		/// the "Visa" texts are shown. If it is present, it is removed and the "Dölj" texts come
		/// back. Each mult keeps its own setting.
		/// </summary>
		public void K4DatumClicked(object sender, RoutedEventArgs e)
		{
				Button btn = sender as Button;

				long formId = WinSkattMain.Instance.ActiveForm.FormNo;
				long multNo = ((FormControlEvent) (WinSkattMain.Instance.ActiveForm)).MultNo;

				if (!WinSkattMain.Instance.AppData.GetContextButtonStatus(formId, multNo, "rbK4Datum"))
				{
						WinSkattMain.Instance.AppData.AddContextButtonStatus = new object[] { formId, multNo, "rbK4Datum", true };
						btn.Label = "Visa datumruta";
						btn.ToolTip = "Möjliggör hämtning från blankett 2198";
				}
				else
				{
						WinSkattMain.Instance.AppData.RemoveContextButtonStatus(formId, multNo, "rbK4Datum");
						btn.Label = "Dölj datumruta";
						btn.ToolTip = "Om du väljer detta alternativ så sker ej hämtning från blankett 2198";
				}
		}
		#endregion
		#region Anteckningar
		private void InitializeKopplaNot(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}

		private void DeinitializeKopplaNot(object sender, DependencyPropertyChangedEventArgs e)
		{
				var IsEnabled = (Boolean)e.NewValue;

		}
		#endregion
		#region Anläggningstillgång
		public void Anlaggningstillgang_Show_Initialize_Menu(object sender, DependencyPropertyChangedEventArgs e)
		{
				var Initialize_Show = bool.Parse(e.NewValue.ToString());
		}

		/// <summary>
		/// Keeps the column popup open after one of its check boxes or radio buttons is clicked. It
		/// walks from the item to its Menu and on to the PopupButton, then reopens and focuses it.
		/// A sender of any other type leaves SelectButton null, and the call below then throws.
		/// </summary>
		public void Anlaggningstillgang_UpdateColumnVisiblity(object sender, RoutedEventArgs e)
		{
			var checkBox = sender as CheckBox;
			var a2_RadioButton = sender as System.Windows.Controls.RadioButton;
			PopupButton SelectButton = null;

			if (checkBox != null)
			{
				SelectButton = ((checkBox.Parent as Menu).Parent as PopupButton);
			}
			else if (a2_RadioButton != null)
			{
				SelectButton = ((a2_RadioButton.Parent as Menu).Parent as PopupButton);
			}

			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();
		}
		#region Kapital
		public void EgetKapital1_Button_Loaded(object sender, RoutedEventArgs e)
		{
		}

		public void EgetKapital1_Button_Click(object sender, RoutedEventArgs e)
		{
		    WinSkattMain.Instance.UpdateCtrls();
		}
		#endregion
		#endregion
		#region Bokföringsverifikat
		public void Verification_Text_Column_Initialize_Menu(object sender, DependencyPropertyChangedEventArgs e)
		{
				var Initialize_Show = bool.Parse(e.NewValue.ToString());
		}
		/// <summary>
		/// Same reopen-and-focus step for a check box inside a ribbon Menu, without the Uid
		/// "Ignore" marker.
		/// </summary>
		public void Verification_VerText(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();
		}
		public void Verification_Text(object sender, RoutedEventArgs e)
		{
			var checkBox = sender as CheckBox;
			PopupButton SelectButton = (((checkBox.Parent as Menu).Parent as PopupButton));

			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();
		}
		public void Verification_TextColumnAuto(object sender, RoutedEventArgs e)
		{
			var checkBox = sender as CheckBox;
			PopupButton SelectButton = (((checkBox.Parent as Menu).Parent as PopupButton));

			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();
		}

		public void DestroyVer(object sender, RoutedEventArgs e)
		{
		}

		public void MakuleraVer(object sender, RoutedEventArgs e)
		{
		}

		public void CreateNewVer(object sender, RoutedEventArgs e)
		{
		}

		public void VerInsertRow(object sender, RoutedEventArgs e)
		{
		}

		public void DynamicDataGridInsertRow(object sender, RoutedEventArgs e)
		{
		}

		public void DynamicDataGridDeleteRow(object sender, RoutedEventArgs e)
		{
		}

		public void VerDeleteRow(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Årsredovisning
		public void AnnualReportInsertMacro(object sender, RoutedEventArgs e)
		{
		}

		public void AnnualReport_Show_Initialize_Menu(object sender, DependencyPropertyChangedEventArgs e)
		{
				var Initialize_Show = bool.Parse(e.NewValue.ToString());
		}

		public void AnnualReport_Close_Menu(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// This handler and the AnnualReport check-box handlers that follow share one body. Each
		/// reopens and focuses the parent PopupButton so the menu stays up after a toggle. The
		/// sender must be a WPF CheckBox whose parent is a Menu inside a PopupButton.
		/// </summary>
		public void AnnualReport_DateOnResultatBalansPages(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus(); 
		}

		public void AnnualReport_FunctionUnderName(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();        
		}

		public void AnnualReport_BeloppangesiSEK(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus(); 
		}

		public void AnnualReport_ShowTKr(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();
		}

		public void AnnualReport_NotesAutoPageBreak(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus(); 
		}

		public void AnnualReport_BRAutoPageBreak(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus(); 
		}

		public void AnnualReport_ShowNameAndOrgNrOnRightSide(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus(); 
		}

		public void AnnualReport_SignaturesOnSeparatePage(object sender, RoutedEventArgs e)
		{
			CheckBox c = sender as CheckBox;
			PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
			SelectButton.IsPopupOpen = true;
			SelectButton.Focus();
		}

		# endregion
		#region Ekonomi
		#region BAS
		public void KontoSaldoRegLock(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Collapses the button, so it takes no layout space, when AppData reports no SIE import.
		/// This handler never makes it visible again. AppData must be a WinSkattAppData or the cast
		/// throws.
		/// </summary>
		public void KontoSaldoRegLockInitialize(object sender, EventArgs e)
		{
				Button b = sender as Button;
				var appData = (WinSkattInfo.WinSkattAppData) WinSkattMain.Instance.AppData;
        
				if (!appData.SieImported)
				{
						(b as UIElement).Visibility = Visibility.Collapsed;
				}
		}

		public void KontoSaldoRegInsertRow(object sender, RoutedEventArgs e)
		{
		}

		public void KontoSaldoRegDeleteRow(object sender, RoutedEventArgs e)
		{
		}

		public void KontoSaldoRegDeleteAllRows(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Ägaruppgifter
		public void SakerheterInsertRow(object sender, RoutedEventArgs e)
		{
		}

		public void SakerheterDeleteRow(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region SRU RAPPORT
		public void KontoSaldoRegSRURapport(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// The SRU check handlers fetch the live page object through
		/// P_SRUKONTROLL_1_Init.GetActiveForm and forward the click to it, so that page must be the
		/// one active.
		/// </summary>
		public void SruKontrollUpdateRow(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_SRUKONTROLL_1_Init.GetActiveForm().UseCurrentRowsSRURapport();
		}

		public void SruKontrollUpdateAll(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_SRUKONTROLL_1_Init.GetActiveForm().UseAllSRURapports();
		}

		public void SruKontrollUpdateForm(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_SRUKONTROLL_1_Init.GetActiveForm().SruKontrollUpdateForm();
		}
		/// <summary>
		/// The company-list handlers forward each click in the same way to the page returned by
		/// P_FORETAGSLISTA_1_Init.GetActiveForm.
		/// </summary>
		public void ForetagsListaNy(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_FORETAGSLISTA_1_Init.GetActiveForm().ForetagsListaNy();
		}

		public void ForetagsListaValj(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_FORETAGSLISTA_1_Init.GetActiveForm().ForetagsListaValj();
		}

		public void ForetagsListaRedigera(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_FORETAGSLISTA_1_Init.GetActiveForm().ForetagsListaRedigera();
		}

		public void ForetagsListaTaBort(object sender, RoutedEventArgs e)
		{
			GeneralFormsInit.P_FORETAGSLISTA_1_Init.GetActiveForm().ForetagsListaTaBort();
		}

		/// <summary>
		/// Maps the main form to the form to return to. Example: main form 135 gives form 136 at
		/// mult 1, and 217 gives 219. For 102, both form and mult come from fields 800000004 and
		/// 800000005, which ShowSRU fills. Any other main form leaves formNo at 0, and nothing is
		/// shown.
		/// </summary>
		public void SruKontrollGoToForm(object sender, RoutedEventArgs e)
		{
			long formNo = 0;
			long multNo = 1;
			long mainForm = WinSkattMain.Instance.AnyForm.GetMainForm();

			switch (mainForm)
			{
				case 102: // INK1
					// These casts unbox, so the stored values must be longs. ShowSRU writes them
					// from long variables.
					formNo = (long)WinSkattMain.Instance.AnyForm.GetField(800000004);
					multNo = (long)WinSkattMain.Instance.AnyForm.GetField(800000005);
					break;
				case 135: // NE
					formNo = 136;
					break;
				case 182: // Juridiska personer
					formNo = 183;
					break;
				case 190: // Handelsbolag
					formNo = 191;
					break;
				case 214:
					formNo = 194;
					break;
				case 140: // EF
					formNo = 141;
					break;
				case 217: // Dödsbo
					formNo = 219;
					break;
			}

			if (formNo != 0)
			{
				WinSkattMain.Instance.ShowForm(formNo, multNo);
			}
		}

		public void KontoSaldoRegPrintSRURapport(object sender, RoutedEventArgs e)
		{
		}

		public void KontoSaldoRegLaggtillKonton(object sender, RoutedEventArgs e)
		{
		}

		public void KontoSaldoRegKopieraKonton(object sender, RoutedEventArgs e)
		{
		}

		public void KontoSaldoRegTaBortKonton(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#endregion
		#region Kapital
		#region Personuppgifter
		public void PersonuppgifterNy(object sender, RoutedEventArgs e)
		{
		}

		public void PersonuppgifterTaBort(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Utdelning
		/// <summary>
		/// The preview name comes from the button's Uid with tabs and spaces removed, so "\tK 10 "
		/// would become "K10". Active forms 775 and 785 override it with "UTD2" and "UTD2005",
		/// whatever the Uid says.
		/// </summary>
		public void ShowPreviewDlg(object sender, RoutedEventArgs e)
		{
				Button btn = sender as Button;
				string formName = btn.Uid;

				formName = formName.Replace("\t", "");
				formName = formName.Replace(" ", "");

				if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 775)
						formName = "UTD2";
				else if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == 785)
						formName = "UTD2005";

				PreviewDialog.Show(formName);
		}
		#region FAAB
		public void ShowFormFaab(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ShowFormFaab(sender, e);
		}
		#endregion
		#endregion
		#endregion
		#region Aktiebok
		public void AktieBok_ShowPreviewDlg(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokNy(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokInfoga(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokTaBort(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokBuy(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokSell(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokRedigera(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokTaBortHistorik(object sender, RoutedEventArgs e)
		{
		}

		public void AktiebokGetFromPersonuppgifter(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Anläggningstillgång
		public void AnlaggningstillgangNy(object sender, RoutedEventArgs e)
		{
		}

		public void AnlaggningstillgangCreateForms_ButtonClicked(object sender, RoutedEventArgs e)
		{
		}

		public void AnlaggningstillgangIntervallRakenAr(object sender, RoutedEventArgs e)
		{
		}

		public void AnlaggningstillgangInfoga(object sender, RoutedEventArgs e)
		{
		}

		public void AnlaggningstillgangTaBort(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Bokföringsverifikat
		public void AvsnittarBytMall(object sender, RoutedEventArgs e)
		{
		}

		public void AvsnittarInsertRow(object sender, RoutedEventArgs e)
		{
		}

		public void AvsnittarDeleteRow(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Bokföringsverifikat
		public void AvsnittArIntervall(object sender, RoutedEventArgs e)
		{
				var checkBox = sender as CheckBox;
				PopupButton SelectButton = (((checkBox.Parent as Menu).Parent as PopupButton));
				SelectButton.IsPopupOpen = true;
				SelectButton.Focus();
		}

		public void AvsnittAr_Show_Initialize_Menu(object sender, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion
		#region Avsnittsbok
		public void AvsnittbokBytMall(object sender, RoutedEventArgs e)
		{
		}

		public void AvsnittbokInsertRow(object sender, RoutedEventArgs e)
		{
		}

		public void AvsnittbokDeleteRow(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Avskrivningsplan
		#region PopupButton
		#region NumrBil
		#region Initialize NumbersLast or NumbersSeparateForms
		public void FormManager_Numrera_Bilagor(object sender, RoutedEventArgs e)
		{
		}
		#endregion

		#region Initialize SortNum, SortName or SortOwn menu
		/// <summary>
		/// The three sort handlers treat the first three items of the sender's Menu as one
		/// exclusive group by setting each IsChecked explicitly. SortNum checks item 0, SortName
		/// item 1 and SortOwn item 2. The Menu must hold three ribbon RadioButtons in that order.
		/// </summary>
		public void FormManager_SortNum(object sender, RoutedEventArgs e)
		{
			var Item = sender as RadioButton;
			var Menu = (Item.Parent as Menu);
			(Menu.Items[0] as RadioButton).IsChecked = true;
			(Menu.Items[1] as RadioButton).IsChecked = false;
			(Menu.Items[2] as RadioButton).IsChecked = false;
		}

		public void FormManager_SortName(object sender, RoutedEventArgs e)
		{
			var Item = sender as RadioButton;
			var Menu = (Item.Parent as Menu);
			(Menu.Items[0] as RadioButton).IsChecked = false;
			(Menu.Items[1] as RadioButton).IsChecked = true;
			(Menu.Items[2] as RadioButton).IsChecked = false;
		}

		public void FormManager_SortOwn(object sender, RoutedEventArgs e)
		{
			var Item = sender as RadioButton;
			var Menu = (Item.Parent as Menu);
			(Menu.Items[0] as RadioButton).IsChecked = false;
			(Menu.Items[1] as RadioButton).IsChecked = false;
			(Menu.Items[2] as RadioButton).IsChecked = true;
		}
		#endregion
		#endregion
		#region FormManager
		/// <summary>
		/// Forwards the button's Uid to the P_BILAGEHANTERARE page that is showing: page 1000 goes
		/// to the first Init class and page 1005 to the second. The element passed along is the
		/// first child of the StackPanel header of the page's LastClickedElement, so a click must
		/// already have been recorded there. Any other page forwards nothing.
		/// </summary>
		private void FormManager_ContextButtonPressed(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			if (((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PageNo == 1000)
			{
				GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm()
					.HandleMenuItemPressed(btn.Uid,
						(System.Windows.Controls.Button)((StackPanel)GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm().LastClickedElement.Header).Children[0]);
			}
			else if (((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PageNo == 1005)
			{
				GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm()
					.HandleMenuItemPressed(btn.Uid,
						(System.Windows.Controls.Button)((StackPanel)GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm().LastClickedElement.Header).Children[0]);
			}

			e.Handled = true;
			// Set on every press, even when neither page matched.
			CoreMain.MainCore.IsDirty = true;
		}

		/// <summary>
		/// The button Name chooses print or PDF: "rbFormManager_Print_Marked_PDF" passes false and
		/// any other Name passes true. Page 1000 goes to the first page class and every other page
		/// to the second, whereas ContextButtonPressed requires page 1005 for the second.
		/// </summary>
		private void FormManager_Print_Marked(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			bool buttonPrint = true;					    //knappen Skriv ut som sist i listan i popupen
			if (btn.Name == "rbFormManager_Print_Marked_PDF")
				buttonPrint = false;						    //knappen Skapa PDF som sist i listan i popupen

			if (((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PageNo == 1000)
				GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm().PrintMarkedForms(buttonPrint);
			else
				GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm().PrintMarkedForms(buttonPrint);

			e.Handled = true;	

		}

		/// <summary>
		/// Same print-or-PDF choice and page routing as FormManager_Print_Marked, applied to all
		/// forms.
		/// </summary>
		private void FormManager_Print_All(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			bool buttonPrint = true;					    //knappen Skriv ut som sist i listan i popupen
			if (btn.Name == "rbFormManager_Print_All_PDF")
				buttonPrint = false;						    //knappen Skapa PDF som sist i listan i popupen

			if (((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PageNo == 1000)
				GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm().PrintAllForms(buttonPrint);
			else
				GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm().PrintAllForms(buttonPrint);

			e.Handled = true;	

		}

		/// <summary>
		/// Same print-or-PDF choice and page routing as FormManager_Print_Marked, applied to the
		/// selected forms.
		/// </summary>
		private void FormManager_Print_Selected(object sender, RoutedEventArgs e)
		{
			Button btn = sender as Button;
			bool buttonPrint = true;					    //knappen Skriv ut som sist i listan i popupen
			if (btn.Name == "rbFormManager_Print_Selected_PDF")
				buttonPrint = false;						    //knappen Skapa PDF som sist i listan i popupen

			if (((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PageNo == 1000)
				GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm().PrintSelectedForms(buttonPrint);
			else
				GeneralFormsInit.P_BILAGEHANTERARE_2_Init.GetActiveForm().PrintSelectedForms(buttonPrint);

			e.Handled = true;
		}

		public void FormManager_Show_Initialize_Menu(object sender, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#region ContextPanel Contextual Tab Group
		#region Anteckningar
		private void NoteManager_ContextButtonPressed(object sender, RoutedEventArgs e)
		{
				e.Handled = true;
		}
		#endregion
		#region Inkomstdeklaration
		private void ArsstammoprotokollEjRevisorClicked(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}
		private void ArsstammoprotokollEjRevisorLoaded(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}
		/// <summary>
		/// Checked means locked. The check box turns red and the panel buttons get false; unchecked
		/// turns it black and passes true.
		/// </summary>
		private void AnnualReportLockClicked(object sender, RoutedEventArgs e)
		{
			ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox cb = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox;
			// IsChecked.Value throws when the check box is in the indeterminate state, where
			// IsChecked is null.
			bool isLocked = cb.IsChecked.Value;
			if (isLocked)
			{
				cb.Foreground = System.Windows.Media.Brushes.Red;
				SetStatusAnnualReportContextPanelButtons(false);
			}
			else
			{
				cb.Foreground = System.Windows.Media.Brushes.Black;
				SetStatusAnnualReportContextPanelButtons(true);
			}
			e.Handled = true;
		}
		private void AnnualReportLockLoaded(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}
		private void SetStatusAnnualReportContextPanelButtons(bool enable)
		{
		}
		// Print Button
		private void AnnualReportPrint(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}
		private void OpenReko(object sender, RoutedEventArgs e)
		{
		}
		private void ImportRedovisning(object sender, RoutedEventArgs e)
		{
		}
		#region INK1
		private void TransportFields(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}
		private void ChangeSign(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}
		#endregion
		#endregion
		#region Dynamic fields
		#region K10 specific Utskriftformat
		/// <summary>
		/// When the popup opens, numbers its items by position. Each item whose type is exactly a
		/// WPF RadioButton or CheckBox gets Tag = index + 1 as a long, so the third item gets 3.
		/// Items of other types keep their Tag but still count in the numbering. Nothing is
		/// renumbered while Uid is "Ignore".
		/// </summary>
		private void ContextPopupButtonNotUtskriftsformat(object sender, RoutedEventArgs e)
		{
			PopupButton buttonBase = sender as PopupButton;

			if (buttonBase.Uid == "Ignore") return;   

			Menu listMenu = buttonBase.PopupContent as Menu;
			for (int i = 0; i < listMenu.Items.Count; i++)
			{
				// GetType() is compared exactly, so a subclass of RadioButton or CheckBox is not
				// numbered.
				if (listMenu.Items[i].GetType() == typeof(System.Windows.Controls.RadioButton))
				{
					System.Windows.Controls.RadioButton item = listMenu.Items[i] as System.Windows.Controls.RadioButton;
					item.Tag = (long)(i + 1);
				}
				else if (listMenu.Items[i].GetType() == typeof(CheckBox))
				{
					CheckBox item = listMenu.Items[i] as CheckBox;
					item.Tag = (long)(i + 1);
				}
			}
		}
		// Not Utskriftsformat Item in popupbutton
		private void ContextPopupButtonNotUtskriftsformatItemClicked(object sender, RoutedEventArgs e)
		{
				System.Windows.Controls.RadioButton radioButton = sender as System.Windows.Controls.RadioButton;
				CheckBox				checkBox = sender as CheckBox;
				PopupButton			SelectButton = null;
				if (radioButton != null)
				{
						SelectButton = (((radioButton.Parent as Menu).Parent as PopupButton));
				}
				else if (checkBox != null)
				{
						SelectButton = (((checkBox.Parent as Menu).Parent as PopupButton));
				}

				// Under "Ignore" the opening handler above returns early while the popup is
				// reopened here. Clearing the Uid afterwards lets the next opening by the user
				// renumber the items.
				SelectButton.Uid = "Ignore";
				SelectButton.IsPopupOpen = true;
				SelectButton.Focus();
				SelectButton.Uid = "";

				// Items 0 and 1 act as an exclusive pair: checking one unchecks the other, while
				// unchecking either leaves the other alone. Items from index 2 on are not touched.
				// Both first items must be WPF RadioButtons for the comparisons to match.
				Menu menu = SelectButton.PopupContent as Menu;
				System.Windows.Controls.RadioButton first = menu.Items[0] as System.Windows.Controls.RadioButton;
				System.Windows.Controls.RadioButton second = menu.Items[1] as System.Windows.Controls.RadioButton;
				if (first == sender)
				{
						if (first.IsChecked == true)
								second.IsChecked = false;
				}
				else if (second == sender)
				{
						if (second.IsChecked == true)
								first.IsChecked = false;
				}
		}

		// K10 PopupButton 
		private void ContextPopupButtonGetValueFromForm(object sender, RoutedEventArgs e)
		{
			PopupButton buttonBase = sender as PopupButton;
			if (buttonBase.Uid == "Ignore") return;
			Menu listMenu = new Menu();
			long formNo = WinSkattMain.Instance.ActiveForm.FormNo;
			long multNo = ((FormControlEvent) WinSkattMain.Instance.ActiveForm).MultNo;
			// The numbering starts at 1. z is a long, so every Tag is boxed as a long, which the
			// click handler relies on when it unboxes with a (long) cast.
			long z = 1;

			string[] columnList = ((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).GetContextButtonPopupItems();

			if (((FrameworkElement)buttonBase).Tag != null && ((FrameworkElement)buttonBase).Tag.ToString() == "R")
			{
				foreach (string memberAccess in columnList)
				{
					System.Windows.Controls.RadioButton button = new System.Windows.Controls.RadioButton();
					button.Content = memberAccess;
					button.Tag = z;
					button.IsChecked = WinSkattMain.Instance.AppData.GetContextPopupButtonStatus(formNo, multNo, "rbHamtaVardenFranBilaga", z);
					button.Click += ContextPopupButtonGetValueFromFormItemClicked;
					listMenu.Items.Add(button);
					listMenu.UpdateLayout();

					z++;
				}
			}
			else
			{
				foreach (string memberAccess in columnList)
				{
					CheckBox button = new CheckBox();
					button.Content = memberAccess;
					button.Tag = z;
					button.IsChecked = WinSkattMain.Instance.AppData.GetContextPopupButtonStatus(formNo, multNo, "rbHamtaVardenFranBilaga", z);
					button.Click += ContextPopupButtonGetValueFromFormItemClicked;
					listMenu.Items.Add(button);
					listMenu.UpdateLayout();

					z++;
				}
			}

			// The previous menu is replaced whole, so checked state survives only through AppData.
			buttonBase.PopupContent = listMenu;
		}

		// K10 object
		private void ContextPopupButtonGetValueFromFormItemClicked(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			System.Windows.Controls.RadioButton radioButton = sender as System.Windows.Controls.RadioButton;
			PopupButton SelectButton;
			if (checkBox != null)
			{
				SelectButton = (((checkBox.Parent as Menu).Parent as PopupButton));
			}
			else
			{
				// Any sender that is not a WPF CheckBox is taken to be a RadioButton here.
				SelectButton = (((radioButton.Parent as Menu).Parent as PopupButton));
			}

			long formNo = WinSkattMain.Instance.ActiveForm.FormNo;
			long multNo = ((FormControlEvent) WinSkattMain.Instance.ActiveForm).MultNo;
			long tag;
			bool keepOpen = true;

			if (checkBox != null)
			{
				tag = (long)checkBox.Tag;
				if (checkBox.IsChecked.Value)
				{
					WinSkattMain.Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", tag, true };
				}
				else
				{
					WinSkattMain.Instance.AppData.RemoveContextPopupButtonStatus(formNo, multNo, "rbHamtaVardenFranBilaga", tag);
				}
			}
			else
			{
				keepOpen = false;
				tag = (long)radioButton.Tag;
				WinSkattMain.Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", tag, true };
				for (int a = 0; a < (radioButton.Parent as Menu).Items.Count; a++)
				{
					// Every item in a radio menu is cast to RadioButton and its Tag unboxed as a
					// long. This holds for menus built by ContextPopupButtonGetValueFromForm.
					long num = (long)((System.Windows.Controls.RadioButton)(radioButton.Parent as Menu).Items[a]).Tag;
					if (num != tag)
					{
						WinSkattMain.Instance.AppData.RemoveContextPopupButtonStatus(formNo, multNo, "rbHamtaVardenFranBilaga", num);
					}
				}
			}

			((WinSkattFormWorksheet) (WinSkattMain.Instance.ActiveForm)).GetValueFromForm(tag);
			((WinSkattFormWorksheet) (WinSkattMain.Instance.ActiveForm)).UpdateCtrls();

			// Reopening under "Ignore" keeps the menu just used instead of rebuilding it through
			// ContextPopupButtonGetValueFromForm. keepOpen is false after a radio choice, so the
			// popup closes then.
			SelectButton.Uid = "Ignore";
			SelectButton.IsPopupOpen = keepOpen;
			SelectButton.Focus();
			SelectButton.Uid = "";
		}

		private void AutoUpdateValuesFromAccount(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}

		private void RoundValue(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}

		#endregion
		#region K10 and Bokslutsbilaga
		/// <summary>
		/// The button named "rbShowList" opens the share list dialog. Any other button pulls values
		/// with GetValueFromForm(0) and redraws the worksheet.
		/// </summary>
		private void Get_From_FR(object sender, RoutedEventArgs e)
		{
			Button b = sender as Button;
			if (b.Name == "rbShowList")
			{
				Aktielista.Open();
			}
			else
			{
				((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).GetValueFromForm(0);
				((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).UpdateCtrls();
			}
			e.Handled = true;
		}
		#endregion
		#region INK1
		private void GetValuesFromHB(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.GetValuesFromHB();
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}
		/// <summary>
		/// Unlike GetValuesFromK10, here UpdateCtrls runs before PreProcessForm.
		/// </summary>
		private void GetValuesFromINK2(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.GetValuesFromINK2();
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
			e.Handled = true;
		}
		private void GetValuesFromINK1(object sender, RoutedEventArgs e)
		{
				WinSkattMain.Instance.ActiveForm.GetValuesFromINK1();
				WinSkattMain.Instance.ActiveForm.UpdateCtrls();
				((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
			e.Handled = true;
		}
		// INK1, INK2
		private void GetValuesFromK10(object sender, RoutedEventArgs e)
		{
				// Hämta från K10
				if (WinSkattMain.Instance.ActiveForm.GetValuesFromK10())
				{
						((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).PreProcessForm();
						// Reached only when GetValuesFromK10 returned true. PreProcessForm has
						// already run before this redraw.
						WinSkattMain.Instance.ActiveForm.UpdateCtrls();
				}

				e.Handled = true;
		}
		#endregion
		#region Bokslutsbilaga
		/// <summary>
		/// For "rbGoToUTD" every FAAB company is marked active only when its MultNo equals the
		/// active form's mult. That company becomes ActiveForetagFAAB and the FAAB menu is
		/// refreshed. The form shown afterwards uses ActiveForetagFAAB's mult, and with no matching
		/// company the previous ActiveForetagFAAB is kept.
		/// </summary>
		private void GotoUTD(object sender, RoutedEventArgs e)
		{
			// Go to utdelning; marks the current company as active and the others as inactive.
			if (WinSkattMain.Instance.ActiveForm != null)
			{
				Button rb = sender as Button;
				if (rb.Name == "rbGoToUTD")
				{
					ForetagFAAB foretag = null;
					for (int i = 0; i < (WinSkattMain.Instance.ForetagListFAAB.Count); i++)
					{
						foretag = WinSkattMain.Instance.ForetagListFAAB[i];
						if (foretag.MultNo != ((FormControlEvent) WinSkattMain.Instance.ActiveForm).MultNo)
						{
							foretag.IsActiveftg = false;
						}
						else
						{
							foretag.IsActiveftg = true;
							WinSkattMain.Instance.ActiveForetagFAAB = foretag;
						}
					}
					WinSkatt.WinSkattMainWindow.InitFaabMenuChoices(WinSkattMain.Instance.ActiveForetagFAAB);
				}
				// This is a separate if, so "rbGoToUTD" falls to the else and shows form 772 after
				// updating the active company. Only "rbGoToUTD2005" shows form 785.
				if (rb.Name == "rbGoToUTD2005")
				{
					WinSkattMain.Instance.ShowForm(785, WinSkattMain.Instance.ActiveForetagFAAB.MultNo);
				}
				else
					WinSkattMain.Instance.ShowForm(772, WinSkattMain.Instance.ActiveForetagFAAB.MultNo);
			}
			e.Handled = true;
		}
		private void ChangeStartYear(object sender, RoutedEventArgs e)
		{
			((WinSkattFormWorksheet)(WinSkattMain.Instance.ActiveForm)).GetValueFromForm(0);
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}
		#endregion
		#region Näringsbil
		/// <summary>
		/// SumAll recomputes before UpdateCtrls redraws, so the display shows the new totals.
		/// </summary>
		private void HamtaIB(object sender, RoutedEventArgs e)
		{
			((FormControlEvent)(WinSkattMain.Instance.ActiveForm)).SumAll();
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}

		private void UpdateValues(object sender, RoutedEventArgs e)
		{
			WinSkattMain.Instance.ActiveForm.UpdateCtrls();
			e.Handled = true;
		}
		#endregion
		#endregion
		#region Macros popupbutton
		public void MacroPopupButtonPreviewClick(object sender, RoutedEventArgs e)
		{
			PopupButton b = sender as PopupButton;
			object c = null;
			object pos = null;
			if (c != null && c.GetType() == typeof(TextBox))
			{
				TextBox t = c as TextBox;
				pos = t.CaretIndex;
			}
			else if (c != null && c.GetType() == typeof(RichTextBox))
			{
				RichTextBox t = c as RichTextBox;
				pos = t.Document.ContentStart.GetOffsetToPosition(t.CaretPosition);
			}
			(b as System.Windows.FrameworkElement).Tag = pos;
		}
		#endregion
		#region Window
		#region Annualreport
		private void AnnualReportAterstall(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Skriv ut knapparnas popup
		/// <summary>
		/// Before the print popup opens, relabels its first item with the printer name stored as
		/// value "Skrivare" under a settings key obtained through GetRegistry. The first item must
		/// be a ribbon Button. A null or empty result leaves the label at its fixed prefix.
		/// </summary>
		private void SkrivUtPopupButtonPreviewClick(object sender, RoutedEventArgs e)
		{
			string printer = string.Empty;

			// Här hämtar jag skrivarnamnet ur registret där det sparas efter att användaren gjort sitt val av skrivare.

			ModifyRegistry reg = WinSkattMain.Instance.GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");
			printer = reg.Read("Skrivare");

			PopupButton popupButton = sender as PopupButton;
			Menu Menu = popupButton.PopupContent as Menu;
			Button BT = (Menu.Items[0]) as Button;
			BT.Label = "Snabbutskrift till " + printer;
		}
		#endregion
		#region Macro popup
		private void InitializeMacroPopup(object sender, RoutedEventArgs e)
		{
			PopupButton b = sender as PopupButton;
			Menu m = b.PopupContent as Menu;
			MenuItem Mi;

			// Removes the tooltips
			for (int cnt = 0; cnt < m.Items.Count; cnt++)
			{
				// The as-cast yields null for any item that is not a WPF MenuItem, and setting
				// ToolTip then throws, so the popup must hold MenuItems only.
				Mi = m.Items[cnt] as MenuItem;
				Mi.ToolTip = null;
			}

			object c = null;
			object pos = (b as System.Windows.FrameworkElement).Tag;
			if (c != null && c.GetType() == typeof(TextBox))
			{
				TextBox t = c as TextBox;
				t.CaretIndex = (int) pos;
			}
			else if (c != null && c.GetType() == typeof(RichTextBox))
			{
				RichTextBox t = c as RichTextBox;
				t.CaretPosition = t.Document.ContentStart.GetPositionAtOffset((int) pos);
			}
		}

		public void InsertMacro(object sender, RoutedEventArgs e)
		{
			MenuItem btn = sender as MenuItem;
			object c = null;
			if (c != null && c.GetType() == typeof(TextBox))
			{
				TextBox t = c as TextBox;
				t.Text = t.Text.Insert(t.CaretIndex, btn.Tag.ToString());
			}
			else if (c != null && c.GetType() == typeof(RichTextBox))
			{
				RichTextBox t = c as RichTextBox;
				var str = btn.Tag.ToString();
				t.CaretPosition.InsertTextInRun(str);
				var offset = t.Document.ContentStart.GetOffsetToPosition(t.CaretPosition);
				t.CaretPosition = t.Document.ContentStart.GetPositionAtOffset(offset + str.Length);
			}
		}
		#endregion
		#endregion
		#endregion
		#region Controller dependent 
		#region Account transactions update button popup, samma skulle gälla P_HUVUDBOK_1
		private void InfogaNyRadKontoSaldoReg_LostFocus(object sender, RoutedEventArgs e)
		{
		}

		private void TaBortMarkeradeKontoSaldoReg(object sender, RoutedEventArgs e)
		{
		}

		private void InitKontoSaldoRegAndraRad(object sender, RoutedEventArgs e)
		{
		}
		private void AndraRadKontoSaldoReg(object sender, RoutedEventArgs e)
		{
		}

		private void SokKontoSaldoReg(object sender, RoutedEventArgs e)
		{
		}

		private void InfogaRadKontoSaldoReg(object sender, RoutedEventArgs e)
		{
		}
		#region Ribbon Tab "Huvudbok"   

		private void GuideInstallningar(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Ribbon tab "Ekonomiöversikt"
		/// <summary>
		/// Reopens and focuses the parent popup under Uid "Ignore", like the K10 item handlers. An
		/// opening handler that checks for "Ignore", such as
		/// ContextPopupButtonOversiktresultatbalansVisa, then returns early. The Uid is cleared
		/// afterwards.
		/// </summary>
		private void DoljForegaendeEkonomiOversikt(object sender, RoutedEventArgs e)
		{
				CheckBox c = sender as CheckBox;
				PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
				SelectButton.Uid = "Ignore";
				SelectButton.IsPopupOpen = true;
				SelectButton.Focus();
				SelectButton.Uid = "";
		}

		/// <summary>
		/// Same reopen under "Ignore" as DoljForegaendeEkonomiOversikt.
		/// </summary>
		private void DoljResultatrakningEkonomiOversikt(object sender, RoutedEventArgs e)
		{
				CheckBox c = sender as CheckBox;
				PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
				SelectButton.Uid = "Ignore";
				SelectButton.IsPopupOpen = true;
				SelectButton.Focus();
				SelectButton.Uid = "";
		}

		private void DoljBalansrakningEkonomiOversikt(object sender, RoutedEventArgs e)
		{
				CheckBox c = sender as CheckBox;
				PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
				SelectButton.Uid = "Ignore";
				SelectButton.IsPopupOpen = true;
				SelectButton.Focus();
				SelectButton.Uid = "";
		}

		private void VisaPaKontoNivaEkonomiOversikt(object sender, RoutedEventArgs e)
		{
				CheckBox c = sender as CheckBox;
				PopupButton SelectButton = (((c.Parent as Menu).Parent as PopupButton));
				SelectButton.Uid = "Ignore";
				SelectButton.IsPopupOpen = true;
				SelectButton.Focus();
				SelectButton.Uid = "";
		}

		private void BilagevyEkonomiOversikt(object sender, RoutedEventArgs e)
		{
		}

		private void AterstallKontoEkonomiOversikt(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Ribbon tab "Avskrivningsplan"
		private void ElementTaBort(object sender, RoutedEventArgs e)
		{
		}

		private void ElementLaggTill(object sender, RoutedEventArgs e)
		{
		}

		private void ElementFlyttaUpp(object sender, RoutedEventArgs e)
		{
		}

		private void ElementFlyttaNer(object sender, RoutedEventArgs e)
		{
		}

		public void Oversiktresultatbalans_Show_Initialize_Menu(object sender, DependencyPropertyChangedEventArgs e)
		{
				var Initialize_Show = bool.Parse(e.NewValue.ToString());
		}

		/// <summary>
		/// Returns early while a handler reopening this popup has set Uid to "Ignore".
		/// </summary>
		private void ContextPopupButtonOversiktresultatbalansVisa(object sender, RoutedEventArgs e)
		{
				PopupButton buttonBase = sender as PopupButton;
				if (buttonBase.Uid == "Ignore") return;
		}

		#endregion
		#endregion
		#region Save dirt condition methods
		/// <summary>
		/// The same text serves as both message and title. Only Yes proceeds.
		/// </summary>
		private void Anteckningar_Delete(object sender, RoutedEventArgs e)
		{
			const string message = "Är du säker på att du vill ta bort anteckningarna?";
			QuickMessage.ReturnValue dialogResult = QuickMessage.Show(message, message, QuickMessage.Type.YesNo, QuickMessage.Image.Information, false);
			if (dialogResult != QuickMessage.ReturnValue.Yes) return;

			// Deletes form 801 mult 1, passing false as the third argument, and then shows form 1
			// mult 1, so the deleted form is no longer on screen.
			WinSkattMain.Instance.DeleteForm(801, 1, false);
			WinSkattMain.Instance.ShowForm(1, 1);
		}
		#region EAccountGraph Methods
		private void TaBortBokforingsVerifikatEkonomiOversikt(object sender, RoutedEventArgs e)
		{
		}

		private void InitVerifikatInfogaNyRad(object sender, RoutedEventArgs e)
		{
		}

		private void InfogaRadVerifikat(object sender, RoutedEventArgs e)
		{
		}

		private void TaBortMarkeradeVerifikat(object sender, RoutedEventArgs e)
		{
		}

		private void InitVerifikatAndraRad(object sender, RoutedEventArgs e)
		{
		}

		private void SokVerifikat(object sender, RoutedEventArgs e)
		{
		}

		private void AndraRadVerifikat(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Tab key up change
		private void Key_Enter_Down(object sender, System.Windows.Input.KeyEventArgs e)
		{
		}
		#endregion

		#endregion
		#endregion
		#region User Object Editing

		#region BAS SIE
		private void Rakenskapsar(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region Anl
		private void LaggUppRegister(object sender, RoutedEventArgs e)
		{
		}
		#endregion
		#region P_ANLAGGNINGSREG_1
		
		#region Form
		private void AnlaggningsregSok(object sender, RoutedEventArgs e)
		{
		}

		private void AnlaggningsregNy(object sender, RoutedEventArgs e)
		{
		}

		private void AnlaggningsregInfoga(object sender, RoutedEventArgs e)
		{
		}

		private void AnlaggningsregTaBort(object sender, RoutedEventArgs e)
		{
		}

		private void AnlaggningsregInmat(object sender, RoutedEventArgs e)
		{
		}
		
		private void AnlaggningsregUtskr(object sender, RoutedEventArgs e)
		{
		}		
		#endregion
		#endregion			
		#region Avskrivningar och avstämning bokslut
		#region Knapp Förhandsgranska

		private void Forhandsgranska(object sender, RoutedEventArgs e)
		{

		}
		#endregion
		#region Ny knapp  som beslut och bokför avskrivningar
		private void BokforAvskriv(object sender, RoutedEventArgs e)
		{

		}
		#endregion
		#region Knapp Ny Period
		private void AndraPeriod(object sender, RoutedEventArgs e)
		{

		}
		#endregion
		#region P_BOKSLUT_UTSKRIV_ANLAVSK_1
		private void ManadsAvskrivUtskriv(object sender, RoutedEventArgs e)
		{

		}

		private void SkapaUppdatBilagor(object sender, RoutedEventArgs e)
		{

		}
		#endregion
		#endregion		
		#region P_BOKSLUT_AVSTAM_AVSKR_BIL_IB
		private void AvstamBilagor(object sender, RoutedEventArgs e)
		{

		}
		#endregion

		#endregion
	}

}
