namespace Models
{
    /// <summary>
    /// Firmware and IPMI version text; both stay null until a caller assigns them.
    /// </summary>
    public class DeviceVerInfo
    {
        private string _firmwareVersion;
        private string _ipmiVersion;

        public string FirmwareVersion
        {
            set { _firmwareVersion = value; }
            get { return _firmwareVersion; }
        }

        public string IPMIVersion
        {
            set { _ipmiVersion = value; }
            get { return _ipmiVersion; }
        }
    }
}
