using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IPMICore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IPMICore.Tests
{
    /// <summary>
    /// Starts the BMC stand-in (ipmi_sim with stubs/ipmi_sim) with a fresh state directory for one
    /// test class, and ends it, with the power process it started, when the class is done.
    /// </summary>
    public class BmcFixture : IDisposable
    {
        // The stand-in's address, from stubs/ipmi_sim/lan.conf.
        public const string Address = "127.0.0.1";
        private readonly Process _process;
        private readonly string _stateDir;

        public BmcFixture()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "ipmi_sim")))
                dir = Path.GetDirectoryName(dir);
            string config = Path.Combine(dir, "stubs", "ipmi_sim");
            _stateDir = Directory.CreateTempSubdirectory("ipmi_sim").FullName;
            _process = Process.Start(new ProcessStartInfo("ipmi_sim",
                $"-c {config}/lan.conf -f {config}/cmds.emu -s {_stateDir} -n")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            for (int i = 0; i < 50 && Login("admin", "admin") == null; i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// A logged-in session, or null when the login fails.
        /// </summary>
        public IPMISession Login(string user, string password)
        {
            IPMISession session = new IPMISession();
            session.Initilize(Address);
            if (session.Login(user, password))
                return session;
            return null;
        }

        public void Dispose()
        {
            _process.Kill(true);
            _process.WaitForExit();
            Directory.Delete(_stateDir, true);
        }
    }
}
