namespace Models
{
    /// <summary>
    /// Event log summary; every count is stored as a string, so a caller must parse it before doing
    /// arithmetic or comparison.
    /// </summary>
    public class EventLogInfo
    {
        private string _selVersion;
        private string _totalEntries;
        private string _freeSpace;
        /// <summary>
        /// REA and REE hold raw text as received; nothing here interprets it.
        /// </summary>
        private string _rea;
        private string _ree;

        public string SELVersion
        {
            set { _selVersion = value; }
            get { return _selVersion; }
        }

        public string TotalEntries
        {
            set { _totalEntries = value; }
            get { return _totalEntries; }
        }

        public string FreeSpace
        {
            set { _freeSpace = value; }
            get { return _freeSpace; }
        }

        public string REA
        {
            set { _rea = value; }
            get { return _rea; }
        }

        public string REE
        {
            set { _ree = value; }
            get { return _ree; }
        }
    }
}
