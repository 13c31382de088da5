/*
 * Opens and prepares the tax-calculation window, and runs its calculations without showing it.
 * Open builds a window, and Initialize hides the tabs that do not match the form number, wires
 * events and combo boxes, picks the current or NY tab and hooks a per-frame render handler before
 * Show. SumAll and CreateBerakning instead build an instance that is never shown and drive its Sum
 * method per entity type, loading form values first where needed. SumAll temporarily overwrites
 * the shared static typeOfdebitering and restores it; both finish by clearing the other-window
 * flag and re-enabling the right navigation bar's popup.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using CoreMain;
using CoreUtilities;
using CoreMainForm;
using Navigation = ActiproSoftware.Windows.Controls.Navigation;
using WinSkattMainClass;
using ActiproSoftware.Windows.Controls;

namespace SkatteberakningMain
{
	/// <summary>
	/// Interaction logic for Skatteberakning.xaml
	/// </summary>
	public partial class Skatteberakning : Window
	{
		/// <summary>
		/// Initialize runs before Show, so the owner, tabs and check boxes are set while the window
		/// is still hidden; Show is non-modal, so Open returns at once.
		/// </summary>
		public static void Open(long formNo)
		{
			Skatteberakning SB = new Skatteberakning();

			SB.Initialize(formNo);
			SB.Show();

			return;
		}

		/// <summary>
		/// Recomputes the stored calculations for each form that exists. sumDialogs picks the Sum
		/// mode for the six declaration forms: true gives mode 0 and false gives mode 2. Each form
		/// is skipped when its flag field equals exactly 1.
		/// </summary>
		public static void SumAll(bool sumDialogs=false)
		{
			Skatteberakning SB = new Skatteberakning();
			// typeOfdebitering is static and each form block overwrites it before its Sum call, so
			// the value on entry is saved here and written back at the end.
			DebiteringsForteckning lastDebiteringsForteckning = typeOfdebitering;

			string declareOnINK = "";
			// Each block picks this year's billing when its text field contains the tag, and next
			// year's otherwise. The match is case-sensitive: a field holding "INK2" sets
			// DebiteringThisYear, while "ink2" or an empty string sets DebiteringNextYear.
			if (WinSkattMain.Instance.AnyForm.FormExist(905))
			{
				declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(905010003);
				if (declareOnINK.Contains("INK2"))
					typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
				else
					typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;

				if (WinSkattMain.Instance.AnyForm.GetField(905000026) != 1)
				{
					// GetValuesFromForms loads form data before the sum. Its index pairs with the
					// form: 3 with 905, 4 with 915, 5 with 920, 6 with 925, 1 with 900 and 2 with
					// 910.
					WinSkattMain.Instance.AnyForm.GetValuesFromForms(3);
					if (sumDialogs) SB.Sum("BS", 0);
					else SB.Sum("BS", 2);
				}
			}
			if (WinSkattMain.Instance.AnyForm.FormExist(915))
			{
				declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(915010003);
				if (declareOnINK.Contains("INK2"))
					typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
				else
					typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;

				if (WinSkattMain.Instance.AnyForm.GetField(915000026) != 1)
				{
					WinSkattMain.Instance.AnyForm.GetValuesFromForms(4);
					if (sumDialogs) SB.Sum("BSNY", 0);
					else SB.Sum("BSNY", 2);
				}
			}
			if (WinSkattMain.Instance.AnyForm.FormExist(920))
			{
				declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(920010003);
				if (declareOnINK.Contains("INK3"))
					typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
				else
					typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;

				if (WinSkattMain.Instance.AnyForm.GetField(920000026) != 1)
				{
					WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);
					if (sumDialogs) SB.Sum("SS", 0);
					else SB.Sum("SS", 2);
				}
			}
			if (WinSkattMain.Instance.AnyForm.FormExist(925))
			{
				declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(925010003);
				if (declareOnINK.Contains("INK3"))
					typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
				else
					typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;

				if (WinSkattMain.Instance.AnyForm.GetField(925000026) != 1)
				{
					WinSkattMain.Instance.AnyForm.GetValuesFromForms(6);
					if (sumDialogs) SB.Sum("SSNY", 0);
					else SB.Sum("SSNY", 2);
				}
			}
			// These two forms read their tag and their skip flag from different field positions
			// than the four forms above.
			if (WinSkattMain.Instance.AnyForm.FormExist(900))
			{
				declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(900010037);
				if (declareOnINK.Contains("INK1"))
					typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
				else
					typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;

				if (WinSkattMain.Instance.AnyForm.GetField(900010111) != 1)
				{
					WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);
					if (sumDialogs) SB.Sum("SB", 0);
					else SB.Sum("SB", 2);
				}
			}
			if (WinSkattMain.Instance.AnyForm.FormExist(910))
			{
				declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(910010037);
				if (declareOnINK.Contains("INK1"))
					typeOfdebitering = DebiteringsForteckning.DebiteringThisYear;
				else
					typeOfdebitering = DebiteringsForteckning.DebiteringNextYear;

				if (WinSkattMain.Instance.AnyForm.GetField(910010111) != 1)
				{
					WinSkattMain.Instance.AnyForm.GetValuesFromForms(2);
					if (sumDialogs) SB.Sum("SBNY", 0);
					else SB.Sum("SBNY", 2);
				}
			}

			// These two forms neither change typeOfdebitering nor load form values first. Form 370
			// is always summed in mode 2 and form 375 in mode 0, whatever sumDialogs is.
			if (WinSkattMain.Instance.AnyForm.FormExist(370))
			{
				if (WinSkattMain.Instance.AnyForm.GetField(370000005) != 1)
				{
					SB.Sum("SH", 2);
				}
			}
			if (WinSkattMain.Instance.AnyForm.FormExist(375))
			{
				if (WinSkattMain.Instance.AnyForm.GetField(375000005) != 1)
				{
					SB.Sum("SHNY", 0);
				}
			}

			// Restores the billing setting saved at the start, so later code sees the same value
			// as before this run.
			typeOfdebitering = lastDebiteringsForteckning;

			WinSkattMain.Instance.IsOtherWindowOpen = false;

			// FindName looks up the named element in the main window by name; the popup is
			// re-enabled together with clearing the open-window flags.
			Navigation.NavigationBar nbRight = WinSkattMain.Instance.MainWindow.FindName("nnbRight") as Navigation.NavigationBar;
			nbRight.IsPopupEnabled = true;

			// Unlike CreateBerakning, this clears the dialog flag whatever the static Instance
			// holds.
			WinSkattMain.Instance.SkatteberakningDialogOpen = false;
		}

		/// <summary>
		/// Builds the initial calculation for one entity type. Form numbers other than the listed
		/// ones run no calculation and only reset the flags at the end. GetPreliminarYear fills the
		/// three locals through ref before they are tested.
		/// </summary>
		public static void CreateBerakning(long formNo)
		{
			Skatteberakning SB = new Skatteberakning();
			long currentYear = 0;
			long currentOrgRegNo = 0;
			bool isKomProd = false;

			switch (formNo)
			{
				case 102:
					{
						SB.SetComboBoxItems("Fysiker");
						SB.typeOfBerakning = TypeOfBerakning.Fysiker;
						SB.GetPreliminarYear(ref currentYear, ref currentOrgRegNo, ref isKomProd);
						// The steps run in this order: a first sum in mode 0, then the PD update,
						// then SetValuesToSB, then a second sum.
						SB.Sum("SB", 0);

						string declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(900010037);
						// The update flag is true only when isKomProd is set, the preliminary year
						// equals the hard-coded year, and the field text lacks the tag. In every
						// other case false is passed.
						if (isKomProd && currentYear == 2013)
							SB.UpdateForPD4XXX(!declareOnINK.Contains("INK1"));
						else
							SB.UpdateForPD4XXX(false);

						WinSkattMain.Instance.AnyForm.SetValuesToSB(1);

						// The Auto check box decides the second sum. When it is checked, form
						// values are loaded with index 1 and Sum runs in mode 2; otherwise another
						// mode 0 sum runs. IsChecked is a nullable bool, so the indeterminate
						// state counts as unchecked.
						if (SB.Fysiker_Auto.IsChecked == true)
						{
							WinSkattMain.Instance.AnyForm.GetValuesFromForms(1);
							SB.Sum("SB", 2);
						}
						else
						{
							SB.Sum("SB", 0);
						}
						break;
					}

				case 214:
				case 190:
					{
						SB.SetComboBoxItems("Stiftelse");
						SB.typeOfBerakning = TypeOfBerakning.Stiftelse;
						SB.GetPreliminarYear(ref currentYear, ref currentOrgRegNo, ref isKomProd);
						SB.Sum("SS", 0);

						//PD 4313
                        string declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(920010003);
						if (isKomProd && currentYear == 2013)
							SB.UpdateForPD4313(!declareOnINK.Contains("INK3"));
						else
							SB.UpdateForPD4313(false);

						WinSkattMain.Instance.AnyForm.SetValuesToSB(5);

						if (SB.Stiftelse_Auto.IsChecked == true)
						{
							WinSkattMain.Instance.AnyForm.GetValuesFromForms(5);
							SB.Sum("SS", 2);
						}
						else
						{
							SB.Sum("SS", 0);
						}
						break;
					}

				case 217:
				case 140:
					{
						SB.SetComboBoxItems("Handelsbolag");
						SB.typeOfBerakning = TypeOfBerakning.Handelsbolag;
						SB.GetPreliminarYear(ref currentYear, ref currentOrgRegNo, ref isKomProd);

						// In this case Sum runs in mode 0 both before and after the update, with
						// no SetValuesToSB call and no Auto check.
						SB.Sum("SH", 0);

						string declareOnINK = WinSkattMain.Instance.AnyForm.GetXField(370000003);
						if (isKomProd && currentYear == 2013)
							SB.UpdateForPD4313(!declareOnINK.Contains("INK4"));
						else
							SB.UpdateForPD4313(false);

						SB.Sum("SH", 0);
						break;
					}
			}

			WinSkattMain.Instance.IsOtherWindowOpen = false;

			Navigation.NavigationBar nbRight = WinSkattMain.Instance.MainWindow.FindName("nnbRight") as Navigation.NavigationBar;
			nbRight.IsPopupEnabled = true;

			if (Instance == null) //If debitering and/or full beräkning has pressed in the SB program, while this program is open
				WinSkattMain.Instance.SkatteberakningDialogOpen = false;
		}

		/// <summary>
		/// Prepares a new window for the given form number before it is shown. It sets the
		/// worksheet appearance, the owner, the print-preview boxes, the visible tabs, events and
		/// focus, and finally the render hook.
		/// </summary>
		public void Initialize(long formNo)
		{
			//Om arket inte är ett startblad sätter vi arket till Modal-läge
			lastWorsheetAppearance = CoreMain.MainCore.WorksheetAppearanceEnum.Appearance3;
			if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo != 1 &&
				WinSkattMain.Instance.WorksheetAppearance == CoreMain.MainCore.WorksheetAppearanceEnum.Appearance1)
			{
				lastWorsheetAppearance = WinSkattMain.Instance.WorksheetAppearance;
				WinSkattMain.Instance.SetWorksheetAppearanceStatus(CoreMain.MainCore.WorksheetAppearanceEnum.Appearance2);
			}

			// Owning the last window in OwnedWindows stacks this dialog over the most recently
			// opened owned window rather than directly over the main window. The zero case is
			// handled first, so Count - 1 is never -1.
			if (WinSkattMain.Instance.MainWindow.OwnedWindows.Count == 0)
			{
				Owner = WinSkattMain.Instance.MainWindow;
			}
			else
			{
				Owner = WinSkattMain.Instance.MainWindow.OwnedWindows[WinSkattMain.Instance.MainWindow.OwnedWindows.Count - 1];
			}

			string value = "0";
			ModifyRegistry modReg = WinSkattMain.Instance.GetRegistry(@"Software\BL\FenraRex\FenraRex besk 2013\installningar");
			// A missing setting is first written as "0" and then read back, so a fresh
			// installation starts with preview off.
			if (modReg.Read("ForhandsgranskaUtskriftSB") == null)
			{
				modReg.Write("ForhandsgranskaUtskriftSB", value);
			}
			// Any stored value other than "0", such as "1", checks all eight preview boxes, and
			// "0" clears them.
			value = modReg.Read("ForhandsgranskaUtskriftSB");

			//Checkbox options for FÖRHANDSGRANSKA UTSKRIFT:
			Fysiker_forhandsgranska.IsChecked = (value == "0" ? false : true);
			FysikerNY_forhandsgranska.IsChecked = (value == "0" ? false : true);
			AB_forhandsgranska.IsChecked = (value == "0" ? false : true);
			AktiebolagNY_forhandsgranska.IsChecked = (value == "0" ? false : true);
			HB_forhandsgranska.IsChecked = (value == "0" ? false : true);
			HBNY_forhandsgranska.IsChecked = (value == "0" ? false : true);
			Stiftelse_forhandsgranska.IsChecked = (value == "0" ? false : true);
			StiftelseNY_forhandsgranska.IsChecked = (value == "0" ? false : true);


			// The year decides between each type's current tab and its NY tab. Tab indexes come in
			// pairs: 0 and 1 for Fysiker, 2 and 3 for Aktiebolag, 4 and 5 for Stiftelse, and 6 and
			// 7 for HB, with the odd index being the NY tab.
			long year = GetYearFromActivePrelForm();

			switch (formNo)
			{
				case 102:
					{
						this.Aktiebolag.Visibility = System.Windows.Visibility.Collapsed;
						this.AktieBolag_NY.Visibility = System.Windows.Visibility.Collapsed;
						this.SS.Visibility = System.Windows.Visibility.Collapsed;
						this.Stiftelse_NY.Visibility = System.Windows.Visibility.Collapsed;
						this.HB_Item.Visibility = System.Windows.Visibility.Collapsed;
						this.HB_ItemNY.Visibility = System.Windows.Visibility.Collapsed;

						SetupEvents("Fysiker");
						SetComboBoxItems("Fysiker");
						// Fysiker moves to its NY tab only on an exact match with the hard-coded
						// year, while the company cases below also accept the year after it. For
						// example, a year one above the hard-coded value lands on tab 0 here but
						// on tab 3 for form 135.
						if (year == 2014)
						{
							tabControl.SelectedIndex = 1;
							FysikerNY.Focus();
						}
						else
						{
							tabControl.SelectedIndex = 0;
							Fysiker.Focus();
						}
						break;
					}

				case 135:
				case 182:
					{
						this.Fysiker.Visibility = System.Windows.Visibility.Collapsed;
						this.FysikerNY.Visibility = System.Windows.Visibility.Collapsed;
						this.SS.Visibility = System.Windows.Visibility.Collapsed;
						this.Stiftelse_NY.Visibility = System.Windows.Visibility.Collapsed;
						this.HB_Item.Visibility = System.Windows.Visibility.Collapsed;
						this.HB_ItemNY.Visibility = System.Windows.Visibility.Collapsed;

						SetupEvents("AktieBolag");
						SetComboBoxItems("AktieBolag");
						if (year == 2014 || year == (2014 + 1) )
						{
							tabControl.SelectedIndex = 3;
							AktieBolag_NY.Focus();
						}
						else
						{
							tabControl.SelectedIndex = 2;
							Aktiebolag.Focus();
						}

						break;
					}

				case 190:
				case 214:
					{
						this.Aktiebolag.Visibility = System.Windows.Visibility.Collapsed;
						this.AktieBolag_NY.Visibility = System.Windows.Visibility.Collapsed;
						this.Fysiker.Visibility = System.Windows.Visibility.Collapsed;
						this.FysikerNY.Visibility = System.Windows.Visibility.Collapsed;
						this.HB_Item.Visibility = System.Windows.Visibility.Collapsed;
						this.HB_ItemNY.Visibility = System.Windows.Visibility.Collapsed;

						SetupEvents("Stiftelse");
						SetComboBoxItems("Stiftelse");

						if (year == 2014 || year == (2014 + 1))
						{
							tabControl.SelectedIndex = 5;
							Stiftelse_NY.Focus();
						}
						else
						{
							tabControl.SelectedIndex = 4;
							SS.Focus();
						}
						break;
					}

				case 140:
				case 217:
					{
						this.Aktiebolag.Visibility = System.Windows.Visibility.Collapsed;
						this.AktieBolag_NY.Visibility = System.Windows.Visibility.Collapsed;
						this.Fysiker.Visibility = System.Windows.Visibility.Collapsed;
						this.FysikerNY.Visibility = System.Windows.Visibility.Collapsed;
						this.SS.Visibility = System.Windows.Visibility.Collapsed;
						this.Stiftelse_NY.Visibility = System.Windows.Visibility.Collapsed;

						SetupEvents("HB");
						SetComboBoxItems("HB");
						if (year == 2014 || year == (2014 + 1))
						{
							tabControl.SelectedIndex = 7;
							HB_ItemNY.Focus();
						}
						else
						{
							tabControl.SelectedIndex = 6;
							HB_Item.Focus();
						}

						break;
					}

				// For this form the entity type comes from the declaration type of the person
				// number: P2 shows Aktiebolag, P3 Stiftelse and P4 HB, each with the exact-year
				// rule. Any other type hides only the Fysiker tabs, wires all three company types
				// and selects the current Aktiebolag tab.
				case 409:
					{
						this.Fysiker.Visibility = System.Windows.Visibility.Collapsed;
						this.FysikerNY.Visibility = System.Windows.Visibility.Collapsed;
						string personNo = WinSkattMain.Instance.BasInfo.PersonNo;
						if (WinSkattMain.GetTypeOfDeclaration(personNo) == WinSkattMain.DeclarationType.P2)
						{
							this.SS.Visibility = System.Windows.Visibility.Collapsed;
							this.Stiftelse_NY.Visibility = System.Windows.Visibility.Collapsed;
							this.HB_Item.Visibility = System.Windows.Visibility.Collapsed;
							this.HB_ItemNY.Visibility = System.Windows.Visibility.Collapsed;

							SetupEvents("AktieBolag");
							SetComboBoxItems("AktieBolag");
							if (year == 2014)
							{
								tabControl.SelectedIndex = 3;
								AktieBolag_NY.Focus();
							}
							else
							{
								tabControl.SelectedIndex = 2;
								Aktiebolag.Focus();
							}
						}
						else if (WinSkattMain.GetTypeOfDeclaration(personNo) == WinSkattMain.DeclarationType.P3)
						{
							this.Aktiebolag.Visibility = System.Windows.Visibility.Collapsed;
							this.AktieBolag_NY.Visibility = System.Windows.Visibility.Collapsed;
							this.HB_Item.Visibility = System.Windows.Visibility.Collapsed;
							this.HB_ItemNY.Visibility = System.Windows.Visibility.Collapsed;

							SetupEvents("Stiftelse");
							SetComboBoxItems("Stiftelse");
							if (year == 2014)
							{
								tabControl.SelectedIndex = 5;
								Stiftelse_NY.Focus();
							}
							else
							{
								tabControl.SelectedIndex = 4;
								SS.Focus();
							}
						}
						else if (WinSkattMain.GetTypeOfDeclaration(personNo) == WinSkattMain.DeclarationType.P4)
						{
							this.Aktiebolag.Visibility = System.Windows.Visibility.Collapsed;
							this.AktieBolag_NY.Visibility = System.Windows.Visibility.Collapsed;
							this.SS.Visibility = System.Windows.Visibility.Collapsed;
							this.Stiftelse_NY.Visibility = System.Windows.Visibility.Collapsed;

							SetupEvents("HB");
							SetComboBoxItems("HB");
							if (year == 2014)
							{
								tabControl.SelectedIndex = 7;
								HB_ItemNY.Focus();
							}
							else
							{
								tabControl.SelectedIndex = 6;
								HB_Item.Focus();
							}
						}
						else
						{
							SetupEvents("AktieBolag");
							SetupEvents("Stiftelse");
							SetupEvents("HB");
							SetComboBoxItems("Stiftelse");
							SetComboBoxItems("HB");
							SetComboBoxItems("AktieBolag");
							tabControl.SelectedIndex = 2;
							Aktiebolag.Focus();
						}
						break;
					}
				// Form numbers not listed above hide no tab, wire all four types and start on the
				// current Fysiker tab.
				default:
					{
						tabControl.SelectedIndex = 0;

						SetupEvents("AktieBolag");
						SetupEvents("Stiftelse");
						SetupEvents("Fysiker");
						SetupEvents("HB");

						SetComboBoxItems("Fysiker");
						SetComboBoxItems("Stiftelse");
						SetComboBoxItems("HB");
						SetComboBoxItems("AktieBolag");

						Fysiker.Focus();
						break;
					}
			}

			// Removing the handler before adding it keeps a single subscription if Initialize runs
			// again on the same window. Rendering is a static event, so it keeps a reference to
			// this window for as long as the handler stays attached.
			CompositionTarget.Rendering -= new EventHandler(Update_Rendering);
			CompositionTarget.Rendering += new EventHandler(Update_Rendering);

			// Runs last, once the tab selection, events and combo box items are in place.
			CheckRadionButtonStatus();
		}
	}
}
