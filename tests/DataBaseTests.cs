/*
 * Exercises the client database layer against a database kept in a temporary folder whose path is
 * passed through an environment variable. The constructor creates the folder and sets the
 * variable, and Dispose restores the earlier value and deletes the folder, so each test starts
 * with an empty database. Register writes rows directly with parameterized SQL, the way the client
 * register does, and the tests then read and write through DataBase. They cover client data, app
 * data per program, case officers and client locks.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using CoreDataBase;
using WinSkattInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data folder setting is shared by the whole process, so classes in this collection run
    /// one at a time; two tests pointing the variable at different folders would otherwise read
    /// each other's database.
    /// </summary>
    [CollectionDefinition("ClientDatabase", DisableParallelization = true)]
    public class ClientDatabaseCollection
    {
    }

    /// <summary>
    /// The client database layer over a SQLite file in a data folder named by the setting.
    /// </summary>
    [Collection("ClientDatabase")]
    public class DataBaseTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test instance its own folder, so no files pass from one
        /// test to another.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "klientdb_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor changes the variable, so Dispose can put back whatever the
        /// process had, including null.
        /// </summary>
        private readonly string oldSetting = Environment.GetEnvironmentVariable(DataBase.DataFolderVariable);

        public DataBaseTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable(DataBase.DataFolderVariable, dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DataBase.DataFolderVariable, oldSetting);
            // Recursive delete, because the database file is created inside the folder while the
            // test runs.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>
        /// What the client register does: it adds clients and takes locks.
        /// </summary>
        private static void Register(string sql, params string[] values)
        {
            // Uses the same connection factory and database type as DataBase, so the rows land
            // where the tested methods read.
            using (DbConnection connection = DataBase.GetGenericConnection(DataBase.GetDataBaseType()))
            {
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                    {
                        DbParameter parameter = command.CreateParameter();
                        // Names follow each value's position, so the SQL text refers to the first
                        // value as $v0, the second as $v1 and so on.
                        parameter.ParameterName = "$v" + i;
                        parameter.Value = values[i];
                        command.Parameters.Add(parameter);
                    }
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void WithoutDataFolderThereIsNoDatabase()
        {
            // With no folder set, the type is None and neither a connection nor an app data row is
            // given; a folder that does not exist also yields no connection.
            Environment.SetEnvironmentVariable(DataBase.DataFolderVariable, null);
            Assert.Equal(DataBaseType.None, DataBase.GetDataBaseType());
            Assert.Null(DataBase.GetGenericConnection(DataBase.GetDataBaseType()));
            Assert.Null(DataBase.GetAppData("556677-8899", "winskatt"));

            Environment.SetEnvironmentVariable(DataBase.DataFolderVariable, Path.Combine(dir, "saknas"));
            Assert.Null(DataBase.GetGenericConnection(DataBase.GetDataBaseType()));
        }

        [Fact]
        public void SavingAReturnWritesClientDataAppDataAndCaseOfficer()
        {
            Assert.NotNull(DataBase.GetGenericConnection(DataBase.GetDataBaseType()));
            Assert.Null(DataBase.GetBasInfo("556677-8899"));
            // Only four columns are set here; City is filled in later through SetBasInfo.
            Register("INSERT INTO BasInfo (PersonalNo, Name, Civilstand, ExtraText1) VALUES ($v0, $v1, $v2, $v3)", "556677-8899", "Bolaget AB", "G", "0");

            DataRow basInfo = DataBase.GetBasInfo("556677-8899");
            Assert.Equal("Bolaget AB", basInfo["Name"]);
            // The apostrophes check that quoted text is stored and read back unchanged.
            basInfo["Name"] = "Bolaget 'Nya' AB";
            basInfo["City"] = "Göteborg";
            // Assigns the column its own value; the check after saving shows that "G" survives the
            // write.
            basInfo["Civilstand"] = basInfo["Civilstand"];
            Assert.True(DataBase.SetBasInfo(basInfo));
            DataRow stored = DataBase.GetBasInfo("556677-8899");
            Assert.Equal("Bolaget 'Nya' AB", stored["Name"]);
            Assert.Equal("Göteborg", stored["City"]);
            Assert.Equal("G", stored["Civilstand"]);

            // GetAppData gives a row even when none is stored (empty Status), so AppDataExist is
            // what tells an unsaved client from a saved one.
            Assert.False(DataBase.AppDataExist("556677-8899", "winskatt"));
            DataRow appData = DataBase.GetAppData("556677-8899", "winskatt");
            Assert.Equal("", appData["Status"].ToString());
            appData["Rakenskapsar"] = "20130101-20131231";
            // The enum comes back as its name and the bool as "True", as the reads after saving
            // show, so these columns hold text.
            appData["Anstand"] = WinSkattAppData.AnstandStatus.ENLIGTPLAN;
            appData["SRULamnad"] = true;
            appData["Status"] = "0";
            DataBase.SetAppData(appData);
            Assert.True(DataBase.AppDataExist("556677-8899", "winskatt"));
            Assert.False(DataBase.AppDataExist("556677-8899", "annat"));
            DataRow readBack = DataBase.GetAppData("556677-8899", "winskatt");
            Assert.Equal("20130101-20131231", readBack["Rakenskapsar"]);
            Assert.Equal("ENLIGTPLAN", readBack["Anstand"]);
            Assert.Equal("True", readBack["SRULamnad"]);

            // A second save for the same client and program overwrites the row; reading back gives
            // the new status.
            readBack["Status"] = "8";
            DataBase.SetAppData(readBack);
            Assert.Equal("8", DataBase.GetAppData("556677-8899", "winskatt")["Status"]);

            // An unknown code gives a row with an empty first column; it is filled in and saved
            // with false, then once stored changed and saved with true.
            DataRow officer = DataBase.GetHandlaggare("AB");
            Assert.Equal("", officer.ItemArray[0].ToString());
            officer[0] = "AB";
            officer[1] = "Anna Berg";
            officer[2] = "";
            officer[3] = "";
            Assert.True(DataBase.AddOrUpdateHandlaggare(officer, false));
            officer = DataBase.GetHandlaggare("AB");
            Assert.Equal("AB", officer.ItemArray[0].ToString());
            officer[1] = "Anna Berg-Ek";
            Assert.True(DataBase.AddOrUpdateHandlaggare(officer, true));
            // Saving the unfilled row for "AA" still adds an entry, since the list then holds two
            // rows with "AB" second.
            DataBase.AddOrUpdateHandlaggare(DataBase.GetHandlaggare("AA"), false);

            DataTable list = DataBase.GetHandlaggareList();
            Assert.Equal(2, list.Rows.Count);
            Assert.Equal("AB", list.Rows[1].ItemArray[0]);
            Assert.Equal("Anna Berg-Ek", list.Rows[1][1]);
        }

        [Fact]
        public void ClientLockedByAnotherProgramIsNotWritten()
        {
            Register("INSERT INTO BasInfo (PersonalNo, Name) VALUES ($v0, $v1)", "196001011234", "Per Persson");
            // A client with no lock row is unlocked whichever flag is passed.
            Assert.False(DataBase.IsClientLocked("196001011234", true));

            // A lock by "winskatt" counts only when the flag is false; once "blklient" also holds
            // one, the client counts as locked with true, and SetBasInfo returns false and leaves
            // the stored name unchanged.
            Register("INSERT INTO ClientLock (PersonalNo, ProgramName, LockedBy) VALUES ($v0, $v1, $v2)", "196001011234", "winskatt", "kalle");
            Assert.False(DataBase.IsClientLocked("196001011234", true));
            Assert.True(DataBase.IsClientLocked("196001011234", false));

            Register("INSERT INTO ClientLock (PersonalNo, ProgramName, LockedBy) VALUES ($v0, $v1, $v2)", "196001011234", "blklient", "lisa");
            Assert.True(DataBase.IsClientLocked("196001011234", true));
            DataRow basInfo = DataBase.GetBasInfo("196001011234");
            basInfo["Name"] = "Ändrad";
            Assert.False(DataBase.SetBasInfo(basInfo));
            Assert.Equal("Per Persson", DataBase.GetBasInfo("196001011234")["Name"]);
            // Locks apply per personal number; a different client stays unlocked.
            Assert.False(DataBase.IsClientLocked("556677-8899", true));
        }
    }
}
