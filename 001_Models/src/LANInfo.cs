namespace Models
{
    /// <summary>
    /// LAN settings, mostly text; addresses are not validated and ports are strings, so a caller
    /// must parse them before use.
    /// </summary>
    public class LANInfo
    {
        private string _ipAddress;
        private string _mac;
        private string _netmask;
        private string _gateway;
        private string _gatewayMac;
        /// <summary>
        /// IPSelection and AuthenticationType are int codes with no mapping here; callers decide
        /// what each number means.
        /// </summary>
        private int _ipSelection;
        private int _authenticationType;
        private string _primaryRMCPPort;
        private string _secodaryRMCPPort;




        public string IPAddress
        {
            set { _ipAddress = value; }
            get { return _ipAddress; }
        }

        public string MAC
        {
            set { _mac = value; }
            get { return _mac; }
        }

        public string Netmask
        {
            set { _netmask = value; }
            get { return _netmask; }
        }

        public string Gateway
        {
            set { _gateway = value; }
            get { return _gateway; }
        }

        public string GatewayMac
        {
            set { _gatewayMac = value; }
            get { return _gatewayMac; }
        }

        public int IPSelection
        {
            set { _ipSelection = value; }
            get { return _ipSelection; }
        }

        public int AuthenticationType
        {
            set { _authenticationType = value; }
            get { return _authenticationType; }
        }

        public string PrimaryRMCPPort
        {
            set { _primaryRMCPPort = value; }
            get { return _primaryRMCPPort; }
        }

        /// <summary>
        /// The property name is misspelled; because it is public, renaming it breaks every caller
        /// and binding that uses it.
        /// </summary>
        public string SecodaryRMCPPort
        {
            set { _secodaryRMCPPort = value; }
            get { return _secodaryRMCPPort; }
        }
    }


}
