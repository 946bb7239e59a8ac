namespace Models
{
    /// <summary>
    /// Filter settings summary, stored as text; NumEvtFilter must be parsed before it can bound a
    /// loop over EventFilter entries.
    /// </summary>
    public class PEFInfo
    {
        private string _pefVersion;
        private string _actionSup;
        private string _numEvtFilter;

        public string PefVersion
        {
            set { _pefVersion = value; }
            get { return _pefVersion; }
        }

        public string ActionSup
        {
            set { _actionSup = value; }
            get { return _actionSup; }
        }

        public string NumEvtFilter
        {
            set { _numEvtFilter = value; }
            get { return _numEvtFilter; }
        }
    }
}
