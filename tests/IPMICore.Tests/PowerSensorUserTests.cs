using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Models;
using Xunit;

namespace IPMICore.Tests
{
    public class PowerSensorUserTests : IClassFixture<BmcFixture>
    {
        private readonly BmcFixture _bmc;

        public PowerSensorUserTests(BmcFixture bmc)
        {
            _bmc = bmc;
        }

        // The stand-in starts and ends its power process a moment after the command.
        private static bool PowerBecomes(IPMISession session, bool on)
        {
            // This polls up to 50 × 100 ms = 5 s and returns false if the state never matches.
            for (int i = 0; i < 50; i++)
            {
                if (session.GetPowerInfo().PowerOnOff == on)
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void PowerFollowsPowerUpAndPowerDownAndPowerCycleIsAccepted()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            // The stand-in answers Get ACPI Power State with "invalid command".
            Assert.True(session.PowerUp());
            Assert.True(PowerBecomes(session, true));
            Assert.True(session.PowerDown());
            Assert.True(PowerBecomes(session, false));
            // The stand-in answers Cold Reset and Warm Reset with "invalid command".
            Assert.True(session.PowerCycle());
            session.LogOut();
        }

        [Fact]
        public void SensorRecordsListTheSensorsWithConvertedValues()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            List<SensorRecords> records = session.GetSensorRecords();
            // stubs/ipmi_sim/cmds.emu: raw 45 (M=1), 241 (0.05 V a count) and 18 (30 RPM a count).
            Assert.Equal(new[] { "CPU Temp", "12V", "FAN1" }, records.Select(r => r.SensorName));
            // 241 × 0.05 = 12.05, 18 × 30 = 540, and 45 × 1 = 45.
            Assert.Equal(new[] { "45", "12.05", "540" }, records.Select(r => r.valueString));
            // 12.25 is a raw 245 at 0.05 V a count, and 600 is a raw 20 at 30 RPM a count.
            Assert.Equal("12.25", records[1].UNC);
            Assert.Equal("600", records[2].LNC);
            session.LogOut();
        }

        [Fact]
        public void SensorReadingGivesTheValueAndTheThresholdCrossed()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            List<SensorRecords> records = session.GetSensorRecords();
            SensorReading fan = session.GetSensorReading(records.Find(r => r.SensorName == "FAN1"));
            Assert.Equal("540", fan.Value);
            // 540 RPM is below the lower non-critical 600, so the fan reports LNC and bad health.
            Assert.True(fan.LNC);
            Assert.Equal("Lower non-critical", fan.CurrentStatus);
            Assert.True(fan.badhealth);
            SensorReading temperature = session.GetSensorReading(records.Find(r => r.SensorName == "CPU Temp"));
            Assert.Equal("45", temperature.Value);
            // 45 lies within its thresholds, so the temperature reads Normal.
            Assert.Equal("Normal", temperature.CurrentStatus);
            session.LogOut();
        }

        [Fact]
        public void OperatorPrivilegeAndPasswordChangeAndTheUserIsDeleted()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            Assert.Equal("Administrator", session.GetUsers().Find(u => u.Username == "admin").Privilege);
            // Privilege 2 is shown as User; elsewhere in this file, 4 is shown as Administrator.
            Assert.True(session.UpdatePrivilege("operator", 2));
            Assert.Equal("User", session.GetUsers().Find(u => u.Username == "operator").Privilege);
            Assert.True(session.ChangePassword("operator", "changed"));
            // The former password must stop working once it is changed.
            Assert.Null(_bmc.Login("operator", "operator"));
            IPMISession operatorSession = _bmc.Login("operator", "changed");
            Assert.NotNull(operatorSession);
            operatorSession.LogOut();
            // DeleteUser returns 0 on success, 1 for the user of the calling session, and 2 for an
            // unknown name.
            Assert.Equal(0, session.DeleteUser("operator"));
            Assert.Null(_bmc.Login("operator", "changed"));
            session.LogOut();
        }

        [Fact]
        public void NewUserLogsInAndDeleteRefusesTheLoggedInAndUnknownUsers()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            Assert.Equal(1, session.DeleteUser("admin"));
            Assert.Equal(2, session.DeleteUser("nobody"));
            Assert.True(session.NewUser("newuser", "newpass", 4));
            Assert.True(session.NewUser("second", "secondpw", 2));
            List<User> users = session.GetUsers();
            User first = users.Find(u => u.Username == "newuser");
            User second = users.Find(u => u.Username == "second");
            // The two new users must get different IDs, both in the range 2 to 10.
            Assert.InRange(first.UserID, 2, 10);
            Assert.InRange(second.UserID, 2, 10);
            Assert.NotEqual(first.UserID, second.UserID);
            Assert.Equal("Administrator", first.Privilege);
            Assert.Equal("User", second.Privilege);
            // The new user must be able to log in with the password it was created with.
            IPMISession created = _bmc.Login("newuser", "newpass");
            Assert.NotNull(created);
            created.LogOut();
            Assert.Equal(0, session.DeleteUser("newuser"));
            Assert.DoesNotContain(session.GetUsers(), u => u.Username == "newuser");
            session.LogOut();
        }
    }
}
