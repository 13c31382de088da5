/*
 * Builds and stores per-file metadata for saved declaration files. The reader either opens a saved
 * file through FileSerializer and takes fields from its BasInfo and WinSkattAppData sections, or
 * parses one line of text that was earlier serialized with '¤' separators. Both paths produce a
 * deklarationFileMetadata holding eleven strings. GetMetadataString joins these strings back in
 * the same order that ParseMetadata reads them, and GetInfo returns them as a list without the
 * file name. ColumnCount ties the two paths together: a line is accepted only when it has exactly
 * that many fields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CoreFileSerializer;
using CoreCommonTypes;
using CoreInfo;


namespace WinSkattMainClass
{
    public partial class WinSkattMain
    {
        public class deklarationFileMetaDataReader : CoreSharedResources.IFileMetaDataReader
        {
            public string MetadataFileName()
            {
                // The returned name starts with a backslash, so it can be appended directly to a
                // folder path.
                return "\\metadata_sk3.txt";
            }

            /// <summary>
            /// Returns null when the file does not exist; otherwise the deserialized save list must
            /// hold BasInfo data at index 0 and WinSkattAppData data at index 2, while index 1 is
            /// not read here.
            /// </summary>
            public CoreSharedResources.IFileMetadata CreateMetadataFromFile(string fileName)
            {
                CoreSharedResources.IFileMetadata metadata = null;
                if (File.Exists(fileName))
                {
                    List<object> saveList = FileSerializer.Deserialize(fileName, false, false);
                    BasInfo basInfo = new BasInfo();
                    basInfo.FromSaveList(saveList[0] as List<object>);
                    WinSkattInfo.WinSkattAppData winSkattAppData = new WinSkattInfo.WinSkattAppData();
                    winSkattAppData.FromSaveList(saveList[2] as List<object>);

                    string programversion = basInfo.ProgramVersion;
                    string orgnr = basInfo.PersonNo;
                    string foretag = basInfo.Name;
                    string kundnr = basInfo.CustomNo;
                    string status = winSkattAppData.Status;
                    // The change date comes from the file system's last write time, formatted with
                    // the current culture's short date pattern, not from data inside the file.
                    string ändrad = File.GetLastWriteTime(fileName).ToShortDateString();
                    // Booleans are stored as the strings "1" and "0", so every metadata field is
                    // text.
                    string lämnasViaSRU = winSkattAppData.LamnasViaSRU ? "1" : "0";
                    string exporterad = Date.DateWithHyphen(winSkattAppData.DatumSRULamnad);
                    string containsFormForExportSRU = winSkattAppData.ContainsFormForExportSRU ? "1" : "0";
                    // The period is derived from the income year and the PersonNo value through
                    // WinSkattMain.GetPeriod; orgnr holds that same PersonNo.
                    string period = WinSkattMain.GetPeriod(winSkattAppData.RakenAr, basInfo.PersonNo, true);
                    // Argument order must match the constructor and the token order used by
                    // ParseMetadata and GetMetadataString.
                    metadata = new deklarationFileMetadata(fileName, programversion, orgnr, foretag, kundnr, status, ändrad, lämnasViaSRU, exporterad,
                        containsFormForExportSRU, period);
                }
                return metadata;
            }

            /// <summary>
            /// Takes one serialized line; if splitting on '¤' does not give exactly ColumnCount()
            /// tokens, for example because a field is missing or a value itself contains '¤', null
            /// is returned rather than a partly filled object.
            /// </summary>
            public CoreSharedResources.IFileMetadata ParseMetadata(string rawData)
            {
                CoreSharedResources.IFileMetadata metadata = null;
                string[] tokens = rawData.Split('¤');
                if (tokens.Length == ColumnCount())
                {
                    // Token indexes 0 to 10 follow the join order in GetMetadataString.
                    string fileName = tokens[0];
                    string programversion = tokens[1];
                    string orgnr = tokens[2];
                    string foretag = tokens[3];
                    string kundnr = tokens[4];
                    string status = tokens[5];
                    string ändrad = tokens[6];
                    string lämnasViaSRU = tokens[7];
                    string exporterad  = tokens[8];
                    string containsFormForExportSRU = tokens[9];
                    string period = tokens[10];
                    metadata = new deklarationFileMetadata(fileName, programversion, orgnr, foretag, kundnr, status, ändrad, lämnasViaSRU,
                                        exporterad, containsFormForExportSRU, period);
                }
                return metadata;
            }

            public int ColumnCount()
            {
                // Counts all eleven joined fields, including the file name; adding or removing a
                // field means changing this value, ParseMetadata, GetMetadataString and the
                // constructor together.
                return 11;
            }
        }

        /// <summary>
        /// All fields are set once in the constructor and only FileName is public, so other code
        /// reads the remaining values through GetMetadataString or GetInfo.
        /// </summary>
        public class deklarationFileMetadata : CoreSharedResources.IFileMetadata
        {
            private string _fileName;
            private string _programversion;
            private string _orgnr;
            private string _foretag;
            private string _kundnr;
            private string _status;
            private string _ändrad;
            private string _lämnasViaSRU;
            private string _exporterad;
            private string _containsFormForExportSRU;
            private string _period;


            public string FileName
            {
                get
                {
                    return _fileName;
                }
            }

            private string Orgnr
            {
                get
                {
                    return _orgnr;
                }
            }

            private string Foretag
            {
                get
                {
                    return _foretag;
                }
            }

            private string Kundnr
            {
                get
                {
                    return _kundnr;
                }
            }

            private string Status
            {
                get
                {
                    return _status;
                }
            }

            private string Ändrad
            {
                get
                {
                    return _ändrad;
                }
            }

            private string LämnasViaSRU
            {
                get
                {
                    return _lämnasViaSRU;
                }
            }

            private string Exporterad
            {
                get
                {
                    return _exporterad;
                }
            }

            private string ContainsFormForExportSRU
            {
                get
                {
                    return _containsFormForExportSRU;
                }
            }

            private string Period
            {
                get
                {
                    return _period;
                }
            }



            public deklarationFileMetadata(string filename, string programversion, string orgnr, string foretag, string kundnr, string status, string ändrad, string lämnasViaSRU,
                                        string exporterad, string containsFormForExportSRU, string period)
            {
                _fileName = filename;
                _programversion = programversion;
                _orgnr = orgnr;
                _foretag = foretag;
                _kundnr = kundnr;
                _status = status;
                _ändrad = ändrad;
                _lämnasViaSRU = lämnasViaSRU;
                _exporterad = exporterad;
                _containsFormForExportSRU = containsFormForExportSRU;
                _period = period;
            }

            /// <summary>
            /// Serialisera filens data till metadata
            /// </summary>
            public string GetMetadataString()
            {
                string metadata = "";
                // Only entries with a non-empty file name are serialized; otherwise the result is
                // an empty string.
                if (_fileName.Length > 0)
                {
                    // Eleven fields joined by ten '¤' separators; a line built here splits back
                    // into exactly ColumnCount() tokens in ParseMetadata as long as no field
                    // contains '¤'.
                    metadata = _fileName + "¤" + _programversion + "¤" + _orgnr + "¤" + _foretag + "¤" + _kundnr + "¤" + _status + "¤" + _ändrad + "¤" + _lämnasViaSRU + "¤" + _exporterad + "¤" +
                        _containsFormForExportSRU + "¤" + _period;
                }
                return metadata;
            }

            /// <summary>
            /// Returns the ten values that follow the file name, in the same order as the
            /// serialized line, so index 0 here matches token 1 there.
            /// </summary>
            public List<object> GetInfo()
            {
                List<object> saveList = new List<object>();
                saveList.Add(_programversion);
                saveList.Add(_orgnr);
                saveList.Add(_foretag);
                saveList.Add(_kundnr);
                saveList.Add(_status);
                saveList.Add(_ändrad);
                saveList.Add(_lämnasViaSRU);
                saveList.Add(_exporterad);
                saveList.Add(_containsFormForExportSRU);
                saveList.Add(_period);
                return saveList;
            }
        }
    }
}
