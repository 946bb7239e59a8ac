using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace IPMICore.Tests
{
    // The stand-in (stubs/ipmi_sim/cmds.emu) holds two SEL entries: a threshold event of
    // temperature sensor 2 and a sensor-specific event of power supply sensor 5.
    public class EventLogFruTests : IClassFixture<BmcFixture>
    {
        private readonly BmcFixture _bmc;

        public EventLogFruTests(BmcFixture bmc)
        {
            _bmc = bmc;
        }

        // 002_EventLogger reads the dates back with Convert.ToDateTime in the current culture.
        private static void ConvertsUnderEnUsAndDeDe(string date)
        {
            // The culture is restored in finally, so a failed assert does not leave later tests
            // running under de-DE.
            CultureInfo saved = CultureInfo.CurrentCulture;
            try
            {
                // The string must parse under both cultures. The expected day and month are both
                // 1, so the check is on parsing, not on their order.
                foreach (string name in new[] { "en-US", "de-DE" })
                {
                    CultureInfo.CurrentCulture = new CultureInfo(name);
                    Assert.Equal(new DateTime(1970, 1, 1), Convert.ToDateTime(date).Date);
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void EventLogInfoGivesTheEntryCountAndAReadableAdditionTime()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            global::Models.EventLogInfo info = session.GetEventLogInfo();
            // TotalEntries and FreeSpace come back as strings.
            Assert.Equal(2, Convert.ToInt32(info.TotalEntries));
            Assert.True(Convert.ToInt32(info.FreeSpace) > 0);
            // ipmi_sim's clock counts from 0, so its times fall on 1970-01-01.
            ConvertsUnderEnUsAndDeDe(info.REA);
            session.LogOut();
        }

        [Fact]
        public void GetEventsReturnsTheEntriesWithTheirSensorTypesAndDescriptions()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            // The entry order follows cmds.emu: the temperature event first, then the power supply
            // event.
            List<global::Models.EventLog> events = session.GetEvents(0, 2, 2);
            Assert.Equal(2, events.Count);
            Assert.Equal("Temperature", events[0].SensorType);
            Assert.Equal("2", events[0].Sensor);
            // Event type texts use underscores where a space would be.
            Assert.Equal("Assertion: Upper_Critical_-_going_high", events[0].EventType);
            ConvertsUnderEnUsAndDeDe(events[0].TimeStamp);
            Assert.Equal("Power_Supply", events[1].SensorType);
            Assert.Equal("5", events[1].Sensor);
            Assert.Equal("Assertion: Power_Supply, Event = Power_Supply_Failure_detected", events[1].EventType);

            // Starting at 1 instead of 0 must give only the second entry, with the same EventID.
            global::Models.EventLog second = Assert.Single(session.GetEvents(1, 2, 2));
            Assert.Equal(events[1].EventID, second.EventID);
            session.LogOut();
        }

        [Fact]
        public void GetFRUInfoGivesTheBoardProductAndChassisFields()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            global::Models.FRUInfo fru = session.GetFRUInfo();
            // These field values come from the FRU data in cmds.emu.
            Assert.Equal(new[] { "BoardCo", "Board X1", "BSN0001", "BPN-2000" },
                new[] { fru.BoardManufacturer, fru.BoardName, fru.BoardSerial, fru.BoardPartNumber });
            Assert.Equal(new[] { "ProdCo", "Server 100", "ASV-100", "1.0", "PSN0001" },
                new[] { fru.ProductManufacturer, fru.ProductName, fru.ProductModelNumber, fru.ProductVersion, fru.ProductSerial });
            // Chassis type 0x17, rack mount.
            Assert.Equal(new[] { "23", "CHS-1000", "CSN0001" },
                new[] { fru.ChassisType, fru.ChassisPartNumber, fru.ChassisSerial });
            session.LogOut();
        }
    }

    // Its own class, so its fresh stand-in is the only one emptied.
    public class EventLogClearTests : IClassFixture<BmcFixture>
    {
        private readonly BmcFixture _bmc;

        public EventLogClearTests(BmcFixture bmc)
        {
            _bmc = bmc;
        }

        [Fact]
        public void ClearAllEventLogsEmptiesTheLog()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            // Clearing is checked twice, once through the entry count and once through the entry
            // list.
            Assert.True(session.ClearAllEventLogs());
            Assert.Equal("0", session.GetEventLogInfo().TotalEntries);
            Assert.Empty(session.GetEvents(0, 2, 2));
            session.LogOut();
        }
    }
}
