/*
 * Exports client base data from every save file in a data folder into one semicolon-separated text
 * file, and opens a file dialog for importing PG files. ExportAllBasuppgifter reads the folder
 * from the registry and recreates its Basuppgifter subfolder. It then deserializes each .sk3 file
 * and passes its BasInfo and WinSkattAppData to ExportBasUppgifter, which appends one line per
 * client to the shared export file. After the loop the whole file is re-read, transformed
 * character by character with an XOR key, and written back. ImportPG picks a starting folder,
 * closes the current document and loads the chosen file through LoadImportPG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;


using CoreMain;

using Microsoft.Win32;

using CoreInfo;
using CoreMainForm;

using ActiproSoftware.Windows.Controls.Navigation;
using ActiproSoftware.Windows.Controls.Ribbon;

using CoreSharedResources.Dialogs;
using WinSkattInfo;

using CoreFileSerializer;
using CoreUtilities;


using System.Windows.Input;

using CoreWarningManager;
using ActiproSoftware.Windows.Controls;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        public void ExportAllBasuppgifter()
        {
            try
            {
                // The registry value "data" under the current user's key gives the folder scanned
                // for .sk3 files and used as the export root.
                CoreUtilities.ModifyRegistry registry = new CoreUtilities.ModifyRegistry();
                registry.BaseRegistryKey = Registry.CurrentUser;
                registry.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\mappar\data";
                string path = registry.Read("data");

                string filePath = path + @"\Basuppgifter\exportList.dek3e";
                // Deleting and recreating the folder makes the export file start empty, which
                // matters because ExportBasUppgifter opens it in append mode.
                if (Directory.Exists(path + @"\Basuppgifter"))
                    Directory.Delete(path + @"\Basuppgifter", true);
                Directory.CreateDirectory(path + @"\Basuppgifter");

                string[] Files = Directory.GetFiles(path);
                LoadingDlg.Open(100, false, "Exporterar...");
                LoadingDlg.NumberOfElements = Files.Length;
                int fileNum = 0;
                foreach (string file in Files)
                {
                    if (file.EndsWith(".sk3"))
                    {
                        // Only save-list entries 0 and 2 are used: entry 0 fills BasInfo and entry
                        // 2 fills the WinSkattAppData.
                        List<object> DeserializedObjects = (List<object>)FileSerializer.Deserialize(file, true, false);
                        BasInfo Bas = new BasInfo();
                        Bas.FromSaveList(DeserializedObjects[0] as List<object>);
                        WinSkattAppData AppData = new WinSkattAppData();
                        AppData.FromSaveList(DeserializedObjects[2] as List<object>);
                        if (DeserializedObjects != null)
                        {
                            bool goon = true;
                            // Both objects were just created with new, so this branch is taken for
                            // every .sk3 file, and fileNum counts every file handed to the
                            // exporter, including ones it skips for an invalid person number.
                            if (Bas != null && AppData != null)
                            {
                                LoadingDlg.SetCurrentElement(fileNum++);
                                goon = ExportBasUppgifter(filePath, Bas, AppData);
                            }
                            // ExportBasUppgifter returns false only after its own catch has shown
                            // an error and closed the dialog, so the whole export stops without
                            // the final transform or success message.
                            if (!goon)
                                return;
                        }
                    }
                }
                // No .sk3 files were processed, so no export file exists to transform; the user is
                // told and the method returns early.
                if (fileNum == 0)
                {
                    LoadingDlg.ForceClose();
                    Mouse.SetCursor(Cursors.Arrow);
                    QuickMessage.Show("Inga filer att exportera!", "Export basuppgifter", QuickMessage.Type.OK, QuickMessage.Image.Information);
                    return;
                }
                // The file is read with the same ISO-8859-15 encoding that ExportBasUppgifter
                // wrote it with.
                StreamReader sr = new System.IO.StreamReader(filePath, System.Text.Encoding.GetEncoding("ISO-8859-15"));
                string text = sr.ReadToEnd();
                sr.Close();

                StringBuilder sb = new StringBuilder();

                // With a one-character key, j is 1 and b stays 0, so every transformed character
                // is XORed with 'k' (0x6B); for example 'b' (0x62) becomes 0x09.
                String key = "k";
                int j = key.Length;
                int b = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    char A1 = text[i];
                    char A2 = (char)(text[i] ^ key[b]);

                    // The listed letters, space, double quote and any character above 127 pass
                    // through unchanged. This also covers 'k' itself, which XORed with the key
                    // would become 0.
                    if (text[i] == 'f' || text[i] == 'k' || text[i] == 'K' || text[i] == ' ' || text[i] == 'a' || text[i] == '\"' || text[i] == 'q' || text[i] == 'w' || text[i] == 'I' || text[i] > 127)
                        sb.Append(A1);
                    else if (text[i] == '\r' || text[i] == '\n')
                        sb.Append(A1);
                    else
                        sb.Append(A2);

                    // Advances the key index and wraps it to 0 at the key length, cycling through
                    // the key.
                    b = ++b < j ? b : 0;
                }

                // The result is written back over the same file, with a different encoding than
                // the one used to read it.
                StreamWriter sw = new StreamWriter(filePath, false, System.Text.Encoding.GetEncoding("windows-1252"));
                sw.Write(sb);
                sw.Close();

                LoadingDlg.ForceClose();
                Mouse.SetCursor(Cursors.Arrow);

                registry.Write("", path);

                QuickMessage.Show("Exporten av basuppgifter är klar!", "Export", QuickMessage.Type.OK);
            }
            catch (Exception)
            {
                LoadingDlg.ForceClose();
                Mouse.SetCursor(Cursors.Arrow);
                QuickMessage.Show("Fel vid export av basuppgifter!", "Export", QuickMessage.Type.OK);
            }
        }

        /// <summary>
        /// Appends one record for a single client and returns true to continue or false after a
        /// failure. With an empty file name, it targets a .bok3e file named after the current
        /// document in a Basuppgifter folder next to it, deleting any old copy first.
        /// </summary>
        public bool ExportBasUppgifter(string filNamn = "", BasInfo BasInfo = null, AppData AppData = null)
        {
            bool goon = true;
            try
            {
                string path = "";
                CoreUtilities.ModifyRegistry registry = new CoreUtilities.ModifyRegistry();

                if (filNamn == "")
                {
                    path = Path.GetDirectoryName(FileName);
                    if (!Directory.Exists(path + @"\Basuppgifter"))
                    {
                        Directory.CreateDirectory(path + @"\Basuppgifter");
                    }

                    filNamn = Path.GetDirectoryName(FileName) + @"\Basuppgifter\" + Path.GetFileNameWithoutExtension(FileName) + ".bok3e";

                    if (File.Exists(filNamn))
                    {
                        File.Delete(filNamn);
                    }
                }

                MainForm mainForm = new MainForm();
                // A client whose person number fails validation or is not 11 characters long is
                // silently skipped; goon is still true, so a batch export carries on.
                if (!mainForm.ValidatePersonNumber(BasInfo.PersonNo) || BasInfo.PersonNo.Length != 11)
                    return goon;

                // Every field ends with ";", and an empty string or zero value is written as
                // "Null;", so each record has a fixed number of fields in a fixed order.
                string semiColon = ";";
                string nul = "Null;";

                if (filNamn != "")
                {
                    Mouse.SetCursor(System.Windows.Input.Cursors.Wait);
                    // Append mode lets many calls add records to one shared file; each call writes
                    // exactly one line.
                    StreamWriter writer = new StreamWriter(filNamn, true, Encoding.GetEncoding("ISO-8859-15"));
                    writer.Write(BasInfo.Name != "" ? BasInfo.Name + semiColon : nul);
                    writer.Write(BasInfo.PersonNo != "" ? BasInfo.PersonNo + semiColon : nul);
                    writer.Write(BasInfo.StreetAdress != "" ? BasInfo.StreetAdress + semiColon : nul);
                    writer.Write(BasInfo.COadress != "" ? BasInfo.COadress + semiColon : nul);
                    writer.Write(BasInfo.ZipCode != "" ? BasInfo.ZipCode + semiColon : nul);
                    writer.Write(BasInfo.City != "" ? BasInfo.City + semiColon : nul);
                    writer.Write(BasInfo.TelephoneNo != "" ? BasInfo.TelephoneNo + semiColon : nul);
                    writer.Write(BasInfo.TelephoneNoArb != "" ? BasInfo.TelephoneNoArb + semiColon : nul);
                    writer.Write(BasInfo.CustomNo != "" ? BasInfo.CustomNo + semiColon : nul);
                    writer.Write(BasInfo.Country != "" ? BasInfo.Country + semiColon : nul);
                    writer.Write(BasInfo.Sate != "" ? BasInfo.Sate + semiColon : nul);
                    writer.Write(BasInfo.Signatory != "" ? BasInfo.Signatory + semiColon : nul);
                    writer.Write(BasInfo.DodsAr != 0 ? BasInfo.DodsAr + semiColon : nul);
                    // Newlines in comments become '¤' so a multi-line comment cannot split the
                    // record across lines.
                    if (BasInfo.Comments.Contains("\n"))
                        BasInfo.Comments = BasInfo.Comments.Replace('\n', '¤');
                    writer.Write(BasInfo.Comments != "" ? BasInfo.Comments + semiColon : nul);

                    // AppData must actually be a WinSkattAppData; otherwise the cast throws and
                    // the catch reports the export error.
                    WinSkattAppData skattData = (WinSkattAppData)AppData;
                    writer.Write(skattData.MedlemISvenskaKyrkan ? "1" + semiColon : "0" + semiColon);
                    writer.Write(skattData.UseEgenKommunalSkatt ? "1" + semiColon : "0" + semiColon);
                    writer.Write(skattData.LkfKod != "" ? skattData.LkfKod + semiColon : nul);
                    writer.Write(skattData.Forsamling != "" ? skattData.Forsamling + semiColon : nul);
                    writer.Write(skattData.Kommun != "" ? skattData.Kommun + semiColon : nul);
                    writer.Write(skattData.KommunSkatt != 0 ? skattData.KommunSkatt + semiColon : nul);
                    writer.Write(skattData.ForsamlingsSkatt != 0 ? skattData.ForsamlingsSkatt + semiColon : nul);
                    writer.Write(skattData.BegravningsSkatt != 0 ? skattData.BegravningsSkatt + semiColon : nul);
                    // Deferral status is coded as 1 for ENLIGTPLAN, 2 for INDIVIDUELLT and 0 for
                    // any other value.
                    string Status = "0";
                    if (skattData.StatusAnstand == WinSkattAppData.AnstandStatus.ENLIGTPLAN)
                        Status = "1";
                    else if (skattData.StatusAnstand == WinSkattAppData.AnstandStatus.INDIVIDUELLT)
                        Status = "2";

                    writer.Write(Status + semiColon);
                    writer.Write(skattData.DatumAnstandEnligtPlan != "" ? skattData.DatumAnstandEnligtPlan + semiColon : nul);
                    writer.Write(skattData.DatumAnstandIndividuellt != "" ? skattData.DatumAnstandIndividuellt + semiColon : nul);
                    writer.Write(skattData.LamnasViaSRU ? "1" + semiColon : "0" + semiColon);
                    writer.Write(skattData.SRULamnad ? "1" + semiColon : "0" + semiColon);
                    writer.Write(skattData.DatumSRULamnad != "" ? skattData.DatumSRULamnad + semiColon : nul);
                    writer.Write(AppData.Status != "" ? AppData.Status + semiColon : nul);
                    writer.Write(AppData.DatumPoborjad != "" ? AppData.DatumPoborjad + semiColon : nul);
                    writer.Write(AppData.DatumFardig != "" ? AppData.DatumFardig + semiColon : nul);
                    writer.Write(skattData.DatumHosKlient != "" ? skattData.DatumHosKlient + semiColon : nul);
                    writer.Write(skattData.DatumUnderskriven != "" ? skattData.DatumUnderskriven + semiColon : nul);
                    writer.Write(AppData.DatumTillSKM != "" ? AppData.DatumTillSKM + semiColon : nul);
                    writer.Write(AppData.RakenAr != "" ? AppData.RakenAr + semiColon : nul);
                    writer.Write(AppData.FRakenAr != "" ? AppData.FRakenAr + semiColon : nul);
                    writer.Write(AppData.Handlaggare != "" ? AppData.Handlaggare + semiColon : nul);
                    writer.Write(AppData.HandlaggareNamn != "" ? AppData.HandlaggareNamn + semiColon : nul);
                    writer.Write(AppData.FilNamn != "" ? AppData.FilNamn + semiColon : nul);
                    // For these three ProgramVersion strings the field is always written as "1",
                    // whatever NotWK holds.
                    if (BasInfo.ProgramVersion == "2013.10.101" || BasInfo.ProgramVersion == "2013.10.102" || BasInfo.ProgramVersion == "2013.11.101")
                        writer.Write("1" + semiColon);
                    else
                        writer.Write(AppData.NotWK ? "1" + semiColon : "0" + semiColon);

                    writer.Write(skattData.Deklarationsombud ? "1" + semiColon : "0" + semiColon);

                    // The newline ends the record; the reader in ExportAllBasuppgifter relies on
                    // it being kept through the transform.
                    writer.Write(Environment.NewLine);
                    writer.Close();
                }

            }
            catch
            {
                // Errors are shown here, and the cursor and loading dialog are reset, so the
                // caller only has to stop on false.
                QuickMessage.Show("Fel vid export av basuppgifter!", "Fel", QuickMessage.Type.OK);
                Mouse.SetCursor(Cursors.Arrow);
                LoadingDlg.ForceClose();
                return false;
            }

            return goon;
        }

        /// <summary>
        /// Lets the user pick a .pg file and loads it in place of the current document, returning
        /// true only if a file was chosen and loaded.
        /// </summary>
        public bool ImportPG()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            CoreUtilities.ModifyRegistry registry = new CoreUtilities.ModifyRegistry();
            registry.BaseRegistryKey = Registry.CurrentUser;
            registry.SubKey = @"Software\Sollebex\winskatt2012\mappar\data";
            // The folder comes from the default value of a registry key, and the ExportWinskatt
            // subfolder is appended to it.
            string path = registry.Read("");

            path += @"\ExportWinskatt\";

            if (Directory.Exists(path))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                FileInfo[] exportFiles = directoryInfo.GetFiles();
                // An empty export folder is treated like a missing one: the dialog instead starts
                // in ExportWinskatt under the user's Documents folder if that exists.
                if (exportFiles.Length > 0)
                {
                    openFileDialog.InitialDirectory = path;
                }
                else
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Sollebex\ExportWinskatt\";
                    if (Directory.Exists(path))
                        openFileDialog.InitialDirectory = path;
                }
            }
            else
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Sollebex\ExportWinskatt\";
                if (Directory.Exists(path))
                    openFileDialog.InitialDirectory = path;
            }
            // Only files with the .pg extension are offered.
            openFileDialog.Filter = "PG-importfiler (*.pg)|*.pg";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.Title = "Import av Winskattfiler";

            if (openFileDialog.ShowDialog() == true)
            {
                // Open forms are backed up before Close discards the current document, so they are
                // not lost if the import fails.
                if (WinSkattMain.Instance.FormModel.Formlist.Count > 0)
                    Instance.SaveBackupOnExit();

                WinSkattMain.Instance.Close();

                if (LoadImportPG(openFileDialog.FileName))
                {
                    // After a successful load, the worksheet tabs are rebuilt from the imported
                    // data, and the document is marked dirty so the user is asked to save it.
                    RecreateTabItemsToWorksheet();

                    IsDirty = true;
                    return true;
                }
            }
            return false;
        }
    }

}
