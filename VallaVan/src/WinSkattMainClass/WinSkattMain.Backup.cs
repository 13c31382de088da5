using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using CoreFormModel;
using CoreUtilities;
using Microsoft.Win32;
using CoreMain;
using CoreMainForm;
using CoreSharedConstants;
using CoreSharedResources.Dialogs;
using FormInformation;
using CoreInfo;
using CorePrintEngine;
using CommonWinSkattFunctions;
using WinSkattDialogs;
using StackPanel = ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;
using Menu = ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
using Page = CoreFormModel.Page;

namespace WinSkattMainClass
{
	public partial class WinSkattMain : MainCore
	{
		// This method checks if the form is connected to 2198
		public bool IsConnectedTo2198(long formNo, long multNo)
		{
			// Walks every instance of form 228 and returns true as soon as one is linked to the
			// given form instance. It returns false when form 228 has no instances.
			long targetFormNo = 228;
			long targetMultNo = this.AnyForm.GetFirstMultNoInForm(targetFormNo);
			while(targetMultNo != 0)
			{
				if(this.FormModel.IsLinkedTo(targetFormNo, targetMultNo, formNo, multNo))
				{
					return true;
				}
				targetMultNo = this.AnyForm.GetNextMultNoInForm(targetFormNo, targetMultNo);
			}
			return false;
		}
		
		public void ResetContextPanel()
		{
			// The named panel must exist and be the Ribbon StackPanel; otherwise the cast yields
			// null and Clear throws.
			StackPanel root = this.MainWindow.FindName("rspContextPanel") as StackPanel;
			root.Children.Clear();
		}

		/// <summary>
		/// Updates the window to its default state. Will only reset to default panel, not contextpanel etc.
		/// </summary>
		public void UpdateGUIDefault()
		{
            // The ribbon panel
            ActiproSoftware.Windows.Controls.Ribbon.Ribbon ribbonPanel = (ActiproSoftware.Windows.Controls.Ribbon.Ribbon)this.MainWindow.FindName("ribbonPanel");
			ribbonPanel.IsMinimized = false;
			// Render the scalefactor slider visible.
			this.ShowScaleSlider(true);
			// Render the default buttons visible in the Start menu
			this.SetAppButtonControls(true);

			// Adjust the navigationbar padding settings
			ActiproSoftware.Windows.Controls.Navigation.NavigationBar nbLeft = (ActiproSoftware.Windows.Controls.Navigation.NavigationBar)this.MainWindow.FindName("nnbLeft");
			nbLeft.Padding = new System.Windows.Thickness(0,0,0,0);

			// Reset the groupPresenter to its default visiblility must be 0
			ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.GroupPresenter gpPresenter = (ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.GroupPresenter)this.MainWindow.FindName("GroupPresenter");
			gpPresenter.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// This method updates the navigationpanel with the selected form if visible.
		/// </summary>
		/// <param name="formNo">Selected form.</param>
		public void UpdateTreeViewItemSelected(Int64 formNo)
		{
			// Form number 0 means no form, so the tree is left unchanged.
			if(formNo == 0)
			{
				return;
			}

			ActiproSoftware.Windows.Controls.Navigation.NavigationBar nbLeft = this.MainWindow.FindName("nnbLeft") as ActiproSoftware.Windows.Controls.Navigation.NavigationBar;

			// Navigation bar index 1 uses tvContent1 and index 2 uses tvContent2. Any other index
			// updates nothing.
			if(nbLeft.SelectedIndex == 1)
			{
				System.Windows.Controls.TreeView tvContent1 = this.MainWindow.FindName("tvContent1") as System.Windows.Controls.TreeView;
				UpdateTreeViewItemSelected(formNo, tvContent1);
			}
			else if(nbLeft.SelectedIndex == 2)
			{
				System.Windows.Controls.TreeView tvContent2 = this.MainWindow.FindName("tvContent2") as System.Windows.Controls.TreeView;
				UpdateTreeViewItemSelected(formNo, tvContent2);
			}
		}
		
		public void UpdateTreeViewItemSelected(Int64 formNo, System.Windows.Controls.TreeView treeView)
		{
			// Every top-level item must be a TreeViewItem, because the foreach casts each one.
			foreach(System.Windows.Controls.TreeViewItem node in ((System.Windows.Controls.ItemsControl)treeView).Items)
			{
				UpdateTreeViewItemSelected(formNo, node);
			}
		}
		
		public void UpdateTreeViewItemSelected(Int64 formNo, System.Windows.Controls.TreeViewItem treeViewItem1)
		{
			// Only leaf nodes are compared. Parent nodes are recursed into but their selection is
			// never changed.
			foreach(System.Windows.Controls.TreeViewItem nnode in treeViewItem1.Items)
			{
				if(nnode.Items.Count > 0)
				{
					UpdateTreeViewItemSelected(formNo, nnode);
				}
				else
				{
					UpdateItemSelected(formNo, nnode);
				}
			}
		}
		
		public static void UpdateItemSelected(Int64 formNo, System.Windows.Controls.TreeViewItem treeViewItem)
		{
			// A leaf whose Tag matches the form's worksheet name is selected and every other
			// tagged leaf is deselected. Leaves with a null Tag are left as they are.
			if(treeViewItem.Tag != null)
			{
				if(treeViewItem.Tag.ToString() == CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo))
				{
					treeViewItem.IsSelected = true;
				}
				else
				{
					treeViewItem.IsSelected = false;
				}
			}
		}
		
		/// <summary>
		/// This method converts a string control template name to a list of controls
		/// </summary>
		/// <param name="ctrlList"></param>
		/// <returns></returns>
		public List<Object> GetPanel(params string[] ctrlList)
		{
			ControlTemplate cTmp = null;
			List<Object> root = new List<Object>();
			foreach(string tmpCtrlList in ctrlList)
			{
				// FindResource throws if no resource has this key. LoadContent is called twice:
				// the first result is only used for the type test, and the second, fresh instance
				// is what gets added. Templates whose root is not exactly a WrapPanel are skipped.
				cTmp = this.MainWindow.FindResource(tmpCtrlList) as ControlTemplate;
				Object obj = cTmp.LoadContent();
				if(obj.GetType() == typeof(System.Windows.Controls.WrapPanel))
				{
					WrapPanel ctrl = cTmp.LoadContent() as WrapPanel;
					root.Add(ctrl);
				}
			}
			return root;
		}

		/// <summary>
		/// Fills the context panel with the selected template
		/// </summary>
		/// <param name="panels"></param>
		public void AddContextPanel(List<Object> panels)
		{
			StackPanel root = this.MainWindow.FindName("rspContextPanel") as StackPanel;
			// Cleared first, so the panel shows only the given panels. Items that are not exactly
			// a WrapPanel are skipped.
			root.Children.Clear();

			foreach(Object items in panels)
			{
				if(items.GetType() == typeof(System.Windows.Controls.WrapPanel))
				{
					WrapPanel fItems = items as WrapPanel;

					root.Children.Add(fItems);
				}
			}
		}

		/// <summary>
		/// This method updates the contextpanel label.
		/// </summary>
		/// <param name="label">Label to update with.</param>
		public void UpdateContextPanelLabel(string label)
		{
			// The group in the ribbon that will contain the tablist and choosencolor components.
			Group rgContextPanel = this.MainWindow.FindName("rgContextPanel") as Group;

			// Start updating the label
			if (this.ActiveForm != null && this.ActiveForm.FormNo == 1)
			{
				rgContextPanel.Label = label;
			}
		}


		/// <summary>
		/// This method updates the contextpanel label.
		/// </summary>
		/// <param name="formNo">Selected form.</param>
		/// <param name="multNo">Selected form instance.</param>
		public override void UpdateContextPanelLabel(Int64 formNo, Int64 multNo)
		{
			// The group in the ribbon that will contain the tablist and choosencolor components.
			Group rgContextPanel = this.MainWindow.FindName("rgContextPanel") as Group;

			// If a new contextpanel label is to be rendered set it to blank.
			if(formNo == 0)
			{
				rgContextPanel.Label = "";
			}
			else // Start updating the label
			{

				// Find the position of the form instance
				Int64 forIndex = 0;
				for(Int64 tmpMultNo = this.FormModel.GetFirstMultNo(formNo); tmpMultNo != 0; tmpMultNo = this.FormModel.GetNextMultNo(formNo, tmpMultNo))
				{
					forIndex++;
					if(tmpMultNo == multNo)
					{
						break;
					}
				}

				FormInfo.Serie serie = (FormInfo.Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
				
				// Check if it is a SKV form or a general form.
				if(serie == FormInfo.Serie.FORMS)
				{
					rgContextPanel.Label = forIndex == 1 ? CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo)) : CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo)) + " - " + forIndex;
				}
				else
				{
					rgContextPanel.Label = CoreInfo.ApplicationInfo.FormInfo.GetGeneralFormContextPanelName(formNo);
				}
			}
		}
		
		public void UpdateContextPanelButtonLabel(List<Form> forms)
		{
			string tmpName = "Skriv ut";
			bool showEndings = true;
			// Builds the label from at most the first four form names, separated by commas. For
			// example, five forms A to E give "Skriv ut A, B, C, D....": at the fifth form the
			// trailing comma is cut and "...." is added once. An empty list leaves "Skriv ut".
			for(int i = 0; i < forms.Count; i++)
			{
				if(i == forms.Count-1 && i < 4)
				{
					tmpName = tmpName + " " + CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(forms[i].FormNo));
				}
				else if(i < 4)
				{
					tmpName = tmpName + " " + CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(forms[i].FormNo)) + ",";
				}
				if(i > 3)
				{
					if(showEndings)
					{
						tmpName = tmpName.Remove(tmpName.Length-1);
						tmpName += "....";
						showEndings = false;
					}
				}
			}

			StackPanel root = this.MainWindow.FindName("rspContextPanel") as StackPanel;
			int panelCount = root.Children.Count;
			// Every child of the context panel is expected to be a WrapPanel, as AddContextPanel
			// adds nothing else.
			for(int i = 0; i < panelCount; i++)
			{
				WrapPanel wrapPanel = root.Children[i] as WrapPanel;
				int childrenCount = wrapPanel.Children.Count;
				for(int j = 0; j < childrenCount; j++)
				{
					Object obj = wrapPanel.Children[j];
					// Exact type checks are used here and below, so subclasses of PopupButton,
					// Menu or Button are not matched.
					if(obj.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.PopupButton))
					{
						PopupButton popupButton = obj as PopupButton;
						if(popupButton.PopupContent != null && popupButton.PopupContent.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu))
						{
							Menu menu = popupButton.PopupContent as Menu;
							for(int k = 0; k < menu.Items.Count; k++)
							{
								if(menu.Items[k].GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button))
								{
									ActiproSoftware.Windows.Controls.Ribbon.Controls.Button button = menu.Items[k] as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
									if(button.Name == "rbFormManager_Print_Selected")
									{
										button.Label = tmpName;
									}
									else if(button.Name == "rbFormManager_Print_Selected_PDF")
									{
										button.Label = tmpName + " till PDF";
									}
									else if(button.Name.Length == 0)
									{
										break;
									}
								}
							}
						}
					}	
				}
			}
		}
		
		public void PrintCurrentForm(bool printMults, long currentPage)
		{
			// Prints to paper with the print dialog shown and no form substitution.
			PrintCurrentForm(printMults, true, true, false, currentPage);
		}
		
		// tmpVar_UseTmpFunction replaces forms 102 and 205 with temporary 103 and 211 forms when printing
		public void PrintCurrentForm(bool printMults, bool printToPaper, bool showDialog, bool tmpVar_UseTmpFunction = false, long currentPage = 0)
		{
			List<Form> lForms = new List<Form>();
			List<Page> tmpPageList = new List<Page>();
			bool printOnlyCurrentForm = true;
			if(printMults == true)
			{
				long firstMultNo = this.FormModel.GetFirstMultNo(Instance.ActiveForm.FormNo);
				long lastMultNo = this.FormModel.GetLastMultNo(Instance.ActiveForm.FormNo);
				// With a single instance, first and last are equal, so no dialog is shown and only
				// the current form is printed.
				if(firstMultNo != lastMultNo)
				{
					PrintMultDlg printDlg = new PrintMultDlg();
					printDlg.SetNames(CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(Instance.ActiveForm.FormNo)));
					// The dialog is owned by the most recently opened owned window, so it opens
					// above any dialog already showing rather than behind it.
					if(CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows.Count == 0)
					{
						printDlg.Owner = CoreSharedResources.ApplicationRoot.MainWindow;
					}
					else
					{
						printDlg.Owner = CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows[CoreSharedResources.ApplicationRoot.MainWindow.OwnedWindows.Count-1];
					}
					// Open a dialog
					printDlg.ShowDialog();
					// Check if the user have chosend to abort the print process.
					if(CoreSharedResources.Dialogs.PrintMultDlg.printChoice == 2)
					{
						return;
					}
					else if(CoreSharedResources.Dialogs.PrintMultDlg.printChoice == 1)
					{
						// If the user wants to print all forms the form manager will be searched.
						for(Int64 multNo = Instance.ActiveForm.GetFirstMultNoInForm(Instance.ActiveForm.FormNo); multNo != 0; multNo = Instance.ActiveForm.GetNextMultNoInForm(Instance.ActiveForm.FormNo, multNo))
						{
							// Add the new form to the form list
							lForms.Add(Instance.FormModel.GetForm(Instance.ActiveForm.FormNo, multNo));
						}
						printOnlyCurrentForm = false;
					}
				}
			}

			Form currentForm = null;
			if(printOnlyCurrentForm == true)
			{
				// Form preparation runs only on the single-form path. Instances collected for
				// printing all are not pre-processed here.
				Instance.ActiveForm.PreProcessForm();

				// Print only the current form.
				currentForm = Instance.FormModel.GetForm(Instance.ActiveForm.FormNo, Instance.ActiveForm.MultNo);
				// The full page list is copied before any narrowing so it can be put back after
				// printing; without this copy a single-page print would leave the form with only
				// that page.
				for(int index = 0; index < currentForm.PageList.Count; index++)
				{
					tmpPageList.Add((Page)currentForm.PageList[index]);
				}

				// A non-zero currentPage narrows the form to that one page for this print only.
				// Zero keeps every page.
				if(currentPage != 0)
				{
					Page tmpPage = currentForm.GetPage(currentPage);
					currentForm.DeletePages();
					currentForm.PageList.Add(tmpPage);
					currentForm.NoOfPages += 1;
				}

				lForms.Add(currentForm);
			}

			long serie = CoreInfo.ApplicationInfo.FormInfo.GetSerie(Instance.ActiveForm.FormNo);

			// Only the first form numbered 102 or 205 in the list is replaced, then the loop
			// stops. The substitute takes the same list position, so print order is kept. Form 103
			// is always created as instance 1, while 211 keeps the instance number of the 205 it
			// replaces.
			if(tmpVar_UseTmpFunction == true)
			{
				for(int i = 0; i < lForms.Count; i++)
				{
					if(lForms[i].FormNo == 102)
					{
						// The temporary worksheet is set up, processed and cleaned before
						// printing, so that tmpForm holds computed values when it is printed.
						Form tmpForm = Instance.CreateForm(103, 1);
						WinSkattFormWorksheet wf103 = WinSkattFormWorksheet.SetupTemporary(new WinSkattFormWorksheet(103000, 1));
						wf103.PreProcessForm();
						wf103.PostProcessForm();
						WinSkattFormWorksheet.CleanTemporary(wf103);
						lForms.RemoveAt(i);
						lForms.Insert(i,tmpForm);
						break;
					}
					else if(lForms[i].FormNo == 205)
					{
						Form tmpForm = Instance.CreateForm(211, lForms[i].MultNo);
						WinSkattFormWorksheet wf211 = WinSkattFormWorksheet.SetupTemporary(new WinSkattFormWorksheet((Int64)tmpForm.GetFirstPageNo(), tmpForm.MultNo));
						wf211.PreProcessForm();
						WinSkattFormWorksheet.CleanTemporary(wf211);
						lForms.RemoveAt(i);
						lForms.Insert(i,tmpForm);
						break;
					}
				}
			}

			PrintForms(lForms, printToPaper, showDialog, MainCore.showDebugInfo);

			// Clear the formlist
			lForms.Clear();

			// Puts back the pages saved before printing, in their original order, so a single-page
			// print does not change the open form. NoOfPages is raised once per page added to keep
			// it in step with PageList.
			if(printOnlyCurrentForm == true)
			{
				currentForm.DeletePages();
				for(int i = 0; i < tmpPageList.Count; i++)
				{
					currentForm.PageList.Add(tmpPageList[i]);
					currentForm.NoOfPages += 1;
				}
				tmpPageList.Clear();

			}

		}
		
		public void PrintForms(List<Form> forms, bool printToPaper = true, bool showDialog = true, bool isDebugInfoRequired = false)
		{
			// Reset choice
			XpsPrintHelper.printChoice = 3;
			Instance.Print(forms, printToPaper, showDialog, isDebugInfoRequired);
		}

		/// <summary>
		/// This method restores fields that has been saved after Server Closed was shown
		/// </summary>
		/// <param name="tmpForm"></param>
		public void Restore(Form tmpForm)
		{
			// The worksheet template key is the worksheet name followed by "_1".
			string formsName = ApplicationInfo.FormInfo.GetWorksheetName(tmpForm.FormNo) + "_1";
			FrameworkTemplate worksheet = (FrameworkTemplate)this.MainWindow.FindResource(formsName);
			Canvas generatedWorksheet = worksheet.LoadContent() as Canvas;

			List<int> usedFields = new List<int>();

			string message = "";
			QuickMessage.ReturnValue yesNo1 = QuickMessage.Show(message, "", QuickMessage.Type.YESNO,QuickMessage.Image.QUESTION);
			if(yesNo1 == QuickMessage.ReturnValue.NO)
			{
				usedFields.Clear();
				return;
			}

			for(int i = 0; i < usedFields.Count; i++)
			{
				string actualName = formsName + "_" + usedFields[i].ToString();
				object ctrl1 = generatedWorksheet.FindName(actualName);
				object val = Page.GetValue(ctrl1);
				this.ActiveForm.SetField(MainForm.MakeControlNo(((Page)tmpForm.PageList[0]).PageNo, usedFields[i]), val);
			}

			usedFields.Clear();
			this.ActiveForm.UpdateCtrls();
		}
		
		/// <summary>
		/// This method checks if the backup directory is selected and it does exists.
		/// </summary>
		/// <returns>True if the directory exists, otherwise false.</returns>
		private bool GetInternBackupPath()
		{
			bool allIsAok = true;
			ModifyRegistry regMody = new ModifyRegistry();
			regMody.BaseRegistryKey = Registry.CurrentUser;
			string intrePath = "backupintern";
			regMody.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupintern";

			// Exe: Kontrollera att en backupsökväg finns angiven
			if(regMody.Read(intrePath) == null || regMody.Read(intrePath).Length == 0)
			{
				// Dispatcher.Invoke shows the message on the UI thread, so this can be called from
				// another thread. The call blocks until the message is closed.
				Instance.MainWindow.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(delegate()
				                                                        {
				                                                        	QuickMessage.Show("Det finns ingen sökväg till mappen för Intern Säkerhetskopiering. \nGå till Verktyg / Mappinställningar och registrera en sökväg.","Säkerhetskopiering", QuickMessage.Type.OK,QuickMessage.Image.INFOMATION);
				                                                        }));
				allIsAok = false;
			}
			// Kontrollera att det angivna backupmappen finns
			else if(!Directory.Exists(regMody.Read(intrePath)))
			{
				Instance.MainWindow.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(delegate()
				                                                        {
				                                                        	QuickMessage.Show("Mappen som är angiven för Intern Säkerhetskopiering går ej att nå. " +
				                                                                              "Kontrollera dina inställningar genom att \ngå till Verktyg / Mappinställningar och registrera/kontrollera sökvägen." +
				                                                                              "","Säkerhetskopiering", QuickMessage.Type.OK,QuickMessage.Image.INFOMATION);
                                                                            }));
				allIsAok = false;
			}
			// False both when no path is registered and when the registered folder cannot be
			// reached.
			return allIsAok;
		}
		
		/// <summary>
		/// This method starts/restarts the timer for the intern backup
		/// </summary>
		public void NewInternTimer()
		{
			//Kontrollera om det är valt automiskt säkerhetskopiering av filerna sparas i timerIntern
			ModifyRegistry regMody = GetRegistry();
			regMody.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
			if(regMody.Read("timeIntervalIntern") != "Ingen kopiering")
			{
				//Om det är valt autosave
				double timeInterval = Constants.GetInternInterval(regMody.Read("timeIntervalIntern"));
				// The old timer is stopped and its handler detached before it is replaced, so it
				// cannot keep raising the flag. When the setting is "Ingen kopiering", an existing
				// timer is left as it is.
				if(timerIntern != null)
				{
					timerIntern.Elapsed -= this.InternTimer;
					timerIntern.Enabled = false;
					timerIntern.Stop();
				}
				timerIntern = new System.Timers.Timer(timeInterval);
				timerIntern.Elapsed += this.InternTimer;
				timerIntern.Enabled = true;
			}
		}
		
		/// <summary>
		/// This method shows the ScheduledBackupDlg dialog
		/// </summary>
		public void SchemalagdBackup(object sender, RoutedEventArgs e)
		{
			// Both timers are paused while the dialog is open. They are started again only if an
			// on-close backup setting is "1"; otherwise they stay paused.
			PauseTimer();
			PauseTimerExtern();
			ScheduledBackupDlg dlg = new ScheduledBackupDlg();
			//Set needed information to the dialog
			dlg.ProgramExtension = ".sk3";
			dlg.RegDataPath = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
			dlg.SavePath = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
			// Show the dialog
			dlg.ShowDialog();
			
			// Check if files loaded should be saved on application exit.
			ModifyRegistry regMody = GetRegistry();
			regMody.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
			if(regMody.Read("backupFileOnClose") == "1" || regMody.Read("backupAllFilesOnClose") == "1")
			{
				//Updatera timern om den schmalagda backupen har ändrats
				this.StartTimer();
			}
		}
		
		/// <summary>
		/// This method starts/restarts the timer for the extern backup
		/// </summary>
		public void NewExternTimer()
		{
			//kontrollera om det är valt automiskt säkerhetskopiering av filerna sparas i timerIntern
			ModifyRegistry regMody = GetRegistry();
			regMody.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
			if(regMody.Read("timeIntervalExtern") != "Ingen kopiering")
			{
				//Om det är valt autosave
				double timeInterval = Constants.GetExternInterval(regMody.Read("timeIntervalExtern"));
				// Same replacement rule as the intern timer. Each new extern timer also records
				// its next due time.
				if(timerExtern != null)
				{
					timerExtern.Elapsed -= this.ExternTimer;
					timerExtern.Enabled = false;
					timerExtern.Stop();
				}
				timerExtern = new System.Timers.Timer(timeInterval);
				timerExtern.Elapsed += this.ExternTimer;
				timerExtern.Enabled = true;
				this.SetNewExternalTime();
			}
		}

		/// <summary>
		/// This method starts the Intern and Extern backup timers if any backup have been selected in Mappinställningar
		/// And if the files can be saved.
		/// </summary>
		public void StartTimer()
		{
			//Kontrollera om det är valt automiskt säkerhetskopiering av filerna sparas i timerIntern
			ModifyRegistry regMody = GetRegistry();
			regMody.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
			if(timerIntern != null)
			{
				if(regMody.Read("timeIntervalIntern") != "Ingen kopiering")
				{
					//Om det är valt autosave
					double timeInterval = Constants.GetInternInterval(regMody.Read("timeIntervalIntern"));
					//Start the timer
					timerIntern.Enabled = true;
					// Setting Interval on an enabled System.Timers.Timer restarts its countdown,
					// so the interval read fresh from the registry applies from now. With "Ingen
					// kopiering", an existing timer is neither stopped nor changed.
					timerIntern.Interval = timeInterval;
				}
			}
			else
			{
				this.NewInternTimer();
			}

			if(timerExtern != null)
			{
				if(regMody.Read("timeIntervalExtern") != "Ingen kopiering")
				{
					//Om det är valt autosave
					double timeInterval = Constants.GetExternInterval(regMody.Read("timeIntervalExtern"));
					//Start the timer
					timerExtern.Enabled = true;
					timerExtern.Interval = timeInterval;
				}
			}
			else
			{
				this.NewExternTimer();
			}
		}

		/// <summary>
		/// This method kills the intern and extern backup timer
		/// </summary>
		/// <param name="val">String with extern/intern/"" depending on what should be killed. If "" both timers are killed.</param>
		public void KillTimer(String val)
		{

			// An empty string closes both timers. val must not be null, because Length is read on
			// it.
			if(val == "intern" ||  val.Length == 0)
			{
				if(timerIntern != null)
				{
					timerIntern.Close();
					timerIntern.Dispose();
					timerIntern = null;
				}
			}

			if(val == "extern" ||  val.Length == 0)
			{
				if(timerExtern != null)
				{
					timerExtern.Close();
					timerExtern.Dispose();
					timerExtern = null;
				}
			}
			
		}

		/// <summary>
		/// This method pauses the intern backup timer
		/// </summary>
		public void PauseTimer()
		{
			if(timerIntern != null)
			{
				timerIntern.Stop();
			}

		}
		
		/// <summary>
		/// This method pauses the extern backup timer
		/// </summary>
		public void PauseTimerExtern()
		{
			if(timerExtern != null)
			{
				timerExtern.Stop();
			}
			
		}

		/// <summary>
		/// This method is called when the intern timer interval has reach its end.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void InternTimer(object sender, ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread. It only sets a flag and does no file work itself.
			this.saveInternBackup = true;
		}

		/// <summary>
		/// This method is called when the extern timer interval has reach its end.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExternTimer(object sender, ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread. It only sets a flag and does no file work itself.
			this.saveExternBackup = true;
		}

		/// <summary>
		/// This method sets a new time for the extern timer and saves it in the registry so that the user can be told when the backup has been done last.
		/// </summary>
		public void SetNewExternalTime()
		{
			//Updatera registreringen så att koden kan kontrollera hur lång tid som passerat sedan autobackup var senast sedan.
			ModifyRegistry regMody = new ModifyRegistry();
			regMody.BaseRegistryKey = Registry.CurrentUser;
			regMody.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\externinterval";
			DateTime externinterval =  new DateTime();
			// Setting 0 gives now plus 8 hours, 1 gives plus one day, and 2 gives plus two days.
			// Any other value writes DateTime's default minimum.
			if(this.BasInfo.ScheduledBackupIntervalExtern == 0)
			{
				externinterval = DateTime.Now.AddHours(8);
			}
			if(this.BasInfo.ScheduledBackupIntervalExtern == 1)
			{
				externinterval = DateTime.Now.AddDays(1);
			}
			if(this.BasInfo.ScheduledBackupIntervalExtern == 2)
			{
				externinterval = DateTime.Now.AddDays(2);
			}

			// Written with the current culture's format, so it must be read back with the same
			// culture.
			regMody.Write("externinterval", externinterval.ToString());
		}
		
		/// <summary>
		/// This method saves the file to a temporary directory and the return the path.
		/// </summary>
		/// <returns>Path to the temporary file</returns>
		public string SaveTempFile(bool showLoadingDialog)
		{
			List<object> list = this.GetSaveList(showLoadingDialog);
			ModifyRegistry regMody = new ModifyRegistry();
			regMody.BaseRegistryKey = Registry.CurrentUser;
			regMody.SubKey  = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
			
			// Get the temporary file directory
			string tmpPath = this.GetTemporaryFileDirectory();
			
			string tmpName = "";
			// An unsaved file is named from the configured file-name type. If that gives nothing,
			// "Företag" is used; otherwise invalid characters are stripped first.
			if(this.FileName.Length == 0)
			{
				regMody.SubKey  = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filNamn\\filNamnTyp";
                tmpName = Instance.GetFileName(regMody.Read("filNamnTyp"), null, null, null, null); 
				if(tmpName.Length == 0)
				{
					// Set path to temporary folder
					tmpPath = tmpPath + "\\Företag";
				}
				else
				{
					tmpName = ReplaceInvalidCharsFilename(tmpName);
					tmpPath = tmpPath + "\\" + tmpName;
				}

			}
			else
			{
				// A saved file keeps its own name, with ".sk3" removed and then added back. For
				// example, "C:\data\Kund.sk3" becomes "<temp dir>\Kund.sk3".
				string[] tmpDir = this.FileName.Split('\\');
				
				
				// Set the new path
				tmpPath = tmpPath + "\\" + tmpDir[tmpDir.Length-1].Replace(".sk3","");
			}
			tmpPath += ".sk3";
			CoreFileSerializer.FileSerializer.Serialize(tmpPath,list);
			return tmpPath;
		}
		
		/// <summary>
		/// This method converts invalid file name to valid
		/// </summary>
		/// <param name="fileName">Filename to convert.</param>
		/// <returns>Converted file name.</returns>
		public static string ReplaceInvalidCharsFilename(string fileName)
		{
			// Invalid file-name characters are removed, not replaced. For example, "A/B:C" becomes
			// "ABC", and a name made only of invalid characters becomes empty.
			string invalidChars = string.Format(CultureInfo.CurrentCulture, "[{0}]", System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidFileNameChars())));
			System.Text.RegularExpressions.Regex invalidCharsRegex = new System.Text.RegularExpressions.Regex(invalidChars, System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
			return invalidCharsRegex.Replace(fileName, "");
		}
		
		/// <summary>
		/// This method saves a copy of the current file to a USB disc
		/// </summary>
		public void BackupToUSB(object sender, RoutedEventArgs e)
		{
			bool hasFiles = this.FormModel.Formlist.Count > 0;
			// When forms are loaded and the file is unsaved or changed, the user must save it or
			// cancel. With no forms loaded, the dialog opens directly, with the new-copy button
			// disabled.
			if(this.FileName.Length == 0 || this.IsDirty)
			{
				if(hasFiles)
				{
					QuickMessage.ReturnValue result = QuickMessage.Show("Aktuell fil måste sparas innan den kan säkerhetskopieras. Vill du göra det nu?","Säkerhetskopiering",QuickMessage.Type.YESNO, QuickMessage.Image.QUESTION);
					
					if(result == QuickMessage.ReturnValue.YES)
					{
						this.Save(result, null, false);
					}
					if(result == QuickMessage.ReturnValue.NO)
					{
						return;
					}
				}
			}

			BackupToCDandUSBDlg dlg = new BackupToCDandUSBDlg(false);
			// If there were files loaded enable the possibility to create a temporary file to disc.
			if(hasFiles == false)
			{
				dlg.btnNewCopy.IsEnabled = false;
			}
			else
			{
				dlg.btnNewCopy.IsEnabled = true;
			}
			
			// Show the dialog
			dlg.ShowDialog();
		}
		
		/// <summary>
		/// This method copies the current file to the path defined in the registry under backupexternall
		/// </summary>
		public static void BackupAllFiles()
		{
			ModifyRegistry regMody = new ModifyRegistry();
			regMody.BaseRegistryKey = Registry.CurrentUser;
			regMody.SubKey  = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
			string datapath = regMody.Read("data");
			
			regMody.SubKey  = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\backupextern";
			string backuppath = regMody.Read("backupexternall");
			try
			{
				// Kontrollera att en backup mapp har valts.
				if(datapath.Length != 0 && backuppath.Length != 0 && datapath != backuppath)
				{
					if(!Directory.Exists(backuppath))
					{
						Directory.CreateDirectory(backuppath);
					}
					DirectoryInfo sourceDirInfo = new DirectoryInfo(datapath);
					
					// Ändra cursorn
					Mouse.SetCursor(Cursors.Wait);
					// Kopiera alla filer till backupmapen.
					foreach(string fil in Directory.GetFiles(datapath))
					{
						// Only top-level files ending in ".sk3" are copied. Existing copies in the
						// backup folder are overwritten.
						if(fil.EndsWith(".sk3"))
						{
							FileInfo file = new FileInfo(fil);
							// The destination path is made by replacing the data folder with the
							// backup folder in the source path.
							FileInfo destFile = new FileInfo(fil.Replace(datapath, backuppath));
							File.Copy(file.FullName, destFile.FullName, true);
						}
					}
					Mouse.SetCursor(Cursors.Arrow);
					// Visa informationsmeddelande.
					QuickMessage.Show("Alla deklarationsfiler i mappen:\n" + datapath +
					                  "\nHar kopierats till:\n" + backuppath + ".","Säkerhetskopiering",QuickMessage.Type.OK, QuickMessage.Image.SUCCESS);
				}
				else
				{
					// Visa varningsmeddelande
					QuickMessage.Show("Kontrollera att både mapp som ska sparas samt den mapp som säkerhetskopiorna ska sparas till är angivna!",
					                  "Säkerhetskopiering",QuickMessage.Type.OK, QuickMessage.Image.WARNING);
				}
			}
			catch(Exception)
			{
				// Visa varningsmeddelande
				QuickMessage.Show("Ett fel inträffade. Var god kontrollera att både mapp som ska sparas samt den mapp som säkerhetskopiorna ska sparas till är angivna!",
				                  "Säkerhetskopiering",QuickMessage.Type.OK, QuickMessage.Image.ERROR);
			}
		}
				
		public override List<Object> GetDebugInfoVariables()
		{
			List<Object> variables = new List<Object>();
			// Returns an empty list when no form is active.
			if(this.ActiveForm != null)
			{
				variables.Add(this.ActiveForm.Canvas);
			}
			return variables;
		}
		
		public void UpdateTabItemToWorksheetStatus(Form aForm)
		{
			UpdateTabItemToWorksheetStatus(aForm.FormNo, aForm.MultNo);
		}
		
		public override void UpdateTabItemToWorksheetStatus(long formNo, long multNo)
		{
			string tabItemWorksheetName = "";
			FormInfo.Serie serie = (FormInfo.Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
			
			// Only FORMS-series forms have a tab to update. Other series return without calling
			// the base method.
			if(serie == FormInfo.Serie.FORMS)
			{
				tabItemWorksheetName = "form_tab";
			}
			else
			{
				return;
			}
			
			base.UpdateTabItemToWorksheetStatus(formNo, multNo, tabItemWorksheetName);
		}

		public override Canvas GetCurrentCanvas()
		{
			if(this.ActiveForm != null)
			{
				return this.ActiveForm.Canvas;
			}
			return null;
		}
		
		public override bool CanvasContainPathParam(long formNo)
		{
			FormInfo.Serie serie = (FormInfo.Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
			switch(serie)
			{
				// Only FORMS-series canvases are reported as containing the path parameter.
				case FormInfo.Serie.FORMS:
					return true;
				default:
					return false;
			}
		}
	}
}
