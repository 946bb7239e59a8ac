using System;
using System.Data.SQLite;
using System.IO;
using EventLogger.DBHelper;
using EventLogger.Model;
using Xunit;

namespace EventLogger.Tests
{
    // DBConfig is static, so the tests in this class share it and must not run in parallel
    // with other tests that use it (xunit runs the tests of one class one after another).
    public class DBFunctionsTests : IDisposable
    {
        /// <summary>
        /// xunit builds a new instance for each test, so every test gets its own empty database
        /// files. The paths go into the static DBConfig that DBFunctions reads.
        /// </summary>
        public DBFunctionsTests()
        {
            DBConfig.ipmiFile = CreateDatabase("ipmi.sql");
            DBConfig.EventLogsFile = CreateDatabase("EventLogs.sql");
        }

        public void Dispose()
        {
            // Clearing the pools first means no pooled connection still holds a file open when
            // File.Delete runs.
            SQLiteConnection.ClearAllPools();
            File.Delete(DBConfig.ipmiFile);
            File.Delete(DBConfig.EventLogsFile);
        }

        internal static string CreateDatabase(string schemaFile)
        {
            // GetTempFileName creates an empty file, and SQLite accepts an empty file as a new
            // database, so the schema script can run on it directly.
            string file = Path.GetTempFileName();
            // The schema scripts are read from a schema folder beside the test binaries, so they
            // must be copied to the output directory.
            string sql = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema", schemaFile));
            Execute("data source=" + file, sql);
            return file;
        }

        internal static void Execute(string dataSource, string sql)
        {
            using (SQLiteConnection con = new SQLiteConnection(dataSource))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void GetAllDevicesReturnsTheInsertedDevices()
        {
            // The rows go in through plain SQL, so only the read path of DBFunctions is under
            // test.
            Execute(DBConfig.IPMIDataSource,
                "INSERT INTO DeviceList (IPAddress, GroupID, Name, Description, UserName, Password, LastSignInTime, IsLoggedIn) VALUES " +
                "('10.0.0.1', 3, 'bmc1', 'rack 1', 'admin', 'secret', '2024-01-31 13:45:00', 1), " +
                "('10.0.0.2', 4, 'bmc2', 'rack 2', 'root', 'pw', '2024-02-01 08:00:00', 0)");

            var devices = DBFunctions.GetAllDevices();

            Assert.NotNull(devices);
            Assert.Equal(2, devices.Count);
            // This compares by index, so it relies on the devices coming back in the order they
            // were inserted.
            Device first = devices[0];
            Assert.Equal("10.0.0.1", first.IPAddress);
            Assert.Equal(3, first.GroupID);
            Assert.Equal("bmc1", first.Name);
            Assert.Equal("rack 1", first.Description);
            Assert.Equal("admin", first.UserName);
            Assert.Equal("secret", first.Password);
            // LastSignInTime is stored as text and must parse back to the same DateTime, down to
            // the second.
            Assert.Equal(new DateTime(2024, 1, 31, 13, 45, 0), first.LastSignInTime);
            // The stored 1 and 0 must map to true and false.
            Assert.True(first.IsLoggedIn);
            Assert.False(devices[1].IsLoggedIn);
        }

        [Fact]
        public void GetSELInfoReturnsNullForAnUnknownAddress()
        {
            // A row must exist, so that the null for the other address comes from the lookup and
            // not from an empty table.
            Assert.True(DBFunctions.InsertSELInfo(new SELInfo { IPAddress = "10.0.0.1", REA = DateTime.Now }));

            Assert.NotNull(DBFunctions.GetSELInfo("10.0.0.1"));
            Assert.Null(DBFunctions.GetSELInfo("10.0.0.9"));
        }

        [Fact]
        public void InsertThenUpdateSELInfoRoundTrips()
        {
            var inserted = new SELInfo { IPAddress = "10.0.0.1", TotalRecords = 12, REA = new DateTime(2024, 1, 31, 13, 45, 6, 789), FreeSpace = 500 };
            Assert.True(DBFunctions.InsertSELInfo(inserted));

            SELInfo stored = DBFunctions.GetSELInfo("10.0.0.1");
            Assert.Equal(12, stored.TotalRecords);
            // This REA carries 789 ms, so the check also covers keeping sub-second precision
            // through the store.
            Assert.Equal(inserted.REA, stored.REA);
            Assert.Equal(500, stored.FreeSpace);

            // The ID read back picks the row to update. FreeSpace 0 checks that a zero replaces
            // the earlier 500.
            var updated = new SELInfo { ID = stored.ID, IPAddress = "10.0.0.1", TotalRecords = 40, REA = new DateTime(2024, 3, 1, 0, 0, 1), FreeSpace = 0 };
            Assert.True(DBFunctions.UpdateSELInfo(updated));

            stored = DBFunctions.GetSELInfo("10.0.0.1");
            Assert.Equal(updated.ID, stored.ID);
            Assert.Equal(40, stored.TotalRecords);
            Assert.Equal(updated.REA, stored.REA);
            Assert.Equal(0, stored.FreeSpace);
        }

        [Fact]
        public void InsertEventLogsStoresARow()
        {
            var log = new EvtLog { IPAddress = "10.0.0.1", SensorType = 2, SensorName = "CPU Vcore", TimeStamp = new DateTime(2024, 1, 31, 13, 45, 6), Description = "Lower critical" };
            // LogTime is set inside InsertEventLogs. The second of slack covers a stored time that
            // has lost its fraction of a second.
            DateTime before = DateTime.Now.AddSeconds(-1);

            Assert.True(DBFunctions.InsertEventLogs(log));

            using (SQLiteConnection con = new SQLiteConnection(DBConfig.EventLogDataSource))
            using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM EventLog", con))
            {
                con.Open();
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal("10.0.0.1", dr["IPAddress"].ToString());
                    Assert.Equal(2, Convert.ToInt32(dr["SensorType"]));
                    Assert.Equal("CPU Vcore", dr["SensorName"].ToString());
                    Assert.Equal(log.TimeStamp, Convert.ToDateTime(dr["TimeStamp"].ToString()));
                    Assert.Equal("Lower critical", dr["Description"].ToString());
                    Assert.InRange(Convert.ToDateTime(dr["LogTime"].ToString()), before, DateTime.Now);
                    // Exactly one row must have been written.
                    Assert.False(dr.Read());
                }
            }
        }
    }
}
