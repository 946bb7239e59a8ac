using Xunit;

namespace IPMICore.Tests
{
    public class SessionTests : IClassFixture<BmcFixture>
    {
        private readonly BmcFixture _bmc;

        public SessionTests(BmcFixture bmc)
        {
            _bmc = bmc;
        }

        [Fact]
        public void LoginGivesTheDeviceVersionOfTheStandIn()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            Assert.NotNull(session);
            global::Models.DeviceVerInfo info = session.GetDeviceVersionInfo();
            // mc_add in stubs/ipmi_sim/cmds.emu: firmware 9.08; ipmi_sim reports IPMI 2.0.
            Assert.Equal("9.08", info.FirmwareVersion);
            Assert.Equal("2.0", info.IPMIVersion);
            session.LogOut();
        }

        [Fact]
        public void LoginWithAWrongPasswordFails()
        {
            Assert.Null(_bmc.Login("admin", "wrong"));
            // An unknown user name fails the same way as a wrong password: Login returns null.
            Assert.Null(_bmc.Login("nobody", "admin"));
        }

        [Fact]
        public void SessionTimesOutOnlyAfterLogOut()
        {
            IPMISession session = _bmc.Login("admin", "admin");
            // IsSessionTimeOut is false while logged in and true once LogOut has ended the
            // session.
            Assert.False(session.IsSessionTimeOut());
            session.LogOut();
            Assert.True(session.IsSessionTimeOut());
        }
    }
}
