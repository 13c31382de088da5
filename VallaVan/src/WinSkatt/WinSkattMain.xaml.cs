/*
 * Ribbon, navigation-bar and hyperlink handlers for the main window, nearly all of which forward
 * to the WinSkattMain singleton, the event and warning managers and registry settings. New
 * documents come from the GuideNy wizard, whose answers choose a period and a declaration type and
 * from them the set of forms to create, after which timers, managers, GUI and menus are rebuilt.
 * Opening takes one of three routes: plain open, the GuideOppna wizard, or a recent-file hyperlink
 * whose path is read from the registry, and each successful route runs the same rebuild sequence
 * ending on form 1. Shared state sits on WinSkattMain.Instance (updateExpander, Period, IsDirty,
 * FormNo) and in the fields _wgNy, wgOppna, LastInvoked and _selectedTheme.
 */
#region Usings
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Themes;
using WinSkattDialogs;
using WinSkattMainClass;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using CoreDataBase;
using WinSkattEventManager;
using WinSkattWarningManager;
using ActiproSoftware.Windows.Controls.Navigation;
using System.Data;
using System.Windows.Documents;
using CoreInfo;

#endregion // Usings

namespace WinSkatt {
  using Guides;
  using StatusChangeDialog = WinSkattDialogs.StatusChangeDialog;

  /// <summary>
  /// Interaction logic for WinSkattMainWindow.xaml
  /// </summary>
  public partial class WinSkattMainWindow : ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow {

    #region RibbonButtons


    /// <summary>
    /// Steps back through the form sequence kept by the event manager singleton; Next below is its
    /// mirror.
    /// </summary>
    private void Previous(object sender, RoutedEventArgs e) {
      WinSkattEventManager.WinSkattEventManager.Instance.PreviousForm();
    }

    private void Next(object sender, RoutedEventArgs e) {
      WinSkattEventManager.WinSkattEventManager.Instance.NextForm();
    }

    private void InitUids() {
    }

    /// <summary>
    /// Sets the left bar title from the selected pane index 0, 1 or 2; panes 1 and 2 also resync
    /// the tree selection with the current form number so the highlighted item matches the form
    /// shown. Any other index keeps the old title but still refreshes layout.
    /// </summary>
    private void LeftNavBarSelectionChanged(object sender, SelectionChangedEventArgs e) {
      var nb = sender as NavigationBar;
      if(nb.SelectedIndex == 0) {
        nnbLeft.Title = "Snabbstart";
      } else if(nb.SelectedIndex == 1) {
        nnbLeft.Title = "Arbetsgång";
        WinSkattMain.Instance.UpdateTreeViewItemSelected(WinSkattMain.Instance.FormNo);
      } else if(nb.SelectedIndex == 2) {
        nnbLeft.Title = "Genvägar";
        WinSkattMain.Instance.UpdateTreeViewItemSelected(WinSkattMain.Instance.FormNo);
      }
      nnbLeft.UpdateLayout();
    }

    /// <summary>
    /// Persists whether the quick-start expander is visible as "1" or "0" under the settings key,
    /// which Open later reads to decide whether to minimize the left bar. The updateExpander flag
    /// gates the write; it is set false after Close or a cancelled new-document guide and true
    /// after a document is opened or created.
    /// </summary>
    private void SnabbstartExpander_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
      if(!WinSkattMain.Instance.updateExpander) {
        return;
      }
      var snabbExpander = sender as ActiproSoftware.Windows.Controls.AnimatedExpander;
      ModifyRegistry modifyRegistry = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
      if(snabbExpander.IsVisible) {
        modifyRegistry.Write("snabbStartExpanded", "1");
      } else {
        modifyRegistry.Write("snabbStartExpanded", "0");
      }
    }

    /// <summary>
    /// Opens the tax calculation window unless one is already flagged open. The start form f is the
    /// current main form; when that is 0 it becomes 102 if any of forms 410, 411 or 415 exists,
    /// else 409 if that exists, else stays 0. Example: no main form and form 411 present gives f =
    /// 102.
    /// </summary>
    private void RightNavBar_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
      var nb = sender as NavigationBar;


      //Att koden innehåller detta beror på en bugg i Actipro v5.2.1 där IsPopupEnabled blev true efter att man hade stängt en mini-lista
      //Fungerar i tidigare och senare versioner, men detta är det enda sättet som jag hittade ska gå att använda idag
      nb.IsPopupEnabled = false;

      if(!WinSkattMain.Instance.SkatteberakningDialogOpen) {
        // Aktuellt blad
        long f = WinSkattMain.Instance.AnyForm.GetMainForm(null);

        // Endast en Skatteberäkning ska öppnas
        bool form410Exists = WinSkattMain.Instance.AnyForm.FormExist(410, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(410));
        // Forms 411 and 415 are probed only at instance 1, while 410 above and 409 below are
        // probed at their first existing instance number.
        bool form411Exists = WinSkattMain.Instance.AnyForm.FormExist(411, 1);
        bool form415Exists = WinSkattMain.Instance.AnyForm.FormExist(415, 1);
        bool form409Exists = WinSkattMain.Instance.AnyForm.FormExist(409, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(409));
        if((form410Exists || form411Exists || form415Exists) && f == 0) {
          // fx blad 100 FPU är inte definierat -> välj 102 FPU
          f = 102;
        } else {
          if(form409Exists && f == 0) {
            // fx Här bygger du en fåmansföretagsgrupp
            f = 409;
          }
        }

        // A fresh calculation object replaces the previous reference on each press and is
        // initialized with f before it is shown.
        WinSkattMain.Instance.SkatteBerakning = new SkatteberakningMain.Skatteberakning();
        WinSkattMain.Instance.SkatteBerakning.Initialize(f);
        WinSkattMain.Instance.SkatteBerakning.Show();

        WinSkattMain.Instance.IsOtherWindowOpen = true;
      }
    }

    /// <summary>
    /// Navigates to the form named by the sender unless it is already active, with no active form
    /// counting as 0. In period P4 the number is mapped to its P4 counterpart; the active-form
    /// check compares the number before that mapping.
    /// </summary>
    public void ShowForm(object sender, RoutedEventArgs e) {
      long FID = WinSkattMain.Instance.ExtractFormNoFromSender(sender);
      long currentFormId = (WinSkattMain.Instance.ActiveForm != null) ? WinSkattMain.Instance.ActiveForm.FormNo : 0;

      if(FID != currentFormId) {
        if(WinSkattMain.Instance.Period == "P4") {
          FID = ApplicationInfo.FormInfo.GetPeriodFormNo(FID, "P4");
        }

        // A first multiple number of 0 is replaced by 1; for example 3 opens instance 3, while 0
        // opens instance 1.
        long nr = WinSkattMain.Instance.FormModel.GetFirstMultNo(FID) == 0 ? 1 : WinSkattMain.Instance.FormModel.GetFirstMultNo(FID);
        WinSkattMain.Instance.ShowForm(FID, nr);
      }

      // Marked handled even when nothing changed, so the routed event does not travel further up
      // the element tree.
      e.Handled = true;
    }

    /// <summary>
    /// Always opens instance 1 of the form named by the sender.
    /// </summary>
    public void ShowDialog(object sender, RoutedEventArgs e) {
      long FID = WinSkattMain.Instance.ExtractFormNoFromSender(sender);
      WinSkattMain.Instance.ShowDialog(FID, 1);
      e.Handled = true;
    }

    #endregion // RibbonButtons

    /// <summary>
    /// Tree variant: compares against FormNo and always opens instance 1, without the P4 mapping or
    /// first-instance lookup that ShowForm applies, and leaves the event unhandled.
    /// </summary>
    public void TreeViewItem_ShowForm(object sender, RoutedEventArgs e) {
      long FID = WinSkattMain.Instance.ExtractFormNoFromSender(sender);

      if(FID != WinSkattMain.Instance.FormNo)
        WinSkattMain.Instance.ShowForm(FID, 1);

    }

    /// <summary>
    /// The item's Tag is the panel key; a sender that is not a TreeViewItem, or one with a null
    /// Tag, raises NullReferenceException.
    /// </summary>
    public void SetFocusOnPanel(object sender, RoutedEventArgs e) {
      TreeViewItem tvi = sender as TreeViewItem;
      WinSkattMain.Instance.SetFocusOnPanel(tvi.Tag.ToString());
    }

    /// <summary>
    /// Accepts a null e, in which case nothing is marked handled.
    /// </summary>
    private void OpenFormManager(object sender, RoutedEventArgs e) {
      WinSkattMain.Instance.CreateFormManager();
      if(e != null) {
        e.Handled = true;
      }
    }

    /// <summary>
    /// The open document must close first, and a refused close aborts. After a finished guide,
    /// unless it opened last year's file, forms are created by one of three paths (BPBF, SIE
    /// import, or base forms by declaration type and period), then optional forms from the
    /// checkboxes, then timers, managers, GUI and menus are rebuilt. A cancelled guide turns off
    /// expander persistence.
    /// </summary>
    private void OnGuideNyClick(object sender, RoutedEventArgs e) {
      if(!WinSkattMain.Instance.Close("", true, false, null)) {
        return;
      }

      // Read from the core before the guide runs and assigned back to WinSkattMain once it
      // finishes, so the guide's own work does not change the dirty state.
      bool wasDirty = CoreMain.MainCore.IsDirty;
      // Cleared before the guide; form 800 is shown at the end only if something during the guide
      // or form creation sets it again.
      WinSkattMain.Instance.showCHKSRU = false;
      _wgNy = new Guides.Ny.GuideNy((ActiproSoftware.Windows.Controls.Ribbon.RibbonWindow)this);
      WinSkattMain.Instance.ThemeManager.SetTheme(_wgNy);
      _wgNy.initGuide();
      //Behövs i samband med skilda versioner av deklarationerna.
      _wgNy.OkToLoadPageImportSie = false;

      _wgNy.ShowDialog();

      if(_wgNy.finished) {
        string year = _wgNy.tBoxInnevarandeRakenAr.Text;
        string orgnr = _wgNy.tBoxOrgnr.Text;

        // The returned string drives every period choice below: each branch uses its P4 form
        // numbers only when it equals "P4".
        string period = WinSkattMain.GetPeriod(year, orgnr, true);

        WinSkattMain.Instance.IsDirty = wasDirty;

        // A guide that opened last year's file skips all creation and rebuild steps below.
        if(!_wgNy.isOpenedLastYear) {
          WinSkattMain.Instance.updateExpander = true;
          _wgNy.SetFTGInfo();

          #region BPBF

          // BPBF: creates the main form and calls SetField with 182000906 (or 135000906) and 1, 1,
          // adds form 604, and deletes forms 216 and 183 (or 137 and 136) with their worksheet
          // tabs when present; P4 takes the first number of each pair.
          if(_wgNy.isBPBF) {
            if(period == "P4") {
              WinSkattMain.Instance.CreateForm(182, 1);
              WinSkattMain.Instance.CreateGUIForm(182, 0, 0, 1, -1);
              WinSkattMain.Instance.AnyForm.SetField(182000906, 1, 1);

              WinSkattMain.Instance.CreateForm(604, 1); //Lån
              WinSkattMain.Instance.CreateGUIForm(604, 0, 0, 1, -1); //Lån

              if(WinSkattMain.Instance.AnyForm.FormExist(216, 1)) {
                WinSkattMain.Instance.FormModel.DeleteForm(216, 1); //Ta bort K4BF
                WinSkattMain.Instance.DeleteTabItemToWorksheet(216, 1);
              }
              if(WinSkattMain.Instance.AnyForm.FormExist(183, 1)) {
                WinSkattMain.Instance.FormModel.DeleteForm(183, 1); //Ta bort N3PU
                WinSkattMain.Instance.DeleteTabItemToWorksheet(183, 1);
              }
            } else {
              WinSkattMain.Instance.CreateForm(135, 1);
              WinSkattMain.Instance.CreateGUIForm(135, 0, 0, 1, -1);
              WinSkattMain.Instance.AnyForm.SetField(135000906, 1, 1);

              WinSkattMain.Instance.CreateForm(604, 1); //Lån
              WinSkattMain.Instance.CreateGUIForm(604, 0, 0, 1, -1); //Lån


              if(WinSkattMain.Instance.AnyForm.FormExist(137, 1)) {
                WinSkattMain.Instance.FormModel.DeleteForm(137, 1); //Ta bort K4BF
                WinSkattMain.Instance.DeleteTabItemToWorksheet(137, 1);
              }
              if(WinSkattMain.Instance.AnyForm.FormExist(136, 1)) {
                WinSkattMain.Instance.FormModel.DeleteForm(136, 1); //Ta bort N3PU
                WinSkattMain.Instance.DeleteTabItemToWorksheet(136, 1);
              }
            }

            WinSkattMain.Instance.Period = period;
          } else {
            // SIE import runs when a row is selected and either account import data exists or
            // isFysiker and isDelagareEnskild are both true; Period is not assigned on this path.
            if((_wgNy.GuideSieImportSelectedRow != null && _wgNy.sieKontoImport != null) ||
              (_wgNy.GuideSieImportSelectedRow != null && _wgNy.isFysiker && _wgNy.isDelagareEnskild)) {
              WinSkattMain.Instance.SIE_FileImport(_wgNy);
            } else {
              // GetTypeOfDeclaration is called again for each test. P1 or isFysiker gives form 102
              // in any period; P2 to P4 each create one form with GUI plus companion forms without
              // GUI, using the P4 numbers when period is "P4". A type matching none creates no
              // base form.
              if(WinSkattMain.GetTypeOfDeclaration(WinSkattMain.Instance.BasInfo.PersonNo) == WinSkattMain.DeclarationType.P1 || _wgNy.isFysiker) {
                //FPU
                WinSkattMain.Instance.CreateForm(102, 1);
                WinSkattMain.Instance.CreateGUIForm(102, 0, 0, 1, -1);

              } else if(WinSkattMain.GetTypeOfDeclaration(WinSkattMain.Instance.BasInfo.PersonNo) == WinSkattMain.DeclarationType.P2) {
                if(period == "P4") {
                  WinSkattMain.Instance.CreateForm(182, 1);
                  WinSkattMain.Instance.CreateGUIForm(182, 0, 0, 1, -1);

                  WinSkattMain.Instance.CreateForm(216, 1);
                  WinSkattMain.Instance.CreateForm(183, 1);
                } else {
                  WinSkattMain.Instance.CreateForm(135, 1);
                  WinSkattMain.Instance.CreateGUIForm(135, 0, 0, 1, -1);

                  WinSkattMain.Instance.CreateForm(137, 1);
                  WinSkattMain.Instance.CreateForm(136, 1);
                }

              } else if(WinSkattMain.GetTypeOfDeclaration(WinSkattMain.Instance.BasInfo.PersonNo) == WinSkattMain.DeclarationType.P3) {
                if(period == "P4") {
                  WinSkattMain.Instance.CreateForm(214, 1);
                  WinSkattMain.Instance.CreateGUIForm(214, 0, 0, 1, -1);

                  WinSkattMain.Instance.CreateForm(212, 1);
                  WinSkattMain.Instance.CreateForm(194, 1);
                } else {
                  WinSkattMain.Instance.CreateForm(190, 1);
                  WinSkattMain.Instance.CreateGUIForm(190, 0, 0, 1, -1);

                  WinSkattMain.Instance.CreateForm(202, 1);
                  WinSkattMain.Instance.CreateForm(191, 1);
                }
              } else if(WinSkattMain.GetTypeOfDeclaration(WinSkattMain.Instance.BasInfo.PersonNo) == WinSkattMain.DeclarationType.P4) {
                if(period == "P4") {
                  WinSkattMain.Instance.CreateForm(217, 1);
                  WinSkattMain.Instance.CreateGUIForm(217, 0, 0, 1, -1);
                  WinSkattMain.Instance.CreateForm(218, 1);
                  WinSkattMain.Instance.CreateForm(219, 1);
                  WinSkattMain.Instance.CreateForm(221, 1);
                } else {
                  WinSkattMain.Instance.CreateForm(140, 1);
                  WinSkattMain.Instance.CreateGUIForm(140, 0, 0, 1, -1);
                  WinSkattMain.Instance.CreateForm(209, 1);
                  WinSkattMain.Instance.CreateForm(141, 1);
                  WinSkattMain.Instance.CreateForm(145, 1);
                }

              }
              WinSkattMain.Instance.Period = period;
            }

            // Optional forms from the checkboxes are created with the extra false argument and
            // each gets a GUI form; N3B, N4 and N7 choose their P4 numbers by period. These follow
            // whichever creation path ran above.
            if(_wgNy.cB_K7.IsChecked.Value) {
              WinSkattMain.Instance.CreateForm(115, 1, false);
              WinSkattMain.Instance.CreateGUIForm(115, 0, 0, 1, -1);
            }

            if(_wgNy.cB_K8.IsChecked.Value) {
              WinSkattMain.Instance.CreateForm(245, 1, false);
              WinSkattMain.Instance.CreateGUIForm(245, 0, 0, 1, -1);
            }

            if(_wgNy.cB_BAA.IsChecked.Value) {
              WinSkattMain.Instance.CreateForm(545, 1, false);
              WinSkattMain.Instance.CreateGUIForm(545, 0, 0, 1, -1);
            }

            if(_wgNy.cB_N3B.IsChecked.Value) {
              if(period == "P4") {
                WinSkattMain.Instance.CreateForm(241, 1, false);
                WinSkattMain.Instance.CreateGUIForm(241, 0, 0, 1, -1);
              } else {
                WinSkattMain.Instance.CreateForm(197, 1, false);
                WinSkattMain.Instance.CreateGUIForm(197, 0, 0, 1, -1);
              }
            }
            if(_wgNy.cB_N4.IsChecked.Value) {
              if(period == "P4") {
                WinSkattMain.Instance.CreateForm(242, 1, false);
                WinSkattMain.Instance.CreateGUIForm(242, 0, 0, 1, -1);
              } else {
                WinSkattMain.Instance.CreateForm(250, 1, false);
                WinSkattMain.Instance.CreateGUIForm(250, 0, 0, 1, -1);
              }
            }
            if(_wgNy.cB_N7.IsChecked.Value) {
              if(period == "P4") {
                WinSkattMain.Instance.CreateForm(222, 1, false);
                WinSkattMain.Instance.CreateGUIForm(222, 0, 0, 1, -1);
              } else {
                WinSkattMain.Instance.CreateForm(186, 1, false);
                WinSkattMain.Instance.CreateGUIForm(186, 0, 0, 1, -1);
              }
            }
          }

          #endregion

          // Ny tid vid skapandet av dokumentet
          WinSkattMain.Instance.NewInternTimer();
          WinSkattMain.Instance.NewExternTimer();
          // IsInFile is set and both managers reinitialized before InitApplicationGUI, the same
          // order Open uses after loading a file.
          CoreMain.MainCore.IsInFile = true;
          WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
          WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();

          WinSkattMain.Instance.InitApplicationGUI();
          WinSkattMain.Instance.InitApplicationMenu();
          WinSkattMain.Instance.SetApplicationMenu();

          if(WinSkattMain.Instance.showCHKSRU) {
            WinSkattMain.Instance.ShowForm(800, 1);
          } else {
            // After a SIE selection nothing is shown here; form 1 is shown only when neither a
            // selected row nor account import data exists.
            if(_wgNy.GuideSieImportSelectedRow == null && _wgNy.sieKontoImport == null) {
              WinSkattMain.Instance.ShowForm(1, 1);
            }
          }

          WinSkattMain.Instance.UpdateFootNoteText();
        }
      } else {
        // Cancelled guide: expander persistence is switched off, and when neither file name is set
        // the left bar is expanded again.
        WinSkattMain.Instance.updateExpander = false;
        if(WinSkattMain.Instance.FileName == "" && CoreSharedResources.ApplicationRoot.FileName == "") {
          nnbLeft.IsMinimized = false;
        }
      }
      // Checked because e may be null.
      if(e != null) {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Launches the system calculator through the shell.
    /// </summary>
    private void Calc(object sender, RoutedEventArgs e) {
      System.Diagnostics.Process.Start("calc.exe");
    }

    private void GuideInstallningar(object sender, RoutedEventArgs e) {
      WinSkattMain.Instance.GuideInstallningar(sender, e);
    }

    /// <summary>
    /// The sender is a ribbon Button or a Hyperlink whose Tag is either an action (Open, OpenPrev,
    /// OpenAdvanced) or a value name in the registry file list. Open and OpenPrev delegate to
    /// WinSkattMain.Open, OpenAdvanced runs the GuideOppna wizard, and a file-list entry is
    /// recreated directly; each route checks CanQuit first. On success navigation bars, managers,
    /// GUI, menus and status are rebuilt and form 1 is shown.
    /// </summary>
    private void Open(object sender, RoutedEventArgs e) {
      bool newOpen = false;
      bool previousDocument = false;
      string openAction = "";
      bool openSucceeded = false;
      // Captured up front so that a failed open can restore IsInFile and restart the timers at the
      // end.
      bool wasSavedToTaxcontrol = CoreMain.MainCore.IsInFile;

      TimeSpan minElapsedTime = TimeSpan.FromMilliseconds(500);
      // LastInvoked is stamped only when the method reaches its end. Example: last finish at
      // 10.000 s, a click at 10.400 s is dropped, one at 10.600 s proceeds.
      if(DateTime.Now - LastInvoked <= minElapsedTime)
        return;

      // Types are compared exactly with GetType, not with is.
      if(sender.GetType() == typeof(Hyperlink)) {
        Hyperlink hl = sender as Hyperlink;

        if(hl.Tag.ToString() == "Open" || hl.Tag.ToString() == "OpenPrev" || hl.Tag.ToString() == "OpenAdvanced") {
          openAction = hl.Tag.ToString();
        } else {
          // Any other Tag is a value name under the file-list key, and its value is the file path.
          string filenameRegistryKey = hl.Tag.ToString();

          ModifyRegistry modReg = new ModifyRegistry();
          modReg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filLista";
          string filepath = modReg.Read(filenameRegistryKey);

          // A missing file offers to remove the entry by writing null under that name; the file
          // list is refreshed whatever the answer, and the method returns.
          if(!File.Exists(filepath)) {
            string message = "Filen hittades ej. Vill du ta bort genvägen?";
            if(QuickMessage.Show(message, message, QuickMessage.Type.YESNOCANCEL, QuickMessage.Image.Warning, false) == QuickMessage.ReturnValue.Yes) {
              modReg.Write(filenameRegistryKey, null);
            }
            WinSkattMain.Instance.SetFileList();
            return;
          } else {
            // Reopening the file already loaded is refused; the test is exact string equality on
            // the path.
            if(WinSkattMain.Instance.FileName == filepath) {
              string message = "Filen är redan öppnad.";
              QuickMessage.Show(message, message, QuickMessage.Type.OK, QuickMessage.Image.Warning, false);
              return;
            }
          }

          openAction = filepath.Trim();
        }
      } else if(sender.GetType() == typeof(ActiproSoftware.Windows.Controls.Ribbon.Controls.Button)) {
        ActiproSoftware.Windows.Controls.Ribbon.Controls.Button ctrl = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
        openAction = ((FrameworkElement)ctrl).Tag.ToString().Trim();
      }

      if(openAction == "Open") {
        if(!WinSkattMain.Instance.CanQuit()) {
          return;
        }
        newOpen = true;
        openSucceeded = true;
        openSucceeded = WinSkattMain.Instance.Open(sender, e);

      } else if(openAction == "OpenPrev") {
        if(!WinSkattMain.Instance.CanQuit()) {
          return;
        }
        newOpen = false;
        openSucceeded = true;
        openSucceeded = WinSkattMain.Instance.Open(sender, e);

      } else if(openAction == "OpenAdvanced") {
        // OpenAdvanced only records newOpen here; CanQuit and the guide follow below.
        newOpen = true;

      } else {
        previousDocument = true;
      }

      if(previousDocument == false && openAction == "OpenAdvanced") {
        if(!WinSkattMain.Instance.CanQuit()) {
          return;
        }

        // The guide receives two folder keys, a settings key and two extensions, .sk3 for the Inne
        // side and .dek3 for the Fore side. A non-zero ReCreateDocument result counts as success;
        // a cancelled guide or empty path leaves openSucceeded false.
        wgOppna = new Guides.Oppna.GuideOppna();
        wgOppna.Icon = new BitmapImage(new Uri("pack://application:,,,/FenraRex.ico", UriKind.RelativeOrAbsolute));
        ActiproSoftware.Windows.Themes.ThemeManager.SetTheme(wgOppna, _selectedTheme);
        wgOppna.regKeyInne = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
        wgOppna.regKeyFore = "Software\\BL\\BL Skatt\\BL Skatt tax 2013\\mappar\\data";
        wgOppna.regKeySettings = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";

        wgOppna.extensionInne = ".sk3";
        wgOppna.extensionFore = ".dek3";
        wgOppna.ShowPrevious(true);
        wgOppna.InitGuide(newOpen, e);
        if(wgOppna.oppna && wgOppna.openPath != "") {
          if(WinSkattMain.Instance.ReCreateDocument(wgOppna.openPath, true) != 0) {
            openSucceeded = true;
          } else {
            openSucceeded = false;
          }
        }
      } else if(previousDocument == true) {
        if(!WinSkattMain.Instance.CanQuit()) {
          return;
        }

        // A file-list path is recreated directly; a non-zero return means success.
        if(WinSkattMain.Instance.ReCreateDocument(openAction, true) != 0) {
          openSucceeded = true;
        } else {
          openSucceeded = false;
        }
      }

      // Hides two panels, shows the right bar minimized, and minimizes the left bar only when the
      // saved expander state reads "0"; any other value leaves it expanded.
      if(openSucceeded) {
        nnpArbetsgang.Visibility = Visibility.Collapsed;
        nnpShortCut.Visibility = Visibility.Collapsed;
        nnbRight.Visibility = Visibility.Visible;
        nnbRight.IsMinimized = true;

        ModifyRegistry mrInst = WinSkattMain.Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");
        nnbLeft.IsMinimized = (mrInst.Read("snabbStartExpanded") == "0" ? true : false);

        WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
        WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();
        WinSkattMain.Instance.StatusInitialized(null, null);
        WinSkattMain.Instance.UpdateGUI(0, 0);

        WinSkattMain.Instance.InitApplicationGUI();
        WinSkattMain.Instance.InitApplicationMenu();
        WinSkattMain.Instance.SetApplicationMenu();

        WinSkattMain.Instance.LoadSruIndelning(string.Empty);

        CoreBotManager.CoreBotManager.SilentInstance.SetupSilent(CoreMain.MainCore.Instance.GetRegistryForSkickaKrashfil());

        WinSkattMain.Instance.updateExpander = true;
        WinSkattMain.Instance.IsDirty = false;
        WinSkattMain.Instance.RecreateFilePostProcessing(false, null, null, null, null);

        WinSkattMain.Instance.ShowStatusDialog(StatusChangeDialog.TypeOfStatus.Oppna);
        // When form 3 exists, template form 3000 is created and pre-processed; the direct cast
        // throws InvalidCastException if another type comes back.
        if(WinSkattMain.Instance.AnyForm.FormExist(3, 1)) {
          var worksheet = (CommonWinSkattFunctions.WinSkattGeneralFormWorksheet)WinSkattMain.Instance.CreateTemplateForm(3000, 1);
          worksheet.FarPreProcessForm();
        }
        WinSkattMain.Instance.ShowForm(1, 1);
      } else if(wasSavedToTaxcontrol) {
        // Starta timern igen eftersom timern stängs av i Close-satsen när man ska öppna med hjälp av guiden
        WinSkattMain.Instance.NewInternTimer();
        WinSkattMain.Instance.NewExternTimer();
        CoreMain.MainCore.IsInFile = true;
      }

      LastInvoked = DateTime.Now;
    }

    /// <summary>
    /// SIE import is refused if form 203 or 213 exists at instance 1, or form 604 at its first
    /// instance; otherwise the call is delegated unchanged.
    /// </summary>
    private void OnGuideSIEClick(object sender, RoutedEventArgs e) {
      if(WinSkattMain.Instance.AnyForm.FormExist(203, 1) ||
        WinSkattMain.Instance.AnyForm.FormExist(213, 1) ||
        WinSkattMain.Instance.AnyForm.FormExist(604, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(604))) {
        QuickMessage.Show("SIE-import är inte tillåtet i denna deklaration.", "SIE", QuickMessage.Type.OK, QuickMessage.Image.Error, false);
        return;
      }

      WinSkattMain.Instance.OnGuideSIEClick(sender, e);
    }

    /// <summary>
    /// Loads a backup file into the current document, then restores FileName to the path held
    /// before the load, so the window keeps the original file name. Menus are reset and rebuilt,
    /// the dirty flag cleared and managers reinitialized whatever the result; form 1 is shown only
    /// when ReCreateDocument returned non-zero.
    /// </summary>
    public static void RecoverCopy(string fileName) {
      string tmpBackupSource = WinSkattMain.Instance.FileName;
      long retVal = WinSkattMain.Instance.ReCreateDocument(fileName, false);
      WinSkattMain.Instance.FileName = tmpBackupSource;

      WinSkattMain.Instance.ResetMenu();
      WinSkattMain.Instance.InitApplicationMenu();
      WinSkattMain.Instance.SetApplicationMenu();
      WinSkattMain.Instance.IsDirty = false;
      WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
      WinSkattWarningManager.WinSkattWarningManager.Instance.ReInitialize();

      if(retVal != 0)
        WinSkattMain.Instance.ShowForm(1, 1);
    }

    /// <summary>
    /// Returns early when ShowDeklarationControl returns true; otherwise shows the Klar status
    /// dialog and closes. Only a completed close disables expander persistence and expands the left
    /// bar.
    /// </summary>
    public void Close(object sender, RoutedEventArgs e) {
      if(WinSkattMain.Instance.ShowDeklarationControl(false, false, true))
        return;

      WinSkattMain.Instance.ShowStatusDialog(StatusChangeDialog.TypeOfStatus.Klar);

      bool avslutad = WinSkattMain.Instance.Close("", true, false, null);
      if(avslutad) {
        WinSkattMain.Instance.updateExpander = false;
        nnbLeft.IsMinimized = false;
      }
    }

    /// <summary>
    /// Runs the removal guide as a modal dialog themed with _selectedTheme.
    /// </summary>
    public void Remove(object sender, RoutedEventArgs e) {
      var dlgRemove = new Guides.TaBort.GuideTaBort();
      ActiproSoftware.Windows.Themes.ThemeManager.SetTheme(dlgRemove, _selectedTheme);
      dlgRemove.ShowDialog();

      e.Handled = true;
    }

    /// <summary>
    /// The combo box selection is not read here, so _selectedTheme must already hold the new choice
    /// when this runs; the theme is applied to the whole window.
    /// </summary>
    private void OnThemeComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e) {
      ActiproSoftware.Windows.Themes.ThemeManager.SetTheme(this, _selectedTheme);
      e.Handled = true;
    }

    /// <summary>
    /// Passes false as the third argument.
    /// </summary>
    private void Save(object sender, RoutedEventArgs e) {
      WinSkattMain.Instance.Save(sender, e, false);
    }

    private void NewRakenskapsarClicked(object sender, RoutedEventArgs e) {
    }

    /// <summary>
    /// An empty string from the backup call skips recovery; otherwise the user must confirm
    /// replacing the open file before RecoverCopy loads the backup.
    /// </summary>
    private void InternExternBackup(object sender, RoutedEventArgs e) {
      string retVal = WinSkattMain.Instance.InternExternBackup();
      if(retVal.Length != 0) {
        if(QuickMessage.Show(
          "Din nu öppnade fil kommer att ersättas av en säkerhetskopia. Vill du fortsätta?",
          "Säkerhetskopiering", QuickMessage.Type.YESNO, QuickMessage.Image.Info, false) == QuickMessage.ReturnValue.Yes) {
          RecoverCopy(retVal);
        }
      }
    }

    private void USBBackup(object sender, RoutedEventArgs e) {
      WinSkattMain.Instance.BackupToUSB(sender, e);
    }
  }
}
