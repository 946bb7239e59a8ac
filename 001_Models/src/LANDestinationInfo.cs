namespace Models
{
    /// <summary>
    /// Holds one LAN alert destination entry; numeric codes sit beside display strings, and a
    /// setter never fills one from the other, so callers must keep them in step.
    /// </summary>
    public class LANDestinationInfo
    {
        private byte _destinationType;
        private byte _ack;
        private byte _ackTimeOut;
        private byte _retryCount;
        private string _ip;
        private string _mac;
        private byte _destSelector;
        /// <summary>
        /// Display text for DestinationType; it is not derived from the byte and may go stale if
        /// only one is set.
        /// </summary>
        private string _destinationTypeString;
        private string _ackString;

        public byte DestinationType
        {
            set { _destinationType = value; }
            get { return _destinationType; }
        }

        public string DestinationTypeString
        {
            set { _destinationTypeString = value; }
            get { return _destinationTypeString; }
        }

        /// <summary>
        /// Selector byte for this destination entry; AlertPolicy.DestSel holds a value of the same
        /// name on the policy side.
        /// </summary>
        public byte DestSelector
        {
            set { _destSelector = value; }
            get { return _destSelector; }
        }

        public byte ACK
        {
            set { _ack = value; }
            get { return _ack; }
        }

        public string ACKString
        {
            set { _ackString = value; }
            get { return _ackString; }
        }

        public byte AckTimeOut
        {
            set { _ackTimeOut = value; }
            get { return _ackTimeOut; }
        }

        public byte RetryCount
        {
            set { _retryCount = value; }
            get { return _retryCount; }
        }

        /// <summary>
        /// IP and MAC are kept as text exactly as given; no format is checked here.
        /// </summary>
        public string IP
        {
            set { _ip = value; }
            get { return _ip; }
        }

        public string MAC
        {
            set { _mac = value; }
            get { return _mac; }
        }

    }


}
