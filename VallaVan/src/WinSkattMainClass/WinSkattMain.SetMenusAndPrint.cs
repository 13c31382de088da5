/*
 * Builds the ribbon's form menus from nested lists of menu entries and sets the state of the main
 * ribbon buttons, then turns lists of forms into fixed documents and print tickets for printing.
 * The Init methods fill fields that hold a list of sub-lists, one sub-list per numbered menu.
 * SetApplicationMenu then binds each sub-list to its numbered menu through SetMenuItemsSource, and
 * while doing so collects every bound entry name in ListBilagorInMenues. On the print path,
 * Print(List<Form>,…) builds one document per form and may reorder its pages with
 * GetSortedFixedDocument. ChangePrintTicketSetting fits a print ticket to the queue's capabilities
 * and the stored paper, duplex, orientation and tray settings.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Printing;
using System.Collections;
using System.Collections.Generic;

using Forms = System.Windows.Forms;

using WinSkatt;
using WinSkattInfo;
using CoreDataBase;
using CoreMain;
using CoreFormModel;
using CorePrintEngine;
using CoreTableModel;
using CoreSharedResources;
using CoreMainForm;
using CoreImportExport;
using CoreInfo;
using CoreConversionManager;
using CoreWarningManager;
using CommonWinSkattFunctions;
using WinSkattDialogs;
using WinSkattFaab;

using CoreSharedResources.Dialogs;

using ActiproSoftware.Windows.Controls.Ribbon;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Rebuilds the preliminary-form menu data from scratch each call, so stale entries from an
        /// earlier declaration type never remain. _arrayPreliminar ends up holding exactly four
        /// sub-lists in a fixed order, and SetMenuPreliminarBlanketter maps them to the menus and
        /// separators numbered 1 to 4.
        /// </summary>
        public void InitMenuPreliminar()
        {
            _arrayPreliminar= new ArrayList();
            _arrayPreliminar1= new ArrayList();
            _arrayPreliminar2 = new ArrayList();
            _arrayPreliminar3 = new ArrayList();
            _arrayPreliminar4 = new ArrayList();

            // The declaration type picks which forms go into each group. With P1 the groups hold
            // 3, 1, 3 and 1 entries. With P2, P3 or P4 they hold 1 each. In every other case (for
            // example None) they hold 3, 1, 5 and 1, the union of both sets.
            switch (GetTypeOfDeclaration())
            {
                case DeclarationType.P1:
                    _arrayPreliminar1.Add(new MenuItemDescription("4301\t Ansökan - Ändrad beräkning, skolungdom och studerande\t\t\t\t", "P_4301", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar1.Add(new MenuItemDescription("4302\t Ändring av preliminär A-skatt (jämkning)\t\t\t\t\t", "P_4302", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar1.Add(new MenuItemDescription("4303\t Ansökan om ändrad beräkning, arbete utomlands\t\t\t\t\t", "P_4303", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar2.Add(new MenuItemDescription("4893\t Ansökan - Justering av bilförmån\t\t\t\t\t\t", "P_4893", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar3.Add(new MenuItemDescription("4314\t Preliminär självdeklaration 1, Enskilda näringsidkare och delägare i HB m.fl.\t", "P_4314", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar3.Add(new MenuItemDescription("4315\t Preliminär resultaträkning\t\t\t\t\t\t\t", "P_4315", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar3.Add(new MenuItemDescription("BN\t Beräkning preliminär nettointäkt\t\t\t\t\t\t", "P_BN", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar4.Add(new MenuItemDescription("4620\t Skatte- och avgiftsanmälan\t\t\t\t\t\t\t", "P_4620", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
                // P2, P3 and P4 fall through to one shared set of entries.
                case DeclarationType.P2:
                case DeclarationType.P4:
                case DeclarationType.P3:
                    _arrayPreliminar1.Add(new MenuItemDescription("4303\t Ansökan om ändrad beräkning, arbete utomlands\t\t\t\t\t", "P_4303", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar2.Add(new MenuItemDescription("4893\t Ansökan - Justering av bilförmån\t\t\t\t\t\t", "P_4893", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar3.Add(new MenuItemDescription("4313\t Preliminär deklaration 2, Aktiebolag och handelsbolag m.fl.\t\t\t", "P_4313", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar4.Add(new MenuItemDescription("4620\t Skatte- och avgiftanmälan\t\t\t\t\t\t\t", "P_4620", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
                // Used for any type not listed above, including DeclarationType.None, so the menus
                // then offer both the P1 forms and the P2 forms.
                default:
                    _arrayPreliminar1.Add(new MenuItemDescription("4301\t Ansökan - Ändrad beräkning, skolungdom och studerande\t\t\t\t", "P_4301", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar1.Add(new MenuItemDescription("4302\t Ändring av preliminär A-skatt (jämkning)\t\t\t\t\t", "P_4302", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar1.Add(new MenuItemDescription("4303\t Ansökan om ändrad beräkning, arbete utomlands\t\t\t\t\t", "P_4303", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar2.Add(new MenuItemDescription("4893\t Ansökan - Justering av bilförmån\t\t\t\t\t\t", "P_4893", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar3.Add(new MenuItemDescription("4313\t Preliminär deklaration 2, Aktiebolag och handelsbolag m.fl.\t\t\t", "P_4313", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar3.Add(new MenuItemDescription("4314\t Preliminär självdeklaration 1, Enskilda näringsidkare och delägare i HB m.fl.\t", "P_4314", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar3.Add(new MenuItemDescription("4315\t Preliminär resultaträkning\t\t\t\t\t\t\t", "P_4315", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    _arrayPreliminar3.Add(new MenuItemDescription("BN\t Beräkning preliminär nettointäkt\t\t\t\t\t\t", "P_BN", "/Resources/Images/Bilaga_blankett_vit_16.png", true)); 
                    _arrayPreliminar4.Add(new MenuItemDescription("4620\t Skatte- och avgiftsanmälan\t\t\t\t\t\t\t", "P_4620", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
                    break;
            }

            // The order of these adds is the menu number: the first sub-list binds to menu 1, the
            // second to menu 2, and so on.
            _arrayPreliminar.Add(_arrayPreliminar1);
            _arrayPreliminar.Add(_arrayPreliminar2);
            _arrayPreliminar.Add(_arrayPreliminar3);
            _arrayPreliminar.Add(_arrayPreliminar4);

        }


        /// <summary>
        /// Lets the main window set up its own choices for the active company first, then replaces
        /// the simulation menu data with a single group of two entries. That group binds to
        /// rmFaabSimulering1.
        /// </summary>
        public void InitMenuFaab()
        {
            WinSkatt.WinSkattMainWindow.InitFaabMenuChoices(ActiveForetagFAAB);

            _arrayFaabSimulering = new ArrayList();
            _arrayFaabSimulering1 = new ArrayList();

            _arrayFaabSimulering1.Add(new MenuItemDescription("Beräkning av utdelningsutrymme besk.år 2013\t", "P_UTDELUTRYMME", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
            _arrayFaabSimulering1.Add(new MenuItemDescription("Beräkning av utdelningsutrymme besk.år 2014\t", "P_UTDELUTRYMME2", "/Resources/Images/Bilaga_blankett_vit_16.png", true));
           
            
            // The outer list has one sub-list, so SetMenuItemsSource looks up only the menu
            // numbered 1 for this group.
            _arrayFaabSimulering.Add(_arrayFaabSimulering1);
         }

        
        /// <summary>
        /// Starts the GUI with every tab hidden.
        /// </summary>
        public void InitApplicationGUI()
        {
           SetupTabItemsVisibility(TabItemsSetup.NoTabVisible);
        }


        /// <summary>
        /// Derives the content folder from ApplicationPath. A trailing \bin\debug (10 characters)
        /// or \bin\release (12 characters) is removed, whatever its case. Example:
        /// "C:\App\bin\Debug" becomes "C:\App", and the result is "C:\App\Content" if that folder
        /// exists, otherwise "C:\App".
        /// </summary>
        public string GetContentFolder
        {
            get
            {
                string tmpContentFolder = ApplicationPath;
                int tmpLen = tmpContentFolder.Length;
                // The lowered copy is used only for the test. Remove works on the original string,
                // so the rest of the path keeps its case.
                if (tmpContentFolder.ToLower().EndsWith(@"\bin\debug"))
                {
                    tmpContentFolder = tmpContentFolder.Remove((tmpLen - 10), 10);
                }
                else if (tmpContentFolder.ToLower().EndsWith(@"\bin\release"))
                {
                    tmpContentFolder = tmpContentFolder.Remove((tmpLen - 12), 12);
                }
                // Falls back to the stripped application path when no Content subfolder exists.
                if (Directory.Exists(tmpContentFolder + "\\Content"))
                    tmpContentFolder += "\\Content";
                return tmpContentFolder;
            }
        }


        /// <summary>
        /// Rebuilds ListBilagorInMenues in full. Each SetMenu call binds its menus and appends the
        /// names of the entries it bound, and then a fixed set of names for forms reached by other
        /// means is added.
        /// </summary>
        public void SetApplicationMenu()
        {
         
             // Clearing first matters because every SetMenu call appends; without it, names would
             // repeat on each rebuild.
             ListBilagorInMenues.Clear();

            SetMenuForberedandeDeklaration();
            SetMenuBerakningsbilagor();
            SetMenuAvskrivningsbilagor();
            SetMenuHuvudblanketter();
            SetMenuKapital();
            SetMenuNaringsverksamhet();
            SetMenuTjanst();
            SetMenuOvriga();
            SetMenuPreliminarBlanketter();
            SetMenuFaabBlanketter();

            // These names are added by hand because they have no entry in the menu lists bound
            // above but must still count as reachable forms.
            ListBilagorInMenues.Add("P_SBCU");
            ListBilagorInMenues.Add("P_SBNE");
            ListBilagorInMenues.Add("P_BSCU");
            ListBilagorInMenues.Add("P_BSNE");
            ListBilagorInMenues.Add("P_SSCU");
            ListBilagorInMenues.Add("P_SSNE");
            ListBilagorInMenues.Add("P_SHCU");
            ListBilagorInMenues.Add("P_SHNE");
            ListBilagorInMenues.Add("P_1M");
            ListBilagorInMenues.Add("P_R22");
            ListBilagorInMenues.Add("P_BERAKNINGSHJALP");
            ListBilagorInMenues.Add("P_BRFAVG");
            ListBilagorInMenues.Add("P_SLUTLIGSKATT");
            ListBilagorInMenues.Add("P_K10M");
            ListBilagorInMenues.Add("P_LON");
            ListBilagorInMenues.Add("P_UTD");
            ListBilagorInMenues.Add("P_UTD2");
            ListBilagorInMenues.Add("P_KAPITALVINSTFAAB");
            ListBilagorInMenues.Add("P_KAPITALVINSTFAABNY");
            ListBilagorInMenues.Add("P_MOMSD");

            // Runs after all menus are bound, because it needs their final item sources to tell
            // which menus are empty.
            CollapseEmptyMenus();

            SetFocusOnPanel("rtBlanketter");
        }

        /// <summary>
        /// Each SetMenu wrapper below ties one menu-name prefix, and optionally one separator-name
        /// prefix, to the field holding its nested lists.
        /// </summary>
        public void SetMenuForberedandeDeklaration()
        {
            SetMenuItemsSource("rmForberedandeDeklaration", _arrayForberedandeDeklaration);
        }

        public void SetMenuBerakningsbilagor()
        {
            // Groups given a separator prefix get their separators shown or collapsed per
            // sub-list. Groups without one leave separators untouched.
            SetMenuItemsSource("rmBerakningsbilagor", _arrayBerakningsbilagor, "berakningsSeparator");
        }

        public void SetMenuAvskrivningsbilagor()
        {
            SetMenuItemsSource("rmAvskrivninsgbilagor", _arrayAvskrivningsbilagor);
        }

        public void SetMenuHuvudblanketter()
        {
            SetMenuItemsSource("rmHuvudBlanketter", _arrayHuvudblanketter, "huvudSeparator");
        }

        public void SetMenuKapital()
        {
            SetMenuItemsSource("rmKapital", _arrayKapital, "kapitalSeparator");
        }

        public void SetMenuNaringsverksamhet()
        {
            SetMenuItemsSource("rmNaringsverksamhet", _arrayNaringsverksamhet, "naringsSeparator");
        }

        public void SetMenuTjanst()
        {
            SetMenuItemsSource("rmTjanst", _arrayTjanst);
        }

        public void SetMenuOvriga()
        {
            SetMenuItemsSource("rmOvrigaBilagor", _arrayOvriga, "ovrigaSeparator");
        }
        public void SetMenuPreliminarBlanketter()
        {
            SetMenuItemsSource("rmPrelimdeklabilagor", _arrayPreliminar, "premSeparator");
        }

        public void SetMenuFaabBlanketter()
        {
            SetMenuItemsSource("rmFaabSimulering", _arrayFaabSimulering);
        }

        /// <summary>
        /// Binds each sub-list of items to the ribbon menu named itemName plus its 1-based
        /// position. Example: with itemName "rmKapital" and three sub-lists, it binds rmKapital1,
        /// rmKapital2 and rmKapital3. Every menu named this way must exist in MainWindow, since
        /// tmpMenu is used without a null check. Each bound entry's Name is appended to
        /// ListBilagorInMenues.
        /// </summary>
        public void SetMenuItemsSource(string itemName, ArrayList items, string separator = "")
        {
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu tmpMenu;
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator tmpSeparator;
            ArrayList tmpAList = new ArrayList();
                // The counter starts at 1 because the menu and separator names are 1-based, while
                // items is indexed with i - 1.
                for (var i = 1; i <= items.Count; i++)
                {
                    tmpAList = (ArrayList)items[i - 1];
           
                    var tmpName = itemName + i.ToString();
                    var tmpSepName = separator + i.ToString();

                    // With the default empty separator the lookup name is just the number. When
                    // FindName finds no separator under a name, the visibility steps below are
                    // skipped.
                    tmpSeparator = this.MainWindow.FindName(tmpSepName) as ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator;
                    tmpMenu = this.MainWindow.FindName(tmpName) as ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;

                    // The ArrayList itself becomes the ItemsSource, so the menu shows the
                    // MenuItemDescription objects it holds.
                    tmpMenu.ItemsSource = (ArrayList)items[i - 1];
                    // A separator is collapsed when its group is empty and shown again otherwise,
                    // so a rebuild with different data can bring it back.
                    if (tmpAList.Count == 0 && tmpSeparator != null)
                    {
                        tmpSeparator.Visibility = Visibility.Collapsed;
                    }
                    else if (tmpSeparator != null)
                    {
                        tmpSeparator.Visibility = Visibility.Visible;
                    }
                    tmpMenu.UpdateLayout();
                    // Every element must be a MenuItemDescription; the cast throws on anything
                    // else.
                    for (int y = 0; y < tmpAList.Count; y++)
                    {
                        MenuItemDescription MI = (MenuItemDescription)tmpAList[y];
                        ListBilagorInMenues.Add(MI.Name);
                    }
                }
            tmpAList = null;
        }

        /// <summary>
        /// Reads the declaration type stored in the application data; AppData must be a
        /// WinSkattAppData for the cast to succeed.
        /// </summary>
        public DeclarationType GetTypeOfDeclaration()
        {
            return (DeclarationType)((WinSkattAppData)AppData).TypeOfDeclaration;
        }
        /// <summary>
        /// Classifies a number string by its digits once "-" and "+" are removed. Null input, or a
        /// length other than ten after stripping, gives None.
        /// </summary>
        public static DeclarationType GetTypeOfDeclaration(string orgNo)
        {
            if (orgNo == null)
            {
                return DeclarationType.None;
            }
            // Removing separators lets "556123-4567" and "5561234567" classify the same.
            orgNo = orgNo.Replace("-", "");
            orgNo = orgNo.Replace("+", "");
            if (orgNo == null || orgNo.Length != 10)
            {
                return DeclarationType.None;
            }
            // The third digit is tested first, so a '0' or '1' there gives P1 whatever the leading
            // digits. Example: "7012345678" has '1' at index 2 and is P1.
            if (orgNo[2] == '0' || orgNo[2] == '1')
            {
                return DeclarationType.P1;
            }
            else if (orgNo.StartsWith("556") || (orgNo.StartsWith("7") && int.Parse(orgNo[2].ToString()) >= 2))
            {
                // Reached when the number starts with "556", or starts with "7" and has a third
                // digit of 2 or more. Example: "5561234567" has '6' at index 2, skips the P1 test
                // and starts with 556, so it is P2.
                return DeclarationType.P2;
            }
            else if (orgNo.StartsWith("9"))
            {
                // A leading "9" gives P4 only when the earlier tests did not match.
                return DeclarationType.P4;
            }

            // Any other ten-digit number, for example one starting with "3" whose third digit is 2
            // or more, is None.
            return DeclarationType.None;
        }


        /// <summary>
        /// Sets the enabled state of the ribbon's file buttons. Close, Save As, Send, Print, backup
        /// and the quick-access print button all follow enable. Save follows the dirty flag
        /// instead, and the export button works the other way round. Every named button must exist
        /// in MainWindow, since none of the lookups is null-checked.
        /// </summary>
        public void SetAppButtonControls(bool enable = false)
        {
            var tmpButton = this.MainWindow.FindName("rbClose") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            tmpButton.IsEnabled = enable;

            tmpButton = this.MainWindow.FindName("rbSave") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            // Save follows MainCore.IsDirty rather than enable, so it stays off until something
            // has changed.
            tmpButton.IsEnabled = MainCore.IsDirty;

            tmpButton = this.MainWindow.FindName("rbSaveAs") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            tmpButton.IsEnabled = enable;

            tmpButton = this.MainWindow.FindName("rbSend") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            tmpButton.IsEnabled = enable;

            tmpButton = this.MainWindow.FindName("rbPrint") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            tmpButton.IsEnabled = enable;

            tmpButton = this.MainWindow.FindName("rbInternExternBackup") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            tmpButton.IsEnabled = enable;

            // Without a generic database connection, the export button is always off. With one, it
            // is on only while enable is false.
            if (CoreDataBase.DataBase.GetGenericConnection(CoreDataBase.DataBase.GetDataBaseType()) == null)
             {
                    tmpButton = Instance.MainWindow.FindName("rbExportBasuppgifter") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                    tmpButton.IsEnabled = false;
             }
             else
             {
                 tmpButton = this.MainWindow.FindName("rbExportBasuppgifter") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
                 tmpButton.IsEnabled = !enable;
             }

            tmpButton = this.MainWindow.FindName("rbCheckList") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            // The checklist button is on whenever AnyForm.GetMainForm(null) returns a non-zero
            // value, independent of enable.
            tmpButton.IsEnabled = AnyForm.GetMainForm(null) != 0;


            tmpButton = this.MainWindow.FindName("qatBtnPrint") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            tmpButton.IsEnabled = enable;

        }

        /// <summary>
        /// Opens a print preview chosen by substrings of the clicked button's Name; sender must be
        /// a ribbon Button. The three tests are separate ifs, so a name containing more than one
        /// keyword opens more than one preview.
        /// </summary>
        public static void PrintVardepapper(object sender, RoutedEventArgs e)
        {
            var vTmpButton = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            // The check is made once up front, and both the Berakning and the Transaktioner
            // branches rely on it before reading the field.
            bool isFormExists = Instance.AnyForm.FormExist(750, 1);
         
            // Specifikation.Depa is set only when form 750 instance 1 exists. Otherwise it keeps
            // whatever value it already had.
            if (vTmpButton.Name.Contains("Berakning"))
            {
                if (isFormExists)
                    Specifikation.Depa = GetDepaWithOutProcentSign(Instance.AnyForm.GetXField(750000003, 1));
                PreviewDialog.Show("K4");

            }

            if (vTmpButton.Name.Contains("Transaktioner"))
            {
                List<string> tmpList = new List<string>();
                tmpList.Add("All");
                if (isFormExists)
                    Specifikation.Depa = GetDepaWithOutProcentSign(Instance.AnyForm.GetXField(750000003, 1));
                // The user data must be set before Show, so the landscape specification preview
                // receives the "All" selection.
                PreviewDialog.printDialogUserData = tmpList;
                PreviewDialog.Show("SpecifikationLiggande");

            }

            if (vTmpButton.Name.Contains("Aktielista"))
            {
                PreviewDialog.Show("Aktielista");

            }



        }
        /// <summary>
        /// Stops without opening the print dialog when ShowDeklarationControl returns true.
        /// </summary>
        public static void Print()
        {
            if (Instance.ShowDeklarationControl(false, true))
            {
                return;
            }

            Utskriftsdialog.Open(Utskriftsdialog.Type.NORMAL);
        }

        /// <summary>
        /// Reorders pages for A3 printing. When the printer's own settings are used or A3 duplex is
        /// not single-sided, and A3 printing is on and the first page is marked A3, it returns a
        /// new four-page document. Otherwise it returns the input unchanged.
        /// </summary>
        public FixedDocument GetSortedFixedDocument(FixedDocument tmpFixedDocument)
        {
            CPrintSettingsManager.PageDetailsObject pageDetails = CPrintSettingsManager.GetPageDetails();
            CPrintSettingsManager.MinorVariablesObject minorVariables = CPrintSettingsManager.GetMinorVariables();
            // The duplex or printer-settings test only lets the A3 test run. If it fails, the
            // document is returned as is, even when A3 printing is on.
            if (minorVariables.Anvand_skrivarens_installningar
                || pageDetails.A3_Duplex != CPrintSettingsManager.PageDetailsObject.Duplex.Enkelsidig)
            {
                FixedDocument returner = new FixedDocument();

                // The first page's PrintPageInfo decides whether the document is A3.
                FixedPage tmpFixedPage1 = tmpFixedDocument.Pages[0].Child;
                WPFContent.PrintPageInfo tmpPPI = tmpFixedPage1.Tag as WPFContent.PrintPageInfo;

                // The input document must have at least four pages here, because pages 3, 0, 2 and
                // 1 are read by index. Pages beyond the fourth are not copied.
                if (minorVariables.Skriv_ut_pa_A3 && tmpPPI.IsA3)
                {
                    PageContent tmpPageContent;
                    // The index follows the fixed sequence 3, 0, 2, 1, so the new document holds
                    // the source's fourth, first, third and second pages in that order. Each new
                    // page takes its size from PreviewDialog.DataInformation.
                    for (int i = 3; ; )
                    {
                        tmpPageContent = new PageContent();
                        tmpFixedPage1 = new FixedPage();
                        tmpFixedPage1.Width = PreviewDialog.DataInformation.PageSizeX;
                        tmpFixedPage1.Height = PreviewDialog.DataInformation.PageSizeY;
                        tmpFixedPage1.Cursor = Cursors.Arrow;
                        ((IAddChild)tmpPageContent).AddChild(tmpFixedPage1);

                        returner.Pages.Add(tmpPageContent);

                        FixedPage tmpFixedPage2 = tmpFixedDocument.Pages[i].Child;
                        Canvas tmpCanvas = tmpFixedPage2.Children[0] as Canvas;
                        tmpPPI = tmpFixedPage2.Tag as WPFContent.PrintPageInfo;
                        // The source page is cleared before its canvas is added to the new page,
                        // since a WPF element can have only one parent. This leaves the source
                        // pages empty, and only the first child canvas of each is carried over.
                        tmpFixedPage2.Children.Clear();

                        tmpFixedPage1.Children.Add(tmpCanvas);
                        tmpFixedPage1.Tag = tmpPPI;

                        tmpCanvas.UpdateLayout();
                        FixedPage.SetLeft(tmpCanvas, 0);
                        FixedPage.SetTop(tmpCanvas, 0);
                        // Sets the next source index. The loop ends only after index 1 has been
                        // copied.
                        if (i == 3)
                        {
                            i = 0;
                        }
                        else if (i == 0)
                        {
                            i = 2;
                        }
                        else if (i == 2)
                        {
                            i = 1;
                        }
                        else if (i == 1)
                        {
                            break;
                        }

                    }
                    // The rebuilt document replaces the input. The caller stores it in place of
                    // the original entry.
                    return returner;
                }
            }
            return tmpFixedDocument;
        }

       
        /// <summary>
        /// Builds one fixed document per form, applies sorting, demo text and print settings to
        /// each, and passes the list to the Print overload that takes documents. An empty list
        /// returns before any settings are read.
        /// </summary>
        public void Print(List<Form> forms, bool printToPaper = true, bool showDialog = true, bool isDebugInfoRequired = false)
        {
            if (forms.Count == 0)
                return;

            CPrintSettingsManager.MinorVariablesObject minorVariables = CPrintSettingsManager.GetMinorVariables();
            CPrintSettingsManager.TeckenSnittObject teckenSnittObject = CPrintSettingsManager.GetTeckenSnittVariables();
            CPrintSettingsManager.FootNoteVariables tmpFootNote = CPrintSettingsManager.GetFootNoteVariables();
            // The footnote logo path is used only when the cover-letter flag is set. Otherwise an
            // empty path is passed to the document builder.
            string tmpFL = tmpFootNote.logoPath;
            if (!tmpFootNote.foljebrev)
                tmpFL = "";

            string startYearBja = ((WinSkattAppData)Instance.AppData).StartYearBJA;
            string startYearBr = ((WinSkattAppData)Instance.AppData).StartYearBR;

            List<string> tmpProtColList = null;
            List<FixedDocument> tmpList = new List<FixedDocument>();

            for (int i = 0; i < forms.Count; i++)
			{
                 // Forms 630 and 586 with more than one page add an entry whose year value is the
                 // start year minus 1995. Example: start year "2010" gives 15, so the entry reads
                 // "630¤MultNo¤15¤NoOfPages". int.Parse throws if the start year text is not
                 // numeric.
                 if (forms[i].PageList.Count != 1 && forms[i].FormNo == 630 && startYearBja != "")
                 {
                     if (tmpProtColList == null)
                     {
                         tmpProtColList = new List<string>();
                     }
                    // tmpProtColList is created once and reused across iterations. Each later
                    // form's document build receives every entry collected so far, not just its
                    // own.
                    var tmpYearCon = (int.Parse(startYearBja) - 1995);
                    tmpProtColList.Add(forms[i].FormNo + "¤" + forms[i].MultNo + "¤" + tmpYearCon + "¤" + forms[i].NoOfPages);
                 }
                 else if (forms[i].PageList.Count != 1 && forms[i].FormNo == 586 && startYearBr != "")
                 {
                      if(tmpProtColList == null)
                     {
                         tmpProtColList = new List<string>();
                     }
                    var tmpYearCon = (int.Parse(startYearBr) - 1995);
                    tmpProtColList.Add(forms[i].FormNo + "¤" + forms[i].MultNo + "¤" + tmpYearCon + "¤" + forms[i].NoOfPages);
              
                 }

                List<Form> tmpForm = new List<Form>();
                tmpForm.Add(forms[i]);
                // Each form gets its own document, so sorting and settings work per form. Font
                // style, size and colour format come from the print settings read above.
                FixedDocument tmpFixedDocument = CorePrintEngine.WPFContent.CreateDocumentWithPages(FormModel, MainWindow, tmpForm, CPrintSettingsManager.GetColorFormat(), isDebugInfoRequired, false, false, teckenSnittObject.isFetStil, teckenSnittObject.isKursiv, teckenSnittObject.textSize, tmpFL, tmpProtColList);

                tmpList.Add(tmpFixedDocument);
                // Page sorting for A3 is skipped in simplified printing. tmpList[i] is valid here
                // because exactly one document is added per iteration.
                if (!minorVariables.ForenkladUtskrift)
                {
                    tmpList[i] = GetSortedFixedDocument(tmpList[i]);
                }
                PreviewDialog.InitializeDemoText(tmpList[i]);
                tmpList[i] = CPrintSettingsManager.ApplySettings(tmpList[i], "btnPrint", minorVariables.ForenkladUtskrift);
            }

            // XpsPrintHelper.printChoice is a static setting; 3 is used when printing to paper and
            // 0 otherwise, and it stays set for whatever the Print overload below does.
            if (printToPaper)
            {
                XpsPrintHelper.printChoice = 3;

            }
            else
            {
                XpsPrintHelper.printChoice = 0;

            }


            // Hands the prepared documents to the overload that takes a list of documents, passing
            // on whether to show the dialog.
            Print(tmpList, showDialog);
        }

     
        /// <summary>
        /// Adjusts aTicket to the queue's capabilities and the stored page settings. It checks
        /// paper size first, then stops if the printer's own settings are chosen, otherwise it goes
        /// on to duplex, orientation and input tray. Changes validated by the queue are accepted
        /// only when the checked property comes back as requested, so a failed merge leaves the
        /// ticket as it was.
        /// </summary>
        private void ChangePrintTicketSetting(PrintQueue queue, FixedDocument fd, ref PrintTicket aTicket)
        {
            PrintCapabilities capabilities = null;
            // If the queue's capabilities can't be read, or come back null, the ticket is left
            // unchanged.
            try
            {
                capabilities = queue.GetPrintCapabilities();
            }
            catch (Exception)
            {
                return;
            }
            if (capabilities == null)
            {
                return;
            }

            CPrintSettingsManager.PageDetailsObject pageDetails = CPrintSettingsManager.GetPageDetails();
            CPrintSettingsManager.MinorVariablesObject minorVariables = CPrintSettingsManager.GetMinorVariables();

            FixedPage tmpFixedPage = fd.Pages[0].Child;
            WPFContent.PrintPageInfo tmpPPI = tmpFixedPage.Tag as WPFContent.PrintPageInfo;

            PageMediaSizeName pageMediaSizeName = PageMediaSizeName.ISOA4;
            // The A3 branch needs A3 printing switched on and the first page marked A3. Any other
            // case, including a page without PrintPageInfo, takes the A4 branch.
            if (minorVariables.Skriv_ut_pa_A3 && tmpPPI != null && tmpPPI.IsA3)
            {
                PrintTicket newTicket = new PrintTicket();

                // A3 is chosen only when the printer lists it. Otherwise the size stays ISOA4 even
                // inside the A3 branch.
                foreach (PageMediaSize pms in capabilities.PageMediaSizeCapability)
                {
                    if (pms.PageMediaSizeName == PageMediaSizeName.ISOA3)
                    {
                        pageMediaSizeName = PageMediaSizeName.ISOA3;
                        break;
                    }
                }

                newTicket.PageMediaSize = new PageMediaSize(pageMediaSizeName);
                try
                {
                    // The merged ticket is accepted only when the queue kept the requested size. A
                    // merge exception shows a message and printing goes on with the current
                    // ticket.
                    System.Printing.ValidationResult result = queue.MergeAndValidatePrintTicket(aTicket, newTicket);
                    if (result.ValidatedPrintTicket.PageMediaSize.PageMediaSizeName == pageMediaSizeName)
                    {
                        aTicket = result.ValidatedPrintTicket;
                    }
                }
                catch
                {
                    QuickMessage.Show("Fel vid inställning av A3 som papperstorlek. Utskrift görs med skrivarens standardinställning.");
                }

                // With the printer's own settings chosen, only the paper size is changed.
                if (minorVariables.Anvand_skrivarens_installningar)
                {
                    return;
                }

                Duplexing duplex = Duplexing.OneSided;
                if (pageDetails.A3_Duplex == CPrintSettingsManager.PageDetailsObject.Duplex.Dubbelsidig_pa_langsida)
                {
                    duplex = Duplexing.TwoSidedLongEdge;
                }
                else if (pageDetails.A3_Duplex == CPrintSettingsManager.PageDetailsObject.Duplex.Dubbelsidig_pa_kortsida)
                {
                    duplex = Duplexing.TwoSidedShortEdge;
                }
                // Preprinted pages and single-page documents always print one-sided, whatever A3
                // duplex setting is stored.
                if ((tmpPPI != null && tmpPPI.IsFortryckt) || fd.Pages.Count == 1)
                {
                    duplex = Duplexing.OneSided;
                }
                // Duplexing is written straight onto the ticket, without the merge-and-validate
                // step used for size and orientation.
                aTicket.Duplexing = duplex;

                PageOrientation pageOrientation = PageOrientation.Portrait;
                if (pageDetails.A3_Orientering == CPrintSettingsManager.PageDetailsObject.Orientering.Liggande)
                {
                    pageOrientation = PageOrientation.Landscape;
                }

                // Orientation is requested only when the printer lists it. newTicket still carries
                // the paper size, so this merge asks for both.
                if (capabilities.PageOrientationCapability.Contains(pageOrientation))
                {
                    newTicket.PageOrientation = pageOrientation;
                    try
                    {
                        System.Printing.ValidationResult result = queue.MergeAndValidatePrintTicket(aTicket, newTicket);
                        if (result.ValidatedPrintTicket.PageOrientation == pageOrientation)
                        {
                            aTicket = result.ValidatedPrintTicket;
                        }
                    }
                    catch
                    {
                        QuickMessage.Show("Fel vid inställning av A3 orientering. Utskrift görs med skrivarens standardinställning.");
                    }
                }

                int i = 0;
                string inputBin = "";
                bool isPageInputBin = false;
                // A3_Fack is a zero-based position in the order GetInputBins returns. Example: a
                // value of 2 picks the third bin. A position past the end leaves inputBin empty,
                // and the tray stays unchanged.
                var inputBins = GetInputBins(queue, ref isPageInputBin);
                foreach (var kvp in inputBins)
                {
                    // The loop stops at the stored position, so later bins are never visited.
                    if (i == pageDetails.A3_Fack)
                    {
                        inputBin = kvp.Value;
                        break;
                    }
                    i++;
                }
                // The tray is changed only when a bin was found and the printer offers more than
                // one, so a single-tray printer keeps its default.
                if (inputBin != "" && inputBins.Count > 1)
                {
                    PrintTicket newTicket2 = aTicket.Clone();
                    // isPageInputBin, set by GetInputBins, decides whether the tray is written as
                    // a job-level or a page-level input bin.
                    if (!isPageInputBin)
                    {
                        aTicket = ModifyPrintTicket(newTicket2, "psk:JobInputBin", inputBin);
                    }
                    else
                    {
                        aTicket = ModifyPrintTicket(newTicket2, "psk:PageInputBin", inputBin);
                    }
                }
            }
            else
            {
                // The A4 branch follows the same steps as the A3 branch but reads the A4 settings.
                // It never forces one-sided printing for preprinted or single-page documents.
                PrintTicket newTicket = new PrintTicket();

                newTicket.PageMediaSize = new PageMediaSize(pageMediaSizeName);
                try
                {
                    System.Printing.ValidationResult result = queue.MergeAndValidatePrintTicket(aTicket, newTicket);
                    // The validated ticket is accepted only when it came back as ISOA4.
                    if (result.ValidatedPrintTicket.PageMediaSize.PageMediaSizeName == PageMediaSizeName.ISOA4)
                    {
                        aTicket = result.ValidatedPrintTicket;
                    }
                }
                catch
                {
                    QuickMessage.Show("Fel vid inställning av A4 som papperstorlek. Utskrift görs med skrivarens standardinställning.");
                }

                if (minorVariables.Anvand_skrivarens_installningar)
                {
                    return;
                }

                Duplexing duplex = Duplexing.OneSided;
                if (pageDetails.A4_Duplex == CPrintSettingsManager.PageDetailsObject.Duplex.Dubbelsidig_pa_langsida)
                {
                    duplex = Duplexing.TwoSidedLongEdge;
                }
                else if (pageDetails.A4_Duplex == CPrintSettingsManager.PageDetailsObject.Duplex.Dubbelsidig_pa_kortsida)
                {
                    duplex = Duplexing.TwoSidedShortEdge;
                }
                // The A4 duplex choice is applied as stored, even for a one-page document.
                aTicket.Duplexing = duplex;

                PageOrientation pageOrientation = PageOrientation.Portrait;
                if (pageDetails.A4_Orientering == CPrintSettingsManager.PageDetailsObject.Orientering.Liggande)
                {
                    pageOrientation = PageOrientation.Landscape;
                }
                if (capabilities.PageOrientationCapability.Contains(pageOrientation))
                {
                    newTicket.PageOrientation = pageOrientation;
                    try
                    {
                        System.Printing.ValidationResult result = queue.MergeAndValidatePrintTicket(aTicket, newTicket);
                        if (result.ValidatedPrintTicket.PageOrientation == pageOrientation)
                        {
                            aTicket = result.ValidatedPrintTicket;
                        }
                    }
                    catch
                    {
                        QuickMessage.Show("Fel vid inställning av A4 orientering. Utskrift görs med skrivarens standardinställning.");
                    }
                }

                int i = 0;
                string inputBin = "";
                bool isPageInputBin = false;
                var inputBins = GetInputBins(queue, ref isPageInputBin);
                foreach (var kvp in inputBins)
                {
                    if (i == pageDetails.A4_Fack)
                    {
                        inputBin = kvp.Value;
                        break;
                    }
                    i++;
                }
                if (inputBin != "" && inputBins.Count > 1)
                {
                    PrintTicket newTicket2 = aTicket.Clone();
                    if (!isPageInputBin)
                    {
                        aTicket = ModifyPrintTicket(newTicket2, "psk:JobInputBin", inputBin);
                    }
                    else
                    {
                        aTicket = ModifyPrintTicket(newTicket2, "psk:PageInputBin", inputBin);
                    }
                }
            }
        }
    }
}
