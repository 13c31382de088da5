/*
 * Saves the WinSkatt document as an ordered list of sections and loads such lists back. Files from
 * older program versions are upgraded one version step at a time until they reach 2013.13.106.
 * GetSaveList writes base info, form model, app data, document settings, a copy of the tables, the
 * company section and the attachment objects in that order, and GetLoadList reads the sections
 * back by those positions, turning each raw list into its object at the final step. While
 * GetLoadList runs, the raw values sit in staticValues, so HandleMoveInto moves calculation-help
 * rows inside the unconverted table data rather than in the live application. Most of the other
 * overrides forward to the WinSkattMain singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using CoreInfo;
using CoreUtilities;
using CoreMain;
using CoreFormModel;
using CoreTableModel;
using CoreConversionManager;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using WinSkattFaab;
using WinSkattMainClass;
using WinSkattInfo;
using CommonWinSkattFunctions;
using WinSkattConstants;
using Forms;
 

namespace WinSkattConversionManager
{
    /// <summary>
    /// Obtained through the static Instance property, which stores an object of this type in the
    /// base class's shared instance slot.
    /// </summary>
    class WinSkattConversionManager : ConversionManager
    {
        /// <summary>
        /// Holds the raw section list given to GetLoadList from that method's first line until just
        /// before it returns, and is null otherwise. HandleMoveInto checks it to decide whether to
        /// edit the raw table section or the live calculation help.
        /// </summary>
        private List<object> staticValues;

        public WinSkattConversionManager()
            : base()
        {
        }
        /// <summary>
        /// No extra setup is done for newly created forms in this application.
        /// </summary>
        public override void InitializeNewlyCreatedForm(long formNo, long multNo, bool createParents, FormModel tmpModel)
        {
        }
        /// <summary>
        /// Sums every instance of the named worksheet. Each form in the model whose FormNo equals
        /// the number looked up by name is handled, whatever its MultNo, and each of its pages is
        /// rebuilt as a template form and then summed.
        /// </summary>
        public override void SumWorksheetByName(string worksheetName, FormModel formModel, bool openToApplication = true)
        {
            long worksheetNo = ApplicationInfo.FormInfo.GetWorksheetNo(worksheetName);

            for (int i = 0; i < formModel.Formlist.Count; i++)
            {
                Form tmpForm = (Form)formModel.Formlist[i];
                if (tmpForm.FormNo == worksheetNo)
                {
                    for (int k = 0; k < tmpForm.PageList.Count; k++)
                    {
                        // Each pass of the k loop builds the template from page k's PageNo, so
                        // every page of the form is summed once.
                        WinSkattForm worksheetTmp = WinSkattMain.Instance.CreateTemplateForm(((Page)tmpForm.PageList[k]).PageNo, tmpForm.MultNo);
                        // Plain worksheets are pre-processed before they are summed, and general
                        // worksheets are only summed. A template of any other type is passed over.
                        if (worksheetTmp is WinSkattFormWorksheet)
                        {
                            ((WinSkattFormWorksheet)worksheetTmp).FarPreProcessForm();
                            ((WinSkattFormWorksheet)worksheetTmp).FarSumAll();
                        }
                        else
                            if (worksheetTmp is WinSkattGeneralFormWorksheet)
                                ((WinSkattGeneralFormWorksheet)worksheetTmp).FarSumAll();
                    }
                }
            }
        }
        /// <summary>
        /// No sum order is defined, so callers get a new empty list on each call.
        /// </summary>
        public override List<long> GetSumOrder()
        {
            List<long> tmpList = new List<long>();
            return tmpList;
        }
        /// <summary>
        /// Every form may be removed; formNo is not looked at.
        /// </summary>
        public override bool CanRemoveForm(long formNo)
        {
            return true;
        }
        /// <summary>
        /// The model lives on the WinSkattMain singleton, so GetFormModel and SetFormModel read and
        /// replace the same shared instance.
        /// </summary>
        public override FormModel GetFormModel()
        {
            return WinSkattMain.Instance.FormModel;
        }
        public override void SetFormModel(FormModel formModel)
        {
            WinSkattMain.Instance.FormModel = formModel;
        }
        public override Window GetMainWindow()
        {
            return WinSkattMain.Instance.MainWindow;
        }
        public override void RecreateTabItemsToWorksheet()
        {
            WinSkattMain.Instance.RecreateTabItemsToWorksheet();
        }
        /// <summary>
        /// Uses the same lookup as SumWorksheetByName, so a form name and a worksheet name of the
        /// same text map to the same number.
        /// </summary>
        public override long GetFormNo(string form)
        {
            return ApplicationInfo.FormInfo.GetWorksheetNo(form);
        }
        /// <summary>
        /// Builds the save list whose positions GetLoadList relies on: 0 base info, 1 form model, 2
        /// app data, 3 document settings, 4 tables, then the company section and the attachment
        /// handler's list. When showLoadingDialog is true, the loading dialog's current element is
        /// advanced after each section.
        /// </summary>
        public override List<object> GetSaveList(bool showLoadingDialog = false)
        {
            List<object> returnValues = new List<object>();
            returnValues.Add(WinSkattMain.Instance.BasInfo.GetAsSaveList());
            if (showLoadingDialog)
                LoadingDlg.SetCurrentElement(1);
            returnValues.Add(WinSkattMain.Instance.FormModel.GetAsSaveList());
            if (showLoadingDialog)
                LoadingDlg.SetCurrentElement(2);
            returnValues.Add((WinSkattMain.Instance.AppData as WinSkattAppData).GetAsSaveList());
            if (showLoadingDialog)
                LoadingDlg.SetCurrentElement(3);
            (WinSkattMain.Instance.DocSettings as DocumentSettings.WinSkattDocSettings).SetPrintForms(WinSkattMain.Instance.PrintMarks);
            // The settings were given the current print marks just above, so the saved settings
            // carry the marks as they stand now.
            returnValues.Add((WinSkattMain.Instance.DocSettings as DocumentSettings.WinSkattDocSettings).GetAsSaveList());
            if (showLoadingDialog)
                LoadingDlg.SetCurrentElement(4);

            // The tables are copied column by column and row by row into a fresh TableModel, and
            // the saved list comes from this copy rather than from the live model. Table names,
            // column names and column data types are kept.
            TableModel tmpClone = new TableModel();
            List<object> cloneList = new List<object>();
            for (int i = 0; i < WinSkattMain.Instance.TableModel.TableList.Count; i++)
            {
                DataTable tmpTable = (DataTable)WinSkattMain.Instance.TableModel.TableList[i];
                List <string> ColNames = new List<string>();
                List<object> Types = new List<object>();
                for (int j = 0; j < tmpTable.Columns.Count; j++)
                {
                    DataColumn dCol = tmpTable.Columns[j];
                    ColNames.Add(dCol.ColumnName);
                    Types.Add(dCol.DataType);
                }
                // CreateTable receives the names and types in column order, so index k in a row of
                // the copy lines up with index k in the source row.
                DataTable tmpCloneTable = tmpClone.CreateTable(tmpTable.TableName, ColNames.ToArray(), Types.ToArray());
                for (int j = 0; j < tmpTable.Rows.Count; j++)
                {
                    DataRow dRow = tmpCloneTable.NewRow();
                    for (int k = 0; k < tmpTable.Rows[j].ItemArray.Length; k++ )
                    {
                        dRow[k] = tmpTable.Rows[j].ItemArray[k];
                    }
                    tmpCloneTable.Rows.Add(dRow);
                }
                ColNames.Clear();
                Types.Clear();
                if (showLoadingDialog)
                    LoadingDlg.SetCurrentElement(4+i);
            }
            returnValues.Add(tmpClone.GetAsSaveList());

            for (int k = 0; k < cloneList.Count; k++)
            {
                List<List<object>> dataList = cloneList[k] as List<List<object>>;

                returnValues.Add("~<~");
                for (int i = 0; i < dataList.Count; i++)
                {
                    List<object> lineList = dataList[i];
                    for (int j = 0; j < lineList.Count; j++)
                        returnValues.Add(lineList[j]);
                }
                returnValues.Add("~>~");
            }
            cloneList.Clear();

            // With no companies, the markers go straight into returnValues around an empty list as
            // three separate entries. Otherwise they sit inside one list together with each
            // company's save list, and that list is added as a single entry.
            List<object> oDataList2 = new List<object>();
            if (WinSkattMain.Instance.ForetagListFAAB.Count == 0)
            {
                returnValues.Add("~<~");
                returnValues.Add(oDataList2);
                returnValues.Add("~>~");
            }
            else
            {
                oDataList2.Add("~<~");
                for (int i = 0; i < WinSkattMain.Instance.ForetagListFAAB.Count; i++)
                {
                    oDataList2.Add(WinSkattMain.Instance.ForetagListFAAB[i].GetAsSaveList());
                }
                oDataList2.Add("~>~");
                returnValues.Add(oDataList2);
            }

            // The attachment handler's list comes last, and GetLoadList reads it back as
            // values[6].
            returnValues.Add(P_BILAGEHANTERARE.GetAsSaveList());
            
            return returnValues;
        }

        #region Conversion
        /// <summary>
        /// Reads the file version from values[0]. A file newer than 2013.13.106 is refused with a
        /// message and null is returned. Otherwise the form model is merged with the current
        /// templates, the version chain is run, the sections are turned into objects and the same
        /// list is returned. With openToApplication true, the results are also installed into
        /// WinSkattMain and the loading dialog shows progress; with false, only values is changed.
        /// </summary>
        public override List<object> GetLoadList(List<object> values, bool openToApplication = true)
        {
            staticValues = values;

            // values[0] is the saved base-info list; its first two items are read as the file's
            // version and its earlier version.
            string nrOfVersion = (((List<object>)values[0])[0]).ToString();
            string oldVersion = (((List<object>)values[0])[1]).ToString();

            // A value saved as key=value keeps only the text after the first '=', e.g.
            // "Version=2013.5.101" becomes "2013.5.101".
            if (oldVersion.Contains("="))
                oldVersion = oldVersion.Split('=')[1];
            if (nrOfVersion.Contains("="))
                nrOfVersion = nrOfVersion.Split('=')[1];

            bool isImported = false;
            bool isIntroDSO = false;
            // Files at these three versions count as imported and as coming from the DSO intro.
            // isImported later sets NotWK on the app data.
            if (nrOfVersion == "2013.10.101" || nrOfVersion == "2013.10.102" || nrOfVersion == "2013.11.101")
            {
                isImported = true;
                isIntroDSO = true;
            }
            // fromDSOorAnstand is set for such files when an earlier version is recorded and its
            // declaration type is not P1, or later when the main form is neither 0 nor 102. At the
            // final step it turns an ENLIGTPLAN anstånd status into INGET.
            bool fromDSOorAnstand = false;
            if (isIntroDSO && oldVersion != "" && WinSkattMain.GetTypeOfDeclaration(oldVersion) != WinSkattMain.DeclarationType.P1)
                fromDSOorAnstand = true;
            // Versions are compared part by part as numbers, so "2013.9.101" sorts below all
            // 2013.1x versions and any later year sorts above 2013.13.106.
            if (new Version(nrOfVersion) <= new Version("2013.13.106"))
            {

                // tmpCnt counts the passes of the chain and drives the dialog's current element.
                int tmpCnt = 0;
                // maxCount is the number of dialog steps: 31 minus the index that
                // Constants.Versions gives for the file version. When it is 1 only the final step
                // remains, so the shorter title is used and no conversion text is shown.
                int maxCount = 31 - Constants.Versions.GetVersionIndex(nrOfVersion);
                string loadMsg = maxCount == 1 ? "Öppnar fil..." : "Öppnar/Konverterar fil...";
                if (openToApplication)
                {
                    // A dialog that is already open is reused and reset to this load's step count
                    // and title instead of being opened again.
                    if (LoadingDlg.IsOpen())
                    {
                        LoadingDlg.SetNumberOfElements(maxCount);
                        LoadingDlg.SetCurrentElement(0);
                        LoadingDlg.SetTitle(loadMsg);
                    }
                    else
                        LoadingDlg.Open(maxCount, false, loadMsg);  //Siffran anger hur många steg i konverteringskedjan som finns (en olaglig siffra leder till buggar)
                    if (maxCount != 1)
                    {
                        LoadingDlg.SetText("Konverterar från version " + nrOfVersion + " till " + "2013.13.106" + ".");
                    }
                    
                }
                // Before any version step, every saved form is padded with the pages and fields of
                // the current templates, so the steps below can look up fields that older files
                // lacked.
                FormModel formModel = new FormModel();
                #region Hantera FormModel
                formModel.FromSaveList((List<object>)values[1]);

                // GetMainForm is asked about the model just read from values[1], so this check
                // sees the file's own forms.
                if (isIntroDSO && !fromDSOorAnstand && WinSkattMain.Instance.AnyForm.GetMainForm(formModel) != 0 && WinSkattMain.Instance.AnyForm.GetMainForm(formModel) != 102)
                    fromDSOorAnstand = true;
                for (int i = 0; i < formModel.Formlist.Count; i++)
                {
                    Form oldForm = (Form)formModel.Formlist[i];
                    // A new Form built with the old form's identity serves only as a template for
                    // the current page and field layout; it is cleared and dropped after use.
                    Form newForm = new Form(oldForm.FormNo, oldForm.MultNo, oldForm.EnclNoInternal, oldForm.EnclNoExternal, oldForm.Link, oldForm.SerieNo, oldForm.Type);

                    for (int j = 0; j < newForm.PageList.Count; j++)
                    {
                        Page tmpPageTemplate = (Page)newForm.PageList[j];
                        // A template page at index j that the old form lacks is appended as an
                        // empty page carrying the template's PageNo and Type. Pages are matched by
                        // index, not by page number.
                        if (oldForm.PageList.Count - 1 < j)     //Finns sidan redan? Om inte, skapa en.
                        {
                            Page tmpPage = new Page();
                            tmpPage.PageNo = tmpPageTemplate.PageNo;
                            tmpPage.Type = tmpPageTemplate.Type;
                            oldForm.PageList.Add(tmpPage);
                        }
                        Page oldForm1Page = (Page)oldForm.PageList[j];
                        //kolla efter existerande fält på sidan!
                        bool fieldsHasChanged = false;
                        // Fields are matched by FieldNo. A template field that is absent from the
                        // old page is added to it as the template's own Field object.
                        for (int k = 0; k < tmpPageTemplate.FieldList.Count; k++)
                        {
                            Field newField = (Field)tmpPageTemplate.FieldList[k];
                            bool hasField = false;
                            for (int l = 0; l < oldForm1Page.FieldList.Count; l++)
                            {
                                Field oldFormField = (Field)oldForm1Page.FieldList[l];
                                if (oldFormField.FieldNo == newField.FieldNo)
                                {
                                    hasField = true;
                                    break;
                                }
                            }
                            if (!hasField)
                            {
                                oldForm1Page.FieldList.Add(newField);
                                fieldsHasChanged = true;
                            }
                        }
                        // The page is sorted only when a field was added, so pages that already
                        // had every field keep their saved order.
                        if(fieldsHasChanged)
                            oldForm1Page.FieldList.Sort(new FieldNoListSorter());
                    }
                    newForm.PageList.Clear(); newForm = null;
                }

                // values[1] now holds the FormModel object instead of the raw list. The installed
                // model is the same object that the steps below modify.
                values[1] = formModel;
                if (openToApplication)
                    WinSkattMain.Instance.FormModel = formModel;

                #endregion

                // aktuellKonv is true when the file is already at the current version; the final
                // step then keeps fields that the templates lack.
                bool aktuellKonv = (nrOfVersion == "2013.13.106");
                // isConvertedSSBL records that the 2013.5.107 step ran during this load. After
                // that, the 2013.11.102 step skips its own HandleConversion and the 2013.13.104
                // step is allowed to act.
                bool isConvertedSSBL = false;
                bool callback = false;
                // Each pass handles the current version in the switch and moves nrOfVersion on to
                // the next one. Most steps only rename the version; others first change the forms
                // or raw sections. The loop ends after the 2013.13.106 case sets callback. For
                // example, a file at 2013.13.104 takes three passes: to 2013.13.105, to
                // 2013.13.106, then the final conversion.
                do
                {
                    #region Konvertera till nya versionen
                    if (openToApplication)
                    {
                        LoadingDlg.SetCurrentElement(tmpCnt);
                        tmpCnt++;
                    }
                    switch (nrOfVersion)
                    {
                        case "2013.1.101":
                        nrOfVersion = "2013.2.101";
                        break;

                        case "2013.2.101":
                        nrOfVersion = "2013.2.102";
                        break;

                        case "2013.2.102":
                        nrOfVersion = "2013.3.101";
                        break;

                        case "2013.3.101":
                        nrOfVersion = "2013.3.102";
                        break;

                        case "2013.3.102":
                        nrOfVersion = "2013.3.103";
                        break;

                        case "2013.3.103":
                        nrOfVersion = "2013.3.104";
                        break;

                        // Removes forms 1, 900, 905, 910, 915, 920, 925, 370 and 375 from the
                        // model. It then installs the model when opening to the application and
                        // runs the named conversion, which gets formModel by ref and may replace
                        // it.
                        case "2013.3.104":
                        for (int i = 0; i < formModel.Formlist.Count; i++)
                        {
                            Form form = formModel.Formlist[i] as Form;
                            long formNo = form.FormNo;
                            switch (formNo)
                            {
                                case 1:
                                formModel.DeleteForm(1);
                                // The index is stepped back so that, if the deletion shrinks
                                // Formlist, the entry moving into slot i is still checked.
                                i--;
                                break;

                                case 905:
                                formModel.DeleteForm(905);
                                i--;
                                break;

                                case 915:
                                formModel.DeleteForm(915);
                                i--;
                                break;
                                
                                case 920:
                                formModel.DeleteForm(920);
                                i--;
                                break;

                                case 925:
                                formModel.DeleteForm(925);
                                i--;
                                break;

                                case 900:
                                formModel.DeleteForm(900);
                                i--;
                                break;

                                case 910:
                                formModel.DeleteForm(910);
                                i--;
                                break;

                                case 370:
                                formModel.DeleteForm(370);
                                i--;
                                break;

                                case 375:
                                formModel.DeleteForm(375);
                                i--;
                                break;

                            }
                        }
                        if (openToApplication)
                            WinSkattMain.Instance.FormModel = formModel;
                        HandleConversion("2013.3.104 - 2013.4.101", openToApplication, ref formModel);
                        nrOfVersion = "2013.4.101";
                        break;

                        // In the raw company section values[5], item 21 of each company holds its
                        // tables as lists whose first item is the table name and whose second item
                        // is the column list. The FaabUtdelningsBerakning table gets a
                        // TillkommAvgarForeBer column typed System.Double. Files with no company
                        // section (five or fewer entries) skip this.
                        case "2013.4.101":
                        if (values.Count > 5)
                        {
                            List<object> listOfLists = values[5] as List<object>;
                            for (int i = 0; i < listOfLists.Count; i++)
                            {
                                List<object> foretagListFaab = listOfLists[i] as List<object>;
                                List<object> contentForetagFaab = foretagListFaab[21] as List<object>;
                                for (int j = 0; j < contentForetagFaab.Count; j++)
                                {
                                    List<object> posTemp = (List<object>)contentForetagFaab[j];
                                    if (posTemp[0].ToString() == "FaabUtdelningsBerakning")
                                    {
                                        List<object> kolTemp = (List<object>)posTemp[1];

                                        List<object> coupleTemp = new List<object>();
                                        coupleTemp.Add("TillkommAvgarForeBer");
                                        coupleTemp.Add("System.Double");
                                        kolTemp.Add(coupleTemp);
                                    }
                                }
                            }
                            values[5] = listOfLists;
                        }
                        nrOfVersion = "2013.4.102";
                        break;

                        case "2013.4.102":
                        nrOfVersion = "2013.4.103";
                        break;

                        case "2013.4.103":
                        nrOfVersion = "2013.5.101";
                        break;

                        case "2013.5.101":
                        nrOfVersion = "2013.5.102";
                        break;

                        // Gives new default texts to four fields on the first page of the first
                        // form 125, if that form exists. It then marks two fields on the first
                        // page of every instance of forms 188, 187, 196 and 197 as user-changed.
                        case "2013.5.102":
                        //#### Texter på försättsbladen uppdateras enligt kundens önskemål!
                        long clientInfoFormNo = 125;
                        long clientInfoMultNo = formModel.GetFirstMultNo(clientInfoFormNo);
                        Form clientInfoForm = formModel.GetForm(clientInfoFormNo, clientInfoMultNo);
                        Page clientInfoPage = null;
                        if (clientInfoForm != null)
                        {
                            string thirdText = "Deklarationen är gjord utifrån de uppgifter som du har lämnat till oss. Deklarationsuppgifterna kan vara " +
                                "felaktiga/feltolkade eller missade och vi ber dig därför att gå igenom deklarationen och kontrollera att uppgifterna stämmer " +
                                "innan du skriver under den. Om deklarationen innehåller fel/brister eller oklarheter ber vi att du omgående kontaktar oss. Felaktig " +
                                "eller ofullständig deklaration kan ge skattetillägg med upp till 40 % av den skatt som belöper på felet. Vi vill uppmärksamma dig på att " +
                                "du är ansvarig för innehållet i deklarationen.";
                            clientInfoPage = clientInfoForm.GetPage(clientInfoForm.GetFirstPageNo());
                            // Each text field gets its new DefaultText only when it exists on the
                            // page; a missing field is passed over.
                            Field textField = clientInfoPage.GetField(125000040);
                            if (textField != null)
                                textField.GetCurrent().DefaultText = thirdText;
                            textField = clientInfoPage.GetField(125000050);
                            if (textField != null)
                                textField.GetCurrent().DefaultText = "Originalblanketten skrivs under och återsänds eller lämnas till oss snarast.";
                            textField = clientInfoPage.GetField(125000060);
                            if (textField != null)
                                textField.GetCurrent().DefaultText = "När vi har mottagit den undertecknade originalblanketten ansvarar vi för att deklarationen lämnas i tid till Skatteverket.";
                            textField = clientInfoPage.GetField(125000070);
                            if (textField != null)
                                textField.GetCurrent().DefaultText = "Kopian behåller du. Tveka inte att kontakta oss om du har frågor kring deklarationen eller om något är oklart.";
                        }
                        long formNoToMark = 188;
                        long multNoToMark = formModel.GetFirstMultNo(formNoToMark);
                        // The walk over instances stops once GetNextMultNo returns 0. Within it,
                        // the form, page and both fields are used without null checks.
                        while (multNoToMark != 0)
	                    {
                            clientInfoForm = formModel.GetForm(formNoToMark, multNoToMark);
                            clientInfoPage = clientInfoForm.GetPage(clientInfoForm.GetFirstPageNo());
                            Field field = clientInfoPage.GetField(188000012);
                            field.GetCurrent().IsUserChangedField = true;
                            field = clientInfoPage.GetField(188000013);
                            field.GetCurrent().IsUserChangedField = true;
                            multNoToMark = formModel.GetNextMultNo(formNoToMark, multNoToMark);
	                    }
                        formNoToMark = 187;
                        multNoToMark = formModel.GetFirstMultNo(formNoToMark);
                        while (multNoToMark != 0)
	                    {
                            clientInfoForm = formModel.GetForm(formNoToMark, multNoToMark);
                            clientInfoPage = clientInfoForm.GetPage(clientInfoForm.GetFirstPageNo());
                            Field field = clientInfoPage.GetField(187000012);
                            field.GetCurrent().IsUserChangedField = true;
                            field = clientInfoPage.GetField(187000013);
                            field.GetCurrent().IsUserChangedField = true;
                            multNoToMark = formModel.GetNextMultNo(formNoToMark, multNoToMark);
	                    }
                        formNoToMark = 196;
                        multNoToMark = formModel.GetFirstMultNo(formNoToMark);
                        while (multNoToMark != 0)
	                    {
                            clientInfoForm = formModel.GetForm(formNoToMark, multNoToMark);
                            clientInfoPage = clientInfoForm.GetPage(clientInfoForm.GetFirstPageNo());
                            Field field = clientInfoPage.GetField(196000008);
                            field.GetCurrent().IsUserChangedField = true;
                            field = clientInfoPage.GetField(196000009);
                            field.GetCurrent().IsUserChangedField = true;
                            multNoToMark = formModel.GetNextMultNo(formNoToMark, multNoToMark);
	                    }
                        formNoToMark = 197;
                        multNoToMark = formModel.GetFirstMultNo(formNoToMark);
                        while (multNoToMark != 0)
	                    {
                            clientInfoForm = formModel.GetForm(formNoToMark, multNoToMark);
                            clientInfoPage = clientInfoForm.GetPage(clientInfoForm.GetFirstPageNo());
                            Field field = clientInfoPage.GetField(197000008);
                            field.GetCurrent().IsUserChangedField = true;
                            field = clientInfoPage.GetField(197000009);
                            field.GetCurrent().IsUserChangedField = true;
                            multNoToMark = formModel.GetNextMultNo(formNoToMark, multNoToMark);
	                    }
                        nrOfVersion = "2013.5.103";
                        break;

                        case "2013.5.103":
                        nrOfVersion = "2013.5.104";
                        break;

                        // Adds an UtdelningForeKop column typed System.Double to each company's
                        // FaabUtdelningsBerakning table, in the same way as the 2013.4.101 step,
                        // then adjusts forms 931 to 941.
                        case "2013.5.104":
                        if (values.Count > 5)
                        {
                            List<object> listOfLists = values[5] as List<object>;
                            for (int i = 0; i < listOfLists.Count; i++)
                            {
                                List<object> foretagListFaab = listOfLists[i] as List<object>;
                                List<object> contentForetagFaab = foretagListFaab[21] as List<object>;
                                for (int j = 0; j < contentForetagFaab.Count; j++)
                                {
                                    List<object> posTemp = (List<object>)contentForetagFaab[j];
                                    if (posTemp[0].ToString() == "FaabUtdelningsBerakning")
                                    {
                                        List<object> kolTemp = (List<object>)posTemp[1];

                                        List<object> coupleTemp = new List<object>();
                                        coupleTemp.Add("UtdelningForeKop");
                                        coupleTemp.Add("System.Double");
                                        kolTemp.Add(coupleTemp);
                                    }
                                }
                            }
                            values[5] = listOfLists;
                        }
                        for (int i = 0; i < formModel.Formlist.Count; i++)
                        {
                            Form form = formModel.Formlist[i] as Form;
                            long formNo = form.FormNo;
                            // The offset from 931 picks the field. Forms 935, 937, 939 and 941 use
                            // field 2 on the second page, and forms 931 and 933 use field 15 on
                            // the sixth page. Only a value of exactly 1 is changed, to 1.25; forms
                            // 932, 934, 936, 938 and 940 are left alone.
                            if (formNo >= 931 && formNo <= 941)
                            {
                                switch (formNo - 931)
                                {
                                    case 4:
                                    case 6:
                                    case 8:
                                    case 10:
                                        Page page2 = form.PageList[1] as Page;
                                        Field field2 = page2.GetField(2);
                                        if (field2.GetCurrent().Value == 1)
                                            field2.GetCurrent().Value = 1.25;
                                        // This continue applies to the enclosing for loop, so it
                                        // moves straight on to the next form.
                                        continue;

                                    case 0:
                                    case 2:
                                        Page page = form.PageList[5] as Page;
                                        Field field = page.GetField(15);
                                        if (field.GetCurrent().Value == 1)
                                            field.GetCurrent().Value = 1.25;
                                        continue;

                                    default:
                                        continue;
                                }
                            }
                        }
                        nrOfVersion = "2013.5.105";
                        break;

                        case "2013.5.105":
                        nrOfVersion = "2013.5.106";
                        break;

                        case "2013.5.106":
                        nrOfVersion = "2013.5.107";
                        break;

                        // Runs the attachment-numbering conversion and sets isConvertedSSBL, then
                        // jumps straight to 2013.10.101.
                        case "2013.5.107":
                        HandleConversion("NR BILAGOR 2013.5.107 - 2013.10.101", openToApplication, ref formModel);
                        isConvertedSSBL = true;
                        nrOfVersion = "2013.10.101";
                        break;

                        case "2013.10.101":
                        nrOfVersion = "2013.10.102";
                        break;

                        case "2013.10.102":
                        nrOfVersion = "2013.11.101";
                        break;

                        case "2013.11.101":
                        nrOfVersion = "2013.11.102";
                        break;

                        case "2013.11.102":
                        // When the 2013.5.107 conversion already ran in this load, this one is
                        // skipped.
                        if (!isConvertedSSBL)
                            HandleConversion("2013.11.102 - 2013.11.103", openToApplication, ref formModel, "");
                        nrOfVersion = "2013.11.103";
                        break;

                        case "2013.11.103":
                        nrOfVersion = "2013.12.101";
                        break;

                        case "2013.12.101":
                        nrOfVersion = "2013.12.102";
                        break;

                        case "2013.12.102":
                        nrOfVersion = "2013.12.103";
                        break;

                        case "2013.12.103":
                        nrOfVersion = "2013.13.101";
                        break;

                        // For every instance of form 180, field 180005065 on the last page is
                        // cleared when it holds any text other than "X" in either case. For
                        // example, "ja" becomes "" while "x" stays.
                        case "2013.13.101":
                        long formNoSilvia1Full = 180;
                        long mnSilvia1Full = formModel.GetFirstMultNo(formNoSilvia1Full);
                        while (mnSilvia1Full != 0)
                        {
                            Form tmpForm = formModel.GetForm(formNoSilvia1Full, mnSilvia1Full);
                            Page tmpPage = tmpForm.GetPage(tmpForm.GetLastPageNo());
                            Field tmpField = tmpPage.GetField(180005065);
                            if (tmpField.GetCurrent().Text != null && tmpField.GetCurrent().Text.ToUpper() != "X" && tmpField.GetCurrent().Text.Length > 0)
                                tmpField.GetCurrent().Text = "";
                            mnSilvia1Full = formModel.GetNextMultNo(formNoSilvia1Full, mnSilvia1Full);
                        }
                        nrOfVersion = "2013.13.102";
                        break;

                        // Adds AntalIBolaget and SparUtd columns, both typed System.Double, to
                        // each company's FaabForandring table.
                        case "2013.13.102":
                        if (values.Count > 5)
                        {
                            List<object> listOfLists = values[5] as List<object>;
                            for (int i = 0; i < listOfLists.Count; i++)
                            {
                                List<object> foretagListFaab = listOfLists[i] as List<object>;
                                List<object> contentForetagFaab = foretagListFaab[21] as List<object>;
                                for (int j = 0; j < contentForetagFaab.Count; j++)
                                {
                                    List<object> posTemp = (List<object>)contentForetagFaab[j];
                                    if (posTemp[0].ToString() == "FaabForandring")
                                    {
                                        List<object> kolTemp = (List<object>)posTemp[1];

                                        List<object> coupleTemp = new List<object>();
                                        coupleTemp.Add("AntalIBolaget");
                                        coupleTemp.Add("System.Double");
                                        kolTemp.Add(coupleTemp);

                                        coupleTemp = new List<object>();
                                        coupleTemp.Add("SparUtd");
                                        coupleTemp.Add("System.Double");
                                        kolTemp.Add(coupleTemp);
                                    }
                                }
                            }
                            values[5] = listOfLists;
                        }
                        nrOfVersion = "2013.13.103";
                        break;

                        case "2013.13.103":
                        nrOfVersion = "2013.13.104";
                        break;

                        case "2013.13.104":
                        // nrOfVersion is advanced before any check, because each continue below
                        // goes straight to the loop condition and the next pass must handle
                        // 2013.13.105.
                        nrOfVersion = "2013.13.105";
                        // The move of values only runs when the 2013.5.107 step ran in this load
                        // and both form 187 and form 185 exist.
                        if (!isConvertedSSBL)
                            continue;
                        long multNoNoteringsbroder = formModel.GetFirstMultNo(187);
                        long multNoNoteringProtokoll = formModel.GetFirstMultNo(185);
                        if (multNoNoteringsbroder == 0 || multNoNoteringProtokoll == 0)
                            continue;
                        Form noteringsbrodTemp = formModel.GetForm(187, multNoNoteringsbroder);
                        // Reads the page that follows the first page of form 187.
                        Page noteringsbrodPage = noteringsbrodTemp.GetPage(noteringsbrodTemp.GetNextPageNo(noteringsbrodTemp.GetFirstPageNo()));
                        // changes1 adds up fields 61 and 60 of that page, and each field that had
                        // a value is emptied.
                        double changes1 = 0;
                        Field noteringsbrodField = noteringsbrodPage.GetField(61);
                        if (noteringsbrodField.GetCurrent().Value != null)
                        {
                            changes1 += (double)noteringsbrodField.GetCurrent().Value;
                            noteringsbrodField.GetCurrent().Value = null;
                        }
                        noteringsbrodField = noteringsbrodPage.GetField(60);
                        if (noteringsbrodField.GetCurrent().Value != null)
                        {
                            changes1 += (double)noteringsbrodField.GetCurrent().Value;
                            noteringsbrodField.GetCurrent().Value = null;
                        }
                        noteringsbrodTemp = formModel.GetForm(185, multNoNoteringProtokoll);
                        noteringsbrodPage = noteringsbrodTemp.GetPage(noteringsbrodTemp.GetFirstPageNo());
                        // changes2 subtracts fields 87 and 86 on the first page of form 185,
                        // emptying each field that had a value.
                        double changes2 = 0;
                        noteringsbrodField = noteringsbrodPage.GetField(87);
                        if (noteringsbrodField.GetCurrent().Value != null)
                        {
                            changes2 -= (double)noteringsbrodField.GetCurrent().Value;
                            noteringsbrodField.GetCurrent().Value = null;
                        }
                        noteringsbrodField = noteringsbrodPage.GetField(86);
                        if (noteringsbrodField.GetCurrent().Value != null)
                        {
                            changes2 -= (double)noteringsbrodField.GetCurrent().Value;
                            noteringsbrodField.GetCurrent().Value = null;
                        }
                        noteringsbrodField = noteringsbrodPage.GetField(90);
                        // When both totals are zero, field 90 keeps its value; otherwise it
                        // receives their sum. Example: 61 = 100, 60 = 50, 87 = 30 and 86 empty
                        // give changes1 = 150, changes2 = −30, and field 90 = 120.
                        if (changes1 == 0 && changes2 == 0)
                            continue;
                        noteringsbrodField.GetCurrent().Value = changes1 + changes2;
                        continue;

                        case "2013.13.105":
                        nrOfVersion = "2013.13.106";
                        break;

                        // The final step trims fields that the templates lack, installs the model,
                        // turns the raw sections 0 to 6 into objects and drops any entries after
                        // them.
                        case "2013.13.106":
                        callback = true;
                        // The dialog is set to its last element, whatever tmpCnt reached.
                        if (openToApplication)
                            LoadingDlg.SetCurrentElement(maxCount);

                        if (!aktuellKonv) //Behöver inte längre ta bort fält som inte finns i den version man öppnar ifrån.
                        {
                            for (int i = 0; i < formModel.Formlist.Count; i++)
                            {
                                Form oldForm = (Form)formModel.Formlist[i];
                                Form newForm = new Form(oldForm.FormNo, oldForm.MultNo, oldForm.EnclNoInternal, oldForm.EnclNoExternal, oldForm.Link, oldForm.SerieNo, oldForm.Type);

                                for (int j = 0; j < newForm.PageList.Count; j++)
                                {
                                    Page tmpPageTemplate = (Page)newForm.PageList[j];
                                    // Pages are paired by index; the earlier padding gave every
                                    // old form at least as many pages as its template.
                                    Page oldFormPage = (Page)oldForm.PageList[j];
                                    for (int k = 0; k < oldFormPage.FieldList.Count; k++)
                                    {
                                        Field oldFormField = (Field)oldFormPage.FieldList[k];
                                        bool hasField = false;
                                        for (int l = 0; l < tmpPageTemplate.FieldList.Count; l++)
                                        {
                                            Field newField = (Field)tmpPageTemplate.FieldList[l];
                                            if (oldFormField.FieldNo == newField.FieldNo)
                                            {
                                                hasField = true;
                                                break;
                                            }
                                        }
                                        if (!hasField)
                                        {
                                            oldFormPage.FieldList.Remove(oldFormField);
                                            // After a removal, j is stepped back and the field
                                            // loop is left, so the same page is scanned again from
                                            // its first field. This repeats until every field on
                                            // the page is in the template, and only then does j
                                            // advance.
                                            j--;
                                            break;
                                        }
                                    }
                                }
                                newForm.PageList.Clear(); newForm = null;
                            }
                        }

                        if (openToApplication)
                            WinSkattMain.Instance.FormModel = formModel;
                        values[1] = formModel;

                        // The app data is rebuilt from values[2]. Imported files get NotWK, and an
                        // ENLIGTPLAN anstånd status becomes INGET for files flagged as coming from
                        // the DSO intro or anstånd.
                        WinSkattAppData winSkattAppData = new WinSkattAppData();
                        winSkattAppData.FromSaveList((List<object>)values[2]);
                        if (isImported)
                            winSkattAppData.NotWK = true;
                        if (fromDSOorAnstand && winSkattAppData.StatusAnstand == WinSkattAppData.AnstandStatus.ENLIGTPLAN)
                            winSkattAppData.StatusAnstand = WinSkattAppData.AnstandStatus.INGET;
                        values[2] = winSkattAppData;

                        BasInfo basInfo = new BasInfo();
                        basInfo.FromSaveList((List<object>)values[0]);
                        // The base info is stamped with the current version, 2013.13.106.
                        basInfo.ProgramVersion = "2013.13.106";
                        values[0] = basInfo;

                        DocumentSettings.WinSkattDocSettings docSettings = new DocumentSettings.WinSkattDocSettings();
                        docSettings.FromSaveList((List<object>)values[3]);
                        // The print marks come back after RecreateDocument's ResetModel emptied them.
                        if (openToApplication)
                            docSettings.GetPrintForms(WinSkattMain.Instance.PrintMarks);
                        values[3] = docSettings;

                        // The tables are loaded from values[4], then any tables that a freshly
                        // constructed TableModel holds are appended to them, and the helper
                        // model's own list is emptied.
                        TableModel tableModel = new TableModel();
                        List<object> tableTest = values[4] as List<object>;
                        tableModel.FromSaveList(tableTest);


                        TableModel tmpModel = new TableModel();

                        for (int i = 0; i < tmpModel.TableList.Count; i++)
                        {
                            tableModel.TableList.Add(tmpModel.TableList[i]);
                        }


                        tmpModel.TableList.Clear();
                        if (openToApplication)
                            WinSkattMain.Instance.InitApplicationTables(tableModel);
                        values[4] = tableModel;



                        // valSize counts the sections to keep: five fixed ones, plus one for a
                        // company list and one for attachment objects. For example, nine entries
                        // that include both keep seven, and RemoveRange drops two.
                        int valSize = 5;


                        if (values.Count > 5)   //Finns Företagslista?
                        {
                            List<WinSkattFaab.ForetagFAAB> tmpFaabList = new List<ForetagFAAB>();
                            List<object> tmpListFaab = values[5] as List<object>;
                            for (int i = 0; i < tmpListFaab.Count; i++)
                            {
                                ForetagFAAB tmpFaab = new ForetagFAAB();
                                tmpFaab.FromSaveList(tmpListFaab[i] as List<object>);
                                tmpFaabList.Add(tmpFaab);
                            }
                            // values[5] now holds ForetagFAAB objects, one for each raw company
                            // list.
                            values[5] = tmpFaabList;
                            valSize++;
                        }
                        if(values.Count > 6)    //Finns bilageobjekt?
                        {
                            List<P_BILAGEHANTERARE.DeklarationObjects> tmpDeklObjList = new List<P_BILAGEHANTERARE.DeklarationObjects>();
                            List<object> tmpListObj = values[6] as List<object>;
                            for (int i = 0; i < tmpListObj.Count; i++)
                            {
                                P_BILAGEHANTERARE.DeklarationObjects tmpObj = new P_BILAGEHANTERARE.DeklarationObjects();
                                tmpObj.FromSaveList(tmpListObj[i] as List<object>);
                                tmpDeklObjList.Add(tmpObj);
                            }
                            values[6] = tmpDeklObjList;
                            valSize++;
                        }
                        // With exactly valSize entries, nothing is removed.
                        values.RemoveRange(valSize, values.Count - valSize);

                    break;


                        #endregion
                    }

                } while (callback == false);

                // The dialog is closed only on the path that opened or reset it.
                if (openToApplication)
                    LoadingDlg.ForceClose();

            }
            else
            {
                // Refusing a newer file and returning null tells the caller that nothing was
                // loaded.
                QuickMessage.Show("Filen du försöker öppna är sparad i en nyare version av programmet " + nrOfVersion + ". Nuvarande programversion är " + "2013.13.106" + ".", "Fel version", QuickMessage.Type.OK, QuickMessage.Image.STOP);
                values = null;
            }

            // Clearing the field makes HandleMoveInto work on the live calculation help again.
            staticValues = null;
            return values;
        }

        /// <summary>
        /// controlNoFrom is split on '_': the first two parts name the form, the third feeds the
        /// field offset and the fourth is the source page number. The target page number comes from
        /// the fourth part of controlNoTo.
        /// </summary>
        public override void HandleMoveInto(long multNo, string controlNoFrom, string controlNoTo)
        {
            string[] parts = controlNoFrom.Split('_');
            long formNo = GetFormNo(parts[0] + "_" + parts[1]);
            Form tmpForm = null;
            // The form is taken either from the live model or from the base conversion's model,
            // depending on openToApplication.
            if(openToApplication)
                tmpForm = WinSkattMain.Instance.FormModel.GetForm(formNo, multNo);
            else
                tmpForm = ConversionManager.Instance.conversion.formModel.GetForm(formNo, multNo);
            long pageNoFrom = long.Parse(controlNoFrom.Split('_')[3]);
            long pageNoTo = long.Parse(controlNoTo.Split('_')[3]);
            // offset = formNo × 1000 + (third part − 1) × 5. For example, form 180 with third part
            // "3" gives 180000 + 10 = 180010.
            long offset = formNo*1000 + (long.Parse(parts[2]) - 1) * 5;
            #region Flytta berakningshjälp
            // During loading, the move is done on the raw table section values[4]. The
            // "Berakningshjalp" table is rebuilt as a DataTable with twelve string columns, moved
            // by the calculation-help object, and written back into the same raw list. The method
            // returns whether or not that table was found, so the live move at the end only
            // happens when staticValues is null.
            if (staticValues != null)
            {
                List<object> values = staticValues[4] as List<object>;
                for (int i = 0; i < values.Count; i++)
                {
                    List<object> tmpTable = values[i] as List<object>;
                    if (tmpTable[0].ToString() == "Berakningshjalp")
                    {
                        DataTable newTable = new DataTable();
                        newTable.RemotingFormat = SerializationFormat.Binary;
                        #region Skapa kolumner
                        string[] columns = new string[] { "Typ", "FormNo", "MultNo", "PageNo", "FieldNo", "Rubrik", "Specifikation", "Belopp", "Summa", "Anteckningar", "Formel", "RadioButtonStatus" };
                        object[] columnType = new object[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) };
                        for (int j = 0; j < columns.Length; j++)
                            newTable.Columns.Add(columns[j], (Type)columnType[j]);
                        newTable.AcceptChanges();
                        #endregion
                        // tmpTable[2] holds the rows; each row is a list of cell values placed by
                        // position into the columns, and any value that is not a string becomes
                        // null.
                        List<object> data = tmpTable[2] as List<object>;
                        for (int j = 0; j < data.Count; j++)
                        {
                            List<object> rowData = data[j] as List<object>;
                            DataRow newRow = newTable.NewRow();
                            for (int k = 0; k < rowData.Count; k++)
                            {
                                newRow[k] = rowData[k] as string;
                            }
                            newTable.Rows.Add(newRow);
                        }
                        newTable.AcceptChanges();
                        // The calculation-help object works on the temporary table only for the
                        // move; the override is reset to null right after.
                        CoreMain.MainCore.BerakningshjalpObject.OverrideDataTable(newTable);
                        CoreMain.MainCore.BerakningshjalpObject.MoveBerakningshjalp(tmpForm.FormNo, tmpForm.MultNo, offset, pageNoFrom, pageNoTo);
                        CoreMain.MainCore.BerakningshjalpObject.OverrideDataTable(null);
                        // The raw row list is cleared and refilled in place, so the list reached
                        // through staticValues, which is the one GetLoadList is working on,
                        // carries the moved rows.
                        data.Clear();
                        for (int j = 0; j < newTable.Rows.Count; j++)
                        {
                            DataRow row = newTable.Rows[j];
                            List<object> rowData = new List<object>();
                            for (int k = 0; k < row.ItemArray.Length; k++)
                            {
                                rowData.Add(row.ItemArray[k] as string);
                            }
                            data.Add(rowData);
                        }
                        newTable.Rows.Clear();
                        return;
                    }
                }
                return;
            }
            #endregion
            CoreMain.MainCore.BerakningshjalpObject.MoveBerakningshjalp(tmpForm.FormNo, tmpForm.MultNo, offset, pageNoFrom, pageNoTo);
        }
        #endregion


        #region Singleton
        /// <summary>
        /// On first use this creates a WinSkattConversionManager in the base class's shared
        /// instance field; if that field is already set, the existing object is returned. The new
        /// keyword hides the base class's Instance property.
        /// </summary>
        public static new ConversionManager Instance
        {
            get
            {
                if (ConversionManager.instance == null)
                {
                    ConversionManager.instance = new WinSkattConversionManager();
                }

                return ConversionManager.instance;
            }
        }
        #endregion

    }
}
