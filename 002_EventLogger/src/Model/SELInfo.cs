using System;


namespace EventLogger.Model
{
    /// <summary>
    /// One row of the SELInfo table: the last stored event log summary of one address.
    /// </summary>
    public class SELInfo
    {
        /// <summary>
        /// A new SELInfo has ID, TotalRecords and FreeSpace 0, IPAddress null and REA
        /// DateTime.MinValue until the properties are set.
        /// </summary>
        private int _id;
        private string _ipaddress;
        private int _totalRecords;
        private DateTime _rea;
        private int _freeSpace;

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return _ipaddress;
            }
            set
            {
                _ipaddress = value;
            }
        }

        /// <summary>
        /// TotalRecords and FreeSpace are stored as given; neither setter rejects a negative count.
        /// </summary>
        public int TotalRecords
        {
            get
            {
                return _totalRecords;
            }
            set
            {
                _totalRecords = value;
            }
        }

        public DateTime REA
        {
            get
            {
                return _rea;
            }
            set
            {
                _rea = value;
            }
        }

        public int FreeSpace
        {
            get
            {
                return _freeSpace;
            }
            set
            {
                _freeSpace = value;
            }
        }
    }
}
