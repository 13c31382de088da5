/*
 * Saves and loads a list of strings as a password-protected, AES-256 zip that holds one text file.
 * Serialize writes each string as a line to a hidden temporary file next to the target, zips it
 * into the target and deletes the temporary file. Deserialize reverses this through Decompress and
 * Load. Write flattens nested lists, so nesting survives only through start-block and end-block
 * marker lines that Load turns back into nested lists. Progress during zip saving and extraction
 * is reported by reflection to a static method looked up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using CoreUtilities;
using Ionic.Zip;
using System.Reflection;

namespace CoreFileSerializer
{
    public static class FileSerializer
    {
        public static void Serialize(string fileName, List<object> objectToSerialize)
        {
            string path = Path.GetDirectoryName(fileName);
            // Each call gets a unique temporary name, so concurrent or leftover saves in the same
            // folder do not clash.
            string guid = Guid.NewGuid().ToString().Replace("-", "");
            string savePath = Path.Combine(path, "saveInfo_" + guid + Path.GetExtension(fileName));
            //torli ha elozo torlese nem sikerult es benne van az uj guid-del
            if (File.Exists(savePath + ".tmp")) FileUtilities.DeleteFile(savePath + ".tmp");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            StreamWriter writer = new StreamWriter(savePath + ".tmp");
            File.SetAttributes(savePath + ".tmp", File.GetAttributes(savePath + ".tmp") | FileAttributes.Hidden);

            Write(writer, objectToSerialize);
            writer.Close();
            // The finished zip is written to fileName, which is overwritten by ZipFile.Save if it
            // already exists.
            CompressFile(savePath + ".tmp", fileName, Constants.ZIP_PASSWORD);
            //torol, ha nem sikerult akkor ideiglenesen felkeruli a kovetkezo probalkozasnal torolni
            if (File.Exists(savePath + ".tmp")) FileUtilities.DeleteFile(savePath + ".tmp");
            objectToSerialize = null;
        }

        /// <summary>
        /// Recurses through nested List&lt;object&gt; items and writes every string as its own
        /// line, in order. No block markers are added here. Any other type, including a subclass of
        /// List&lt;object&gt;, throws NotSupportedException, and a null item throws at GetType.
        /// </summary>
        public static void Write(StreamWriter writer, object obj)
        {
            Type type = obj.GetType();
            if (type == typeof(List<object>))
            {
                List<object> list = obj as List<object>;
                for (int i = 0; i < list.Count; i++) Write(writer, list[i]);

            }
            else if (type == typeof(String))
            {
                writer.WriteLine((string)obj);
            }
            else throw new NotSupportedException();
        }
        public static List<object> Deserialize(string fileName, bool tellProgress = true, bool onlyBasInfo = false)
        {
            string tmpFileName = Decompress(fileName, tellProgress, Constants.ZIP_PASSWORD);
            // An empty string from Decompress means the archive could not be read or its entry
            // failed the path check.
            if (tmpFileName == "") return null;

            File.SetAttributes(tmpFileName, File.GetAttributes(tmpFileName) | FileAttributes.Hidden);
            StreamReader reader = new StreamReader(tmpFileName);
            if (reader == null) return null;
            List<object> outputObject = new List<object>();
            
            Load(reader, outputObject, outputObject, onlyBasInfo);
            
            reader.Close();

            if (File.Exists(tmpFileName)) FileUtilities.DeleteFile(tmpFileName);

            return outputObject;
        }
        //visszateresi ertek: EndOfStream, blocklevel vagy read
        public static int Load(StreamReader reader, List<object> parent, List<object> root, bool onlyBasInfo = false)
        {
            if (reader.EndOfStream) return 0;
            string line = reader.ReadLine();
            if (line == Constants.SIGN_END_BLOCK)
            {
                return 2;
            }
            else if (line == Constants.SIGN_START_BLOCK)
            {
                List<object> newParent = new List<object>();
                int returncode;
                do
                {
                    // The loop ends when a nested call returns 2 on an end-block line, or 0 when
                    // the stream ends inside an unclosed block.
                    returncode = Load(reader, newParent, root, onlyBasInfo);
                } while (returncode != 2 && returncode != 0);
                parent.Add(newParent);
            }
            else parent.Add(line);
            // Top-level entries are read one at a time in a loop until end of stream or a stray
            // end-block line, while nested blocks return to their loop. With onlyBasInfo set, the
            // root stops after its first entry, which may be a whole block.
            while (parent == root && !reader.EndOfStream && !onlyBasInfo && Load(reader, parent, null, onlyBasInfo) != 2) { }
            return 1;
        }

        public static void CompressFiles(string toFileName, List<string> fileNames, string password = Constants.ZIP_PASSWORD)
        {
            using (ZipFile zip = new ZipFile())
            {
                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                zip.Password = (password == "" ? null : password);

                // Every file goes into the root of the archive, because the directory path inside
                // the archive is empty.
                for (int i = 0; i < fileNames.Count; i++) zip.AddFile(fileNames[i], "");
                
                zip.Save(toFileName);
            }
        }
        /// <summary>
        /// An empty password is turned into null, so the entry is saved without a password.
        /// </summary>
        public static void CompressFile(string fileName, string toFileName, string password = Constants.ZIP_PASSWORD)
        {
            using (ZipFile zip = new ZipFile())
            {
                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                zip.Password = (password == "" ? null : password);
                zip.AddFile(fileName, "");

                zip.SaveProgress += new EventHandler<SaveProgressEventArgs>(ZipFile_SaveProgress);
                zip.Save(toFileName);
                zip.SaveProgress -= new EventHandler<SaveProgressEventArgs>(ZipFile_SaveProgress);
            }
        }

        /// <summary>
        /// Looks up CoreMain.MainCore in the CoreMain assembly and calls its public static
        /// Reflection_FileSerializerProgressChanged with the fraction and the "Save" or "Load"
        /// label, returning its string. If the type cannot be loaded, Type.GetType returns null and
        /// the call throws.
        /// </summary>
        public static string TellProgress(double progress, string type)
        {
            Type type1 = Type.GetType("CoreMain.MainCore,CoreMain");
            string message = (string)type1.InvokeMember("Reflection_FileSerializerProgressChanged", BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, null, new object[] { progress, type });
            return message;
        }
        public static void ZipFile_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            // Skipping zero counts avoids a division by zero. Otherwise, for example, 512 of 2048
            // bytes reports 0.25.
            if (e.BytesTransferred == 0 || e.TotalBytesToTransfer == 0) return;
            TellProgress((double)e.BytesTransferred / (double)e.TotalBytesToTransfer, "Save");
        }
        public static void ZipFile_ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            if (e.BytesTransferred == 0 || e.TotalBytesToTransfer == 0) return;
            TellProgress((double)e.BytesTransferred / (double)e.TotalBytesToTransfer, "Load");
        }
        public static string Decompress(string fileName, bool tellProgress = true, string password = Constants.ZIP_PASSWORD)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(fileName))
                {
                    IEnumerator<ZipEntry> enumerator = zip.GetEnumerator();
                    // Only the first entry is extracted. With an empty archive Current is null,
                    // the next access throws, and the catch returns an empty string.
                    enumerator.MoveNext();
                    ZipEntry current = enumerator.Current;

                    string path = Path.GetDirectoryName(fileName);
                    // basePath ends with exactly one separator, so a sibling folder such as data2
                    // does not pass the prefix test for data.
                    string basePath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    string targetPath = Path.GetFullPath(Path.Combine(basePath, current.FileName));
                    // Entry names that resolve outside the zip's folder, for example through "..",
                    // are refused before anything is extracted.
                    if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) return "";

                    if (tellProgress) zip.ExtractProgress += ZipFile_ExtractProgress;
                    if(password != "") current.ExtractWithPassword(path, ExtractExistingFileAction.OverwriteSilently, password);
                    else current.Extract(path, ExtractExistingFileAction.OverwriteSilently);
                    if (tellProgress) zip.ExtractProgress -= ZipFile_ExtractProgress;

                    // The extracted file overwrites any existing file of that name in the zip's
                    // folder. The caller deletes it after reading.
                    return Path.Combine(path, current.FileName);
                }
            }
            catch
            {
                return "";
            }
        }
        public class Constants
        {
            public const string SIGN_NULL = "<!^^null^^!>";
            public const string SIGN_NEWLINE = "^*n*^";
            public const string SIGN_START_BLOCK = "~<~";
            public const string SIGN_END_BLOCK = "~>~";
            public const string ZIP_PASSWORD = "ZIP_PASSWORD_PLACEHOLDER";
            /// <summary>
            /// Any value other than "1", including null, reads as false.
            /// </summary>
            public static bool StringToBool(string x) { if (x == "1") return true; else return false; }
            public static string BoolToString(bool x) { if (x) return "1"; else return "0"; }
            /// <summary>
            /// A nullable bool is stored as "0" for false, "1" for true and "2" for null. Any other
            /// string read back throws NotSupportedException.
            /// </summary>
            public static string NullableBoolToString(bool? x) { if (x == false) return "0"; if (x == true) return "1"; if (x == null) return "2"; throw new NotSupportedException(); }
            public static bool? StringToNullableBool(string x) { if (x == "0") return false; if (x == "1") return true; if (x == "2") return null; throw new NotSupportedException(); }
            /// <summary>
            /// Works in both directions: a string containing a newline is encoded, for example
            /// "a\nb" becomes "a^*n*^b". A string without one is decoded, so "a^*n*^b" becomes
            /// "a\nb". This keeps each value on a single line for Write and Load.
            /// </summary>
            public static string FixNewlineSigns(string x) { if (x.Contains("\n")) return x.Replace("\n", SIGN_NEWLINE); else return x.Replace(SIGN_NEWLINE, "\n"); }

        }
    }
}
