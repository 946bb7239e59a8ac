namespace Models
{
    /// <summary>
    /// One alert policy table entry; AlertPolicyString is text stored separately and is not built
    /// from the Policy byte.
    /// </summary>
    public class AlertPolicy
    {
        private byte _entryNum;
        private byte _policyNum;
        private bool _enableFlag;
        private byte _policy;
        private byte _channel;
        private byte _destSel;
        /// <summary>
        /// Separate from EnableFlag; the two bools are stored independently.
        /// </summary>
        private bool _alertEnableEventspecific;
        private byte _alertStrKey;
        private string _alertPolicyString;

        public byte EntryNum
        {
            set { _entryNum = value; }
            get { return _entryNum; }
        }

        public byte PolicyNum
        {
            set { _policyNum = value; }
            get { return _policyNum; }
        }

        public bool EnableFlag
        {
            set { _enableFlag = value; }
            get { return _enableFlag; }
        }

        public bool AlertEnableEventspecific
        {
            set { _alertEnableEventspecific = value; }
            get { return _alertEnableEventspecific; }
        }

        public byte Policy
        {
            set { _policy = value; }
            get { return _policy; }
        }

        public string AlertPolicyString
        {
            set { _alertPolicyString = value; }
            get { return _alertPolicyString; }
        }

        public byte Channel
        {
            set { _channel = value; }
            get { return _channel; }
        }

        /// <summary>
        /// Refers to a destination by selector; it is expected to match a
        /// LANDestinationInfo.DestSelector, though nothing here enforces that.
        /// </summary>
        public byte DestSel
        {
            set { _destSel = value; }
            get { return _destSel; }
        }

        public byte AlertStrKey
        {
            set { _alertStrKey = value; }
            get { return _alertStrKey; }
        }


    }


}
