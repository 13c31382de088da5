/*
 * Resets the main application between documents, builds the ribbon and navigation state, and
 * creates declaration forms with their parent forms, links and default values. Reset clears the
 * form model, dialogs, menus and application data, then calls ResetGUI, updates the recent-file
 * list through SetFileList and sets Period back to "P4". CreateForm either returns an existing
 * form or creates one through the base class. It then runs InitializeNewlyCreatedForm, which may
 * call CreateForm again for each parent form. After that it sets context-button states and
 * registry-driven field defaults for ordinary forms. The shared state all these steps read or
 * write is the declaration type in AppData, the Period string, and the FormModel/AnyForm pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using ActiproSoftware.Windows.Controls.Ribbon;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Navigation;
using CoreMain;
using WinSkatt;
using WinSkattEventManager;
using System.Windows.Threading;
using System.Windows.Documents;
using System.IO;
using System.Xml.Serialization;
using CoreInfo;
using System.Data;
using CoreMainForm;
using CoreTableModel;
using SkatteberakningMain;
using ActiproSoftware.Windows.Controls;
using System.Windows.Controls.Primitives;
using WinSkattDialogs;
using CoreFileSerializer;
using CoreSharedResources;
using CoreFormModel;
using CommonWinSkattFunctions;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using WinSkattInfo;
using CoreUtilities;
using CoreCommonTypes;
using FormInformation;
using CoreConversionManager;
using CoreFormMode;
using DocumentSettings;
using System.Runtime.Serialization.Formatters.Binary;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        #region Update User Interface

        /// <summary>
        /// When the licence check says no more files may be created, disables the ribbon "new"
        /// button and puts the reason in its tooltip; when creation is still allowed nothing is
        /// changed, so the button keeps whatever state it already has.
        /// </summary>
        public void UpdateLimitedVersionUI()
        {
            const int limit = 0;

            if (!Instance.CanCreateNewLimitedVersion())
            {
                // The limit constant is only inserted into the message text; the decision itself
                // comes from CanCreateNewLimitedVersion.
                string text = "Du har redan sparat det maximala antalet företag som din licens tillåter, dvs. " + limit + " st. Du kan därför inte skapa nya filer.";
                WinSkattMainWindow _mainWindow = this.MainWindow as WinSkattMainWindow;

                _mainWindow.rbNy.IsEnabled = false;
                _mainWindow.rbNy.ToolTip = text;

                // Clears the ribbon screen tip parts so that only the plain ToolTip text set above
                // is left on the button.
                _mainWindow.rbNy.ScreenTipHeader = null;
                _mainWindow.rbNy.ScreenTipFooter = null;
                _mainWindow.rbNy.ScreenTipDescription = null;

                // WPF does not show tooltips on disabled elements by default, so this is needed
                // for the explanation to appear on the greyed-out button.
                ToolTipService.SetShowOnDisabled(_mainWindow.rbNy, true);
            }
        }

        /// <summary>
        /// Takes the first element of the open list as document info and lets TryOpenLimitedVersion
        /// decide from its person number whether the file may be opened.
        /// </summary>
        public override bool CanBeOpened(System.Collections.Generic.List<object> openList)
        {
            BasInfo docInfo = openList[0] as BasInfo;
            String personNr = docInfo.PersonNo;

            return TryOpenLimitedVersion(personNr);
        }




        #endregion Update User Interface

        /// <summary>
        /// Deserializes a xml file (template).
        /// </summary>
        public static CoreFormModel.FormModel Deserialize(string filename)
        {
            //Creates a file view.
            FormModel newFormModelTemp = null;
            // Declared outside the try block so the finally block can close the stream whether or
            // not deserialization succeeded.
            Stream streamReader = null;
            //Try to deserialize the file.
            try
            {
                // FileMode.Open throws when the file does not exist; that exception lands in the
                // catch below and the method returns null.
                streamReader = File.Open(filename, FileMode.Open);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CoreFormModel.FormModel));
                newFormModelTemp = (CoreFormModel.FormModel)xmlSerializer.Deserialize(streamReader);
            }
            catch (Exception e)
            {
                // Every failure, whether opening the file or parsing the XML, is only reported in
                // a message box and is not rethrown.
                MessageBox.Show("The application failed to retrieve the inventory - " +
                e.Message);
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }
            // Returns null when any step failed, so callers must check the result before using it.
            return newFormModelTemp;
        }

        /// <summary>
        /// Returns the application to an empty state. Each step drops some part of the current
        /// document: history, active form, dialogs, model, company list, app data and GUI. If a
        /// file was open it is recorded in the recent-file list. When isNewDocument is true the
        /// start view is also shown again.
        /// </summary>
        public void Reset(bool isNewDocument)
        {
            Forms.P_BILAGEHANTERARE.Reset(); // Clears the history.
            ActiveForm = null;

            // Form, page and multiple numbers all go back to zero so no later lookup points into
            // the discarded document.
            FormNo = 0;
            PageNo = 0;
            MultNo = 0;

            // Dropping the last loaded worksheet keeps later worksheet code from reaching a form
            // of the old document.
            WorksheetInit.GeneralFunctions.LastFormOnLoaded = null;


            // Worksheet tabs are removed before the model is reset, while the forms they show
            // still exist.
            DeleteTabItemsToWorksheet();
            // The tax calculation dialog is a singleton, so it is closed explicitly and its open
            // flag cleared to keep the two in step.
            if (SkatteberakningDialogOpen)
            {
                Skatteberakning.Instance.Close();
                SkatteberakningDialogOpen = false;
            }

            if (SkatteBerakning != null)
            {
                SkatteBerakning = null;
            }
            CloseAllDialogs();

            WinSkattDialogs.Specifikation.Depa = string.Empty;

            //Reset the model.
            ResetModel();   // Reset all the forms in memory that are displayed.
            // A new settings object replaces the old one, so settings from the previous document
            // do not carry over.
            DocSettings = new WinSkattDocSettings();
            FormModel.ResetModel(); // Reset template.
            AnyForm = null;

            // The active company and the company list are both cleared; leaving either would let
            // the new document see the old companies.
            ActiveForetagFAAB = null;
            ForetagListFAAB.Clear();

            GuideFaab = null;
            // Passing null rebuilds the menu choices for this feature with nothing selected.
            WinSkatt.WinSkattMainWindow.InitFaabMenuChoices(null);

            // Reset the application data.
            ((WinSkattAppData)AppData).ResetAppData();

            // The status handler is called directly with null sender and arguments to put the
            // status display back in its starting state.
            StatusInitialized(null, null);

            WinSkattEventManager.WinSkattEventManager.Instance.Initialize();
            // ResetGUI rebuilds the menus and clears the window texts before the recent-file links
            // are refreshed below.
            ResetGUI();
            // A non-empty FileName means a document was open; its name is written to the
            // recent-file registry key and the links are rebuilt before the name is cleared.
            if (FileName.Length != 0)
            {
                ModifyRegistry reg = new ModifyRegistry();
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filLista";
                reg.SetFileName(FileName);

                SetFileList();

                // Clearing the name afterwards keeps a later Reset from recording the same file
                // again.
                FileName = "";
            }
            InitApplicationTables();

            // Period is set after InitApplicationTables and is read by CreateForm to pick between
            // the two main-form numbers of each declaration type.
            Period = "P4";

            // Only a new document gets the start browser page, the scale slider hidden and the
            // title cleared; other callers keep those as they are.
            if (isNewDocument)
            {                
                Instance.ShowScaleSlider(false);                
                Instance.InitWebBrowser("http://online.taxservice.example/besk2013"); 

                Instance.UpdateApplicationTitle("");// Clears the display name.
            } 

            // Forces a collection so the memory of the discarded document is released at once.
            GC.Collect();
        }

        /// <summary>
        /// Empties the menu form list and each form-group list that has been created. The lists are
        /// cleared but not replaced, so the same objects are used when InitApplicationMenu rebuilds
        /// the menu.
        /// </summary>
        public void ResetMenu()
        {
            ListBilagorInMenues.Clear();

            #region Clears All Arrays

            // Each list is checked for null because it may not exist yet, for example on the first
            // reset before any menu was built.
            if (_arrayAvskrivningsbilagor != null)
            {
                _arrayAvskrivningsbilagor.Clear();
            }
            if (_arrayBerakningsbilagor != null)
            {
                _arrayBerakningsbilagor.Clear();
            }
            if (_arrayForberedandeDeklaration != null)
            {
                _arrayForberedandeDeklaration.Clear();
            }
            if (_arrayHuvudblanketter != null)
            {
                _arrayHuvudblanketter.Clear();
            }
            if (_arrayKapital != null)
            {
                _arrayKapital.Clear();
            }
            if (_arrayNaringsverksamhet != null)
            {
                _arrayNaringsverksamhet.Clear();
            }
            if (_arrayTjanst != null)
            {
                _arrayTjanst.Clear();
            }
            if (_arrayOvriga != null)
            {
                _arrayOvriga.Clear();
            }
            if (_arrayPreliminar != null)
            {
                _arrayPreliminar.Clear();
            }
            if (_arrayFaabSimulering != null)
            {
                _arrayFaabSimulering.Clear();
            }

            #endregion Clears All Arrays
        }

        /// <summary>
        /// Rebuilds the ribbon menus and puts the window's texts, navigation bars, group presenter
        /// and status button back to their start values. The clear, init and set calls for the menu
        /// run in that order so the rebuild starts from empty lists, the same sequence
        /// CheckMainForm uses.
        /// </summary>
        public void ResetGUI()
        {
            ResetMenu();
            InitApplicationMenu();
            SetApplicationMenu();

            ShowScaleSlider(false);

            // Each FindName result is cast with as and used without a check, so every named
            // element must exist in the main window.
            TextBlock txtBlock = this.MainWindow.FindName("companyNameAndRakenArText") as TextBlock;            
            txtBlock.Text = "";
            txtBlock = this.MainWindow.FindName("bokslutbasmallText") as TextBlock;            
            txtBlock.Text = "";
            txtBlock = this.MainWindow.FindName("arsredovisningbasmallText") as TextBlock;            
            txtBlock.Text = "";
            txtBlock = this.MainWindow.FindName("SB_Output") as TextBlock;            
            txtBlock.Text = "";

            // Passing false switches the application-button controls to their no-document state.
            SetAppButtonControls(false);

            // Reads the user settings key to restore the quick-start bar's collapsed or expanded
            // state.
            ModifyRegistry reg = GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");

            NavigationBar leftBar = this.MainWindow.FindName("nnbLeft") as NavigationBar;
            // A stored "0" minimises the left bar; any other value, including a missing one,
            // leaves it expanded.
            leftBar.IsMinimized = reg.Read("snabbStartExpanded") == "0" ? true : false;
            leftBar.SelectedIndex = 0;            
            leftBar.Title = "Snabbstart";
            NavigationBar rightBar = this.MainWindow.FindName("nnbRight") as NavigationBar;
            // The right navigation bar is hidden rather than collapsed, so it keeps its layout
            // space.
            rightBar.Visibility = Visibility.Hidden;

            ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.GroupPresenter groupPresenter = this.MainWindow.FindName("GroupPresenter") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.GroupPresenter;
            groupPresenter.Visibility = System.Windows.Visibility.Hidden;

            PopupButton statusPopupButton = this.MainWindow.FindName("rpbStatusPopupButton") as PopupButton;
            // The italic label marks the status button as not yet chosen for the new document.
            statusPopupButton.FontStyle = FontStyles.Italic;
            statusPopupButton.Label = "Ändra här...   ";
        }

        /// <summary>
        /// Compacts the four recent-file registry values so the names that are set come first,
        /// writes them back, and then shows each one in the matching start-page hyperlink. Example:
        /// stored values "a", "", "c" and missing become "a", "c", null, null, so links 1 and 2
        /// show the names and links 3 and 4 are disabled.
        /// </summary>
        public void SetFileList()
        {
            List<string> arrayNames = new List<string>();
            arrayNames.Add("filnamn1");
            arrayNames.Add("filnamn2");
            arrayNames.Add("filnamn3");
            arrayNames.Add("filnamn4");

            List<Hyperlink> arrayHyperlink = new List<Hyperlink>();

            arrayHyperlink.Add(this.MainWindow.FindName("_1") as Hyperlink);
            arrayHyperlink.Add(this.MainWindow.FindName("_2") as Hyperlink);
            arrayHyperlink.Add(this.MainWindow.FindName("_3") as Hyperlink);
            arrayHyperlink.Add(this.MainWindow.FindName("_4") as Hyperlink);

            List<string> arrayFileNames = new List<string>();
            ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filLista";
            // Only non-empty names are kept, so the gaps between stored names are removed.
            for (int i = 0; i < arrayNames.Count; i++)
            {
                string fileName = reg.Read(arrayNames[i]);
                if ((fileName != null) && (fileName.Length > 0))
                {
                    arrayFileNames.Add(fileName);
                }
            }

            // Pads the list with nulls up to four entries, so the write loop below has a value for
            // every registry name.
            while (arrayNames.Count != arrayFileNames.Count)
            {
                arrayFileNames.Add(null);
            }

            // Writing the compacted list back makes the registry order match the order the links
            // will show.
            for (int i = 0; i < arrayNames.Count; i++)
            {
                reg.Write(arrayNames[i], arrayFileNames[i]);
            }

            // The values are read back from the registry rather than taken from the list, so the
            // links show what was actually stored.
            for (int i = 0; i < arrayNames.Count; i++)
            {
                string fileName = reg.Read(arrayNames[i]);
                if ((fileName != null) && (fileName.Length > 0))
                {
                    arrayHyperlink[i].Inlines.Clear();
                    arrayHyperlink[i].Inlines.Add(new Run(Path.GetFileName(fileName)));
                    // The Tag holds the registry value name, not the path, so a click handler can
                    // look up the file by that name.
                    arrayHyperlink[i].Tag = arrayNames[i];       
                    arrayHyperlink[i].Focusable = true;
                    arrayHyperlink[i].IsEnabled = true;
                    arrayHyperlink[i].ToolTip = fileName;
                }
                else
                {
                    // Empty slots are cleared and disabled so an old name from an earlier call is
                    // not left on the link.
                    arrayHyperlink[i].Inlines.Clear();
                    arrayHyperlink[i].Focusable = false;
                    arrayHyperlink[i].IsEnabled = false;
                    arrayHyperlink[i].ToolTip = null;
                }
            }

            // The lists are local, so clearing them only drops references before the method
            // returns.
            arrayNames.Clear();
            arrayHyperlink.Clear();
            arrayFileNames.Clear();
        }

        /// <summary>
        /// Finds the selected tab and, if its name is "form" in any letter case, updates its
        /// empty-content message and moves focus to the forms panel. Only the first matching tab is
        /// handled.
        /// </summary>
        public void OnSelectionChanged(TabControl aTabControl, SelectionChangedEventArgs e)
        {
            foreach (TabItem tabItem in aTabControl.Items)
            {
                // Both sides are upper-cased, so the name match ignores case.
                if ((tabItem.IsSelected) && (tabItem.Name.ToUpper() == "FORM".ToUpper()))
                {
                    base.UpdateNothingAddedMessageOnTab(tabItem);   // Update the status message.
                    SetFocusOnPanel("rtBlanketter");
                    break;
                }
            }
        }

        #region Create Form

        /// <summary>
        /// Convenience overload that always creates any parent forms as well.
        /// </summary>
        public CoreFormModel.Form CreateForm(long formNo, long multNo)
        {
            return CreateForm(formNo, multNo, true);
        }

        /// <summary>
        /// Returns the form with this number and multiple number, creating it first if it does not
        /// exist yet. A new form gets the next internal enclosure number in its series. It then
        /// goes through InitializeNewlyCreatedForm, which may create its parent forms by calling
        /// back into this method. For ordinary forms it also gets context-button states and default
        /// field values.
        /// </summary>
        public override CoreFormModel.Form CreateForm(long formNo, long multNo, bool createParents)
        {
            CoreFormModel.Form newForm = null;

            //Checks if it is the main form.
            if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(formNo))
            {
                //Sets the new type of declaration = sets to main form no.
                if (((WinSkattAppData)AppData).TypeOfDeclaration != 0)
                {
                    // Declaration types 2 to 4 each have two main-form numbers chosen by Period;
                    // for example type 3 with Period "P4" looks up form 214, and any other period
                    // looks up form 190. Type 1 always uses 102. These numbers match the ones
                    // CheckMainForm maps to each type.
                    switch (((WinSkattAppData)AppData).TypeOfDeclaration)
                    {
                        //If new form is private pension. = sets to main form no.
                        case 1:
                             {
                                 newForm = base.FormModel.GetForm(102, multNo);
                                 break;
                             }
                        //If new form is not aktiebolag. = sets to main form no.
                        case 2:
                             {
                                 if (Period == "P4")
                                 {
                                     newForm = base.FormModel.GetForm(182, multNo);
                                 }
                                 else
                                 {
                                     newForm = base.FormModel.GetForm(135, multNo);
                                 }
                                 break;
                             }
                        //If new form is aktiebolag. = sets to main form no.    
                        case 3:
                            {
                                if (Period == "P4")
                                {
                                    newForm = base.FormModel.GetForm(214, multNo);
                                }
                                else
                                {
                                    newForm = base.FormModel.GetForm(190, multNo);
                                }
                                break;
                            }
                        //If new form is enskilt näringsidkare.
                        case 4:
                            {
                                if (Period == "P4")
                                {
                                    newForm = base.FormModel.GetForm(217, multNo);
                                }
                                else
                                {
                                    newForm = base.FormModel.GetForm(140, multNo);
                                }
                                break;
                            }
                    }
                }
            }


            // The main branch: a form that is not yet in the model is created, and one that is
            // already there is simply returned at the end.
            if (base.FormModel.GetForm(formNo, multNo) == null)
            {
                // The same series value is read twice, once cast to the series enum for the FORMS
                // check below and once as a raw number for the base creation call.
                FormInformation.FormInfo.Serie serieTypeToCreate = (FormInformation.FormInfo.Serie)(int)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
                long serieToCreate = CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);

                // Enclosure numbers grow per series; if the last one in this series is 3, the new
                // form gets 4.
                long enclNoInternToCreate = base.FormModel.GetLastEnclNoInternal(serieToCreate) + 1;
                // -1 is passed as the destination enclosure number, and the form name is left
                // empty here.
                long desintationEnclNoInternal = -1;
                long formModelType = base.FormModel.Type;

                string formName = "";

                newForm = base.CreateForm(formNo, multNo, enclNoInternToCreate, desintationEnclNoInternal, formName, serieToCreate, formModelType);

                // Runs after the base creation so the form can already be found in the model while
                // its parents and links are set up.
                InitializeNewlyCreatedForm(formNo, multNo, createParents);
                                
                //Adds the context button for the possible hämta värden från bilaga.
                if (serieTypeToCreate == FormInformation.FormInfo.Serie.FORMS)
                {
                    // Context-button states and registry defaults apply only to forms of the FORMS
                    // series.
                    SetContextButtonDefaultStatus(formNo, multNo);
                    SetDefualtValuesInFields(formNo, multNo);
                }
                // Set the timers if the form has beeen modified.
                SetInitialTimersIfDirty();
            }
            else
            {
                // An existing form is returned unchanged, with none of the set-up steps above.
                newForm = base.FormModel.GetForm(formNo, multNo);
            }

            return newForm;
        }

        /// <summary>
        /// Records the default checked state of the "fetch values from enclosure" popup items for
        /// forms that have them. Each entry is passed as an array of form number, multiple number,
        /// button name, item index as a long, and state.
        /// </summary>
        public void SetContextButtonDefaultStatus(long formNo, long multNo)
        {
            FormInformation.FormInfo.Serie serieTypeToCreate = (FormInformation.FormInfo.Serie)(int)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
            if (serieTypeToCreate == FormInformation.FormInfo.Serie.FORMS)
            {
                switch ((int)formNo)
                {
                    // Form 265 takes items 1 to 4 from user settings; a stored "1" means checked
                    // and any other value, including missing, means unchecked.
                    case 265:
                        {
                            ModifyRegistry reg = GetRegistry();

                            bool isSelected = false;
                            if (reg.Read("cbautomcalculatetax") == "1")
                            {
                                isSelected = true;
                            }
                            Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", 1L, isSelected };

                            isSelected = false;
                            if (reg.Read("cbtomformogenhet") == "1")
                            {
                                isSelected = true;
                            }
                            Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", 2L, isSelected };

                            isSelected = false;
                            if (reg.Read("cbuseaktielist") == "1")
                            {
                                isSelected = true;
                            }
                            Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", 3L, isSelected };

                            isSelected = false;
                            if (reg.Read("cbgetaktieutdelning") == "1")
                            {
                                isSelected = true;
                            }
                            // The fourth item is stored inverted: a registry "1" gives false and
                            // anything else gives true.
                            Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", 4L, !isSelected };

                            break;
                        }
                    // Forms 850 and 865 share one rule that always checks item 3, without reading
                    // any settings.
                    case 850:
                    case 865:
                        {
                            Instance.AppData.AddContextPopupButtonStatus = new object[] { formNo, multNo, "rbHamtaVardenFranBilaga", 3L, true };
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills yes/no checkbox pairs on some forms from user settings. For each pair, a "ja"
        /// setting of "1" puts "X" in the first field, otherwise a "nej" setting of "1" puts "X" in
        /// the second, and otherwise both are blanked. The fields are written through AnyForm with
        /// the given multiple number, so the form must already exist.
        /// </summary>
        public void SetDefualtValuesInFields(long formNo, long multNo)
        {
            FormInformation.FormInfo.Serie serieTypeToCreate = (FormInformation.FormInfo.Serie)(int)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
            ModifyRegistry reg = GetRegistry();

            if (serieTypeToCreate == FormInformation.FormInfo.Serie.FORMS)
            {
                switch ((int)formNo)
                {
                    case 202:
                        {
                            // The "ja" test comes first, so when both settings are "1" the first
                            // field wins; for example "1" and "1" gives "X" and "".
                            if (reg.Read("cbannualja") == "1")
                            {
                                this.AnyForm.SetField(202000070, "X", multNo);
                                this.AnyForm.SetField(202000071, "", multNo);
                            }
                            else if (reg.Read("cbannualnej") == "1")
                            {
                                this.AnyForm.SetField(202000070, "", multNo);
                                this.AnyForm.SetField(202000071, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(202000070, "", multNo);
                                this.AnyForm.SetField(202000071, "", multNo);
                            }
                                
                            if (reg.Read("cbannual2ja") == "1")
                            {
                                this.AnyForm.SetField(202000080, "X", multNo);
                                this.AnyForm.SetField(202000081, "", multNo);
                            }
                            else if (reg.Read("cbannual2nej") == "1")
                            {
                                this.AnyForm.SetField(202000080, "", multNo);
                                this.AnyForm.SetField(202000081, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(202000080, "", multNo);
                                this.AnyForm.SetField(202000081, "", multNo);
                            }
                                
                            break;
                        }
                    case 212:
                        {
                            if (reg.Read("cbannualja") == "1")
                            {
                                this.AnyForm.SetField(212000070, "X", multNo);
                                this.AnyForm.SetField(212000071, "", multNo);
                            }
                            else if (reg.Read("cbannualnej") == "1")
                            {
                                this.AnyForm.SetField(212000070, "", multNo);
                                this.AnyForm.SetField(212000071, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(212000070, "", multNo);
                                this.AnyForm.SetField(212000071, "", multNo);
                            }

                            if (reg.Read("cbannual2ja") == "1")
                            {
                                this.AnyForm.SetField(212000080, "X", multNo);
                                this.AnyForm.SetField(212000081, "", multNo);
                            }
                            else if (reg.Read("cbannual2nej") == "1")
                            {
                                this.AnyForm.SetField(212000080, "", multNo);
                                this.AnyForm.SetField(212000081, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(212000080, "", multNo);
                                this.AnyForm.SetField(212000081, "", multNo);
                            }

                            break;
                        }
                    // Form 187 has only the first pair; the second settings pair is not read for
                    // it.
                    case 187:
                        {
                            if (reg.Read("cbannualja") == "1")
                            {
                                this.AnyForm.SetField(187000130, "X", multNo);
                                this.AnyForm.SetField(187000131, "", multNo);
                            }
                            else if (reg.Read("cbannualnej") == "1")
                            {
                                this.AnyForm.SetField(187000130, "", multNo);
                                this.AnyForm.SetField(187000131, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(187000130, "", multNo);
                                this.AnyForm.SetField(187000131, "", multNo);
                            }

                            break;
                        }
                    case 209:
                        {
                            if (reg.Read("cbannualja") == "1")
                            {
                                this.AnyForm.SetField(209000080, "X", multNo);
                                this.AnyForm.SetField(209000081, "", multNo);
                            }
                            else if (reg.Read("cbannualnej") == "1")
                            {
                                this.AnyForm.SetField(209000080, "", multNo);
                                this.AnyForm.SetField(209000081, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(209000080, "", multNo);
                                this.AnyForm.SetField(209000081, "", multNo);
                            }

                            if (reg.Read("cbannual2ja") == "1")
                            {
                                this.AnyForm.SetField(209000090, "X", multNo);
                                this.AnyForm.SetField(209000091, "", multNo);
                            }
                            else if (reg.Read("cbannual2nej") == "1")
                            {
                                this.AnyForm.SetField(209000090, "", multNo);
                                this.AnyForm.SetField(209000091, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(209000090, "", multNo);
                                this.AnyForm.SetField(209000091, "", multNo);
                            }

                            break;
                        }
                    case 137:
                        {
                            if (reg.Read("cbannualja") == "1")
                            {
                                this.AnyForm.SetField(137000130, "X", multNo);
                                this.AnyForm.SetField(137000131, "", multNo);
                            }
                            else if (reg.Read("cbannualnej") == "1")
                            {
                                this.AnyForm.SetField(137000130, "", multNo);
                                this.AnyForm.SetField(137000131, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(137000130, "", multNo);
                                this.AnyForm.SetField(137000131, "", multNo);
                            }

                            if (reg.Read("cbannual2ja") == "1")
                            {
                                this.AnyForm.SetField(137000132, "X", multNo);
                                this.AnyForm.SetField(137000133, "", multNo);
                            }
                            else if (reg.Read("cbannual2nej") == "1")
                            {
                                this.AnyForm.SetField(137000132, "", multNo);
                                this.AnyForm.SetField(137000133, "X", multNo);
                            }
                            else
                            {
                                this.AnyForm.SetField(137000132, "", multNo);
                                this.AnyForm.SetField(137000133, "", multNo);
                            }

                            break;
                        }
                    // The three form numbers share one case, and inside it only 216 and 218 have
                    // fields set, each with its own field numbers.
                    case 216:
                    case 217:
                    case 218:
                        {
                            if (formNo == 216)
                            {
                                if (reg.Read("cbannualja") == "1")
                                {
                                    this.AnyForm.SetField(216000130, "X", multNo);
                                    this.AnyForm.SetField(216000131, "", multNo);
                                }
                                else if (reg.Read("cbannualnej") == "1")
                                {
                                    this.AnyForm.SetField(216000130, "", multNo);
                                    this.AnyForm.SetField(216000131, "X", multNo);
                                }
                                else
                                {
                                    this.AnyForm.SetField(216000130, "", multNo);
                                    this.AnyForm.SetField(216000131, "", multNo);
                                }

                                if (reg.Read("cbannual2ja") == "1")
                                {
                                    this.AnyForm.SetField(216000132, "X", multNo);
                                    this.AnyForm.SetField(216000133, "", multNo);
                                }
                                else if (reg.Read("cbannual2nej") == "1")
                                {
                                    this.AnyForm.SetField(216000132, "", multNo);
                                    this.AnyForm.SetField(216000133, "X", multNo);
                                }
                                else
                                {
                                    this.AnyForm.SetField(216000132, "", multNo);
                                    this.AnyForm.SetField(216000133, "", multNo);
                                }
                            }
                            else if (formNo == 218)
                            {
                                if (reg.Read("cbannualja") == "1")
                                {
                                    this.AnyForm.SetField(218000080, "X", multNo);
                                    this.AnyForm.SetField(218000081, "", multNo);
                                }
                                else if (reg.Read("cbannualnej") == "1")
                                {
                                    this.AnyForm.SetField(218000080, "", multNo);
                                    this.AnyForm.SetField(218000081, "X", multNo);
                                }
                                else
                                {
                                    this.AnyForm.SetField(218000080, "", multNo);
                                    this.AnyForm.SetField(218000081, "", multNo);
                                }

                                if (reg.Read("cbannual2ja") == "1")
                                {
                                    this.AnyForm.SetField(218000090, "X", multNo);
                                    this.AnyForm.SetField(218000091, "", multNo);
                                }
                                else if (reg.Read("cbannual2nej") == "1")
                                {
                                    this.AnyForm.SetField(218000090, "", multNo);
                                    this.AnyForm.SetField(218000091, "X", multNo);
                                }
                                else
                                {
                                    this.AnyForm.SetField(218000090, "", multNo);
                                    this.AnyForm.SetField(218000091, "", multNo);
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Makes sure the internal and external timers exist and are running when the document has
        /// unsaved changes; nothing happens for a clean document.
        /// </summary>
        public void SetInitialTimersIfDirty()
        {
            if (IsDirty)
            {
                // An existing timer is only started when it is disabled, so a running timer is not
                // restarted.
                if (timerIntern != null)
                {
                    var isEnabled = timerIntern.Enabled;
                    if (!isEnabled)
                    {
                        StartTimer();
                    }
                }
                else
                {
                    // When no timer object exists yet, a new one is created instead.
                    NewInternTimer();
                }

                if (timerExtern != null)
                {
                    var isEnabled = timerExtern.Enabled;
                    if (!isEnabled)
                    {
                        StartTimer();
                    }
                }
                else
                {
                    NewExternTimer();
                }
            }
        }

        /// <summary>
        /// Returns false and shows a stop message when the chosen form cannot be used together with
        /// form 604, which the message calls bilaga BPBF. Forms 136, 137, 183 and 216 are refused
        /// while 604 exists; every other form passes.
        /// </summary>
        public bool IsValidCombination(long formNo)
        {
            // Form 604 is checked at its first multiple number, so any copy of it in the document
            // counts.
            if(	AnyForm.FormExist(604, AnyForm.GetFirstMultNoInForm(604) ) )
            {                
                if(	(formNo == 136) || (formNo == 137) || (formNo == 183) || (formNo == 216) )
                {
                    CoreSharedResources.Dialogs.QuickMessage.Show( CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName( CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName( formNo ) ) + " är ej tillåten tillsammans med bilaga BPBF", "Felaktig kombination", CoreSharedResources.Dialogs.QuickMessage.Type.Ok, CoreSharedResources.Dialogs.QuickMessage.Image.Stop, false, "" );
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the declaration type once, from the first main form chosen, and rebuilds the ribbon
        /// menus for that type. Example: form 182 gives type 2, which CreateForm then resolves to
        /// 182 or 135 depending on Period.
        /// </summary>
        public void CheckMainForm(long formNo)
        {
            //Checks if the main form buletten is marked and what class of declaration.
            if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(formNo))
            {
                // Only an unset type (0) is changed, so choosing a second main form later does not
                // switch the declaration type.
                if (((WinSkattAppData)AppData).TypeOfDeclaration == 0)
                {
                    //Sets the new type of declaration = sets to main form no.
                    if (formNo == 102)
                    {
                        ((WinSkattAppData)AppData).TypeOfDeclaration = 1;
                    }

                    else if (formNo == 135 || formNo == 182)
                    {
                        ((WinSkattAppData)AppData).TypeOfDeclaration = 2;
                    }

                    else if (formNo == 190 || formNo == 214)
                    {
                        ((WinSkattAppData)AppData).TypeOfDeclaration = 3;
                    }

                    else if (formNo == 140 || formNo == 217)
                    {
                        ((WinSkattAppData)AppData).TypeOfDeclaration = 4;
                    }
                    // The menus are rebuilt even when the form number matches none of the cases
                    // above and the type stays 0.
                    ResetMenu();
                    InitApplicationMenu();
                    SetApplicationMenu();
                }
            }
        }

        /// <summary>
        /// Hides each of four ribbon popup buttons whose submenu has no items and shows it again
        /// when the submenu has items. This should be called after the menus are filled, because it
        /// only reads the current item counts.
        /// </summary>
        public void CollapseEmptyMenus()
        {
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu __forberedandeDeklaration = this.MainWindow.FindName("rmForberedandeDeklaration1") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
            PopupButton _pBForberedandeDeklaration;
            // Collapsed, not hidden, so the empty button takes no room in the ribbon group.
            if (__forberedandeDeklaration.Items.Count == 0)
            {
                _pBForberedandeDeklaration = this.MainWindow.FindName("rpbForberedandeDeklaration") as PopupButton;
                _pBForberedandeDeklaration.Visibility = Visibility.Collapsed;
            }
            else
            {
                _pBForberedandeDeklaration = this.MainWindow.FindName("rpbForberedandeDeklaration") as PopupButton;
                _pBForberedandeDeklaration.Visibility = Visibility.Visible;
            }

            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu __tjanst = this.MainWindow.FindName("rmTjanst1") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
            PopupButton _pBTjanst;
            if (__tjanst.Items.Count == 0)
            {
                _pBTjanst = this.MainWindow.FindName("rpbTjanst") as PopupButton;
                _pBTjanst.Visibility = Visibility.Collapsed;
            }
            else
            {
                _pBTjanst = this.MainWindow.FindName("rpbTjanst") as PopupButton;
                _pBTjanst.Visibility = Visibility.Visible;
            }

            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu __hjalpblanketter = this.MainWindow.FindName("rmNaringsverksamhet6") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
            PopupButton _pBHjalpblanketter;
            if (__hjalpblanketter.Items.Count == 0)
            {
                _pBHjalpblanketter = this.MainWindow.FindName("rpbHjalpBlanketter") as PopupButton;
                _pBHjalpblanketter.Visibility = Visibility.Collapsed;
            }
            else
            {
                _pBHjalpblanketter = this.MainWindow.FindName("rpbHjalpBlanketter") as PopupButton;
                _pBHjalpblanketter.Visibility = Visibility.Visible;
            }

            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu __hjalpblanketterkapital = this.MainWindow.FindName("rmKapital7") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;
            PopupButton _pBHjalpblanketterKapital;
            if (__hjalpblanketterkapital.Items.Count == 0)
            {
                _pBHjalpblanketterKapital = this.MainWindow.FindName("rpbHjalpBlanketterKapital") as PopupButton;
                _pBHjalpblanketterKapital.Visibility = Visibility.Collapsed;
            }
            else
            {
                _pBHjalpblanketterKapital = this.MainWindow.FindName("rpbHjalpBlanketterKapital") as PopupButton;
                _pBHjalpblanketterKapital.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Completes set-up of a form that was just added to the model. For series-1 forms it
        /// creates missing parent forms or links the form to an existing parent, builds and sums
        /// its worksheet, and may clear undo history. Calls to CreateForm made here re-enter this
        /// method for each parent, so a chain of parents is created from the bottom up.
        /// </summary>
        public void InitializeNewlyCreatedForm(long formNo, long multNo, bool createParents)
        {
            CoreFormModel.Form newForm = base.FormModel.GetForm(formNo, multNo);

            // Forms that may only be linked never create parents; they only link to a parent that
            // already exists.
            if (OnlyLinkForm(formNo))
            {
                createParents = false;
            }


            // Only series 1 is handled; forms of other series get no parents, links or worksheet
            // here.
            if ((int)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo) == 1)
            {
                // The helper is made only to find the main form of the declaration.
                CommonWinSkattFunctions.WinSkattForm formHelper = new CommonWinSkattFunctions.WinSkattForm(0, 0);

                if (createParents == true)
                {
                    //Hittar huvudblanketten
                    long mainFormNo = formHelper.GetMainForm(null);

                    //Hittar en eventuell Kapitalförsäkringsbilaga/en eventuell Skogsbilaga
                    long formBlankettNo = formNo;

                    // Detta fungerar bara för blanketter som alltid ska skapas, detta sköter blankethanteraren
                    // BPBF ska ha en egen rutin för knappen [Blanketter]
                    if (CoreInfo.ApplicationInfo.FormInfo.IsMainForm(formNo))
                    {
                        // Creating main form 135 or 182 also creates its partner form (136 or
                        // 183), unless form 604 is present, since IsValidCombination rejects those
                        // partner forms alongside 604.
                        if (formNo == 135 && !AnyForm.FormExist(604, AnyForm.GetFirstMultNoInForm(604)))
                        {
                            // The partner is checked at multiple number 0 and created at multiple
                            // number 1.
                            if (Instance.AnyForm.FormExist(136, 0) == false)
                            {
                                CreateForm(136, 1);
                            }
                        }
                        else if (formNo == 182 && !AnyForm.FormExist(604, AnyForm.GetFirstMultNoInForm(604)))
                        {
                            if (Instance.AnyForm.FormExist(183, 0) == false)
                            {
                                CreateForm(183, 1);
                            }
                        }
                    }
                    else if (Forms.P_BILAGEHANTERARE.GetFatherFormNo(mainFormNo, formBlankettNo).Count > 0)
                    {
                        // Only the first parent found is remembered, so the new form is linked to
                        // its nearest parent and not to one further up the chain.
                        bool firstFormLinked = true;
                        // Hittar formseriens moderblankettnr.
                        long fatherFormNo = formNo;
                        // Each call replaces fatherFormNo with the next parent up and returns
                        // false once there is none; every parent found is created or fetched with
                        // multiple number 1.
                        while (CoreInfo.ApplicationInfo.FormInfo.GetFatherFormNo(ref fatherFormNo, mainFormNo))
                        {
                            if (firstFormLinked)
                            {
                                formBlankettNo = fatherFormNo;
                                firstFormLinked = false;
                            }
                            CreateForm(fatherFormNo, 1);
                        }

                        // Finns det en länk ska aktuell blankett länkas
                        if (formBlankettNo != formNo)
                        {
                            // The link goes to the first copy of the parent form that exists.
                            long tempMultNo = FormModel.GetFirstMultNo(formBlankettNo);

                            CoreFormModel.Form fatherForm = FormModel.GetForm(formBlankettNo, tempMultNo);
                            if ((fatherForm != null))
                            {
                                // The link text is the parent's form number and internal enclosure
                                // number joined by a dash; for example parent 300 with enclosure
                                // number 2 gives "300-2".
                                newForm.Link = Convert.ToString(fatherForm.FormNo) + "-" + Convert.ToString(fatherForm.EnclNoInternal);
                            }
                        }
                    }
                }
                else// Länkar med endast moderblanketten om den finns med
                {
                    // Hittar huvudblanketten
                    long mainFormNo = formHelper.GetMainForm(null);

                    //Hittar en eventuell Kapitalförsäkringsbilaga/en eventuell Skogsbilaga
                    long formBlankettNo = formNo;

                    // Hittar formseriens moderblankettnr.
                    if (CoreInfo.ApplicationInfo.FormInfo.GetFatherFormNo(ref formBlankettNo, mainFormNo))
                    {
                        // Without parent creation only one step up is checked, and a link is made
                        // only when that parent form already exists.
                        long tempMultNo = FormModel.GetFirstMultNo(formBlankettNo);
                        CoreFormModel.Form fatherForm = FormModel.GetForm(formBlankettNo, tempMultNo);
                        // Finns det en länk ska aktuell blankett länkas
                        if ((fatherForm != null) && (formBlankettNo != formNo))
                        {
                            newForm.Link = Convert.ToString(fatherForm.FormNo) + "-" + Convert.ToString(fatherForm.EnclNoInternal);
                        }
                    }
                }

                // The helper is dropped once the main form and parent lookups are done.
                formHelper = null;


                #region Create Template Form

                // The worksheet starts at the form's first page; when one is created, all its sums
                // are computed at once so totals are correct before any input.
                WinSkattFormWorksheet worksheet = CreateTemplateForm(newForm.GetFirstPageNo(), newForm.MultNo) as WinSkattFormWorksheet;
                if (worksheet != null)
                {
                    worksheet.SumAll();
                }

                // Undo actions on form 1, copy 1 are cleared only when the attachment manager
                // allows deleting history. The undo and redo buttons are then refreshed to match.
                CoreFormModel.Form form = FormModel.GetForm(1, 1);
                //If visual form exist and the fileform can be deleted.
                if (form != null && Forms.P_BILAGEHANTERARE.CanDeleteHistory)
                {
                    // Clears all actions of the form.
                    WinSkattEventManager.WinSkattEventManager.Instance.RemoveAllActionsOfForm(form);
                    // Update the undo/redo buttons.
                    WinSkattEventManager.WinSkattEventManager.Instance.UpdateUndoRedoButtons();
                }
                #endregion

                // The reminder to number the copies is shown only when the second copy of form 225
                // is created, not for the third or any later one.
                if (formNo == 225 && multNo == 2)
                {
                    CoreSharedResources.Dialogs.QuickMessage.Show("Du får nu flera exemplar av blankett K4, glöm ej att numrera dem.", CoreSharedResources.Dialogs.QuickMessage.Image.Information);
                }
            }
        }

        #endregion Create Form

    }
}
