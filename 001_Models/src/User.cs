namespace Models
{
    /// <summary>
    /// Account row; UserID is a byte, so IDs range from 0 to 255, and Privilege is held as display
    /// text.
    /// </summary>
    public class User
    {
        private string _userName;
        private string _privilege;
        private byte _userID;


        public string Username
        {
            set { _userName = value; }
            get { return _userName; }
        }

        public byte UserID
        {
            set { _userID = value; }
            get { return _userID; }
        }

        public string Privilege
        {
            set { _privilege = value; }
            get { return _privilege; }
        }
    }
}
