using System;


namespace EventLogger.Model
{
    /// <summary>
    /// One row of the DeviceList table.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// A new Device holds the C# defaults until set: ID and GroupID 0, the strings null,
        /// LastSignInTime DateTime.MinValue and IsLoggedIn false.
        /// </summary>
        private int _id;
        private string _ipaddress;
        private int _groupId;
        private string _name;
        private string _description;
        private string _userName;
        private string _password;
        private DateTime _lastSignInTime;
        private bool _isLoggedIn;

        /// <summary>
        /// No setter checks its value. Any int, null or empty string, or time is stored as given.
        /// </summary>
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

        public int GroupID
        {
            get
            {
                return _groupId;
            }
            set
            {
                _groupId = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// This stays DateTime.MinValue until assigned, so a reader cannot tell "never set" from a
        /// stored MinValue.
        /// </summary>
        public DateTime LastSignInTime
        {
            get
            {
                return _lastSignInTime;
            }
            set
            {
                _lastSignInTime = value;
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                return _isLoggedIn;
            }
            set
            {
                _isLoggedIn = value;
            }
        }
    }
}
