using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace CoreCommonTypes
{
    public static partial class Date
    {
        /// <summary>
        /// The town of a postcode, looked up in the postcode sheet (an Excel workbook whose first
        /// sheet holds the postcode in its first column and the town in its second). The postcode
        /// is compared without spaces. A postcode that is not listed, a missing workbook or a
        /// workbook that cannot be read gives "".
        /// </summary>
        public static string GetPostAdress(string postNr, string xlsPath)
        {
            if (string.IsNullOrEmpty(postNr) || !File.Exists(xlsPath))
            {
                return "";
            }
            string wanted = postNr.Replace(" ", "");
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + xlsPath + ";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1\"";
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    connection.Open();
                    DataTable sheets = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    if (sheets == null || sheets.Rows.Count == 0)
                    {
                        return "";
                    }
                    string sheet = sheets.Rows[0]["TABLE_NAME"].ToString();
                    using (OleDbCommand command = new OleDbCommand("SELECT * FROM [" + sheet.Replace("]", "]]") + "]", connection))
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (reader.FieldCount < 2)
                            {
                                continue;
                            }
                            string code = Convert.ToString(reader.GetValue(0)).Replace(" ", "");
                            if (code == wanted)
                            {
                                return Convert.ToString(reader.GetValue(1)).Trim();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return "";
            }
            return "";
        }
    }
}
