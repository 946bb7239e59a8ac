using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace IPMICore.Tests
{
    public class DiscoverTests : IClassFixture<BmcFixture>
    {
        private readonly BmcFixture _bmc;

        public DiscoverTests(BmcFixture bmc)
        {
            _bmc = bmc;
        }

        [Fact]
        public void DiscoverFindsIPMI20OnTheStandIn()
        {
            IIPMIDiscover discover = new IPMIDiscover().GetIPMIInterface();
            // With both flags set, the higher version, 2.0, is reported.
            Assert.True(discover.RunDiscover(BmcFixture.Address, true, true));
            Assert.Equal("2.0", discover.GetIPMIVersion());
            Assert.Equal(GlobalDefine.IPMIV20Plus, discover.GetStatus());
        }

        [Fact]
        public void DiscoverReportsOnlyAVersionTheCallerAskedFor()
        {
            // ipmi_sim's channel takes both IPMI 1.5 and 2.0 connections.
            IIPMIDiscover discover = new IPMIDiscover();
            Assert.True(discover.RunDiscover(BmcFixture.Address, false, true));
            Assert.Equal("1.5", discover.GetIPMIVersion());
            Assert.Equal(GlobalDefine.IPMIV15, discover.GetStatus());
            // With both versions excluded, discovery fails even though the BMC answers. The status
            // from the previous call is not kept.
            Assert.False(discover.RunDiscover(BmcFixture.Address, false, false));
            Assert.Equal(GlobalDefine.IPMIVERSION_UNKNOWN, discover.GetStatus());
        }

        [Fact]
        public void DiscoverOfASilentAddressFailsWithinTheSocketTimeout()
        {
            IIPMIDiscover discover = new IPMIDiscover();
            Stopwatch watch = Stopwatch.StartNew();
            // Nothing answers at this address, so the call must give up within its socket timeout.
            // The one-second bound fails the test if that timeout grows.
            Assert.False(discover.RunDiscover("127.0.0.2", true, true));
            Assert.True(watch.ElapsedMilliseconds < 1000, watch.ElapsedMilliseconds + " ms");
            Assert.Equal(GlobalDefine.IPMIVERSION_UNKNOWN, discover.GetStatus());
        }

        [Fact]
        public void DiscoverFailsWhenTheBmcAnswersWithAnError()
        {
            // A BMC without IPMI 2.0 may refuse the extended-data request: App response, cmd 38h,
            // completion code CCh and no data.
            byte[] reply = { 6, 0, 0xFF, 7, 0, 0, 0, 0, 0, 0, 0, 0, 0, 8, 0x81, 0x1C, 0, 0x20, 0, 0x38, 0xCC, 0 };
            // A one-shot listener on RMCP port 623 answers the first request with the error reply.
            using (UdpClient bmc = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.3"), 623)))
            {
                // Receive runs on another task because RunDiscover blocks until it gets a reply or
                // gives up.
                Task.Run(() => { IPEndPoint from = null; bmc.Receive(ref from); bmc.Send(reply, reply.Length, from); });
                Assert.False(new IPMIDiscover().RunDiscover("127.0.0.3", true, true));
            }
        }
    }
}
