/*
 * Handles showing forms and dialogs, closing and opening declaration files, backups on exit and on
 * a timer, and the status buttons on the ribbon. ShowForm(formNo, multNo) clears the start tab and
 * runs PrePostProcessForm_OK, which can refuse the form. If it passes, it routes the form by its
 * series to ShowNormalForm, ShowGeneralForm or ShowDialog, and these end in base.ShowForm with a
 * page number. Close calls CanQuit unless silent, checks the version of the file about to be
 * opened and then calls Reset. Open rebuilds the document, reinitialises the interface and shows
 * form 1. StatusInitialized copies AppData.Status to the radio buttons, and Status_Changed writes
 * a click back to AppData and, when a connection exists, to the database.
 */
using System;
using System.IO;
using System.Data;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using ActiproSoftware.Windows.Controls.Navigation;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RadioButton = System.Windows.Controls.RadioButton;
using WinSkattFormWorksheet = CommonWinSkattFunctions.WinSkattFormWorksheet;
using WinSkattGeneralFormWorksheet = CommonWinSkattFunctions.WinSkattGeneralFormWorksheet;
using MainForm = CoreMainForm.MainForm;


namespace WinSkattMainClass
{
    public partial class WinSkattMain : CoreMain.MainCore
    {
		// -------------------------------------------------------------------------------------
		bool OnlyLinkForm(long formNo)
		{
			// Returns true for the four listed form numbers and false for every other value,
			// including zero and negative numbers.
			switch (formNo)
			{
				case 330:
				case 510:
				case 515:
				case 525:
					return true;
			}
			return false;
		}
		
		// -------------------------------------------------------------------------------------
		public string[] Delete(ref bool succeeded)
		{
			// Set to false first so that a cancelled dialog reports failure. Callers must check
			// succeeded before they use the returned names, because FileNames is returned in both
			// cases.
			succeeded = false;

			// This current-user key holds the remembered data folder, which is used below as the
			// dialog's starting folder.
			var mReg = new CoreUtilities.ModifyRegistry { BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser,
				SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data"
			};

			var fileFilters = @"Deklarationsfiler (*.sk3)|*.sk3|Alla filer (*.*)|*.*"; 

			System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

			// An empty stored value falls back to the user's personal documents folder.
			if (mReg.Read("data") != "")
			{
				openFileDialog.InitialDirectory = mReg.Read("data");
			}
			else
			{
				openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			}
			openFileDialog.Filter = fileFilters;
			// FilterIndex counts from one, so 1 selects the first pair in the filter string, the
			// .sk3 filter.
			openFileDialog.FilterIndex = 1;
			// RestoreDirectory puts the process current directory back after the dialog closes.
			// Open relies on setting that directory itself.
			openFileDialog.RestoreDirectory = true;
			// Several files can be chosen at once, and every chosen name is returned in the array.
			openFileDialog.Multiselect = true;
			openFileDialog.Title = @"Välj företag att ta bort";

			if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) succeeded = true;
			return openFileDialog.FileNames;
		}

		// -------------------------------------------------------------------------------------
		// INITS
		// -------------------------------------------------------------------------------------
		/// <summary>
		/// If true, the form was shown, else not.
		/// </summary>
		public override bool ShowForm(long formNo, long multNo)
		{
			// The first start tab item is emptied before the pre-check runs, so its content is
			// gone even when the form is refused. The window must contain an element named
			// start_tab.
			var start_tab = ((FrameworkElement)MainWindow).FindName(@"start_tab") as TabControl;
			var callhome = start_tab.Items[0] as TabItem;
			callhome.Content = null;

            // The pre-check can veto the form. formNo is passed by ref, but the shown body only
            // reads it.
            var res = PrePostProcessForm_OK(ref formNo);
            if (res == false)
			{
				return false;
			}

			// The silent bot manager is set up only while its Registry is still null, that is, on
			// the first form shown. The tab items are switched to the file-open layout at the same
			// time.
			if (CoreBotManager.CoreBotManager.Registry == null)
			{
				CoreBotManager.CoreBotManager.SilentInstance.SetupSilent(CoreMain.MainCore.Instance.GetRegistryForSkickaKrashfil());
				SetupTabItemsVisibility(TabItemsSetup.FileIsOpen);
			}
			try
			{
				Instance.ShowScaleSlider(true);
				// The series of the form number decides which display path is taken below.
				FormInformation.FormInfo.Serie blankettTyp = (FormInformation.FormInfo.Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);

				switch (blankettTyp)
				{
					case FormInformation.FormInfo.Serie.FORMS:

						// In period P4 the number is swapped for its period variant before
						// validation, so IsValidCombination and ShowNormalForm both see the period
						// number. An invalid combination shows nothing, yet the method still
						// returns true.
						if (Period == "P4")
						    formNo = CoreInfo.ApplicationInfo.FormInfo.GetPeriodFormNo(formNo, "P4");

						if(IsValidCombination(formNo))
							ShowNormalForm(formNo, multNo);
							
						break;
					case FormInformation.FormInfo.Serie.GENERALFORMS:
						ShowGeneralForm(formNo, multNo);
						break;
					case FormInformation.FormInfo.Serie.DIALOGS:
						// Dialogs are always opened with multNo 1, whatever the caller passed.
						ShowDialog(formNo, 1);
						break;
					case FormInformation.FormInfo.Serie.SPECIALFORMS: // always pageno == 0
						ShowNormalForm(formNo, multNo);
						break;
					default:
						// An unknown series throws here. The catch below turns that into a logged
						// error and a message, and the method still returns true.
						throw new NotSupportedException();
				}
			}
			catch (Exception e) // if any non controlled exception is thrown, do not let the application crash
			{
				// The exception is logged and reported, not rethrown, so the caller carries on.
				base.LogException(e);
				CoreSharedResources.Dialogs.QuickMessage.Show("Fel vid skapande av blankett, loggfil över felet har skapats. Kontakta programvaruleverantören!",
					"Fel", CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
			}

			// True means only that the pre-check passed, not that a form was actually displayed.
			return true;
		}

		/// <summary>Opens a form given the control number.</summary>
		/// <param name="controlNo">Control number to open window for.</param>
		public void ShowControl(long controlNo)
		{
			// MainForm splits the control number into form, page and field numbers. The
			// four-argument overload is called directly, which skips the pre-check and the series
			// routing of ShowForm(formNo, multNo).
			long multNo = 1;
			ShowForm(MainForm.ControlNoToFormNo(controlNo), MainForm.ControlNoToPageNo(controlNo), MainForm.ControlNoToFieldNo(controlNo), multNo);
		}

		public void ShowControl(long controlNo, long multNo)
		{
			// Same split as above, but with the caller's multNo.
			ShowForm(MainForm.ControlNoToFormNo(controlNo), MainForm.ControlNoToPageNo(controlNo), MainForm.ControlNoToFieldNo(controlNo), multNo);
		}

		/// <summary>
		/// Displays a dialog
		/// </summary>
		public void ShowDialog(long formNo, long multNo)
		{
			// Picks the size and properties per form. 225 gets 790 x 500 with Excel, variable
			// paper and direct print. 956 and 957 get the same size with normal, fixed-paper and
			// print-confirm settings. Any other form passes 0 x 0 to the base unchanged.
			switch (formNo)
            {
                case 225:
                    base.ShowDialog(formNo, multNo, 790, 500,
                                    DialogProperties.MsExcel, DialogProperties.VariablePaper, DialogProperties.PrintDirect);
                    break;
                case 956: case 957:
                    base.ShowDialog(formNo, multNo, 790, 500,
                                    DialogProperties.Normal, DialogProperties.FixedPaper, DialogProperties.PrintConfirm);
                    break;

                default:
                    base.ShowDialog(formNo, multNo, 0, 0, DialogProperties.Normal, DialogProperties.FixedPaper, DialogProperties.PrintConfirm);
                    break;
            }
		}

		#region -- Class Utility --
		public bool PrePostProcessForm_OK(ref long formNo)
		{
			// The result starts true and only ever turns false. Several checks below can run in
			// one call, and none of them sets it back to true.
			bool bRetur = true;

			// With no active form there is nothing to check, and the form is allowed.
			if (Instance.ActiveForm != null)
			{
				// For target 604 the template of form 135 (135000) is asked first. Form 182 is
				// checked only when 135 does not exist, because of the else-if. A
				// PrePostProcessForm result of 1 vetoes the target.
				if (formNo == 604 && Instance.AnyForm.FormExist(135, 1))
				{
					var oldForm = (WinSkattFormWorksheet)Instance.CreateTemplateForm(135000, 1);
					if (oldForm.PrePostProcessForm() == 1)
						bRetur = false;
				}
				else if (formNo == 604 && Instance.AnyForm.FormExist(182, 1))
				{
					var oldForm = (WinSkattFormWorksheet)Instance.CreateTemplateForm(182000, 1);
					if (oldForm.PrePostProcessForm() == 1)
						bRetur = false;
				}

				if (formNo == 102 && Instance.AnyForm.FormExist(409, 1))
				{
					// Here the template checked is the target's own, 102000, not form 409's. The
					// existence of 409 only decides whether the check runs.
					var oldForm = (WinSkattFormWorksheet)Instance.CreateTemplateForm(102000, 1);
					if (oldForm.PrePostProcessForm() == 1)
						bRetur = false;
				}

				// For these six targets, the target's own template is checked when form 410
				// exists.
				if (formNo == 135 || formNo == 190 || formNo == 140 || formNo == 182 || formNo == 214 || formNo == 217)
				{
					if (Instance.AnyForm.FormExist(410, 1))
					{
						// Template numbers are the form number times 1000, so target 190 builds
						// template 190000.
						var oldForm = (WinSkattFormWorksheet)Instance.CreateTemplateForm(formNo*1000, 1);
						if (oldForm.PrePostProcessForm() == 1)
							bRetur = false;
					}
				}
			}
			return bRetur;
		}

		public void CreateFormManager()
		{
			// Uses the number of the active form, or 0 when no form is active.
			long formNo = Instance.ActiveForm != null ? Instance.ActiveForm.FormNo : 0;
			long pageNo;

			// Prel forms get page 1005 in the form manager, and all others get page 1000.
			if (IsPrelBlankett(formNo))
			{
				pageNo = 1005;
			}
			else
			{
				pageNo = 1000;
			}

			// Nothing happens when form 1 is already the active form.
			if (formNo != 1)
			{
				// The dirty flag is saved and restored around the call, so opening the form
				// manager does not mark the document as changed.
				var isDirty = Instance.IsDirty;
				Instance.ShowForm(1, pageNo, 0, 1);
				Instance.IsDirty = isDirty;
			}
		}

		/// <summary>This function shows a window of the selected form</summary>
		/// <param name="formNo">Form type to be created</param>
		/// <param name="multNo">Number within form</param>
		private void ShowNormalForm(long formNo, long multNo)
		{
			// Normal and special forms open at page 0 and field 0.
			ShowForm(formNo, 0, 0, multNo);
		}

		private void ShowGeneralForm(long formNo, long multNo = 1)
		{
			// The page is the form number times 1000, so form 3 opens at page 3000. That matches
			// the template number 3000 used in Status_Changed.
			ShowForm(formNo, (formNo * 1000), 0, multNo);
		}

		public int ShowForm(long formNo, long pageNo, long fieldNo, long multNo)
		{
			// Passes straight to the base and returns the base's integer result.
			return base.ShowForm(formNo, pageNo, fieldNo, multNo);
		}
		#endregion

		/// <summary>This function focuses on the specified ribbon / tab, e.g. BLU4.</summary>
		public void SetFocusOnPanel(string menu)
		{
			// The ribbon and the target tab are both looked up by name. If menu names no Tab
			// element, selectedTab is null.
			var ribbonPanel = ((FrameworkElement)MainWindow).FindName("ribbonPanel") as ActiproSoftware.Windows.Controls.Ribbon.Ribbon;
			var selectedTab = ((FrameworkElement)MainWindow).FindName(menu) as Tab;

			// The securities tab is reached only through its licence dialog, as by a click on it.
			if (menu == "rtVärdepapper" && ((WinSkattInfo.WinSkattAppData)AppData).ShowVardepapper)
			{
				WinSkattDialogs.VardepapperLicens vardepapperLicens = new WinSkattDialogs.VardepapperLicens();
				vardepapperLicens.ShowDialog();
				// If the licence dialog is declined, the method returns without switching tabs,
				// and ShowVardepapper stays set, so the dialog appears again next time.
				if (!vardepapperLicens.OK)
				{
					return;
				}
				((WinSkattInfo.WinSkattAppData)AppData).ShowVardepapper = false;
			}

			// SelectedTab is assigned only when it differs from the current tab.
			if (ribbonPanel.SelectedTab != selectedTab)
			{
				ribbonPanel.SelectedTab = selectedTab;
			}
		}

		#region - File Operations

		/// <summary>This function closes down the current program and data file.</summary>
		public bool Close(string fileName = "", bool isNewDocument = true, bool silent = false, System.Collections.Generic.List<object> openList = null)
		{
			try
			{
				// The result stays false unless quitting is allowed and the version check passes.
				bool closedDoc = false;
				// A silent close skips CanQuit entirely, so there is no save prompt, no timer stop
				// and no backup on exit.
				if (silent || CanQuit())
				{
					closedDoc = true;

					string currVers = "";

					// canOpen stays true unless the version check below runs.
					bool canOpen = true; //open file if same major version as program

					// The version check runs only when both a file name and openList are given,
					// and only for .sk3 or .dek3 names, in any letter case.
					if (fileName.Length > 0 && openList != null)
					{
						if (fileName.EndsWith(".sk3", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".dek3", StringComparison.OrdinalIgnoreCase))
						{
							// The first element of openList is itself a list, and its first entry
							// holds the version text of the file being opened.
							currVers = (openList[0] as System.Collections.Generic.List<object>)[0].ToString();

							if (currVers.Contains("="))
							{
								// Takes the text between the first and second '=', so "key=1.2.3"
								// gives "1.2.3".
								currVers = currVers.Split('=')[1];
							}

							// Versions are compared part by part as numbers, so a file marked
							// "2013.14.001" or any later year is refused. Text that is not a
							// version makes new Version throw, and the catch below turns that
							// into a warning and a false return.
							canOpen = new Version(currVers) <= new Version("2013.13.106");
						}
					}

					// Reset runs only for a file that can be opened. On refusal the method returns
					// false, although CanQuit has already stopped the timer and cleared the dirty
					// flag.
					if (canOpen)
						Reset(isNewDocument);
					else
					{
						CoreSharedResources.Dialogs.QuickMessage.Show("Filen du försöker öppna är sparad i en nyare version av programmet " + currVers + ". Nuvarande programversion är 2013.13.106.", "Fel version", CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Error);
						closedDoc = false;
					}
				}
				return closedDoc;
			}
			catch (Exception e)
			{
				// Any exception, including one from Reset or from the version parse, shows a
				// warning and returns false.
				CoreSharedResources.Dialogs.QuickMessage.Show("Fel vid stängning av fil! " + e.Message, "Fel", CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
				return false;
			}
		}

        public void SaveBackupOnExit()
        {
            // A backup is made only when the setting backupFileOnClose is "1".
            var mReg = GetRegistry();
            mReg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\installningar";
            if (mReg.Read("backupFileOnClose") == "1")
            {
                // The backup dialog is never shown. Its copy handler is called directly, with null
                // arguments, when the backup unit is available, and the dialog is closed either
                // way.
                var backupDlg = new WinSkattDialogs.InternExternBackupDlg(true, false);
                if (backupDlg.unitIsAvaliable)
                    backupDlg.NewCopyClicked(null, null);
				backupDlg.Close();                
            }
        }

		#region -- BackupTimer --

		private void Update_Rendering(object sender, EventArgs e)
		{
			// isSavingBackup blocks re-entry, so a call that arrives while a backup is in progress
			// returns at once.
			if (isSavingBackup) return;
			else isSavingBackup = true;

			// An internal backup needs a pending request, no open preview dialog and auto backup
			// switched on.
			if (saveInternBackup && !PreviewDLGisOpen && AutoBackupEnabled)
			{
				// The timer is paused during the backup and restarted afterwards. saveInternBackup
				// is then cleared, so each request produces at most one copy.
				PauseTimer();

				// When no internal backup path is found, the copy is skipped but the timer is
				// still restarted.
				if (GetInternBackupPath())
				{
					var mReg2 = new CoreUtilities.ModifyRegistry { SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\installningar" };
					// The setting value "Ingen kopiering" turns internal copies off.
					if (mReg2.Read("timeIntervalIntern") != "Ingen kopiering")
					{
						var backupDlg = new WinSkattDialogs.InternExternBackupDlg(true, false);
						if (backupDlg.unitIsAvaliable)
							backupDlg.NewCopyClicked(null, null);
						backupDlg.Close();
				    }
			    }
				StartTimer();
				saveInternBackup = false;
            }

			// The external branch is independent of the internal one, so both can run in a single
			// call.
			if (saveExternBackup)
			{
				PauseTimerExtern();
                var programSettings = GetRegistry();
                programSettings.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\installningar";
				if (programSettings.Read("backupAllFilesOnClose") == "1")
				{
					var externSettings = new CoreUtilities.ModifyRegistry { BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser,
						 SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\externinterval"
					};

					DateTime currentDate = DateTime.Now;
					// The stored value is the time at which the next external backup is due.
					string scheduledDate = externSettings.Read("externinterval");

					if (scheduledDate != null)
					{
						DateTime oldDate = DateTime.Parse(scheduledDate);
						// The backup is due when the stored time is now or in the past. A stored
						// 10:00 checked at 10:05 gives -5 minutes, which is at most 0, so the
						// dialog is shown.
						if ((oldDate - currentDate).TotalMilliseconds <= 0)
						{
							PauseTimerExtern();

							var scheduledBackupDlg = new CoreSharedResources.Dialogs.ScheduledBackupDlg
                                                  {
                                                      ProgramExtension = ".sk3",
													  RegDataPath = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data",
													  SavePath = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\backupextern"
                                                  };
							// ShowDialog is modal and blocks here until the user closes the
							// scheduled backup dialog.
							scheduledBackupDlg.ShowDialog();

                            if (programSettings.Read("backupFileOnClose") == "1" || programSettings.Read("backupAllFilesOnClose") == "1")
                            {
                                StartTimer();
                            }
 
							SetNewExternalTime();
						}
					}
					// SetNewExternalTime is called again whenever backupAllFilesOnClose is "1",
					// whether or not a backup was due.
					SetNewExternalTime();
				}
				StartTimer();
				// Clearing the flag makes each external request run once.
				saveExternBackup = false;
			}
			// Releasing the re-entry guard lets the next call do its work.
			isSavingBackup = false;
		}

		#endregion

        // -------------------------------------------------------------------------------------
		/// <summary>This function checks if document can be closed.</summary>
		public bool CanQuit()	
		{
			try
			{
				// The user is asked only when there are unsaved changes.
				if (IsDirty)
				{
					// An empty FileName means the document has never been saved, so the message
					// does not name a file.
					if (FileName.Length == 0)
					{
						string strMessage = "Filen har inte sparats.\nVill du spara filen?";
						var retVal = CoreSharedResources.Dialogs.QuickMessage.Show(strMessage, "Filen har inte sparats", CoreSharedResources.Dialogs.QuickMessage.Type.YesNoCancel, CoreSharedResources.Dialogs.QuickMessage.Image.Info);
						
						// Cancel returns false and leaves everything as it was. Yes sets IsExit
						// and saves. No discards the changes by clearing IsDirty.
						if (retVal == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.Cancel)
							return false;
						else if (retVal == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.Yes)
						{
							WinSkattDialogs.StatusChangeDialog.IsExit = true;
							Save(null, null, false);
						}
						else
							IsDirty = false;
					}
					else
					{
                        // Only the last path segment is shown, so C:\data\firma.sk3 is displayed
                        // as firma.sk3.
                        string[] filePath = FileName.Split('\\');
                        string fileName = filePath[filePath.Length - 1];
						string strMessage = "Filen " + fileName + " har ändrats.\nSka ändringarna sparas?";
						var retVal = CoreSharedResources.Dialogs.QuickMessage.Show(strMessage, "Spara fil?", CoreSharedResources.Dialogs.QuickMessage.Type.YesNoCancel, CoreSharedResources.Dialogs.QuickMessage.Image.Info);

						if (retVal == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.Cancel)
							return false;
						else if (retVal == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.Yes)
						{
							WinSkattDialogs.StatusChangeDialog.IsExit = true;
							Save(null, null, false);
						}
						else IsDirty = false;
					}
				}

				// These steps run after any prompt except Cancel. The timer is stopped and
				// IsInFile and IsDirty are cleared, whether or not a save took place.
				KillTimer("");
				CoreMain.MainCore.IsInFile = false;
				IsDirty = false;

				// Only a document with a file name gets a backup on exit.
				if (FileName != "")
					SaveBackupOnExit();

				return true;
			}
			catch (Exception e)
			{
				// Only this exact exception type counts as a backup failure. It still returns true
				// so that closing goes ahead, while any other exception returns false.
				if (e.GetType() == typeof(DirectoryNotFoundException))
				{
					CoreSharedResources.Dialogs.QuickMessage.Show("Fel vid säkerhetskopiering av fil.\n" + e.Message, "Fel vid säkerhetskopiering", CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
					return true;
				}
				else
				{
					CoreSharedResources.Dialogs.QuickMessage.Show("Fel vid stängning av fil!", "Fel", CoreSharedResources.Dialogs.QuickMessage.Type.OK, CoreSharedResources.Dialogs.QuickMessage.Image.Warning);
					return false;
				}
			}
		}

		/// <summary>This function opens the file spessified.</summary>
		/// <param name="fileName">File to open.</param>
		public void Open(string fileName)
		{
			// The program folder is read from the registry and made the process current directory
			// and ApplicationPath before the document is rebuilt, so relative paths used
			// afterwards resolve against it.
			var registry = GetRegistry();
			registry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\program";
			var path = registry.Read("program");
			System.IO.Directory.SetCurrentDirectory(path);

			ApplicationPath = path;
            // ReCreateDocument returns a number, and the final block treats any nonzero value as a
            // damaged document.
            var docIsDamaged = ReCreateDocument(fileName, true);
            // shotAttempt is set to true, so both blocks below run on every call.
            var shotAttempt = true;

			if (shotAttempt)
			{
				((NavigationPane)((FrameworkElement)MainWindow).FindName("nnpArbetsgang")).Visibility = Visibility.Collapsed;
				((NavigationPane)((FrameworkElement)MainWindow).FindName("nnpShortCut")).Visibility = Visibility.Collapsed;
				((NavigationBar)((FrameworkElement)MainWindow).FindName("nnbRight")).Visibility = Visibility.Visible;
				((NavigationBar)((FrameworkElement)MainWindow).FindName("nnbRight")).IsMinimized = true;
				// The left bar is minimised when the setting snabbStartExpanded is "0" and
				// expanded otherwise.
				var snabbStart = ((NavigationBar)((FrameworkElement)MainWindow).FindName("nnbLeft"));
			    var mReg = GetRegistry(@"Software\BL\BL Skatt\BL Skatt besk 2013\installningar");
			    snabbStart.IsMinimized = mReg.Read("snabbStartExpanded") == "0" ? true : false;
				// The event and warning managers are reinitialised first. Then the status buttons
				// are synced from AppData, and the interface and menus are rebuilt.
				WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
				WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();
				StatusInitialized(null, null);
				UpdateGUI(0, 0);
				InitApplicationGUI();
				InitApplicationMenu();
				SetApplicationMenu();
				LoadSruIndelning("");
				
				// The document is marked clean after initialisation, and again after form 1 is
				// shown below, so opening a file leaves it unmodified.
				IsDirty = false;

			    RecreateFilePostProcessing(false,null,null,null,null);
			}

            if (shotAttempt || docIsDamaged != 0)
            {
                CoreBotManager.CoreBotManager.SilentInstance.SetupSilent(CoreMain.MainCore.Instance.GetRegistryForSkickaKrashfil());

                // This is the two-argument ShowForm, so form 1 goes through the pre-check and the
                // series routing.
                ShowForm(1, 1);
				IsDirty = false;
			}
		}
		#endregion -- File Operations --

		/// <summary>
		/// The check runs on its own thread and gets 500 ms. If it has not finished by then, the
		/// path is reported as missing and the check is left to end on its background thread, so
		/// the caller waits about half a second at most.
		/// </summary>
		public bool pathExists(string path)
		{
			// The initial true is always overwritten, either by the thread's result or by false on
			// timeout.
			bool exists = true;
			var thread = new System.Threading.Thread(() =>
			                                         {
			                                             // Written on the worker thread. After a successful
			                                             // Join the calling thread reads the completed value.
			                                             exists = System.IO.Directory.Exists(path);
			                                         });
			thread.IsBackground = true;
			thread.Start();
			bool isFinished = thread.Join(500);

			if (!isFinished)
			{
				exists = false;
			}
			return exists;
		}

		/// <summary>
		/// This function changes the form status.
		/// </summary>
		public void StatusInitialized(object sender, EventArgs e)
		{
			var status = Instance.AppData.Status;
			string radioBtnName = "";
			var notStartedButton = ((FrameworkElement)MainWindow).FindName("rpbEjPaBorjad") as RadioButton;
			var startedButton = ((FrameworkElement)MainWindow).FindName("rpbPaBorjad") as RadioButton;
			var finishedButton = ((FrameworkElement)MainWindow).FindName("rpbInlamnad") as RadioButton;
			var submittedSkvButton = ((FrameworkElement)MainWindow).FindName("rpbInlamnadSKV") as RadioButton;
			var signedButton = ((FrameworkElement)MainWindow).FindName("rpbUnderskriven") as RadioButton;
			var atClientButton = ((FrameworkElement)MainWindow).FindName("rpbHosklient") as RadioButton;
			var statusPopupButton = ((FrameworkElement)MainWindow).FindName("rpbStatusPopupButton") as PopupButton;

			// Each case checks exactly one button. "32" and any unknown or null status show Not
			// started with an italic prompt label. The other codes map to the button of the same
			// name as in UpdateDBStatus.
			switch (status)
			{
				case "32":
					{
						notStartedButton.IsChecked = true;
						startedButton.IsChecked = false;
						finishedButton.IsChecked = false;
						submittedSkvButton.IsChecked = false;
						signedButton.IsChecked = false;
						atClientButton.IsChecked = false;
						radioBtnName = "Ändra här...   ";
						statusPopupButton.FontStyle = System.Windows.FontStyles.Italic;
						break;
					}
				case "0":
					{
						notStartedButton.IsChecked = false;
						startedButton.IsChecked = true;
						finishedButton.IsChecked = false;
						submittedSkvButton.IsChecked = false;
						signedButton.IsChecked = false;
						atClientButton.IsChecked = false;
						// The popup label copies the Content of the checked button.
						radioBtnName = startedButton.Content.ToString();
						statusPopupButton.FontStyle = System.Windows.FontStyles.Normal;
						break;
					}
				case "1":
					{
						notStartedButton.IsChecked = false;
						startedButton.IsChecked = false;
						finishedButton.IsChecked = true;
						submittedSkvButton.IsChecked = false;
						signedButton.IsChecked = false;
						atClientButton.IsChecked = false;
						radioBtnName = finishedButton.Content.ToString();
						statusPopupButton.FontStyle = System.Windows.FontStyles.Normal;
						break;
					}
				case "8":
					{
						notStartedButton.IsChecked = false;
						startedButton.IsChecked = false;
						finishedButton.IsChecked = false;
						submittedSkvButton.IsChecked = true;
						signedButton.IsChecked = false;
						atClientButton.IsChecked = false;
						radioBtnName = submittedSkvButton.Content.ToString();
						statusPopupButton.FontStyle = System.Windows.FontStyles.Normal;
						break;
					}
				case "4":
					{
						notStartedButton.IsChecked = false;
						startedButton.IsChecked = false;
						finishedButton.IsChecked = false;
						submittedSkvButton.IsChecked = false;
						signedButton.IsChecked = true;
						atClientButton.IsChecked = false;
						radioBtnName = signedButton.Content.ToString();
						statusPopupButton.FontStyle = System.Windows.FontStyles.Normal;
						break;
					}
				case "2":
					{
						notStartedButton.IsChecked = false;
						startedButton.IsChecked = false;
						finishedButton.IsChecked = false;
						submittedSkvButton.IsChecked = false;
						signedButton.IsChecked = false;
						atClientButton.IsChecked = true;
						radioBtnName = atClientButton.Content.ToString();
						statusPopupButton.FontStyle = System.Windows.FontStyles.Normal;
						break;
					}
				default:
					{
						notStartedButton.IsChecked = true;
						startedButton.IsChecked = false;
						finishedButton.IsChecked = false;
						submittedSkvButton.IsChecked = false;
						signedButton.IsChecked = false;
						atClientButton.IsChecked = false;
						radioBtnName = "Ändra här...   ";
						statusPopupButton.FontStyle = System.Windows.FontStyles.Italic;
						break;
					}
			}
			// The label is set once, after the switch, for every case.
			statusPopupButton.Label = radioBtnName;
		}

		/// <summary>
		/// Stores the status and the date of the status change in the database.
		/// </summary>
		public void UpdateDBStatus(string status, string date)
        {
			// Nothing is stored unless NotWK is true.
			if(Instance.AppData.NotWK)
			{
				DataRow dataRow = null;

				// The row is looked up by person number under the fixed name "winskatt".
				dataRow = CoreDataBase.DataBase.GetAppData(Instance.BasInfo.PersonNo, "winskatt"); //always store status with name winskatt 

				// When no row exists, nothing is stored.
				if (dataRow != null)
				{
					dataRow["Status"] = status;

					// The date column depends on the status code. "32" and unknown codes update
					// only the Status column.
					if (status == "0") dataRow["DatumPaborjad"] = date;
					else if (status == "1") dataRow["DatumFardig"] = date;
					else if (status == "8") dataRow["DatumLamnadTillSKM"] = date;
					else if (status == "4") dataRow["DatumUnderskriven"] = date;
					else if (status == "2") dataRow["DatumHosKlient"] = date;

					// The changed row is written back in a single call.
					CoreDataBase.DataBase.SetAppData(dataRow);
				}
			}
		}

		public void Status_Changed(object sender, System.Windows.RoutedEventArgs e)
		{
			RadioButton radionbtn = sender as RadioButton;
            // Senders that are not radio buttons are ignored.
            if (radionbtn == null) return;

			var radioBtnName = radionbtn.Content.ToString();
			var statusPopupButton = ((FrameworkElement)MainWindow).FindName("rpbStatusPopupButton") as PopupButton;

			// The database is updated only when a generic connection for the current database type
			// can be obtained. Otherwise only AppData changes.
			var dbState = CoreDataBase.DataBase.GetGenericConnection(CoreDataBase.DataBase.GetDataBaseType()) != null;

            // The sender is compared by reference with each named button. A sender that matches
            // none leaves Status unchanged.
            if (radionbtn == ((FrameworkElement)MainWindow).FindName("rpbEjPaBorjad") as RadioButton)
			{
				// Not started stores no date and gets the italic prompt label, unlike the other
				// statuses.
				Instance.AppData.Status = "32";
				if (dbState) { UpdateDBStatus("32", DateTime.Today.Date.ToShortDateString()); }
				statusPopupButton.FontStyle = System.Windows.FontStyles.Italic;
				statusPopupButton.Label = "Ändra här";
			}
			else if (radionbtn == ((FrameworkElement)MainWindow).FindName("rpbPaBorjad") as RadioButton)
			{
				Instance.AppData.Status = "0";
				((WinSkattInfo.WinSkattAppData)Instance.AppData).DatumPoborjad = DateTime.Today.Date.ToShortDateString();
				if (dbState) { UpdateDBStatus("0", DateTime.Today.Date.ToShortDateString()); }
			}
			else if (radionbtn == ((FrameworkElement)MainWindow).FindName("rpbInlamnad") as RadioButton)
			{
				Instance.AppData.Status = "1";
				((WinSkattInfo.WinSkattAppData)Instance.AppData).DatumFardig = DateTime.Today.Date.ToShortDateString();
				if (dbState) { UpdateDBStatus("1", DateTime.Today.Date.ToShortDateString()); }
			}
			else if (radionbtn == ((FrameworkElement)MainWindow).FindName("rpbInlamnadSKV") as RadioButton)
			{
				Instance.AppData.Status = "8";
				((WinSkattInfo.WinSkattAppData)Instance.AppData).DatumTillSKM = DateTime.Today.Date.ToShortDateString();
				if (dbState) { UpdateDBStatus("8", DateTime.Today.Date.ToShortDateString()); }
			}
			else if (radionbtn == ((FrameworkElement)MainWindow).FindName("rpbUnderskriven") as RadioButton)
			{
				Instance.AppData.Status = "4";
				((WinSkattInfo.WinSkattAppData)Instance.AppData).DatumUnderskriven = DateTime.Today.Date.ToShortDateString();
				if (dbState) { UpdateDBStatus("4", DateTime.Today.Date.ToShortDateString()); }
			}
			else if (radionbtn == ((FrameworkElement)MainWindow).FindName("rpbHosklient") as RadioButton)
			{
				Instance.AppData.Status = "2";
				((WinSkattInfo.WinSkattAppData)Instance.AppData).DatumHosKlient = DateTime.Today.Date.ToShortDateString();
				if (dbState) { UpdateDBStatus("2", DateTime.Today.Date.ToShortDateString()); }
			}

			// Every other status shows the clicked button's text in a normal font.
			if (Instance.AppData.Status != "32")
			{
				statusPopupButton.FontStyle = System.Windows.FontStyles.Normal;
				statusPopupButton.Label = radioBtnName;
			}

			// When form 3 exists, its template 3000 is refreshed. If the active form is at page
			// 1000, the attachment handler's declaration check is rebuilt as well.
			if (Instance.AnyForm.FormExist(3, 1))
			{
                var blank3 = (WinSkattGeneralFormWorksheet)Instance.CreateTemplateForm(3000, 1);
				blank3.FarPreProcessForm();

				if (Instance.ActiveForm != null && Instance.ActiveForm.PageNo == 1000)
					GeneralFormsInit.P_BILAGEHANTERARE_1_Init.GetActiveForm().CreateDeklarationskontroll();
			}

			// Every call that reaches this point marks the document as changed, even one whose
			// sender matched no button.
			IsDirty = true;
		}

	}
}
