using System.Linq;
using Models;
using Xunit;

namespace IPMICore.Tests
{
    public class LanPefTests : IClassFixture<BmcFixture>
    {
        private readonly BmcFixture _bmc;

        public LanPefTests(BmcFixture bmc)
        {
            _bmc = bmc;
        }

        [Fact]
        public void GetLanInfoGivesBackWhatSetLanInfoWrote()
        {
            // This writes the LAN settings of its class's ipmi_sim; no other test in the class
            // reads them.
            IPMISession session = _bmc.Login("admin", "admin");
            LANInfo info = session.GetLanInfo();
            // ipmi_sim answers the RMCP port parameters with "not supported": left unset.
            Assert.Null(info.PrimaryRMCPPort);
            Assert.Null(info.SecodaryRMCPPort);
            info.IPSelection = 1;
            info.IPAddress = "192.0.2.10";
            info.Netmask = "255.255.255.0";
            info.Gateway = "198.51.100.1";
            info.MAC = "02-00-00-00-00-05";
            // Every field written is read back, so SetLanInfo has to send each of them.
            Assert.True(session.SetLanInfo(info));
            LANInfo read = session.GetLanInfo();
            Assert.Equal(1, read.IPSelection);
            Assert.Equal("192.0.2.10", read.IPAddress);
            Assert.Equal("255.255.255.0", read.Netmask);
            Assert.Equal("198.51.100.1", read.Gateway);
            Assert.Equal("02-00-00-00-00-05", read.MAC);
            session.LogOut();
        }

        [Fact]
        public void SetEventFilterIsReadBackByGetEventFilters()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            // ipmi_sim reports 16 filters but answers only 1 to 15; the 16th is left out.
            Assert.Equal("16", session.GetPEFInfo().NumEvtFilter);
            EventFilter filter = new EventFilter
            {
                FilterNum = 2, FilterCfg = true, FilterAction = 0x01, AlertPolicyNum = 0x03, EvtSeverity = 0x08,
                GenIdByte1 = 0x20, SensorType = 0x04, SensorNum = 0x05, EvtTrigger = 0x01,
                EvtData1OffsetMask = 0xff, EvtData3Compare2 = 0x7e
            };
            Assert.True(session.SetEventFilter(filter));
            var filters = session.GetEventFilters();
            // 15 is the 16 reported minus the unanswered 16th.
            Assert.Equal(15, filters.Count);
            // Single also checks that filter 2 is listed only once.
            EventFilter read = filters.Single(f => f.FilterNum == 2);
            Assert.True(read.FilterCfg);
            Assert.Equal(new byte[] { 0x01, 0x03, 0x08, 0x20, 0x04, 0x05, 0x01, 0xff, 0x7e },
                new[] { read.FilterAction, read.AlertPolicyNum, read.EvtSeverity, read.GenIdByte1, read.SensorType,
                    read.SensorNum, read.EvtTrigger, read.EvtData1OffsetMask, read.EvtData3Compare2 });
            // SensorTypeDes is derived from SensorType 0x04.
            Assert.Equal("Fan", read.SensorTypeDes);
            session.LogOut();
        }

        [Fact]
        public void SetAlertPolicyIsReadBackByGetAlertPolicy()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            AlertPolicy policy = new AlertPolicy
            {
                EntryNum = 3, PolicyNum = 1, EnableFlag = true, Policy = 2, Channel = 1, DestSel = 2,
                AlertEnableEventspecific = true, AlertStrKey = 5
            };
            Assert.True(session.SetAlertPolicy(policy));
            var policies = session.GetAlertPolicy();
            // The list holds one entry per policy the BMC reports.
            Assert.Equal(session.GetNumberOfAlertPolicies(), policies.Count);
            AlertPolicy read = policies.Single(p => p.EntryNum == 3);
            // Boxed values compare by type as well as value, so the expected numbers are cast to
            // byte; an int 1 would not equal a byte 1.
            Assert.Equal(new object[] { (byte)1, true, (byte)2, (byte)1, (byte)2, true, (byte)5 },
                new object[] { read.PolicyNum, read.EnableFlag, read.Policy, read.Channel, read.DestSel,
                    read.AlertEnableEventspecific, read.AlertStrKey });
            session.LogOut();
        }

        [Fact]
        public void LanDestinationsOfTheStandInAreNoneAndCannotBeSet()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            // ipmi_sim has no LAN destinations, so setting destination 1 must fail.
            Assert.Equal(0, session.GetNumberOfLANDestinations());
            Assert.Empty(session.GetLANDestinationInfo());
            LANDestinationInfo dest = new LANDestinationInfo
            {
                DestSelector = 1, ACK = 1, AckTimeOut = 3, RetryCount = 2, IP = "192.0.2.20", MAC = "02-00-00-00-00-14"
            };
            Assert.False(session.SetLANDestinationInfo(1, dest));
            session.LogOut();
        }
    }
}
