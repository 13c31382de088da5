using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;
using CoreUtilities;

namespace CoreDataBase
{
    /// <summary>
    /// The kinds of client database the access layer can open. None means that no database is
    /// set up, and every caller then skips the database.
    /// </summary>
    public enum DataBaseType
    {
        None,
        SQLite
    }

    /// <summary>
    /// Access to the client database that the program shares with the client register: client
    /// base data (BasInfo), each program's data about a client (AppData), the case officers
    /// (Handlaggare) and the locks other programs hold on a client. The database is a SQLite
    /// file in the data folder that the settings name; with no folder set there is no
    /// connection. The tables are created on first use.
    /// </summary>
    public static class DataBase
    {
        /// <summary>
        /// Registry key whose default value names the data folder of the client register.
        /// </summary>
        public const string DataFolderKey = "Software\\BL\\BL Klient\\BL Klient Besk 2013\\mappar\\data";

        /// <summary>
        /// Environment variable that names the data folder where the registry holds none.
        /// </summary>
        public const string DataFolderVariable = "BLKLIENT_DATA";

        public const string DataBaseFileName = "BLKlient.db";

        /// <summary>
        /// The program name under which a program writes its own rows and locks.
        /// </summary>
        public const string OwnProgramName = "winskatt";

        private static readonly string[] basInfoColumns = new string[]
        {
            "PersonalNo", "Name", "ExtraText1", "ExtraText2", "ExtraText3", "ExtraText4", "ExtraText5",
            "ExtraText6", "ExtraText7", "ExtraText8", "ExtraText9", "ExtraText10", "ExtraText11",
            "ExtraText12", "ExtraText13", "ExtraText14", "ExtraText15", "StreetAddress", "ZipCode",
            "City", "Country", "TelephoneNo", "TelephoneNoArb", "CustomNo", "Civilstand", "Sate",
            "Comments", "beskrivningavverksamhet", "branch", "speciellalagar", "ovrigviktiginfo",
            "foretagetsregdatum", "uppdragsavtalunderskrivet", "evreviderat", "infoomverksamhetenkommentar"
        };

        private static readonly string[] appDataColumns = new string[]
        {
            "PersonalNo", "ProgramName", "Rakenskapsar", "Handlaggare", "NoterasIWinKlient", "FilNamn",
            "MedlemISvenskaKyrkan", "EgenKommunalSkatt", "LfkKod", "Forsamling", "Kommun", "KommunSkatt",
            "BegravSkatt", "ForsamlSkatt", "Anstand", "AnstandsDatumEnligtPlan", "AnstandsDatumIndividuellt",
            "LamnasViaSRU", "SRULamnad", "Deklarationsombud", "DatumSRULamnad", "Status", "DatumPaborjad",
            "DatumFardig", "DatumHosKlient", "DatumUnderskriven", "DatumLamnadTillSKM", "MainForm", "Comments"
        };

        private static readonly string[] handlaggareColumns = new string[] { "Id", "Namn", "Telefon", "Mail" };

        private static readonly string[] lockColumns = new string[] { "PersonalNo", "ProgramName", "LockedBy", "LockedAt" };

        /// <summary>
        /// The folder of the client database: the registry setting first, then the environment
        /// variable. Empty when neither names a folder.
        /// </summary>
        public static string GetDataFolder()
        {
            string folder = null;
            try
            {
                ModifyRegistry reg = new ModifyRegistry();
                reg.SubKey = DataFolderKey;
                folder = reg.Read("");
            }
            catch (Exception)
            {
                // No registry on this system: the environment variable is the only setting.
                folder = null;
            }
            if (string.IsNullOrEmpty(folder))
            {
                folder = Environment.GetEnvironmentVariable(DataFolderVariable);
            }
            return folder ?? "";
        }

        /// <summary>
        /// SQLite when a data folder is set and exists, otherwise None.
        /// </summary>
        public static DataBaseType GetDataBaseType()
        {
            string folder = GetDataFolder();
            if (folder.Length != 0 && Directory.Exists(folder))
            {
                return DataBaseType.SQLite;
            }
            return DataBaseType.None;
        }

        /// <summary>
        /// A connection to the client database, or null when there is none of the given type or
        /// it cannot be opened. The connection is returned closed, with the tables in place.
        /// </summary>
        public static DbConnection GetGenericConnection(DataBaseType type)
        {
            if (type != DataBaseType.SQLite)
            {
                return null;
            }
            string folder = GetDataFolder();
            if (folder.Length == 0 || !Directory.Exists(folder))
            {
                return null;
            }
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = Path.Combine(folder, DataBaseFileName);
            builder.Pooling = false;
            SqliteConnection connection = new SqliteConnection(builder.ToString());
            try
            {
                connection.Open();
                CreateTables(connection);
                connection.Close();
            }
            catch (Exception)
            {
                connection.Dispose();
                return null;
            }
            return connection;
        }

        private static DbConnection OpenConnection()
        {
            DbConnection connection = GetGenericConnection(GetDataBaseType());
            if (connection != null)
            {
                connection.Open();
            }
            return connection;
        }

        private static void CreateTables(SqliteConnection connection)
        {
            Execute(connection, CreateTableSql("BasInfo", basInfoColumns, "PersonalNo"));
            Execute(connection, CreateTableSql("AppData", appDataColumns, "PersonalNo, ProgramName"));
            Execute(connection, CreateTableSql("Handlaggare", handlaggareColumns, "Id"));
            Execute(connection, CreateTableSql("ClientLock", lockColumns, "PersonalNo, ProgramName"));
        }

        private static string CreateTableSql(string table, string[] columns, string key)
        {
            return "CREATE TABLE IF NOT EXISTS " + table + " (" + string.Join(" TEXT, ", columns) + " TEXT, PRIMARY KEY (" + key + "))";
        }

        private static void Execute(DbConnection connection, string sql)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = ToDbValue(value);
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Every column is stored as text; null stays null.
        /// </summary>
        private static object ToDbValue(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }
            return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        private static DataTable CreateDataTable(string table, string[] columns)
        {
            DataTable dataTable = new DataTable(table);
            for (int i = 0; i < columns.Length; i++)
            {
                dataTable.Columns.Add(columns[i], typeof(string));
            }
            return dataTable;
        }

        /// <summary>
        /// Reads the rows of a query into a table with the given columns.
        /// </summary>
        private static DataTable Select(DbConnection connection, string table, string[] columns, string where, params object[] values)
        {
            DataTable dataTable = CreateDataTable(table, columns);
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT " + string.Join(", ", columns) + " FROM " + table + where;
                for (int i = 0; i < values.Length; i++)
                {
                    AddParameter(command, "$p" + i, values[i]);
                }
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataRow row = dataTable.NewRow();
                        for (int i = 0; i < columns.Length; i++)
                        {
                            row[i] = reader.IsDBNull(i) ? (object)DBNull.Value : reader.GetString(i);
                        }
                        dataTable.Rows.Add(row);
                    }
                }
            }
            dataTable.AcceptChanges();
            return dataTable;
        }

        /// <summary>
        /// Writes the row whole, as a new row or over the one with the same key.
        /// </summary>
        private static void Replace(DbConnection connection, string table, string[] columns, DataRow row)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                string[] names = new string[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                {
                    names[i] = "$p" + i;
                    AddParameter(command, names[i], row.Table.Columns.Contains(columns[i]) ? row[columns[i]] : null);
                }
                command.CommandText = "INSERT OR REPLACE INTO " + table + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", names) + ")";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The base data of a client, or null when the client is not in the register or there is
        /// no database.
        /// </summary>
        public static DataRow GetBasInfo(string personNo)
        {
            using (DbConnection connection = OpenConnection())
            {
                if (connection == null)
                {
                    return null;
                }
                DataTable table = Select(connection, "BasInfo", basInfoColumns, " WHERE PersonalNo = $p0", personNo);
                return table.Rows.Count == 0 ? null : table.Rows[0];
            }
        }

        /// <summary>
        /// Writes the base data of a client. False when there is no database, the client is
        /// locked by another program, or the row cannot be written.
        /// </summary>
        public static bool SetBasInfo(DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            string personNo = row["PersonalNo"].ToString();
            if (IsClientLocked(personNo, true))
            {
                return false;
            }
            try
            {
                using (DbConnection connection = OpenConnection())
                {
                    if (connection == null)
                    {
                        return false;
                    }
                    Replace(connection, "BasInfo", basInfoColumns, row);
                    row.AcceptChanges();
                    return true;
                }
            }
            catch (DbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the program has a row of its own for the client.
        /// </summary>
        public static bool AppDataExist(string personNo, string programName)
        {
            using (DbConnection connection = OpenConnection())
            {
                if (connection == null)
                {
                    return false;
                }
                return Select(connection, "AppData", appDataColumns, " WHERE PersonalNo = $p0 AND ProgramName = $p1", personNo, programName).Rows.Count != 0;
            }
        }

        /// <summary>
        /// The program's row for the client. When there is none yet a new row is handed out with
        /// the client and program filled in, and SetAppData adds it. Null when there is no
        /// database.
        /// </summary>
        public static DataRow GetAppData(string personNo, string programName)
        {
            using (DbConnection connection = OpenConnection())
            {
                if (connection == null)
                {
                    return null;
                }
                DataTable table = Select(connection, "AppData", appDataColumns, " WHERE PersonalNo = $p0 AND ProgramName = $p1", personNo, programName);
                if (table.Rows.Count != 0)
                {
                    return table.Rows[0];
                }
                DataRow row = table.NewRow();
                row["PersonalNo"] = personNo;
                row["ProgramName"] = programName;
                table.Rows.Add(row);
                return row;
            }
        }

        public static bool SetAppData(DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            try
            {
                using (DbConnection connection = OpenConnection())
                {
                    if (connection == null)
                    {
                        return false;
                    }
                    Replace(connection, "AppData", appDataColumns, row);
                    row.AcceptChanges();
                    return true;
                }
            }
            catch (DbException)
            {
                return false;
            }
        }

        /// <summary>
        /// All case officers, ordered by their id; the id is the first column. An empty table when
        /// there is no database.
        /// </summary>
        public static DataTable GetHandlaggareList()
        {
            using (DbConnection connection = OpenConnection())
            {
                if (connection == null)
                {
                    return CreateDataTable("Handlaggare", handlaggareColumns);
                }
                return Select(connection, "Handlaggare", handlaggareColumns, " ORDER BY Id");
            }
        }

        /// <summary>
        /// The case officer with the id: id, name, telephone and mail. When there is none a new,
        /// empty row is handed out, whose first column reads as "".
        /// </summary>
        public static DataRow GetHandlaggare(string id)
        {
            DataTable table = null;
            using (DbConnection connection = OpenConnection())
            {
                if (connection != null)
                {
                    table = Select(connection, "Handlaggare", handlaggareColumns, " WHERE Id = $p0", id);
                }
            }
            if (table == null)
            {
                table = CreateDataTable("Handlaggare", handlaggareColumns);
            }
            if (table.Rows.Count != 0)
            {
                return table.Rows[0];
            }
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Updates the case officer when exists is set, otherwise adds it.
        /// </summary>
        public static bool AddOrUpdateHandlaggare(DataRow row, bool exists)
        {
            try
            {
                using (DbConnection connection = OpenConnection())
                {
                    if (connection == null)
                    {
                        return false;
                    }
                    using (DbCommand command = connection.CreateCommand())
                    {
                        if (exists)
                        {
                            command.CommandText = "UPDATE Handlaggare SET Namn = $p1, Telefon = $p2, Mail = $p3 WHERE Id = $p0";
                        }
                        else
                        {
                            command.CommandText = "INSERT INTO Handlaggare (Id, Namn, Telefon, Mail) VALUES ($p0, $p1, $p2, $p3)";
                        }
                        for (int i = 0; i < handlaggareColumns.Length; i++)
                        {
                            AddParameter(command, "$p" + i, row[i]);
                        }
                        return command.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (DbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether a program holds a lock on the client. With onlyOtherPrograms the locks this
        /// program holds itself do not count.
        /// </summary>
        public static bool IsClientLocked(string personNo, bool onlyOtherPrograms)
        {
            using (DbConnection connection = OpenConnection())
            {
                if (connection == null)
                {
                    return false;
                }
                DataTable locks = Select(connection, "ClientLock", lockColumns, " WHERE PersonalNo = $p0", personNo);
                for (int i = 0; i < locks.Rows.Count; i++)
                {
                    if (!onlyOtherPrograms || locks.Rows[i]["ProgramName"].ToString() != OwnProgramName)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
