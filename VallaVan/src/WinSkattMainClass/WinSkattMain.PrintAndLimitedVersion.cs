/*
 * Provides printing, export and file-reopening for the main class, plus a small per-installation
 * limit on declaration files. Print sends a list of precalculated FixedDocuments either to a
 * printer or to a file. On the printer route it cuts the list into ranges, each with its own print
 * ticket and a flag for manual feeding, then merges and prints each range. Merge and AddEmptyPage
 * change the documents they are given, so the list passed to Print is altered as it is grouped.
 * The limited-version methods keep a list of organisation numbers in an encoded registry value,
 * using SimpleEncrypt and SimpleDecrypt to write and read it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.IO;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Drawing.Printing;
using WinSkatt;
using CoreInfo;
using CoreMain;
using CoreUtilities;
using ActiproSoftware.Windows;
using CorePrintEngine;
using static CorePrintEngine.WPFContent;
using CoreSharedResources;
using CoreFileSerializer;
using WinSkattFaab;
using WinSkattDialogs;
using System.Xml;
using System.Collections;
using System.Printing;
using System.Windows.Controls;
using CoreSharedResources.Dialogs;
using System.Windows.Input;

namespace WinSkattMainClass
{
    /// <summary>
    /// Represents the core main class.
    /// </summary>
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Gets all input bins and their Id as a Dictionary. 
        /// Removes duplicates
        /// </summary>
        /// <param name="printQueue"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetInputBins(System.Printing.PrintQueue printQueue, ref bool isPageBin)
        {
            // Maps each bin's display text (the option's last child) to its option name attribute.
            // For a text that occurs twice, the first option is kept.
            Dictionary<string, string> inputBins = new Dictionary<string, string>();

            // The queue's capabilities come back as XML, which is parsed here with XmlDocument.
            MemoryStream ms = printQueue.GetPrintCapabilitiesAsXml();
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the parser from fetching external resources that the XML
            // refers to.
            doc.XmlResolver = null;
            doc.Load(ms);

            XmlNamespaceManager xnm = new XmlNamespaceManager(doc.NameTable);
            // The root element's own prefix is registered. The XPath queries below use "psf:", so
            // they match only when the root carries that prefix.
            xnm.AddNamespace(doc.DocumentElement.Prefix, doc.DocumentElement.NamespaceURI);

            // find all input bins  

            XmlNodeList bins = doc.SelectNodes("//psf:Feature[@name='psk:JobInputBin']/psf:Option", xnm);

            // When the device reports no job-level input bins, page-level bins are used instead.
            // isPageBin tells the caller which feature the keys belong to. It is only ever set to
            // true here, so the caller's starting value stays in place when job bins exist.
            if (bins.Count == 0)
            {
                bins = doc.SelectNodes("//psf:Feature[@name='psk:PageInputBin']/psf:Option", xnm);
                isPageBin = true;
            }

            foreach (XmlNode bin in bins)
            {
                // Options without a name attribute are skipped, because their value would have
                // nothing to hold.
                if (!inputBins.ContainsKey(bin.LastChild.InnerText) && bin.Attributes["name"] != null)
                {
                        inputBins.Add(bin.LastChild.InnerText, bin.Attributes["name"].Value);
                }
            }
            // The dictionary is empty when neither feature has options.
            return inputBins;
        }

        /// <summary>
        /// Returns a new ticket whose first option under the given feature is renamed to newValue.
        /// If the feature is absent, the returned ticket has the same settings as the input.
        /// </summary>
        public static System.Printing.PrintTicket ModifyPrintTicket(System.Printing.PrintTicket ticket, string featureName, string newValue)
        {
    if (ticket == null)
    {
        throw new ArgumentNullException("ticket");
    }

                // The ticket is round-tripped through XML because PrintTicket exposes this feature
                // only in its XML form.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(ticket.GetXmlStream());

                XmlNamespaceManager xnm = new XmlNamespaceManager(xmlDoc.NameTable);
                xnm.AddNamespace(xmlDoc.DocumentElement.Prefix, xmlDoc.DocumentElement.NamespaceURI);

                // featureName goes straight into the XPath, so it must be a full keyword such as
                // "psk:JobInputBin", prefix included.
                string xPath = string.Format("//psf:Feature[@name='{0}']/psf:Option", featureName);

                // Locate the feature node, so we can change the value  
                XmlNode optionNode = xmlDoc.SelectSingleNode(xPath, xnm);

                // Only the first matching option is changed. A missing feature is not an error.
                if (optionNode != null)
                {
                    optionNode.Attributes["name"].Value = newValue;
                }

                // Convert the XmlNode back to a Print Ticket stream  
                MemoryStream ms = new MemoryStream();
                // Save leaves the stream positioned at its end. Without rewinding to 0, the
                // PrintTicket constructor would read an empty stream.
                xmlDoc.Save(ms);
                ms.Position = 0;
                System.Printing.PrintTicket pt = new System.Printing.PrintTicket(ms);

                return pt;
}

        /// <summary>
        /// Builds the ticket used for printing one document or group on the chosen queue. Returns
        /// false, after logging and showing a warning, if the queue's user ticket cannot be read.
        /// Callers stop printing when it returns false.
        /// </summary>
        private bool GetModifiedPrintTicket(System.Printing.PrintQueue queue, System.Windows.Documents.FixedDocument fd, ref System.Printing.PrintTicket aTicket)
        {
            try
            {
                // A clone is taken so that the settings below change only this copy and not the
                // queue's own user ticket.
                aTicket = queue.UserPrintTicket.Clone();
            }
            catch (PrintQueueException printEx)
            {
                LogException(printEx);
                QuickMessage.Show("Fel vid kontroll av standardskrivare för programmet, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel", QuickMessage.Type.OK, QuickMessage.Image.Warning);
                return false;
            }

            // ChangePrintTicketSetting receives the document so it can adjust the copy to suit
            // that document.
            ChangePrintTicketSetting(queue, fd, ref aTicket);

            return true;
        }

        /// <summary>
        /// Returns true when output was produced or the user cancelled the print dialog, and false
        /// when a printer or file step failed or the save dialog was cancelled. A printChoice of 3
        /// takes the printer route. Every other value, and the case where the simplified route
        /// hands over to a file, goes to the save-dialog export at the end.
        /// </summary>
        public bool Print(List<System.Windows.Documents.FixedDocument> precalculatedDocument, bool showDialog = true)
        {
            // The print helper needs the content folder before any document is printed or
            // exported.
            PrintHelper.SetContentPath(this._contentDir);

            // These settings pick the branches below: simplified printing, manual duplex,
            // combining forms, and A3.
            CPrintSettingsManager.MinorVariablesObject varObject = CPrintSettingsManager.GetMinorVariables();

            // printChoice is a static field, so a value written here stays in place after this
            // call returns.
            if (CorePrintEngine.XpsPrintHelper.printChoice == 3)
            {
                if (varObject.ForenkladUtskrift == true)
                {
                    PrintDialog pdialog = new PrintDialog();
                    pdialog.UserPageRangeEnabled = true;
    
                    // Cancelling the dialog ends the method with true, as if nothing needed doing.
                    if ((bool)pdialog.ShowDialog().GetValueOrDefault() == true)
                    {
                        // If the list is empty, this empty document stays and is what gets
                        // printed.
                        System.Windows.Documents.FixedDocument fd = new System.Windows.Documents.FixedDocument();
                        for (int i = 0; i < precalculatedDocument.Count; i++)
                        {
                            if (i == 0)
                            {
                                fd = precalculatedDocument[i];
                            }
                            else
                            {
                                // Merge appends pages to its first argument, so the first document
                                // in the list gains every later page.
                                fd = Merge(fd, precalculatedDocument[i]);
                            }
                        }

                        // A custom page range is printed through a paginator that wraps the merged
                        // document and yields only the chosen pages.
                        if (pdialog.PageRangeSelection == System.Windows.Controls.PageRangeSelection.UserPages)
                        {
                            DocumentPaginator paginator = new WinSkattDialogs.PreviewDialog.UserDocumentPaginator(fd.DocumentPaginator, pdialog.PageRange);
                            // Print only the user selected pages
                            pdialog.PrintDocument(paginator, "Skriv ut");
                            return true;
                        }
                        else if (pdialog.PrintQueue.FullName.Contains("Programgruppen"))
                        {
                            // Choosing a queue whose full name contains this marker switches to
                            // PDF file export of the merged document. The code leaves this
                            // if-block and continues with the save dialog below.
                            precalculatedDocument = new List<System.Windows.Documents.FixedDocument> { fd };
                            CorePrintEngine.XpsPrintHelper.printChoice = 0;
                        }
                        else
                        {
                            // Print the all the pages
                            pdialog.PrintDocument(fd.DocumentPaginator, "Skriv ut");
                            return true;
                        }
                    }
                    else
                    {
                        // Returning true on cancel keeps callers from treating a cancelled dialog
                        // as a failure.
                        return true;
                    }
                }
                else
                {
                    // The system default queue is read only to seed the saved printer setting
                    // below.
                    LocalPrintServer ppServer = new LocalPrintServer();
                    PrintQueue aQueue = ppServer.DefaultPrintQueue;

                    string defaultPrinterFullName = aQueue != null && aQueue.FullName != null ? aQueue.FullName : "";
                    string anyPrinterFullName = "";

                    // Läs senovarande skrivare
                    ModifyRegistry pManager = Instance.GetRegistry("Software\\BL\\BL Skatt\\BL Skatt besk 2013\\installningar");

                    // On first use, with no stored printer, the system default printer is saved as
                    // this program's printer.
                    if (pManager.Read("Skrivare") == null && defaultPrinterFullName != "")
                    {
                        pManager.Write("Skrivare", defaultPrinterFullName);
                    }

                    // The saved value is used even when it names a printer that no longer exists.
                    // In that case no queue matches and aPrinter stays null.
                    anyPrinterFullName = pManager.Read("Skrivare");

                    PrintQueue aPrinter = null;
                    try
                    {
                        PrintServer aPrintServer = new PrintServer();
                        // Both local queues and network connections are searched, so a shared
                        // printer saved earlier can still be found.
                        PrintQueueCollection printQueuesOnLocalServer = aPrintServer.GetPrintQueues(new EnumeratedPrintQueueTypes[] {
                                                                                            EnumeratedPrintQueueTypes.Local,
                                                                                            EnumeratedPrintQueueTypes.Connections
                                                                                            });
                        // The loop does not stop at a match. If several queues share the saved
                        // name, the last one wins.
                        foreach (PrintQueue pq in printQueuesOnLocalServer)
                        {
                            // Reading FullName can throw for a single queue. That queue is skipped
                            // without ending the search.
                            try
                            {
                                if (pq.FullName == anyPrinterFullName)
                                {
                                    aPrinter = pq;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                        QuickMessage.Show("Fel vid kontroll av standardskrivare för programmet, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel", QuickMessage.Type.OK, QuickMessage.Image.Warning);
                        return false;
                    }

                    // Only a printer that was found and reports no unavailable, unknown-server or
                    // error state is used. Otherwise the user is warned and false is returned.
                    if (aPrinter != null && !aPrinter.IsNotAvailable && !aPrinter.IsServerUnknown && !aPrinter.IsInError )
                    {
                        System.Windows.Documents.FixedDocument fd = null;
                        System.Printing.PrintTicket aTicket = null;

                        // These three lists run in parallel. Entry i of each holds the
                        // "first:last" index range of a group, the ticket for that group, and
                        // whether the user must feed paper by hand.
                        ArrayList aSequenceOfPrints = new ArrayList();
                        ArrayList aSequenceOfTickets = new ArrayList();
                        ArrayList manualPrintList = new ArrayList();

                        // start is the index of the first document in the group still open. slut
                        // is the last index of the group being closed.
                        int start = 0;
                        int slut = 0;

                        // A document that joins the group still open leads to continue without
                        // recording anything. It is printed later as part of the range that starts
                        // at start.
                        for (int m = 0; m < precalculatedDocument.Count; m++)
                        {
                            fd = precalculatedDocument[m];

                            //hämta första sidan av dokumentet.
                            // Only the Tag of each document's first page is read. That Tag decides
                            // whether the document is a pre-printed form, its form number and its
                            // page number. A document with no pages would throw here.
                            FixedPage fp = fd.Pages[0].Child;

                            // fortry is null when the first page has no PrintPageInfo tag. The
                            // branches below treat such documents as untagged content.
                            PrintPageInfo fortry = fp.Tag as PrintPageInfo;

                            FixedDocument fdNextDoc = null;
                            PrintPageInfo nextPageFortry = null;

                            // The next document's first-page tag is read ahead, because whether
                            // the current document closes a group depends on what follows it.
                            if (precalculatedDocument.Count > 1 && m < precalculatedDocument.Count - 1)
                            {
                                fdNextDoc = precalculatedDocument[m + 1];
                                FixedPage fpNext = fdNextDoc.Pages[0].Child;
                                nextPageFortry = fpNext.Tag as PrintPageInfo;
                            }

                            // Pre-printed forms are printed in groups of their own, so the user
                            // can load the matching paper.
                            if (fortry != null && fortry.IsFortryckt)
                            {
                                //ticket till printern.
                                if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                    return false;

                                // On a duplex printer without manual duplex, page 1 of a two-page
                                // form is printed together with the next document as one manual
                                // group. Example: with 4 documents where document 1 is page 1 of
                                // such a form, the range 0:0 is closed first, then 1:2 is added,
                                // start becomes 3, and the extra m++ skips document 2.
                                if (varObject.Manual_duplex == false && (aTicket.Duplexing != System.Printing.Duplexing.OneSided && fortry.PageNo == 1
                                   && Instance.GetFormNoOfPages(fortry.FormNo) == 2))
                                {
                                    // AddOpenGroup first closes any plain documents gathered
                                    // before this form, so they print before the user is asked to
                                    // load paper.
                                    if (!AddOpenGroup(aPrinter, precalculatedDocument, start, m, aSequenceOfPrints, aSequenceOfTickets, manualPrintList))
                                        return false;
                                    start = m;
                                    slut = m + 1;
                                    aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                    aSequenceOfTickets.Add(aTicket);
                                    start = slut + 1;
                                    m++;
                                    manualPrintList.Add(true);
                                    continue;
                                }
                                else if (varObject.Manual_duplex == false && (aTicket.Duplexing == System.Printing.Duplexing.OneSided 
                                      || (aTicket.Duplexing != System.Printing.Duplexing.OneSided && fortry.PageNo == 1
                                      && Instance.GetFormNoOfPages(fortry.FormNo) == 1)))
                                {
                                    if (!AddOpenGroup(aPrinter, precalculatedDocument, start, m, aSequenceOfPrints, aSequenceOfTickets, manualPrintList))
                                        return false;
                                    start = m;
                                    slut = m;
                                    aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                    aSequenceOfTickets.Add(aTicket);
                                    start = slut + 1;
                                    manualPrintList.Add(true);
                                    continue;
                                }
                                else if (varObject.Manual_duplex)
                                {
                                    if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                        return false;

                                    slut = m;
                                    aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                    aSequenceOfTickets.Add(aTicket);
                                    start = slut + 1;
                                    manualPrintList.Add(true);
                                }
                                else if (m == precalculatedDocument.Count - 1)
                                {
                                    if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                    return false;

                                    slut = m;
                                    aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                    aSequenceOfTickets.Add(aTicket);
                                    start = slut + 1;
                                    manualPrintList.Add(false);
                                }
                                
                            }
                            else if (fortry != null && nextPageFortry != null && nextPageFortry.IsFortryckt != true)
                            {
                                // Each flag is true when the document is not marked A3. Only
                                // equality between the two flags is used below.
                                bool a3IsMain = fortry.IsA3 == true ? false : true;
                                bool a3IsNext = nextPageFortry.IsA3 == true ? false : true;

                                //ticket till printern.
                                if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                    return false;

                                //Lägg till en tom sida om man kombinerar två blanketter med duplex och föregående blankett innehåller ett udda antal sidor.
                                if (varObject.KombineraSetDuplex && (Instance.GetFormNoOfPages(fortry.FormNo) % 2) == 1)
                                {
                                    if (aTicket.Duplexing != System.Printing.Duplexing.OneSided)
                                    {
                                        // fd refers to the same object as the list entry, so the
                                        // blank page becomes part of that entry.
                                        AddEmptyPage(ref fd);
                                        continue;
                                    }
                                }

                                // The group stays open when A3 printing is off or both documents
                                // have the same A3 flag. Otherwise the group is closed at this
                                // document.
                                if (varObject.Skriv_ut_pa_A3 == false || a3IsMain == a3IsNext)
                                {
                                    //Blanketten skrivs ut tillsammans med nästa blankett om den har ett jämnt antal sidor eller skrivs ut enkelsidigt.
                                    if (!((Instance.GetFormNoOfPages(fortry.FormNo) % 2) == 1 && aTicket.Duplexing != System.Printing.Duplexing.OneSided))
                                        continue;
                                }
                                slut = m;
                                aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                aSequenceOfTickets.Add(aTicket);
                                start = slut + 1;
                                manualPrintList.Add(false);
                            }
                            else if (fortry == null && nextPageFortry == null)
                            {
                                //ticket till printern.
                                if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                    return false;

                                slut = m;
                                aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                aSequenceOfTickets.Add(aTicket);
                                start = slut + 1;
                                manualPrintList.Add(false);
                            }
                            else if (fortry == null && nextPageFortry != null ||
                                    (fortry != null && nextPageFortry == null) ||
                                     m == precalculatedDocument.Count - 1)
                            {
                                if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                    return false;

                                // With combined duplex, the document stays open for the next one.
                                // A single-page document first gets a blank back page so the next
                                // document starts on a new sheet.
                                if (varObject.KombineraSetDuplex && m != precalculatedDocument.Count-1)
                                {
                                    if (aTicket.Duplexing != System.Printing.Duplexing.OneSided)
                                    {
                                        if (fd.Pages.Count == 1)
                                        {
                                            AddEmptyPage(ref fd);
                                            continue;
                                        }
                                        else
                                            continue;
                                    }
                                }
                                slut = m;
                                aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                aSequenceOfTickets.Add(aTicket);
                                start = slut + 1;
                                manualPrintList.Add(false);
                            }
                            else if (fortry != null && nextPageFortry != null && nextPageFortry.IsFortryckt)
                            {
                                if (!GetModifiedPrintTicket(aPrinter, fd, ref aTicket))
                                    return false;

                                slut = m;
                                aSequenceOfPrints.Add(start.ToString() + ":" + slut.ToString());
                                aSequenceOfTickets.Add(aTicket);
                                start = slut + 1;
                                manualPrintList.Add(false);
                            }

                        }

                        // Each recorded range is merged into one document and sent with its own
                        // ticket, in recording order.
                        for (int i = 0; i < aSequenceOfPrints.Count; i++)
                        {
                            string[] stringSeparators = new string[] { ":" };
                            int range1 = 0;
                            int range2 = 0;
                            string[] result = aSequenceOfPrints[i].ToString().Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                            // A range such as "2:4" gives range1 = 2 and range2 = 4, and documents
                            // 2, 3 and 4 are merged.
                            range1 = Int32.Parse(result[0].Trim());
                            range2 = Int32.Parse(result[1].Trim());

                            bool isPrintManually = (bool)manualPrintList[i];

                            System.Printing.PrintTicket someTicket = aSequenceOfTickets[i] as System.Printing.PrintTicket;

                            // Merge adds pages to precalculatedDocument[range1] itself. After the
                            // loop, fd is that first document of the range holding every page in
                            // it.
                            for (int j = 0; j < precalculatedDocument.Count; j++)
                            {
                                if (j == range1)
                                {
                                    fd = precalculatedDocument[j];
                                }
                                if (j > range1 && j <= range2)
                                {
                                    fd = Merge(fd, precalculatedDocument[j]);
                                }
                                if (j > range2)
                                {
                                    break;
                                }
                            }

                            // Before a manual group prints, the user is told which form and page
                            // to load. This uses the first page's tag, so manual groups are
                            // expected to start with a tagged page.
                            if (isPrintManually)
                            {
                                FixedPage firstPage = fd.Pages[0].Child;
                                PrintPageInfo pageInfo = firstPage.Tag as PrintPageInfo;
                                String formName = CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(pageInfo.FormNo));

                                // For these two names every "M" is removed before display. For
                                // example, "K10M" is shown as "K10".
                                if (formName == "1M" || formName == "K10M")
                                {
                                    formName = formName.Replace("M", "");
                                }

                                QuickMessage.Show("Ladda skrivaren med blankett " + formName + " sida " + pageInfo.PageNo);
                            }

                            try
                            {
                                // The group's own ticket is attached to the document before
                                // printing, so its duplex and input settings apply to this group
                                // only.
                                fd.PrintTicket = someTicket;

                                // Manual groups, and runs where IsDotNetFrameWork45 is set, pass
                                // false as the last argument. All others pass true.
                                if (isPrintManually || Instance.IsDotNetFrameWork45)
                                {
                                    PrintHelper.PrintDocument(fd, aPrinter, "", false);
                                }
                                else
                                {
                                    PrintHelper.PrintDocument(fd, aPrinter, "", true);
                                }

                            }
                            catch (Exception e)
                            {
                                // A failure in one group is logged and shown, and the loop moves
                                // on to the remaining groups. Print still returns true afterwards.
                                LogException(e);
                                QuickMessage.Show("Tyvärr har någonting gått fel vid utskriften, loggfil över felet har skapats.\nKontakta programvaruleverantören!", "Fel", QuickMessage.Type.OK, QuickMessage.Image.Warning);
                            }
                        }

                        return true;
                    }
                    else
                    {
                        // The saved printer is missing or not ready, so nothing is printed.
                        QuickMessage.Show("Skrivaren som är vald i BL Skatt är inte tillgänglig eller befinner sig i ett feltillstånd", "Fel", QuickMessage.Type.OK, QuickMessage.Image.Warning);
                        return false;
                    }
                }
            }

            // File export: the filter and folder follow printChoice. 0 gives PDF with a remembered
            // folder, 2 gives xlsx, 4 gives XPS, and any other value keeps the RTF filter.
            ModifyRegistry reg = new ModifyRegistry();
            reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
            string initDir = "";
            string fileType = "Document Files(*.rtf)|*.rtf";

            // Only PDF export has a remembered starting folder. For the other types, initDir stays
            // empty and the Documents folder is used.
            if (CorePrintEngine.XpsPrintHelper.printChoice == 0)
            {
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\pdf";
                initDir = reg.Read("pdf");
                fileType = "Document Files(*.pdf)|*.pdf";
            }
            if (CorePrintEngine.XpsPrintHelper.printChoice == 2)
            {
                fileType = "Document Files(*.xlsx)|*.xlsx";
            }
            else if (CorePrintEngine.XpsPrintHelper.printChoice == 4)
            {
                fileType = "XPS Files(*.xps)|*.xps";
            }

            reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\filNamn\\filNamnTyp";
            // The default file name is built from the naming pattern saved in the registry.
            string defaultFileName = Instance.GetFileName(reg.Read("filNamnTyp"), null, null, null, null);

            // An empty name falls back to a fixed default. Any other name has characters not
            // allowed in file names replaced.
            if (defaultFileName.Length == 0)
            {
                defaultFileName = "Företag";
            }
            else
            {
                defaultFileName = ReplaceInvalidCharsFilename(defaultFileName);
            }

            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();

            if (initDir != null && initDir.Length != 0)
            {
                dlg.InitialDirectory = initDir;
            }
            else
            {
                dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            // RestoreDirectory puts the process's current folder back after the dialog closes.
            dlg.RestoreDirectory = true;
            dlg.Filter = fileType;
            dlg.FileName = defaultFileName;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // All documents are merged into the first, so the export is one file. If the
                    // list is empty, fd stays null.
                    System.Windows.Documents.FixedDocument fd = null;
                    for (int i = 0; i < precalculatedDocument.Count; i++)
                    {
                        if (fd == null)
                        {
                            fd = precalculatedDocument[i];
                        }
                        else
                        {
                            fd = Merge(fd, precalculatedDocument[i]);
                        }
                    }

                    string pdfPath = dlg.FileName;

                    // The extension is added when the typed name lacks it. The check is
                    // case-sensitive, so "a.PDF" becomes "a.PDF.pdf". RTF names are left as typed.
                    if (CorePrintEngine.XpsPrintHelper.printChoice == 0)
                    {
                        if (!pdfPath.EndsWith(".pdf"))
                            pdfPath += ".pdf";
                    }
                    else if (CorePrintEngine.XpsPrintHelper.printChoice == 4)
                    {
                        if (!pdfPath.EndsWith(".xps"))
                            pdfPath += ".xps";
                    }
                    else if (CorePrintEngine.XpsPrintHelper.printChoice == 2)
                    {
                        if (!pdfPath.EndsWith(".xlsx"))
                            pdfPath += ".xlsx";
                    }

                    // Passing no print dialog together with a path tells the helper to write to
                    // that file instead of a printer.
                    PrintHelper.PrintDocument(fd, (PrintDialog)null, pdfPath);
                    return true;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    QuickMessage.Show("Tyvärr har någonting gått fel vid utskriften, loggfil över felet har skapats.\nKontakta programvaruleverantören!", "Fel", QuickMessage.Type.OK, QuickMessage.Image.Warning);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the range of documents from start to m - 1, if any are still open, as one
        /// non-manual print with its own ticket.
        /// </summary>
        private bool AddOpenGroup(PrintQueue printer, List<System.Windows.Documents.FixedDocument> docs, int start, int m, ArrayList prints, ArrayList tickets, ArrayList manual)
        {
            // When start >= m, no documents are open and nothing is added. Example: start 0 and m
            // 3 adds range "0:2", with a ticket built from document 2.
            if (start >= m)
                return true;

            System.Printing.PrintTicket openTicket = null;
            // The group's ticket comes from its last document, m - 1.
            if (!GetModifiedPrintTicket(printer, docs[m - 1], ref openTicket))
                return false;

            prints.Add(start.ToString() + ":" + (m - 1).ToString());
            tickets.Add(openTicket);
            manual.Add(false);
            return true;
        }

        /// <summary>
        /// Appends one blank white page to the given document. The page has the same fixed width
        /// and height on both the page and its canvas.
        /// </summary>
        private void AddEmptyPage(ref System.Windows.Documents.FixedDocument fd)
        {
            //Lägg in en tom dummy-sida
            PageContent page = new PageContent();
            FixedPage fixedPage = new FixedPage();

            Canvas mainCanvas = new Canvas();
            //Set width & height
            mainCanvas.Width = 793.76;
            mainCanvas.Height = 1122.56;
            mainCanvas.Background = System.Windows.Media.Brushes.White;

            // The blank page has no PrintPageInfo tag, so code that reads page tags sees it as
            // untagged.
            mainCanvas.Tag = null;

            FixedPage.SetLeft(mainCanvas, 0);
            FixedPage.SetTop(mainCanvas, 0);
            //Set size of the page eq. to widht & height of canvas
            fixedPage.Width = 793.76;
            fixedPage.Height = 1122.56;
            fixedPage.Cursor = Cursors.Arrow;
            fixedPage.Children.Add(mainCanvas);

            ((IAddChild)page).AddChild(fixedPage);
            // Only the document's page list changes, so every reference to this document sees the
            // extra page.
            fd.Pages.Add(page);
        }

        /// <summary>
        /// Appends copies of doc2's pages to doc1 and returns doc1. doc1 itself is changed, and a
        /// null doc2 leaves it as it is.
        /// </summary>
        public FixedDocument Merge(FixedDocument doc1, FixedDocument doc2)
        {
            List<PageContent> al = new List<PageContent>();

            if (doc2 == null)
            {
                return doc1;
            }
            else
            {
                for (int i = 0; i < doc2.Pages.Count; i++)
                {
                    PageContent p = doc2.Pages[i];
                    // Each source page's PrintPageInfo tag is carried to the new page, so later
                    // tag checks still work after merging.
                    FixedPage fp = p.Child;
                    PrintPageInfo pi = fp.Tag as PrintPageInfo;
                    // Only the first child, read as a Canvas, is moved to the new page.
                    Canvas reference = fp.Children[0] as Canvas;

                    // A WPF element can have just one parent, so the canvas must be removed from
                    // the source page before it is added to the new one. This leaves doc2's pages
                    // empty.
                    fp.Children.Clear();

                    FixedPage fp2 = new FixedPage();
                    fp2.Width = fp.Width;
                    fp2.Height = fp.Height;
                    fp2.Tag = pi;

                    fp2.Children.Add(reference);

                    PageContent myNewPageContent = new PageContent();
                    ((IAddChild)myNewPageContent).AddChild(fp2);

                    al.Add(myNewPageContent);
                }

                // New pages are added only after all of doc2 has been read, so the order of doc2's
                // pages is kept.
                for (int i = 0; i < al.Count; i++)
                {
                    doc1.Pages.Add(al[i]);
                }

                return doc1;
            }
        }

        /// <summary>
        /// Kopplar till ett nytt SKV-dokument
        /// </summary>
        /// <param name="openFile">Filnamn för filen som ska öppnas</param>
        public long ReCreateDocument(string openFile, bool changeFileName = true)
        {
            // Returns 1 when a supported file was loaded and 0 otherwise. The file is deserialized
            // before the current document is closed, so Close can use its contents.
            string alreadyOpenMessage = "Filen är redan öppnad.";

            // Reopening the file that is already open only shows a warning.
            if (Instance.FileName.Length != 0 && Instance.FileName == openFile)
            {
                CoreSharedResources.Dialogs.QuickMessage.Show(alreadyOpenMessage, alreadyOpenMessage, QuickMessage.Type.OK, QuickMessage.Image.Warning);
                return 0;
            }
            List<object> list = FileSerializer.Deserialize(openFile, true, false);
            // If Close returns false, the deserialized data is dropped and nothing else changes.
            if (Close(openFile, false, !changeFileName,list))
            {
                LoadingDlg.Open(100, false, "Öppnar fil...");

                // Only .sk3 and .dek3 files are loaded, whatever their letter case. For other
                // files success stays 0, but the title, registry, timers and flags below are still
                // updated.
                bool isFileOk = openFile.EndsWith(".sk3", StringComparison.OrdinalIgnoreCase) || openFile.EndsWith(".dek3", StringComparison.OrdinalIgnoreCase);
                long success = 0;

                if (isFileOk)
                {
                    if (base.RecreateDocument(openFile, list, "BL Skatt", changeFileName))
                    {
                        // Entry 5, when present, holds the company list. The first company marked
                        // active becomes the active company.
                        if(list.Count > 5)
                        {
                            instance.ForetagListFAAB = list[5] as List<ForetagFAAB>;
                            for (int i = 0; i < instance.ForetagListFAAB.Count; i++)
                            {
                                if (instance.ForetagListFAAB[i].IsActiveftg == true)
                                {
                                    instance.ActiveForetagFAAB = instance.ForetagListFAAB[i];
                                    break;
                                }
                            }
                        }
                        // Entry 6 is read only when the list has exactly 7 entries.
                        if (list.Count == 7)
                        {
                            Forms.P_BILAGEHANTERARE.DeklarationStatus = list[6] as List<Forms.P_BILAGEHANTERARE.DeklarationObjects>;
                        }

                            success = 1;
                            
                            // The application-wide organisation number is taken from the loaded
                            // basic information.
                            CoreInfo.ApplicationInfo.ORGNR = Instance.BasInfo.PersonNo;
                        }
                        else
                        {
                            // If the base class fails to rebuild the document, the loading dialog
                            // is closed and 0 is returned, with no title, registry or timer
                            // changes.
                            LoadingDlg.ForceClose();
                            return 0;
                        }

                }

                if (changeFileName)
                {
                    // The title shows only the part of the path after the last backslash.
                    string[] pathArr = openFile.Split('\\');
                    string fileName = pathArr[pathArr.Length - 1];
                    UpdateApplicationTitle(fileName);
                }

                UpdateRegistry();

                NewInternTimer();
                NewExternTimer();

                // A freshly opened document counts as saved to file and unchanged.
                IsInFile = true;
                IsDirty = false;

                //rensa list för att frigöra minne.
                if (list != null)
                {
                    list.Clear();
                }

                LoadingDlg.ForceClose();

                return success;
            }

            //rensa list för att frigöra minne.
            list.Clear();
            LoadingDlg.ForceClose();
            
            return 0;
        }

        /// <summary>
        /// Uppdaterar fönstertiteln med namnet
        /// </summary>
        /// <param name="fileName">Det kompletta filnamnet som ska visas i titeln</param>
        public void UpdateApplicationTitle(string fileName)
        {
            // The title is always rebuilt from the program name and version first. The file name
            // is appended only when it is not empty.
            MainWindow.ApplicationName = "BL Skatt - Besk " + GetFullProgramVersionString();
            if (fileName != "")
            {
                MainWindow.ApplicationName += " - " + fileName;
            }
        }

        /// <summary>
        /// Initierar skrivardrivrutin för utskrifter
        /// </summary>
        public void InitPrinterDriver()
        {
            // A new helper is created on every call, replacing any earlier one.
            PrintHelper = new CorePrintEngine.XpsPrintHelper();

            try
            {
                // A false result from DriverInit is handled the same way as an exception, by the
                // recovery path below.
                if (!PrintHelper.DriverInit())
                {
                    throw new Exception();
                }
            }
            catch
            {
                ModifyRegistry reg = new ModifyRegistry();
                reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
                // The program folder is read from the registry so the driver interface DLL can be
                // registered from there. Without a saved folder, this step is skipped.
                reg.SubKey = "Software\\BL\\BL Skatt\\BL Skatt besk 2013\\mappar\\program";
                string programPath = reg.Read("program");

                if (programPath != null)
                    WinSkattMainWindow.RegisterDLL(programPath + "\\cdintf.dll");

                // The helper is created again if it has no driver interface after registration, so
                // the printer install below has one to use.
                if (PrintHelper.PrintDriverInterface == null)
                {
                    PrintHelper = new CorePrintEngine.XpsPrintHelper();
                }

                // A return of 0 from InstallPrinter means failure. The user is warned that PDF and
                // RTF output will not work, and the program keeps running.
                if (PrintHelper.InstallPrinter() == 0)
                {
                    QuickMessage.Show("Installationen av Programgruppens dokumentkonverterare har misslyckats, det kan bero på att du inte har rättigheter att lägga till skrivare. Du kan inte skriva ut till PDF eller RTF (Word)", "Fel installation av skrivare", QuickMessage.Type.OK, QuickMessage.Image.Warning);
                }
            }
        }

        /// <summary>
        /// Returns a fixed version string, which the window title uses.
        /// </summary>
        public string GetFullProgramVersionString()
        {
            return "2013.13.106";
        }

        /// <summary>
        /// Strings cannot be changed in place, so a new string is returned with the character at
        /// index replaced by newChar. newChar may be longer than one character. An index outside
        /// the string throws from Remove.
        /// </summary>
        public static string SetStringChar(string str, int index, string newChar)
        {
            str = str.Remove(index, 1);
            str = str.Insert(index, newChar);
            return str;
        }

        /// <summary>
        /// Moves the character at each index i up by 170 + i steps, one step at a time, wrapping
        /// from 255 to 0. Example: 'A' (65) at index 0 becomes 235, and at index 1 becomes 236. A
        /// value of 100 at index 0 becomes 14, since 270 wraps to 14. SimpleDecrypt undoes this.
        /// </summary>
        public static string SimpleEncrypt(string stringToEncrypt)
        {
            for (int i = 0; i < stringToEncrypt.Length; i++)
            {
                for (int j = 0; j < 170 + i; j++)
                {
                    if (stringToEncrypt[i] == 255)
                    {
                        stringToEncrypt = WinSkattMain.SetStringChar(stringToEncrypt, i, ((char)0).ToString());
                    }
                    else
                    {
                        stringToEncrypt = WinSkattMain.SetStringChar(stringToEncrypt, i, ((char)(stringToEncrypt[i] + 1)).ToString());
                    }
                }
            }
            return stringToEncrypt;
        }

        /// <summary>
        /// Reverses SimpleEncrypt by moving each character down the same 170 + i steps, wrapping
        /// from 0 to 255. Decoding an encoded string gives back the original characters in the 0 to
        /// 255 range.
        /// </summary>
        public static string SimpleDecrypt(string stringToDecrypt)
        {
            for (int i = 0; i < stringToDecrypt.Length; i++)
            {
                for (int j = 0; j < 170 + i; j++)
                {
                    if (stringToDecrypt[i] == 0)
                    {
                        stringToDecrypt = WinSkattMain.SetStringChar(stringToDecrypt, i, ((char)255).ToString());
                    }
                    else
                    {
                        stringToDecrypt = WinSkattMain.SetStringChar(stringToDecrypt, i, ((char)(stringToDecrypt[i] - 1)).ToString());
                    }
                }
            }
            return stringToDecrypt;
        }

        /// <summary>
        /// Decides whether the file for orgNo may be opened under the file limit. A number already
        /// on the list is always allowed, and a new one only while the list is below the limit.
        /// </summary>
        public bool TryOpenLimitedVersion(string orgNo)
        {
            /*
             * The number in this if statement controls how many files can be opened with a limited license. 
             * 0 = no limit. 
             */
            int maxNumberOfFiles = 0;

            // With the limit at 0, the method returns true at once and the registry is never
            // touched.
            if (maxNumberOfFiles == 0)
            {
                return true;
            }

            ModifyRegistry registry = Instance.GetRegistry("Software\\MyDesktopGUIManager\\");
            string orgNos = registry.Read("data besk 2013");

            // A missing value is created as empty, so the read below returns an empty string.
            if (orgNos == null)
            {
                registry.Write("data besk 2013", "");
            }

            orgNos = registry.Read("data besk 2013");
            orgNos = WinSkattMainClass.WinSkattMain.SimpleDecrypt(orgNos);
            string separator = "¤-*-¤";
            // The stored list ends with a separator. For example, "A¤-*-¤B¤-*-¤" splits into "A",
            // "B" and an empty last piece, and the loop below skips that last piece.
            string[] registryOrgNos = orgNos.Split(new string[] { separator }, StringSplitOptions.None);
            List<string> orgNoList = new List<string>();

            // A value with no separator holds no finished entries, so the list stays empty.
            if (orgNos.Contains(separator))
            {
                for (int i = 0; i < registryOrgNos.Length - 1; i++)
                {
                    orgNoList.Add(registryOrgNos[i]);
                }
            }

            if (orgNoList.Contains(orgNo) == false && orgNoList.Count >= maxNumberOfFiles)
            {
                QuickMessage.Show("Filen du försöker att öppna gör att du överskrider det maximala antalet som din licens tillåter, dvs. " + maxNumberOfFiles + " st.", QuickMessage.Image.Information);
                return false;
            }
            else
            {
                orgNoList.Clear();
                return true;
            }
        }

        /// <summary>
        /// Returns whether another new file may be created, judged only by how many numbers are
        /// stored compared with the limit.
        /// </summary>
        public bool CanCreateNewLimitedVersion()
        {
            /*
             * The number in this if statement controls how many files can be opened with a limited license. 
             * 0 = no limit. 
             */
            int maxNumberOfFiles = 0;

            // The limit of 0 makes this return true before any registry access.
            if (maxNumberOfFiles == 0)
            {
                return true;
            }

            ModifyRegistry registry = Instance.GetRegistry("Software\\MyDesktopGUIManager\\");
            string orgNos = registry.Read("data besk 2013");

            if (orgNos == null)
            {
                registry.Write("data besk 2013", "");
            }

            orgNos = registry.Read("data besk 2013");
            orgNos = WinSkattMainClass.WinSkattMain.SimpleDecrypt(orgNos);
            string separator = "¤-*-¤";
            string[] registryOrgNos = orgNos.Split(new string[] { separator }, StringSplitOptions.None);
            List<string> orgNoList = new List<string>();

            if (orgNos.Contains(separator))
            {
                for (int i = 0; i < registryOrgNos.Length - 1; i++)
                {
                    orgNoList.Add(registryOrgNos[i]);
                }
            }

            if (orgNoList.Count >= maxNumberOfFiles)
            {
                orgNoList.Clear();
                return false;
            }
            else
            {
                orgNoList.Clear();
                return true;
            }
        }

        /// <summary>
        /// Records the open document's organisation number in the limited list when it is saved.
        /// Returns false when the limit is reached or the user declines, and true when the number
        /// is already listed or was added.
        /// </summary>
        public bool TryAddLimitedVersion()
        {
            /*
             * The number in this if statement controls how many files can be opened with a limited license. 
             * 0 = no limit. 
             */
            int maxNumberOfFiles = 0;

            // With the limit at 0, every save is allowed and nothing is recorded.
            if (maxNumberOfFiles == 0)
            {
                return true;
            }

            ModifyRegistry registry = Instance.GetRegistry("Software\\MyDesktopGUIManager\\");
            string orgNos = registry.Read("data besk 2013");

            if (orgNos == null)
            {
                registry.Write("data besk 2013", "");
            }

            // The number recorded is the loaded document's person number.
            string orgNo = Instance.BasInfo.PersonNo;
            orgNos = registry.Read("data besk 2013");
            orgNos = WinSkattMainClass.WinSkattMain.SimpleDecrypt(orgNos);
            string separator = "¤-*-¤";
            string[] registryOrgNos = orgNos.Split(new string[] { separator }, StringSplitOptions.None);
            List<string> orgNoList = new List<string>();

            if (orgNos.Contains(separator))
            {
                for (int i = 0; i < registryOrgNos.Length - 1; i++)
                {
                    orgNoList.Add(registryOrgNos[i]);
                }
            }

            if (orgNoList.Contains(orgNo) == false)
            {
                //If the max limit is exceeded display a dialog to inform the user and ask if the file should be saved.
                if (orgNoList.Count >= maxNumberOfFiles)
                {
                    // The limit is already reached, so the user is told and the save is refused.
                    QuickMessage.Show("Du har redan sparat det maximala antalet deklarationsfiler som din licens tillåter, dvs. " + maxNumberOfFiles + " st.", QuickMessage.Image.Information);
                    orgNoList.Clear();
                    return false;
                }
                else
                {
                    // Below the limit, the user confirms before a slot is used up, and sees the
                    // current count and the limit.
                    QuickMessage.ReturnValue ret = QuickMessage.Show("Hittills har du sparat " + orgNoList.Count + " deklarationsfiler.\nDin licens tillåter " + maxNumberOfFiles + " st.\nÄr du säker på att du vill spara denna deklarationsfil?", "", QuickMessage.Type.YesNo, QuickMessage.Image.Question);

                    if (ret == QuickMessage.ReturnValue.Yes)
                    {
                        orgNoList.Add(orgNo);
                        orgNos = "";

                        // The list is written back with a separator after every entry, which
                        // matches the parsing above.
                        for (int i = 0; i < orgNoList.Count; i++)
                        {
                            orgNos += orgNoList[i];
                            orgNos += separator;
                        }

                        // The rebuilt list is encoded before being stored, and the UI is refreshed
                        // to show the new count.
                        registry.Write("data besk 2013", WinSkattMainClass.WinSkattMain.SimpleEncrypt(orgNos));
                        Instance.UpdateLimitedVersionUI();
                        orgNoList.Clear();
                        return true;
                    }
                    else
                    {
                        orgNoList.Clear();
                        return false;
                    }
                }
            }
            else
            {
                // Numbers already on the list use no new slot, so they are always allowed.
                orgNoList.Clear();
                return true;
            }
        }
    }
}
