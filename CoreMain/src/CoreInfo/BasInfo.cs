using System.Collections.Generic;
using System.Globalization;
using CoreCommonTypes;
using CoreFileSerializer;

namespace CoreInfo
{
    /// <summary>
    /// The client of a return: number, name, address and the like. Saved first in a return
    /// file, as "_name=value" lines between block signs.
    /// </summary>
    public class BasInfo
    {
        public string PersonNo { get; set; } = "";
        public string Name { get; set; } = "";
        public string COadress { get; set; } = "";
        public string StreetAdress { get; set; } = "";
        public string ZipCode { get; set; } = "";
        public string City { get; set; } = "";
        public string Country { get; set; } = "";
        public string TelephoneNo { get; set; } = "";
        public string TelephoneNoArb { get; set; } = "";
        public string CustomNo { get; set; } = "";
        /// <summary>
        /// The seat (säte) of a company.
        /// </summary>
        public string Sate { get; set; } = "";
        public string Signatory { get; set; } = "";
        /// <summary>
        /// The year of death, 0 for a living person.
        /// </summary>
        public double DodsAr { get; set; } = 0;
        public string Comments { get; set; } = "";
        /// <summary>
        /// The version of the program that wrote the return. Only files of this program carry it.
        /// </summary>
        public string ProgramVersion { get; set; } = "";
        /// <summary>
        /// 0: every 8 hours, 1: every day, 2: every second day. This and BackupFolderPath are the
        /// program's settings (from the registry and the settings guide), not the return's: every
        /// BasInfo shares them, so they stay when an opened return brings its own BasInfo.
        /// </summary>
        public int ScheduledBackupIntervalExtern { get { return scheduledBackupIntervalExtern; } set { scheduledBackupIntervalExtern = value; } }
        public string BackupFolderPath { get { return backupFolderPath; } set { backupFolderPath = value; } }
        private static int scheduledBackupIntervalExtern = 0;
        private static string backupFolderPath = "";

        /// <summary>
        /// The value saved under name in a save list ("name=value" lines), or null when the list
        /// has no such line. The value is returned as it stands in the list.
        /// </summary>
        public static string GetValueByName(string name, List<object> saveList)
        {
            if (saveList == null)
            {
                return null;
            }
            string prefix = name + "=";
            foreach (object item in saveList)
            {
                string line = item as string;
                if (line != null && line.StartsWith(prefix, System.StringComparison.Ordinal))
                {
                    return line.Substring(prefix.Length);
                }
            }
            return null;
        }

        public List<object> GetAsSaveList()
        {
            List<object> list = new List<object>();
            list.Add(FileSerializer.Constants.SIGN_START_BLOCK);
            // The first lines stand where the readers take them by index: the version (checked
            // on open and by the conversion), then number, name and customer number.
            list.Add(SaveLine("_programVersion", ProgramVersion));
            list.Add(SaveLine("_personNo", PersonNo));
            list.Add(SaveLine("_name", Name));
            list.Add(SaveLine("_customNo", CustomNo));
            list.Add(SaveLine("_coAdress", COadress));
            list.Add(SaveLine("_streetAdress", StreetAdress));
            list.Add(SaveLine("_zipCode", ZipCode));
            list.Add(SaveLine("_city", City));
            list.Add(SaveLine("_country", Country));
            list.Add(SaveLine("_telephoneNo", TelephoneNo));
            list.Add(SaveLine("_telephoneNoArb", TelephoneNoArb));
            list.Add(SaveLine("_sate", Sate));
            list.Add(SaveLine("_signatory", Signatory));
            list.Add(SaveLine("_dodsAr", DodsAr.ToString(CultureInfo.InvariantCulture)));
            list.Add(SaveLine("_comments", Comments));
            list.Add(FileSerializer.Constants.SIGN_END_BLOCK);
            return list;
        }

        /// <summary>
        /// Takes the values found in the list; a value the list does not hold keeps what it has.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            PersonNo = LoadValue("_personNo", saveList, PersonNo);
            Name = LoadValue("_name", saveList, Name);
            COadress = LoadValue("_coAdress", saveList, COadress);
            StreetAdress = LoadValue("_streetAdress", saveList, StreetAdress);
            ZipCode = LoadValue("_zipCode", saveList, ZipCode);
            City = LoadValue("_city", saveList, City);
            Country = LoadValue("_country", saveList, Country);
            TelephoneNo = LoadValue("_telephoneNo", saveList, TelephoneNo);
            TelephoneNoArb = LoadValue("_telephoneNoArb", saveList, TelephoneNoArb);
            CustomNo = LoadValue("_customNo", saveList, CustomNo);
            Sate = LoadValue("_sate", saveList, Sate);
            Signatory = LoadValue("_signatory", saveList, Signatory);
            string dodsAr = GetValueByName("_dodsAr", saveList);
            if (dodsAr != null)
            {
                DodsAr = FormatString.StringToDouble(dodsAr);
            }
            Comments = LoadValue("_comments", saveList, Comments);
            ProgramVersion = LoadValue("_programVersion", saveList, ProgramVersion);
        }

        /// <summary>
        /// Clears the client's data. The program version stays, as it tells the file format and
        /// not the client.
        /// </summary>
        public void ResetBasInfo()
        {
            PersonNo = "";
            Name = "";
            COadress = "";
            StreetAdress = "";
            ZipCode = "";
            City = "";
            Country = "";
            TelephoneNo = "";
            TelephoneNoArb = "";
            CustomNo = "";
            Sate = "";
            Signatory = "";
            DodsAr = 0;
            Comments = "";
        }

        /// <summary>
        /// Sets one value read from an imported file, named by its tag ("BasInfo.Name" ...). The
        /// tag "AppData.ExternalId" marks a file written by this program and sets the program
        /// version. Unknown tags are ignored.
        /// </summary>
        public void SetBasInfoFromImport(string tag, string value)
        {
            switch (tag)
            {
                case "BasInfo.PersonNo": PersonNo = value; break;
                case "BasInfo.Name": Name = value; break;
                case "BasInfo.COadress": COadress = value; break;
                case "BasInfo.StreetAdress": StreetAdress = value; break;
                case "BasInfo.ZipCode": ZipCode = value; break;
                case "BasInfo.City": City = value; break;
                case "BasInfo.Country": Country = value; break;
                case "BasInfo.TelephoneNo": TelephoneNo = value; break;
                case "BasInfo.TelephoneNoArb": TelephoneNoArb = value; break;
                case "BasInfo.CustomNo": CustomNo = value; break;
                case "BasInfo.Sate": Sate = value; break;
                case "BasInfo.Signatory": Signatory = value; break;
                case "BasInfo.DodsAr": DodsAr = FormatString.StringToDouble(value); break;
                case "BasInfo.Comments": Comments = value; break;
                case "BasInfo.ProgramVersion":
                case "AppData.ExternalId": ProgramVersion = value; break;
            }
        }

        /// <summary>
        /// One "name=value" line. A newline in the value is written as the serializer's newline
        /// sign and null as its null sign, so each value stays on one line.
        /// </summary>
        internal static string SaveLine(string name, string value)
        {
            if (value == null)
            {
                return name + "=" + FileSerializer.Constants.SIGN_NULL;
            }
            return name + "=" + value.Replace("\n", FileSerializer.Constants.SIGN_NEWLINE);
        }

        internal static string LoadValue(string name, List<object> saveList, string current)
        {
            string value = GetValueByName(name, saveList);
            if (value == null)
            {
                return current;
            }
            if (value == FileSerializer.Constants.SIGN_NULL)
            {
                return null;
            }
            return value.Replace(FileSerializer.Constants.SIGN_NEWLINE, "\n");
        }
    }
}
