namespace Models
{
    /// <summary>
    /// One event filter entry; raw bytes sit beside description strings that the setters never
    /// derive, so updating a byte alone leaves its description stale.
    /// </summary>
    public class EventFilter
    {
        private byte _filterNum;
        private bool _filterCfg;
        private byte _filterAction;
        private byte _alertPolicyNum;
        private byte _evtSeverity;
        /// <summary>
        /// The two generator ID bytes and GeneratorID are separate stores; setting one side does
        /// not update the other.
        /// </summary>
        private byte _genIdByte1;
        private byte _genIdByte2;
        private byte _sensorType;
        private string _sensorTypeDes;
        private byte _sensorNum;
        private byte _evtTrigger;
        private byte _evtData1OffsetMask;
        private byte _evtData1AndMask;
        private byte _evtData1Compare1;
        private byte _evtData1Compare2;

        private byte _evtData2AndMask;
        private byte _evtData2Compare1;
        private byte _evtData2Compare2;

        private byte _evtData3AndMask;
        private byte _evtData3Compare1;
        private byte _evtData3Compare2;

        /// <summary>
        /// Power and alert action descriptions are held apart even though both relate to the single
        /// FilterAction byte.
        /// </summary>
        private string _filterActionpowerDes;
        private string _filterActionalertDes;
        private string _evtSeverityDes;
        private int _generatorID;

        public byte FilterNum
        {
            set { _filterNum = value; }
            get { return _filterNum; }
        }

        /// <summary>
        /// FilterCfg is a bool here even though other filter fields are kept as raw bytes.
        /// </summary>
        public bool FilterCfg
        {
            set { _filterCfg = value; }
            get { return _filterCfg; }
        }

        public byte FilterAction
        {
            set { _filterAction = value; }
            get { return _filterAction; }
        }

        public string FilterActionPowerDes
        {
            set { _filterActionpowerDes = value; }
            get { return _filterActionpowerDes; }
        }

        public string FilterActionalertDes
        {
            set { _filterActionalertDes = value; }
            get { return _filterActionalertDes; }
        }

        public byte AlertPolicyNum
        {
            set { _alertPolicyNum = value; }
            get { return _alertPolicyNum; }
        }

        public byte EvtSeverity
        {
            set { _evtSeverity = value; }
            get { return _evtSeverity; }
        }

        public string EvtSeverityDes
        {
            set { _evtSeverityDes = value; }
            get { return _evtSeverityDes; }
        }

        public byte GenIdByte1
        {
            set { _genIdByte1 = value; }
            get { return _genIdByte1; }
        }

        public byte GenIdByte2
        {
            set { _genIdByte2 = value; }
            get { return _genIdByte2; }
        }

        /// <summary>
        /// An int wide enough to hold both generator ID bytes combined, but nothing here performs
        /// that combination.
        /// </summary>
        public int GeneratorID
        {
            set { _generatorID = value; }
            get { return _generatorID; }
        }
        public byte SensorType
        {
            set { _sensorType = value; }
            get { return _sensorType; }
        }

        public string SensorTypeDes
        {
            set { _sensorTypeDes = value; }
            get { return _sensorTypeDes; }
        }

        public byte SensorNum
        {
            set { _sensorNum = value; }
            get { return _sensorNum; }
        }

        public byte EvtTrigger
        {
            set { _evtTrigger = value; }
            get { return _evtTrigger; }
        }

        /// <summary>
        /// Each event data byte has its own mask and two compare values; only data 1 has an offset
        /// mask.
        /// </summary>
        public byte EvtData1OffsetMask
        {
            set { _evtData1OffsetMask = value; }
            get { return _evtData1OffsetMask; }
        }

        public byte EvtData1AndMask
        {
            set { _evtData1AndMask = value; }
            get { return _evtData1AndMask; }
        }

        public byte EvtData1Compare1
        {
            set { _evtData1Compare1 = value; }
            get { return _evtData1Compare1; }
        }

        public byte EvtData1Compare2
        {
            set { _evtData1Compare2 = value; }
            get { return _evtData1Compare2; }
        }

        public byte EvtData2AndMask
        {
            set { _evtData2AndMask = value; }
            get { return _evtData2AndMask; }
        }

        public byte EvtData2Compare1
        {
            set { _evtData2Compare1 = value; }
            get { return _evtData2Compare1; }
        }

        public byte EvtData2Compare2
        {
            set { _evtData2Compare2 = value; }
            get { return _evtData2Compare2; }
        }

        public byte EvtData3AndMask
        {
            set { _evtData3AndMask = value; }
            get { return _evtData3AndMask; }
        }

        public byte EvtData3Compare1
        {
            set { _evtData3Compare1 = value; }
            get { return _evtData3Compare1; }
        }

        public byte EvtData3Compare2
        {
            set { _evtData3Compare2 = value; }
            get { return _evtData3Compare2; }
        }
    }
}
