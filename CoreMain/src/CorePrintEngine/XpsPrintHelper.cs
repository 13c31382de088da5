// The document converter that turns printouts into PDF, XLSX and RTF files is a virtual printer
// driver of its own; it is not rebuilt here. This helper finds it among the installed printers
// (its queue name holds "Programgruppen") and hands it the documents; XPS files and paper
// printing go through WPF's own XPS printing.
using System;
using System.IO;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace CorePrintEngine
{
    /// <summary>
    /// Sends fixed documents to a printer or to a file.
    /// </summary>
    public class XpsPrintHelper
    {
        private const string ConverterName = "Programgruppen";

        /// <summary>
        /// Where the next output goes: 3 paper, 0 PDF, 2 XLSX, 4 XPS; any other value RTF.
        /// </summary>
        public static int printChoice;

        private string contentPath = Path.GetTempPath();

        /// <summary>
        /// The document converter's print queue, or null when it is not found.
        /// </summary>
        public PrintQueue PrintDriverInterface { get; private set; }

        /// <summary>
        /// Folder for the temporary files of a printout.
        /// </summary>
        public void SetContentPath(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                contentPath = path;
            }
        }

        /// <summary>
        /// Connects to the document converter; false when it is not installed.
        /// </summary>
        public bool DriverInit()
        {
            using (LocalPrintServer server = new LocalPrintServer())
            {
                foreach (PrintQueue queue in server.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections }))
                {
                    if (queue.FullName.Contains(ConverterName))
                    {
                        PrintDriverInterface = queue;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 1: this stand-in installs no printer of its own, as paper and XPS go through
        /// WPF's own XPS output, which is always there. PDF, XLSX and RTF files still need the
        /// document converter, put in place by its own installer and found by DriverInit.
        /// </summary>
        public int InstallPrinter()
        {
            return 1;
        }

        public void DriverDisconnect()
        {
            if (PrintDriverInterface != null)
            {
                PrintDriverInterface.Dispose();
                PrintDriverInterface = null;
            }
        }

        /// <summary>
        /// Prints the document on the queue with the document's print ticket; asynchronously
        /// when async is true.
        /// </summary>
        public void PrintDocument(FixedDocument document, PrintQueue queue, string jobName, bool async)
        {
            XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(queue);
            if (async)
            {
                if (document.PrintTicket is PrintTicket ticket)
                {
                    writer.WriteAsync(document, ticket);
                }
                else
                {
                    writer.WriteAsync(document);
                }
            }
            else if (document.PrintTicket is PrintTicket ticket)
            {
                writer.Write(document, ticket);
            }
            else
            {
                writer.Write(document);
            }
        }

        /// <summary>
        /// Writes the document to the file, as chosen by printChoice; without a file it prints
        /// through the dialog's printer.
        /// </summary>
        public void PrintDocument(FixedDocument document, PrintDialog dialog, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                PrintDialog printDialog = dialog ?? new PrintDialog();
                printDialog.PrintDocument(document.DocumentPaginator, "Skriv ut");
                return;
            }
            if (printChoice == 4)
            {
                WriteXps(document, path);
                return;
            }
            if (PrintDriverInterface == null && !DriverInit())
            {
                throw new InvalidOperationException("Dokumentkonverteraren är inte installerad, filen " + path + " kan inte skapas.");
            }
            // The converter receives the printout as an XPS file, in a job named after the file
            // it is to write.
            string content = Path.Combine(contentPath, Guid.NewGuid().ToString("N") + ".xps");
            WriteXps(document, content);
            PrintDriverInterface.AddJob(path, content, false);
        }

        private static void WriteXps(FixedDocument document, string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (XpsDocument xps = new XpsDocument(path, FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xps).Write(document);
            }
        }
    }
}
