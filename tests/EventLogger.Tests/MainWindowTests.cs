using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using EventLogger.DBHelper;
using IPMICore.Tests;
using Xunit;

namespace EventLogger.Tests
{
    /// <summary>
    /// Runs MainWindow's own Window_Loaded and timer ticks against the BMC stand-in, whose event log
    /// holds two entries (stubs/ipmi_sim/cmds.emu), with SQLite files made from the schema.
    /// </summary>
    public class MainWindowTests : IClassFixture<BmcFixture>, IDisposable
    {
        /// <summary>
        /// A new instance, with fresh database files and a freshly loaded MainWindow, is made per
        /// test; only the BMC fixture is shared across the class.
        /// </summary>
        public MainWindowTests(BmcFixture bmc)
        {
            // DBConfig is set before the window loads, so everything the window does goes to these
            // files.
            DBConfig.ipmiFile = DBFunctionsTests.CreateDatabase("ipmi.sql");
            DBConfig.EventLogsFile = DBFunctionsTests.CreateDatabase("EventLogs.sql");
            // Window_Loaded is private, so it is invoked through reflection. Its timer Start makes
            // that timer DispatcherTimer.Last.
            typeof(MainWindow).GetMethod("Window_Loaded", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new MainWindow(), new object[] { null, new RoutedEventArgs() });
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(DBConfig.ipmiFile);
            File.Delete(DBConfig.EventLogsFile);
        }

        /// <summary>
        /// Parameters keep the address and credentials out of the SQL text.
        /// </summary>
        private static void AddDevice(string address, string user, string password)
        {
            using (SQLiteConnection con = new SQLiteConnection(DBConfig.IPMIDataSource))
            using (SQLiteCommand cmd = new SQLiteCommand(
                "INSERT INTO DeviceList (IPAddress, GroupID, Name, Description, UserName, Password, LastSignInTime, IsLoggedIn) " +
                "VALUES (@address, 1, 'bmc', '', @user, @password, '2024-01-01 00:00:00', 0)", con))
            {
                cmd.Parameters.AddWithValue("@address", address);
                cmd.Parameters.AddWithValue("@user", user);
                cmd.Parameters.AddWithValue("@password", password);
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static long Count(string sql)
        {
            using (SQLiteConnection con = new SQLiteConnection(DBConfig.EventLogDataSource))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                con.Open();
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void EachTickStoresTheNewEntriesOnceAndADeviceThatFailsSkipsNoOther()
        {
            // IPAddress.Parse throws on a host name, so this device fails on every tick.
            AddDevice("bmc-1", "admin", "admin");
            AddDevice(BmcFixture.Address, "admin", "admin");

            // Fire runs one tick synchronously, so the counts can be checked right after it.
            DispatcherTimer.Last.Fire();
            Assert.Equal(2, Count("SELECT count(*) FROM EventLog"));
            // Count returns the first row's value. Here that is TotalRecords, which matches the
            // two entries in cmds.emu.
            Assert.Equal(2, Count("SELECT TotalRecords FROM SELInfo"));

            DispatcherTimer.Last.Fire();
            // The second tick must not store the same entries again.
            Assert.Equal(2, Count("SELECT count(*) FROM EventLog"));
        }

        [Fact]
        public void ADeviceIsReadWithItsOwnCredentials()
        {
            // With the wrong password this device cannot log in, even though admin/admin would
            // work, so nothing is stored.
            AddDevice(BmcFixture.Address, "admin", "wrong");

            DispatcherTimer.Last.Fire();
            Assert.Equal(0, Count("SELECT count(*) FROM EventLog"));
            Assert.Equal(0, Count("SELECT count(*) FROM SELInfo"));
        }

        [Fact]
        public void EntriesThatCouldNotBeStoredAreStoredOnTheNextTick()
        {
            AddDevice(BmcFixture.Address, "admin", "admin");
            // With EventLog renamed, the inserts of the first tick fail.
            DBFunctionsTests.Execute(DBConfig.EventLogDataSource, "ALTER TABLE EventLog RENAME TO Aside");

            DispatcherTimer.Last.Fire();
            DBFunctionsTests.Execute(DBConfig.EventLogDataSource, "ALTER TABLE Aside RENAME TO EventLog");
            // The table is back before the next tick, and the entries that failed must be tried
            // again, not counted as stored.
            Assert.Equal(0, Count("SELECT count(*) FROM EventLog"));

            DispatcherTimer.Last.Fire();
            Assert.Equal(2, Count("SELECT count(*) FROM EventLog"));
            Assert.Equal(2, Count("SELECT TotalRecords FROM SELInfo"));
        }
    }
}
