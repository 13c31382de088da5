using System;
using System.IO;

namespace CoreUtilities
{
    public static class FileUtilities
    {
        /// <summary>
        /// Deletes the file. A file that cannot be deleted now (in use, read-only, no access) is
        /// left in place and false is returned; the caller may try again later.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Counts the lines left in the reader, reading it to its end.
        /// </summary>
        public static int CountLines(StreamReader reader)
        {
            int count = 0;
            while (reader.ReadLine() != null)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// The program's own resource files under Resources\SRU and Resources\Textfiles\Conversions
        /// (and the SRU account templates) are stored encrypted. This build does not decode them
        /// and ships no plain copies, so opening one is refused.
        /// </summary>
        public static Stream DecryptFile(string path)
        {
            throw new NotSupportedException("The encrypted resource file '" + path + "' cannot be opened: this build does not decode the program's encrypted resources.");
        }
    }
}
