/*
 * Imports data into the open document from three kinds of source. LoadImportBFUGen1 reads a ".pg"
 * file whose characters are XORed with a one-character key, parses the result as XML, deletes
 * every form 613 and creates an empty one, then writes the numeric and text values it finds into
 * that form. ImportFranAnnanDeklaration copies the forms a user picks from a separately loaded
 * document model into the current model, renumbering and relinking them before building their
 * views, and then runs period conversion. ImportFAAB shows a license dialog while a flag is set,
 * lets the user pick a ".pg" file, and after loading and converting it completes the active
 * company's data through dialogs, recalculates and shows the result forms. The private helpers
 * fill that company's DataTables and the check form 778 from the pending list _checkFAAB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CoreMain;
using CoreInfo;
using CoreEventManager;
using CoreMainForm;
using FormInformation;
using CoreConversionManager;
using CoreTableModel;
using CoreFormModel;
using CoreBotManager;
using CorePrintEngine;
using CoreDataBase;
using CoreImportExport;
using CoreWarningManager;
using System.Windows;
using System.Windows.Media.Imaging;
using WinSkattDialogs;
using Microsoft.Win32;
using CommonWinSkattFunctions;
using CoreSharedResources.Dialogs;
using System.Windows.Ink;
using WinSkattFaab;
using System.Data;
using WinSkattInfo;
using System.Windows.Controls;
using CoreUtilities;
using CoreFileSerializer;
using System.Xml;
using CoreCommonTypes;
using WinSkatt;
using WinSkatt.Guides;
using WinSkatt.Guides.ImportFranFil;
using System.IO;
using WinSkatt.Guides.NyFåab;
using System.Windows.Documents;
using ActiproSoftware.Windows.Themes;
using System.Xml.Xsl;
using System.Xml.Serialization;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        #region Winportfoljeimport

        /// <summary>
        /// Returns false only when the path lacks the ".pg" suffix; in that case no form is
        /// touched. The stream is opened before the try block, so a failure to open the file
        /// reaches the caller as an exception. Any later exception is logged and shown to the user,
        /// and the method still returns true, keeping whatever values were already written before
        /// the failure.
        /// </summary>
        public bool LoadImportBFUGen1(string path)
        {
            // gen1_FormInformation is replaced by a new empty list on every call.
            gen1_FormInformation = new List<string>();
            // FileShare.ReadWrite lets the file be opened while another process still has it open
            // for reading or writing.
            Stream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StringBuilder fileContent = new StringBuilder();
            bool rc = true;


            try
            {
                // Only a ".pg" suffix, in any case, is accepted; with any other no form is
                // changed.
                if (!path.EndsWith(".pg", StringComparison.OrdinalIgnoreCase))
                    rc = false;
                if (rc)
                {
                    // The whole file is read as UTF-8, and no other encoding is chosen from a byte
                    // order mark.
                    StreamReader sr = new StreamReader(fs, Encoding.UTF8, false);

                    // The key is one character long, so key_index is reset to 0 after every
                    // character and every character meets the same key character.
                    string key = "k";
                    int key_len = key.Length;
                    int key_index = 0;

                    string message = sr.ReadToEnd();
                    // Characters other than 'f' and '\r' are XORed with the key character and
                    // appended. 'f' is appended unchanged, and '\r' is dropped without being
                    // appended. The result is the XML text parsed below.
                    for (int i = 0; i < message.Length; i++)
                    {
                        char c_mess = (char)(message[i]);
                        // c_key is computed for every character but is used only when the
                        // character is neither 'f' nor '\r'.
                        char c_key = (char)(message[i] ^ key[key_index]);
                        if (message[i] == 'f')
                            fileContent.Append(c_mess);
                        else if (message[i] != '\r')
                            fileContent.Append(c_key);

                        // The index cycles through the key string. With this one-character key the
                        // condition is true on every step.
                        if (++key_index >= key_len)
                            key_index = 0;

                    }

                    // Closing the reader also closes fs. The later Close in the finally block is
                    // then a second Close on the same stream, which has no further effect.
                    sr.Close();
                }
                // Returning here, before the deletion loop, keeps the document's existing 613
                // forms when the suffix check has failed.
                if (!rc)
                    return rc;
                // Remove possible old forms
                long multNo = instance.AnyForm.GetLastMultNoInForm(613);
                // GetLastMultNoInForm is asked again after each deletion, so the loop ends only
                // when it returns 0 and no form 613 remains. A tab is removed only for multiples
                // above 1, so multiple 1 loses just its form.
                for( ; multNo != 0; multNo = instance.AnyForm.GetLastMultNoInForm(613))
                {
                    instance.DeleteForm(613, multNo, false);
                    if (multNo > 1)
                        instance.DeleteTabItemToWorksheet(613, multNo);

                }

                // After the clean-up, exactly one empty form 613 with multiple 1 exists. Values
                // for multiple 1 are written into it, and higher multiples are created on demand
                // further down.
                multNo = 1;
                // Create new forms
                instance.CreateForm(613, multNo, false);

                if (rc)
                {
                    // These variables carry over from one XML element to the next. A FormNo,
                    // MultNo, PageNo, Type, UC or FieldNo read earlier stays in force for the
                    // Value or Text elements that follow it, so element order in the file decides
                    // which form, page and field receives a value.
                    long serieNo = 0, multNoForm = 0, formNo = 0, pageNo = 0, fieldNo = 0, pageMultNo = 0;
                    string type = "";
                    string svalue = "";
                    double value = 0.0;
                    bool uc = false;
                    // The decoded text passes through SanitizeXmlString before parsing. Text that
                    // still is not well-formed XML makes Load throw, and the outer catch ends the
                    // import.
                    XmlReader reader = XmlReader.Create(new StringReader(CoreCommonTypes.FormatString.SanitizeXmlString(fileContent.ToString())));
                    XmlDocument document = new XmlDocument();
                    document.Load(reader);
                    reader.Close();

                    // Expected layout: root, then SerieList, then "anytype" series holding SerieNo
                    // followed by FormList. Each "anytype" form holds FormNo, MultNo and PageList.
                    // Each "anytype" page holds PageNo and FieldList, whose "anytype" fields hold
                    // Type, UC, FieldNo and Value or Text.
                    XmlElement root = document.DocumentElement;

                    XmlNodeList nodes = root.ChildNodes;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        if (node.Name == "SerieList")
                        {
                            XmlNodeList serieList = node.ChildNodes;
                            for (int j = 0; j < serieList.Count; j++)
                            {
                                if (serieList[j].Name == "anytype")
                                {
                                    // Skapa serie..
                                    node = serieList[j].FirstChild;
                                    // The first child of a series must be SerieNo and its next
                                    // sibling must be FormList. Only series number 1 is read, and
                                    // every other series is skipped whole.
                                    if (node.Name == "SerieNo")
                                    {
                                        serieNo = Int64.Parse(node.FirstChild.Value);
                                        if( serieNo == 1)
                                        {
                                            node = node.NextSibling;
                                            if (node.Name == "FormList")
                                            {
                                                XmlNodeList formList = node.ChildNodes;
                                                for (int k = 0; k < formList.Count; k++)
                                                {
                                                    node = formList[k];
                                                    if (node.Name == "anytype")
                                                    {
                                                        // Skapa ny flik med ny blankett
                                                        bool newForm = true;
                                                        // newForm limits form creation to once per form
                                                        // entry, so a second MultNo element inside the same
                                                        // entry cannot create another form or tab.
                                                        XmlNodeList nList = node.ChildNodes;
                                                        for (int ii = 0; ii < nList.Count; ii++)
                                                        {
                                                            if (nList[ii].Name == "FormNo")
                                                            {
                                                                // Any form number other than 613 is turned into 0.
                                                                // Zero disables the MultNo and PageList handling for
                                                                // that entry, so only form 613 data is imported.
                                                                formNo = Int64.Parse(nList[ii].InnerText);
                                                                if (formNo == 613)
                                                                    formNo = 613;
                                                                else
                                                                    formNo = 0;
                                                            }
                                                            else if (nList[ii].Name == "MultNo")
                                                            {
                                                                if (formNo != 0)
                                                                {
                                                                    // A multiple is created, together with its worksheet
                                                                    // tab, only when the form has a worksheet name and
                                                                    // the number is above 1, because multiple 1 already
                                                                    // exists. Example: MultNo 3 creates form 613
                                                                    // multiple 3 and its tab, and values in this entry
                                                                    // then go to multiple 3.
                                                                    multNoForm = Int64.Parse(nList[ii].InnerText);
                                                                    // Ny blankett eller ny flik
                                                                    if (newForm && CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo) != "" && multNoForm > 1)
                                                                    {
                                                                        CreateForm(formNo, multNoForm, false);
                                                                        newForm = false;
                                                                        CreateTabItemToWorksheet(formNo, multNoForm);

                                                                    }
                                                                }
                                                            }
                                                            else if (nList[ii].Name == "EnclNoInternal")
                                                            {
                                                                string svalue1 = nList[ii].InnerText;
                                                            }
                                                            else if (nList[ii].Name == "EnclNoExternal")
                                                            {
                                                                string svalue1 = nList[ii].InnerText;
                                                            }
                                                            else if (nList[ii].Name == "LinkNo")
                                                            {
                                                                string svalue1 = nList[ii].InnerText;
                                                            }
                                                            else if (nList[ii].Name == "SerieNo")
                                                            {
                                                                serieNo = Int64.Parse(nList[ii].InnerText);
                                                            }
                                                            else if (nList[ii].Name == "Type")
                                                            {
                                                                // A form-level Type sets type until a field's own
                                                                // Type element replaces it. Type then stays in force
                                                                // for later fields that carry no Type element.
                                                                type = nList[ii].InnerText;
                                                            }
                                                            else if (nList[ii].Name == "NoOfPages")
                                                            {
                                                                string svalue1 = nList[ii].InnerText;
                                                            }
                                                            else if (nList[ii].Name == "PageList")
                                                            {
                                                                // Skapa nya sidor i formen och fyll dem med data
                                                                if (formNo != 0)
                                                                {
                                                                    // Each "anytype" child of PageList is one page. Its
                                                                    // PageNo must come before its FieldList, because the
                                                                    // control numbers below are built from pageNo.
                                                                    XmlNodeList pageList = nList[ii].ChildNodes;
                                                                    for (int jj = 0; jj < pageList.Count; jj++)
                                                                    {
                                                                        node = pageList[jj];
                                                                        if (node.Name == "anytype")
                                                                        {
                                                                            XmlNodeList nodelist = node.ChildNodes;
                                                                            for (int kk = 0; kk < nodelist.Count; kk++)
                                                                            {
                                                                                if (nodelist[kk].Name == "PageNo")
                                                                                {
                                                                                    string number = nodelist[kk].InnerText;
                                                                                    // pageMultNo is reset to 0 for each page, so the
                                                                                    // control numbers below are computed from pageNo.
                                                                                    pageNo = Int64.Parse(number);
                                                                                    pageMultNo = 0;
                                                                                    MainForm mainForm = new MainForm(pageNo, multNoForm);

                                                                                    // Ev skapa mallblankettsidor, tex PINK0
                                                                                    FormInformation.FormInfo.Serie serie = (FormInformation.FormInfo.Serie)CoreInfo.ApplicationInfo.FormInfo.GetSerie(formNo);
                                                                                    // For forms in the FORMS series, template pages are
                                                                                    // created for this page before any of its fields are
                                                                                    // filled.
                                                                                    if (serie == FormInformation.FormInfo.Serie.FORMS)
                                                                                    {
                                                                                        CreateTemplateForm(pageNo, multNoForm);
                                                                                    }
                                                                                }
                                                                                if (nodelist[kk].Name == "FieldList")
                                                                                {
                                                                                    node = nodelist[kk].FirstChild;
                                                                                    // A FieldList that is empty, or whose first child is
                                                                                    // not "anytype", is skipped whole.
                                                                                    if (node != null && node.Name == "anytype")
                                                                                    {
                                                                                        //Fields
                                                                                        XmlNodeList nList1 = nodelist[kk].ChildNodes;
                                                                                        // Each child of FieldList is one field. Within a
                                                                                        // field, Type, UC and FieldNo must come before Value
                                                                                        // or Text, because they are read in element order.
                                                                                        for (int ll = 0; ll < nList1.Count; ll++)
                                                                                        {
                                                                                            XmlNodeList fieldList = nList1[ll].ChildNodes;
                                                                                            for (int mm = 0; mm < fieldList.Count; mm++)
                                                                                            {
                                                                                                // We don't want cancelation by setting
                                                                                                // a wrong value/type so try-catch
                                                                                                try
                                                                                                {
                                                                                                    // Both holders are cleared for every element, so a
                                                                                                    // Value or Text element never reuses the result of
                                                                                                    // an earlier element.
                                                                                                    svalue = "";
                                                                                                    value = 0.0;

                                                                                                    if (fieldList[mm].Name == "Type")
                                                                                                    {
                                                                                                        type = fieldList[mm].InnerText;
                                                                                                    }

                                                                                                    if (fieldList[mm].Name == "UC")
                                                                                                    {
                                                                                                        // Boolean.Parse accepts "True" or "False" in any
                                                                                                        // letter case. Any other text throws into the
                                                                                                        // per-field catch.
                                                                                                        uc = Boolean.Parse(fieldList[mm].InnerText);
                                                                                                    }
                                                                                                    if (fieldList[mm].Name == "FieldNo")
                                                                                                    {
                                                                                                        fieldNo = Int64.Parse(fieldList[mm].InnerText);
                                                                                                    }


                                                                                                    if (fieldList[mm].Name == "Value")
                                                                                                    {
                                                                                                        // "D" and "F" are decimals. A dot is turned into the
                                                                                                        // current culture's decimal separator before
                                                                                                        // parsing, so "12.5" is read as 12.5.
                                                                                                        if (type == "D" || type == "F")
                                                                                                        {
                                                                                                            // Text without a dot is parsed with the current
                                                                                                            // culture as it stands, so a comma is accepted as
                                                                                                            // decimal separator only where the culture uses one.
                                                                                                            if (fieldList[mm].InnerText.Contains("."))
                                                                                                            {
                                                                                                                string tmp = fieldList[mm].InnerText.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                                                                                                value = Double.Parse(tmp);
                                                                                                            }
                                                                                                            else
                                                                                                                value = Double.Parse(fieldList[mm].InnerText);
                                                                                                        }
                                                                                                        // "L" values must be whole numbers. They are parsed
                                                                                                        // as Int64 and stored in the double, and text such
                                                                                                        // as "12.5" throws into the per-field catch.
                                                                                                        if (type == "L")
                                                                                                        {
                                                                                                            value = Int64.Parse(fieldList[mm].InnerText);
                                                                                                        }

                                                                                                        // We don't want to add enormous numers of series where all Fields are zero.
                                                                                                        if (value != 0)
                                                                                                        {
                                                                                                            string c_number = "";
                                                                                                            if (pageMultNo == 0)
                                                                                                            {
                                                                                                                // The control number is page number times 1000 plus
                                                                                                                // field number. Example: pageNo 613000 and fieldNo
                                                                                                                // 12 give "613000012".
                                                                                                                c_number = (pageNo * 1000 + fieldNo).ToString();
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                c_number = (pageMultNo * 1000 + fieldNo).ToString();
                                                                                                            }

                                                                                                            // Only control numbers below 613000365, plus
                                                                                                            // 613000500 itself, are written. In the example,
                                                                                                            // 613000012 passes this test. These numbers all fit
                                                                                                            // in Int32.
                                                                                                            if (Int32.Parse(c_number) < 613000365 || Int32.Parse(c_number) == 613000500)
                                                                                                            {
                                                                                                                // Numbers ending in 4 are skipped, except 613000004.
                                                                                                                // So FieldNo 14 on page 613000 (613000014) is not
                                                                                                                // written, while FieldNo 4 (613000004) is.
                                                                                                                if (!c_number.EndsWith("4") || Int32.Parse(c_number) == 613000004)
                                                                                                                {
                                                                                                                    // Each write is followed, for the same control
                                                                                                                    // number, by the user-changed flag from the last UC
                                                                                                                    // read and by a FarProcessControl call. Numeric
                                                                                                                    // values are written without first checking that the
                                                                                                                    // field exists on the form.
                                                                                                                    AnyForm.SetField(CoreCommonTypes.FormatString.StringToLong(c_number), value, multNoForm);
                                                                                                                    AnyForm.SetUserChangedField(CoreCommonTypes.FormatString.StringToLong(c_number), multNoForm, uc);
                                                                                                                    AnyForm.FarProcessControl(CoreCommonTypes.FormatString.StringToLong(c_number));
                                                                                                                }

                                                                                                            }

                                                                                                            value = 0.0;
                                                                                                        }
                                                                                                    }
                                                                                                    if (fieldList[mm].Name == "Text")
                                                                                                    {
                                                                                                        // For types D, L and F, a Text element leaves svalue
                                                                                                        // empty, so nothing is written. Text that contains
                                                                                                        // ".bmp" is dropped in the same way.
                                                                                                        if (type != "D" && type != "L" && type != "F")
                                                                                                        {
                                                                                                            string tmp = fieldList[mm].InnerText;

                                                                                                            if (tmp.Contains(".bmp"))
                                                                                                                svalue = "";
                                                                                                            else
                                                                                                                svalue = tmp;
                                                                                                        }

                                                                                                        string c_number1 = "";

                                                                                                        // Empty text and "0" are both skipped, so an import
                                                                                                        // never clears a text field or sets it to "0".
                                                                                                        if (svalue.Length != 0 && svalue != "0")
                                                                                                        {
                                                                                                            if (pageMultNo == 0)
                                                                                                            {
                                                                                                                c_number1 = (pageNo * 1000 + fieldNo).ToString();
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                c_number1 = (pageMultNo * 1000 + fieldNo).ToString();
                                                                                                            }

                                                                                                            // Unlike numeric values, text is written only after
                                                                                                            // the form, page and field have been found, because
                                                                                                            // the field's own Type decides how the text is
                                                                                                            // converted. If any of them is missing, the text is
                                                                                                            // dropped without a message.
                                                                                                            if (AnyForm.FormExist(formNo, multNoForm))
                                                                                                            {
                                                                                                                Form form = (Form)FormModel.GetForm(formNo, multNoForm);
                                                                                                                if (form != null)
                                                                                                                {
                                                                                                                    // ControlNoToPageNo maps the full control number,
                                                                                                                    // such as 613000012, to the page that holds the
                                                                                                                    // field.
                                                                                                                    CoreFormModel.Page page = form.GetPage(MainForm.ControlNoToPageNo(Int64.Parse(c_number1)));
                                                                                                                    if (page != null)
                                                                                                                    {
                                                                                                                        Field field = page.GetField(Int64.Parse(c_number1));
                                                                                                                        if (field != null)
                                                                                                                        {
                                                                                                                            // Trunk and reinvested trunks are check boxes, 
                                                                                                                            // transfer boolean value to "0" or "1"
                                                                                                                            // Old data with string value may be used in trunk fields
                                                                                                                            if (field.Type == "C" || field.Type == "CS" ||
                                                                                                                                field.Type == "CN")
                                                                                                                            {
                                                                                                                                // Only "X" becomes "1". Any other non-empty text,
                                                                                                                                // even "1" itself, becomes "0".
                                                                                                                                if (svalue == "X")
                                                                                                                                    svalue = "1";
                                                                                                                                else
                                                                                                                                    svalue = "0";
                                                                                                                            }
                                                                                                                            // TypOfDay field, allow only change to year. Other change to empty
                                                                                                                            if (field.Type == "A" || field.Type == "AF")
                                                                                                                            {
                                                                                                                                // Applies only when the file's type is "X". Example:
                                                                                                                                // "2010" becomes "2010-01-01". "2010-05-03" is only
                                                                                                                                // digits once its dashes are removed, so it is kept
                                                                                                                                // as it is. "abc" fails TryParse and becomes "".
                                                                                                                                // Digit strings too long for Int32 also become "".
                                                                                                                                if (type == "X" && svalue.Length != 0)
                                                                                                                                {
                                                                                                                                    string tmp = svalue.Replace("-", "");
                                                                                                                                    int test;
                                                                                                                                    if (Int32.TryParse(tmp, out test))
                                                                                                                                    {
                                                                                                                                        if (svalue.Length == 4)
                                                                                                                                            svalue += "-01-01";
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                        svalue = "";
                                                                                                                                }
                                                                                                                            }
                                                                                                                            // Strip off old columnvalues kolumns
                                                                                                                            if (field.Type == "X" && svalue.Length > 0 && svalue.Contains("¤") && svalue.Contains("##"))
                                                                                                                                svalue = svalue.Substring(svalue.LastIndexOf('#')+1);

                                                                                                                            // By this point, text for an "X" field that holds
                                                                                                                            // both "¤" and "##" has been cut to what follows its
                                                                                                                            // last '#'. Example: "a¤b##c" becomes "c".
                                                                                                                            AnyForm.SetField(CoreCommonTypes.FormatString.StringToLong(c_number1), svalue, multNoForm);
                                                                                                                            AnyForm.SetUserChangedField(CoreCommonTypes.FormatString.StringToLong(c_number1), multNoForm, uc);
                                                                                                                            AnyForm.FarProcessControl(CoreCommonTypes.FormatString.StringToLong(c_number1));
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }

                                                                                                            // svalue is cleared after each write, so the next
                                                                                                            // Text element starts empty.
                                                                                                            svalue = "";
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                catch (Exception ec)
                                                                                                {
                                                                                                    // Ignore value
                                                                                                    svalue = "";
                                                                                                    // The failed element's value is dropped, and the
                                                                                                    // loop continues with the next element of the same
                                                                                                    // field.
                                                                                                    value = 0.0;

                                                                                                    // The exception is logged and a message box is shown
                                                                                                    // for every element that fails, so one file can
                                                                                                    // produce several messages.
                                                                                                    LogException(ec);
                                                                                                    // We don'y want to cancel import for lost fields.
                                                                                                    QuickMessage.Show("Fel vid import av WinPortföljfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel");

                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // An exception here stops the import at the point where it occurred. Forms and
                // values already written stay in place, and rc is still true.
                LogException(ex);
                // We don'y want to cancel import for lost fields.
                QuickMessage.Show("Fel vid import av WinPortföljfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel");
            }
            finally
            {
                // Closes the stream whether the method returned normally or left through the
                // catch.
                if (fs != null)
                    fs.Close();
            }
            return rc;
        }


        #endregion

        #region Annan deklaration, import från fil

        /// <summary>
        /// Import a form from another FenraRex document to the open FenraRex document.
        /// Import from menu Blad / Import från annan deklaration.
        /// </summary>
        public void ImportFranAnnanDeklaration(RoutedEventArgs e)
        {
            // The guide lets the user pick a document file and the forms to copy from it. The
            // registry subkeys and the file extension it works with are set before InitGuide is
            // called.
            GuideImportFranFil wg = new GuideImportFranFil();
            wg.Icon = (System.Windows.Media.ImageSource)new BitmapImage(
                  new Uri("pack://application:,,,/FenraRex.ico", UriKind.RelativeOrAbsolute));
            ActiproSoftware.Windows.Themes.ThemeManager.SetTheme(wg, (Instance.MainWindow as WinSkattMainWindow)._selectedTheme);
            wg.regKeyInne = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\data";
            wg.regKeySettings = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar";
            wg.extensionInne = ".sk3";

            wg.InitGuide(e);
            // Nothing is imported unless the guide returns a non-empty openPath and at least one
            // form is selected.
            if (wg.openPath != "")
            {
                if (wg.FileListViewBlanketter.SelectedItems != null && wg.FileListViewBlanketter.SelectedItems.Count > 0)
                {
                    List<object> modelInformations = new List<object>();
                    // ImportFile loads the chosen file into modelInformations. Element 1 is then
                    // used as the source FormModel, so forms come from that separate model and not
                    // from the open document.
                    if (this.ImportFile(wg.openPath, ref modelInformations) == true)
                    {
                        FormModel tmpFormModel = modelInformations[1] as FormModel;

                        for (int i = 0; i < wg.FileListViewBlanketter.SelectedItems.Count; i++)
                        {
                            Blankett blankett = (Blankett)wg.FileListViewBlanketter.SelectedItems[i];
                            // Test to see if visual form name is in allowed menu list
                            string c_visualFormName = "P_" + CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(blankett.formNo));
                            if (Instance.ListBilagorInMenues.Contains(c_visualFormName) == true)
                            {
                                // The form object taken from the source model is changed in place
                                // and then added to the current model.
                                Form importForm = (Form)tmpFormModel.GetForm(blankett.formNo, blankett.multNo);

                                // Test of multnumer of blankett, may be a problem with older versions of forms being imported to new parent form
                                if (CoreInfo.ApplicationInfo.FormInfo.IsMultiple(blankett.formNo))
                                {
                                    // Multiple forms never replace an existing one. They get the
                                    // next free multiple number: if multiples 1 to 3 exist, the
                                    // new one becomes 4, and with none it becomes 1, because 0
                                    // means none.
                                    importForm.MultNo = Instance.AnyForm.GetLastMultNoInForm(blankett.formNo) + 1;
                                }
                                else
                                {
                                    // A main form is refused when the document already has one,
                                    // and continue moves on to the next selected form.
                                    if(AnyForm.GetMainForm() != 0)
                                    {
                                        if(CoreInfo.ApplicationInfo.FormInfo.IsMainForm(blankett.formNo) != false)
                                        {
                                            QuickMessage.Show("Huvudblankett finns redan i deklarationen, import kan ej göras av huvudblankett "+blankett.BlankettNamn,"");
                                            continue;
                                        }
                                    }

                                    // The existence test uses the number that form has in the
                                    // document's period. "P4" maps to its P4 number, and every
                                    // other period maps to P1.
                                    long testForm = blankett.formNo;
                                    if (Instance.Period == "P4")
                                    {
                                        testForm = CoreInfo.ApplicationInfo.FormInfo.GetPeriodFormNo(testForm, "P4");
                                    }
                                    else
                                    {
                                        testForm = CoreInfo.ApplicationInfo.FormInfo.GetPeriodFormNo(testForm, "P1");
                                    }

                                    // Test if form is already in model
                                    if (AnyForm.FormExist(testForm, blankett.multNo) == true)
                                    {
                                        // Ask user what to do
                                        CoreSharedResources.Dialogs.QuickMessage.ReturnValue ret =
                                            CoreSharedResources.Dialogs.QuickMessage.Show("Blankett " + blankett.blankettNamn +
                                            " finns redan vill du ersätta den befintliga blanketten i BL Skatt?", "",
                                            CoreSharedResources.Dialogs.QuickMessage.Type.YESNOCANCEL,
                                            CoreSharedResources.Dialogs.QuickMessage.Image.QUESTION,
                                            true,
                                            "NEJ");
                                        // Only YES deletes the existing form. NO and CANCEL keep
                                        // it, and the imported form is skipped.
                                        if (ret == CoreSharedResources.Dialogs.QuickMessage.ReturnValue.YES)
                                        {
                                            // The existing form and its tab are removed before the
                                            // imported one is added, so only one form remains at
                                            // that number and multiple.
                                            DeleteForm(testForm, blankett.multNo, false);
                                            DeleteTabItemToWorksheet(testForm, blankett.multNo);

                                        }
                                        else
                                            continue;
                                    }
                                }

                                // The imported form gets the next internal enclosure number in its
                                // series (last plus one) and an external number of -1. All its
                                // links are removed, so references into the source document are
                                // dropped.
                                long enclNoInternal = Instance.FormModel.GetLastEnclNoInternal(importForm.SerieNo) + 1;
                                long enclNoExternal = -1;

                                importForm.EnclNoInternal = enclNoInternal;
                                importForm.EnclNoExternal = enclNoExternal;
                                importForm.RemoveAllLinks();

                                // Test if any form in idendity worksheet
                                long mainFormNo = AnyForm.GetMainForm();
                                long rFormNo = blankett.formNo;
                                // GetFatherFormNo replaces rFormNo with the father form's number,
                                // given the current main form. If that father exists, Link is its
                                // form number and internal enclosure number taken from its first
                                // multiple. Example: father 100 with internal number 2 gives
                                // "100-2".
                                ApplicationInfo.FormInfo.GetFatherFormNo(ref rFormNo, mainFormNo);
                                long fatherMultNo = FormModel.GetFirstMultNo(rFormNo);
                                Form fatherForm = FormModel.GetForm(rFormNo, fatherMultNo);
                                if (fatherForm != null)
                                {
                                    // The form is then added to the current model's Formlist
                                    // before CreateGUIForm builds its view with the same form
                                    // number and multiple.
                                    importForm.Link = fatherForm.FormNo.ToString() + "-" + fatherForm.EnclNoInternal.ToString();
                                }
                                // Add the imported form to model
                                Instance.FormModel.Formlist.Add(importForm);

                                // Finally create the user interface component
                                Instance.CreateGUIForm(blankett.formNo, 0, 0, importForm.MultNo);
                            }
                            else
                                QuickMessage.Show("Blankett " + blankett.BlankettNamn + " är inte tillåten.", "Fel",
                                    QuickMessage.Type.OK,
                                    QuickMessage.Image.STOP);
                        }
                        // Check for conversions
                        if(Instance.Period == "P4")
                        {
                            // Conversion runs once after the loop, even when every selected form
                            // was skipped. In a P4 document it converts from P1 to P4, and in any
                            // other period from P4 to that period.
                            HandleConversionBetweenPeriods("P1", "P4", null, null);
                        }
                        else
                            HandleConversionBetweenPeriods("P4", Instance.Period, null, null);
                    }
                }
            }
        }
        #endregion

        #region Import FAAB
        /// <summary>
        /// Importerar FAAB filer
        /// </summary>
        /// <returns></returns>
        public bool ImportFAAB()
        {
            // Returns true only when a file was chosen, loaded and converted and all follow-up
            // steps ran. The license dialog appears while ShowFaab is true. Accepting it clears
            // the flag so later imports skip the dialog, and declining ends the method with false.
            if (((WinSkattAppData)Instance.AppData).ShowFaab == true)
            {

                FaabLicens faab = new FaabLicens();
                faab.ShowDialog();
                if (faab.OK == true)
                {
                    ((WinSkattAppData)Instance.AppData).ShowFaab = false;
                }else
                {
                    return false;
                }
            }



            // The start folder is the default value of a registry subkey with a fixed subfolder
            // appended. It is used only if that folder exists; otherwise the dialog picks its own
            // folder.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            ModifyRegistry m = new ModifyRegistry();
            m.BaseRegistryKey = Registry.CurrentUser;
            m.SubKey = "Software\\Sollebex\\winfaab2012\\mappar\\data";
            string initialDirectory = m.Read("");

            initialDirectory += "\\exportwinfåab\\";

            if (Directory.Exists(initialDirectory))
            {
                DirectoryInfo dirInit = new DirectoryInfo(initialDirectory);
                FileInfo[] fileInit = dirInit.GetFiles();

                dlg.InitialDirectory = initialDirectory;
            }

            // Set filter for file extension and default file extension
            dlg.Filter = "PG-importfiler (*.pg)|*.pg";
            // Only ".pg" files are offered. RestoreDirectory puts the process's current directory
            // back after the dialog closes.
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.Title = "Import av Winfåabfiler";

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Get the selected file name and display in a TextBox 
            if (result == true && LoadImportFAAB(dlg.FileName) == true)
            {

                // useWinfaab is set by ConvertFAAB. It gates the clean-up of _checkFAAB in both
                // branches below.
                bool useWinfaab = false;
                // Menus, dialogs and recalculation run only when both LoadImportFAAB and
                // ConvertFAAB succeed. Otherwise the method returns false.
                if (this.ConvertFAAB(ref useWinfaab))
                {

                    // Skapa menyer
                    WinSkatt.WinSkattMainWindow.InitFaabMenuChoices(this.ActiveForetagFAAB);

                    // startModul19 becomes true when the starting income year is before 1993. That
                    // opens the equity guide further down.
                    bool startModul19 = false;
                    //Kolla om det är en ny eller kopierat företag
                    if (this.ActiveForetagFAAB.ManuellIngang == true)
                    {
                        // Manual entry: the registration dialog runs first, then purchase row 1 is
                        // added from its year, amount and share count, marked as manual.
                        // CreateRowAnskaffningFAAB adds no row when the amount is 0.
                        WinSkattDialogs.FAABManuellRegistrering.Open(false);
                        CreateRowAnskaffningFAAB(1, this.ActiveForetagFAAB.ManuellIngangInkomstAr,
                            CoreCommonTypes.FormatString.StringToDouble(this.ActiveForetagFAAB.ManuellIngangOmkostnadsbelopp), (int)CoreCommonTypes.FormatString.StringToLong(this.ActiveForetagFAAB.ManuellIngangDittAntalAktier), true);
                        //Remove bad data
                        if (useWinfaab && this.ActiveForetagFAAB.ManuellIngangDittAntalAktier != "")
                        {
                            DataTable tab = this.ActiveForetagFAAB.TableModel.GetTable(
                                "FaabForandring");
                            // When the change table holds exactly one row and the list has at
                            // least two entries, the last two entries of _checkFAAB are removed.
                            // Example: four entries drop to two and the check form is still shown.
                            // Two entries drop to none, and showCHKFAAB is cleared.
                            if (tab.Rows.Count == 1 && _checkFAAB.Count >= 2)
                            {
                                _checkFAAB.RemoveRange(_checkFAAB.Count - 2, 2);
                                if (_checkFAAB.Count == 0)
                                    showCHKFAAB = false;
                            }
                        }
                        // An empty year skips the test. A year such as "1990" is below 1993 and
                        // sets startModul19. Text that is not a number throws out of the method.
                        if (this.ActiveForetagFAAB.ManuellIngangInkomstAr != "" && Int32.Parse(this.ActiveForetagFAAB.ManuellIngangInkomstAr) < 1993)
                            startModul19 = true;
                    }
                    else
                    {

                        QuickMessage.Show("Fyll i de obligatoriska uppgifterna i nästa dialog , tryck sedan OK");

                        // Without manual entry, the user completes the company in the edit dialog
                        // after the message above. The purchase date read below comes from there
                        // or from earlier start values.
                        NewRedigeraForetagFAAB(this.ActiveForetagFAAB);

                        //Remove bad data
                        if (useWinfaab && this.ActiveForetagFAAB.KopArAntalAktier != "")
                        {
                            DataTable tab = this.ActiveForetagFAAB.TableModel.GetTable(
                                "FaabForandring");
                            if (tab.Rows.Count == 1 && _checkFAAB.Count >= 2)
                            {
                                _checkFAAB.RemoveRange(_checkFAAB.Count - 2, 2);
                                if (_checkFAAB.Count == 0)
                                    showCHKFAAB = false;
                            }
                        }
                        // The first four characters of the purchase date are read as the year.
                        // Example: "1990-07-01", the form written by SetStartValuesFAAB, gives
                        // 1990, which sets startModul19. A shorter or non-numeric date throws.
                        if (Int32.Parse(this.ActiveForetagFAAB.KopDatumAktier.Substring(0, 4)) < 1993)
                            startModul19 = true;
                    }

                    // Kolla om beskattat eget kapital finns ifylld og om året är före 1993 är den obligatorisk
                    if (startModul19 && Instance.AnyForm.GetField(783010017L, ActiveForetagFAAB.MultNo) > 0)
                    {

                        // The equity guide is offered only when the start year is before 1993 and
                        // field 783010017 of the company's multiple is above 0.
                        QuickMessage.Show("Kontrollera att värdena stämmer i nästa dialog \"Beskattat Eget Kapital 1993\", tryck sedan OK");
                        // A new guide is created, stored on both references and opened modally at
                        // its "PageEK" page for the active company.
                        GuideFaab = new GuideNyFåab(Instance.MainWindow);
                        instance.GuideFaab = GuideFaab;
                        Instance.ThemeManager.SetTheme(this._wgFaab);
                        this._wgFaab.initGuide(this.ActiveForetagFAAB, "PageEK");
                        this._wgFaab.ShowDialog();

                    }

                    // Sums are recalculated after every dialog has run, and then form 772 is shown
                    // for the company's multiple.
                    WinSkattFaab.WinSkattFaab.Sum();
                    //Visa fliken 19 som alltid är logisk
                    Instance.ShowForm(772, this.ActiveForetagFAAB.MultNo);
                    //showCHKFAAB anger om blankett CHKWINFAAB (778) ska skapas och visas.
                    if (showCHKFAAB)
                    {
                        // The check form is rebuilt from _checkFAAB and shown. The list is then
                        // cleared, so the next import starts with no pending entries.
                        this.CreateCHKWINFAAB(ActiveForetagFAAB.MultNo);
                        Instance.ShowForm(778L, this.ActiveForetagFAAB.MultNo);
                        this._checkFAAB.Clear();
                    }

                    // Marks the document as changed after a successful import.
                    IsDirty = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Replaces any existing form 778 for this multiple with a new one and its view, and writes
        /// the active company's name and organisation number into its first two fields. The loop
        /// then writes _checkFAAB entries two at a time: the first of each pair goes to a row's
        /// base field, the second to the field 10 above it. Rows start at 778000020 and step by 30
        /// up to 778000320, so at most 11 pairs are written. Example: four entries fill 778000020,
        /// 778000030, 778000050 and 778000060.
        /// </summary>
        private void CreateCHKWINFAAB(long multNo)
        {
            // Skapa och visa blankett CHK WIN FAAB
            if (Instance.AnyForm.FormExist(778L, multNo))
            {
                Instance.DeleteForm(778L, multNo, false);
                Instance.DeleteTabItemToWorksheet(778L, multNo);
            }
            Instance.CreateForm(778L, multNo);
            Instance.CreateGUIForm(778L, 0, 0, multNo);
            Instance.AnyForm.SetField(778000001L, ActiveForetagFAAB.Namn, multNo);
            Instance.AnyForm.SetField(778000002L, ActiveForetagFAAB.OrgNr, multNo);
            //Fixa variabeln så den stämmer överens med vad som ska in i konfliktrutan
            int i = 0;
            for (long number = 778000020L; number <= 778000340L && i < _checkFAAB.Count; ++i, number += 30)
            {
                string str = _checkFAAB[i].ToString();
                Instance.AnyForm.SetField(number, str, multNo);
                i += 1;
                // i was already advanced inside the loop body, so this reads the second entry of
                // the pair. The loop's own ++i then moves on to the next pair.
                str = _checkFAAB[i].ToString();
                Instance.AnyForm.SetField(number + 10, str, multNo);
            }
        }

        /// <summary>
        /// Appends one row to FaabUttagenUtdelning: rowCount in columns 0 and 4, the income year in
        /// column 1, an empty column 2 and the amount in column 3.
        /// </summary>
        private void CreateRowUtdelningFAAB(int rowCount, string inkAr, double belopp)
        {
            DataTable tabell = ActiveForetagFAAB.TableModel.GetTable("FaabUttagenUtdelning");
            DataRow newRow = tabell.NewRow();
            newRow[0] = rowCount;
            newRow[1] = inkAr;
            newRow[2] = "";
            newRow[3] = belopp;
            newRow[4] = rowCount;
            tabell.Rows.Add(newRow);
        }

        /// <summary>
        /// Här skapas ankskaffningslistan med rätt inkomstår och rätt datum. Hela ruljansen med radning,
        /// där vi lägger till antal till manuellingång är i denna metod och de ska inte ha ankomstår från om
        /// de är manuellt inmatade i manuell ingång. Därav kontroll i metoden
        /// </summary>
        /// <param name="rowCount"></param>
        /// <param name="inkAr"></param>
        /// <param name="belopp"></param>
        /// <param name="antal"></param>
        /// <param name="manuellt"></param>
        private bool CreateRowAnskaffningFAAB(int rowCount, string inkAr, double belopp, int antal = 0, bool manuellt = false)
        {
            // Returns false and adds nothing when belopp is 0. A positive amount is labelled
            // "Köp", or "Manuellt värde" when manuellt is set. A negative amount is labelled
            // "Förs".
            DataTable tabell = ActiveForetagFAAB.TableModel.GetTable("FaabForandring");
            if (belopp != 0)
            {
                DataRow newRow = tabell.NewRow();
                newRow[0] = rowCount;
                if (belopp > 0)
                {
                    if (manuellt)
                        newRow[1] = "Manuellt värde";
                    else
                        newRow[1] = "Köp";
                }
                else
                {

                    newRow[1] = "Förs";
                }
                // The date is the year with "0701" appended and no separators. Example: "2005"
                // gives "20050701".
                newRow[2] = inkAr + "0701";
                newRow[3] = antal;
                newRow[4] = "";
                newRow[5] = belopp;
                newRow[6] = 0;
                newRow[7] = rowCount;
                tabell.Rows.Add(newRow);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Appends one row to FaabBesk93 with rowCount, the income year, the base amount and the
        /// correction in columns 0 to 3, and zeros in columns 4 to 6.
        /// </summary>
        private void CreateRowBesk93(int rowCount, string inkAr, double underlag, double korrigering)
        {
            DataTable tabell = ActiveForetagFAAB.TableModel.GetTable("FaabBesk93");
            DataRow newRow = tabell.NewRow();

            newRow[0] = rowCount;
            newRow[1] = inkAr;
            newRow[2] = underlag;
            newRow[3] = korrigering;
            newRow[4] = 0;
            newRow[5] = 0;
            newRow[6] = 0;

            tabell.Rows.Add(newRow);
        }

        /// <summary>
        /// Appends one row to FaabUtdelningsBerakning. Only the income year (column 1) and
        /// anvandEjSchablon (column 14) come from the arguments. Column 25 is an empty string, and
        /// every other column from 0 to 27 is 0.
        /// </summary>
        private void CreateRowFaabUtdelningsBerakning(string inkAr, string anvandEjSchablon)
        {
            DataTable tabell = ActiveForetagFAAB.TableModel.GetTable("FaabUtdelningsBerakning");

            DataRow newRow = tabell.NewRow();

            newRow[0] = 0;
            newRow[1] = inkAr;
            newRow[2] = 0;
            newRow[3] = 0;
            newRow[4] = 0;
            newRow[5] = 0;
            newRow[6] = 0;
            newRow[7] = 0;
            newRow[8] = 0;
            newRow[9] = 0;
            newRow[10] = 0;
            newRow[11] = 0;
            newRow[12] = 0;
            newRow[13] = 0;
            newRow[14] = anvandEjSchablon;
            newRow[15] = 0;
            newRow[16] = 0;
            newRow[17] = 0;
            newRow[18] = 0;
            newRow[19] = 0;
            newRow[20] = 0;
            newRow[21] = 0;
            newRow[22] = 0;
            newRow[23] = 0;
            newRow[24] = 0;
            newRow[25] = "";
            newRow[26] = 0;
            newRow[27] = 0;

            tabell.Rows.Add(newRow);
        }

        /// <summary>
        /// Sets the active company's purchase date to the year plus "-07-01", for example
        /// "1990-07-01", and its acquisition cost to belopp as text. This is the date format that
        /// ImportFAAB later reads the year from.
        /// </summary>
        private void SetStartValuesFAAB(string year, double belopp, double mittAntal = 0, double totaltAntal = 0)
        {
            instance.ActiveForetagFAAB.KopDatumAktier = year + "-07-01";
            instance.ActiveForetagFAAB.Anskaffningskostnad = belopp.ToString();
            // A count of 0 leaves the stored share count unchanged, so callers can pass only the
            // amount and year.
            if (mittAntal != 0)
                instance.ActiveForetagFAAB.KopArAntalAktier = mittAntal.ToString();
            if (totaltAntal != 0)
                instance.ActiveForetagFAAB.KopArAntalAktierTotalt = totaltAntal.ToString();
        }

        #endregion



    }
}
