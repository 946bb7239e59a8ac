/*
 * Manages BMC user accounts over IPMI. It reads user IDs 2 through 10 and can add, delete,
 * re-password and re-privilege users. GetUsers or GetInternalUsers fill two parallel caches,
 * UserList with names and UserRight with per-user rows. The by-name methods find IDs only in those
 * caches, and none of the write methods update them, so a list call must come first. Every request
 * runs InitFrame, AddParameter, then Execute on the session manager's shared protocol manager, and
 * the reply is read from its shared packet. Methods that send several requests stop at the first
 * failure and do not undo the steps already sent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IPMICore.Utils;
using System.Collections;

namespace IPMICore.Commands
{

    class UserMgmtCommands
    {
        SessionManager _sessionManager;
        private int MaxUser;
        private int CurrEnabledUser;
        private int CurrUser;
        /// <summary>
        /// One row per cached user, in the same order as UserList. [0] is the user ID masked to
        /// five bits, [1] is the fourth byte of the Get User Access reply, and [3] is 1 if the
        /// payload access query succeeded. Each list call reallocates it as 9 rows of 4 bytes.
        /// </summary>
        private byte[][] UserRight;
        /// <summary>
        /// Cached names, kept parallel to the UserRight rows. An ID with an empty name is stored as
        /// "&lt;null user&gt;", which is the value findEmptyUserID searches for.
        /// </summary>
        private List<string> UserList = new List<string>();
        private String[] AccessLimit = new String[6];

        public UserMgmtCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// Rebuilds both caches from IDs 2 to 10. It returns a User for each ID whose access and
        /// name queries both succeed, with the privilege label taken from the low four bits of the
        /// access reply's fourth byte. Example: an access byte of 0x64 has low nibble 4, which
        /// gives "Administrator".
        /// </summary>
        public List<global::Models.User> GetUsers()
        {

            int Count = 0;
            byte[] retDataTemp = new byte[4];
            List<global::Models.User> userList = new List<global::Models.User>();
            // Nine rows match the nine IDs queried, and Count rises at most once per ID, so it
            // never passes the last row.
            UserRight = RectangularArrays.ReturnRectangularByteArray(9, 4);
            UserList.Clear();

            int end = 10;
            // The loop starts at ID 2, so ID 1 is never queried and never enters the caches.
            for (byte i = 2; i <= end; i++)
            {

                // IDs whose access or name query fails are skipped and take no row, so row indexes
                // shift and are not the user ID minus 2.
                if (GetUserAccess(i, retDataTemp))
                {
                    // Masking with 0x1f keeps every value up to 31, so IDs 2 to 10 are stored
                    // unchanged. This is the value that findUserIDByUsername and findEmptyUserID
                    // return.
                    UserRight[Count][0] = (byte)(i & 0x1f);
                    UserRight[Count][1] = retDataTemp[3];
                     
                    // GetUserName inserts at Count; if the name query fails nothing is inserted and
                    // the row is reused by the next ID, so names stay in line with their rows.
                    if (GetUserName(i, Count))
                    {
                        if (UserList[Count] != null)
                        {
                            global::Models.User user = new global::Models.User();
                            user.Username = UserList[Count];
                            user.UserID = i;
                            user.Privilege = GetPrivilegeString((byte)(retDataTemp[3] & 0x0f));
                            userList.Add(user);
                        }

                        // The flag records only whether the payload access command succeeded;
                        // nothing from its reply is used.
                        Boolean payloadAccess = getUserPayloadAccess(i);
                        UserRight[Count][3] = (byte)(payloadAccess == true ? 1 : 0);

                        Count++;
                    }

                }


            }
            return userList;
        }

        /// <summary>
        /// Sets the name, password, privilege and enabled state of the chosen ID, in that order. If
        /// any step fails it returns false, and the earlier steps stay applied on the BMC. On IPMI
        /// v2.0+ sessions it also calls setUserAccessPlus, whose result does not change the return
        /// value.
        /// </summary>
        public bool NewUser(string username, string password, byte privilege)
        {
            // The new ID is the first empty slot in the cache, so GetUsers or GetInternalUsers
            // should run first; with no empty slot it is the cached count plus 2.
            byte emptyUserID = findEmptyUserID();
            bool lResult = newUser(emptyUserID, username);
            if (lResult == false)
            {
                return false;
            }

            lResult = setPassword(emptyUserID, password);
            if (lResult == false)
            {
                return false;
            }
            lResult = setPrivilege(emptyUserID, privilege);
            if (lResult == false)
            {
                return false;
            }

            lResult = setEnableUser(emptyUserID, true);
            if (lResult == false)
            {
                return false;
            }
            if (_sessionManager.Session.IPMIVersion == GlobalDefine.IPMIV20Plus)
            {
                setUserAccessPlus(emptyUserID, privilege);
            }

            return true;
        }

        /// <summary>
        /// Return codes: 1 when the name equals the session's userID, 2 when the name is not
        /// cached, 3 for user ID 2, and 0 otherwise. The three delete requests are sent without
        /// checking their results, so 0 does not show that the BMC accepted them.
        /// </summary>
        public int DeleteUser(string username)
        {
            if (_sessionManager.Session.userID.Equals(username))
            {
                return 1;
            }

            byte userID = findUserIDByUsername(username);
            if (userID == 0)
            {
                return 2;
            }

            if (userID == 2)
            {
                return 3;
            }

            // The password is zeroed and the user disabled before the name is blanked. A blank
            // name later reads back as "<null user>", which findEmptyUserID treats as a free slot.
            clearPassword(userID);
            setEnableUser(userID, false);
            clearUser(userID);

            return 0;
        }

        /// <summary>
        /// Resolves the ID from the cache and sends only the password. Returns false when the name
        /// is not cached or the command fails.
        /// </summary>
        public bool ChangePassword(string username, string password)
        {
            byte userID = findUserIDByUsername(username);
            if (userID == 0)
            {
                return false;
            }

            if (setPassword(userID, password) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// On IPMI v2.0+ sessions it also calls setUserAccessPlus. Unlike in NewUser, a failure of
        /// that second call makes the result false.
        /// </summary>
        public bool UpdatePrivilege(string username, byte Privilege)
        {
            byte userID = findUserIDByUsername(username);
            if (userID == 0)
            {
                return false;
            }

            if (!setPrivilege(userID, Privilege))
            {
                return false;
            }
            if (_sessionManager.Session.IPMIVersion == GlobalDefine.IPMIV20Plus)
            {
                if (!setUserAccessPlus(userID, Privilege))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Refreshes UserList and UserRight the same way GetUsers does, but builds no User objects.
        /// This prepares the caches for the by-name methods.
        /// </summary>
        public void GetInternalUsers()
        {
            int Count = 0;
            byte[] retDataTemp = new byte[4];
            UserRight = RectangularArrays.ReturnRectangularByteArray(9, 4);
            UserList.Clear();

            int end = 10;
            for (byte i = 2; i <= end; i++)
            {

                if (GetUserAccess(i, retDataTemp))
                {
                    UserRight[Count][0] = (byte)(i & 0x1f);
                    UserRight[Count][1] = retDataTemp[3];
                     
                    if (GetUserName(i, Count))
                    { 
                        Boolean payloadAccess = getUserPayloadAccess(i);
                        UserRight[Count][3] = (byte)(payloadAccess == true ? 1 : 0);

                        Count++;
                    }

                }
            }
        }

        /// <summary>
        /// Queries channel 1 for the ID masked to six bits and copies the whole reply into retData.
        /// Callers read retData[3], so retData must be at least as long as the reply.
        /// </summary>
        private Boolean GetUserAccess(int UserID, byte[] retData)
        {

            Boolean bResult = false;
            byte[] data = { 0x01, (byte)(UserID & 0x3f) };
            _sessionManager._protocolManager.InitFrame();

            _sessionManager._protocolManager.AddParameter(data);

            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.GET_USER_ACCESS, GlobalDefine.RQSA))
            {




                byte[] ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                System.Array.Copy(ret, 0, retData, 0, ret.Length);

                bResult = true;
            }
            return bResult;


        }

        /// <summary>
        /// First sends Set User Access with bit 7 of the first byte set and only the 0x30 bits of
        /// UserPaging kept. Only if that succeeds does it send a text property command through
        /// LongAsciiCmd and collect the reply with LongAsciiCmdGo. The return value reflects only
        /// the first command.
        /// </summary>
        private Boolean SetUserAccess(int UserID, String UserName, byte UserAccess, byte UserPaging)
        {

            Boolean bResult = false;
            ArrayList retValue = new ArrayList(1);
            byte[] data = { (byte)((UserPaging & 0x30) | 0x80), (byte)(UserID & 0x3f), (byte)(UserAccess & 0x0f) };

            _sessionManager._protocolManager.InitFrame();

            _sessionManager._protocolManager.AddParameter(data);

            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_ACCESS, GlobalDefine.RQSA))
            {

                bResult = true;
            }

            if (bResult)
            {


                // Fields are ended by 0x07, and the paging value is TRUE when bit 0x10 of
                // UserPaging is set. Example: user "op" with UserPaging 0x10 gives usrpropset, op,
                // ENABLE_PAGING and TRUE, each followed by 0x07.
                String outString = "usrpropset\x07" + UserName + "\x07" + "ENABLE_PAGING" + "\x07";
                if ((UserPaging & 0x10) == 0x00)
                {
                    outString += "FALSE" + "\x07";
                }
                else
                {
                    outString += "TRUE" + "\x07";
                }

                if (LongAsciiCmd(outString))
                {
                    LongAsciiCmdGo(retValue);
                }



            }


            return bResult;

        }

        /// <summary>
        /// Sends the text in pieces of at most 36 characters through _LongAsciiCmd. The first piece
        /// carries the total length in its header, later pieces carry their start offset, and the
        /// final piece is flagged as last. Only the final piece's result is returned. Example: 80
        /// characters go as 36 (length 80), 36 (offset 36), then 8 (offset 72, last).
        /// </summary>
        private bool LongAsciiCmd(String Keyword)
        {

            bool lResult = true;
            bool pResult = false;
            int pLen = 0;

            while (Keyword.Length > 0)
            {
                if (Keyword.Length > 36)
                {
                    String pKeyword = Keyword.Substring(0, 36);

                    if (lResult)
                    {
                        pResult = _LongAsciiCmd(pKeyword, lResult, false, Keyword.Length);
                    }
                    else
                    {
                        pResult = _LongAsciiCmd(pKeyword, lResult, false, pLen);
                    }

                    Keyword = Keyword.Substring(36);
                    pLen += 36;
                    lResult = false;
                }
                else
                {

                    // Text of 36 characters or fewer goes as a single piece, flagged both first
                    // and last, with offset 0.
                    pResult = _LongAsciiCmd(Keyword, lResult, true, pLen);

                    Keyword = "";					// end the loop
                }

            }

            return pResult;
        }

        /// <summary>
        /// data[0] holds bits 8 and up of length_offset, OR-ed with 0x80 for the first piece and
        /// 0x40 for the last; data[1] holds the low eight bits. The text bytes follow from index 2.
        /// Example: a middle piece at offset 300 (0x12C) gets header bytes 0x01, 0x2C.
        /// </summary>
        private bool _LongAsciiCmd(String Keyword, bool bFirst, bool bLast, int length_offset)
        {
            Boolean bResult = false;
            int Length = Keyword.Length;
            byte[] data = new byte[Length + 2];

            data[0] = (byte)((length_offset >> 8) & 0xfff);
            data[0] |= (byte)((bFirst ? 0x80 : 0) | (bLast ? 0x40 : 0));
            data[1] = (byte)(length_offset & 0xff);


            System.Array.Copy(Utils.ConversionUtils.GetBytes(Keyword), 0, data, 2, Length);


            _sessionManager._protocolManager.InitFrame();

            _sessionManager._protocolManager.AddParameter(data);

            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.FW_REQUEST, 0x30, GlobalDefine.RQSA))
            {

                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// Repeats command 0x30 with a two-byte running offset until pEOM has bit 0x40 set,
        /// appending each piece of text to retString. It then replaces the contents of retValue
        /// with the final two-byte length and the collected text.
        /// </summary>
        private bool LongAsciiCmdGo(ArrayList retValue)
        {
            Boolean bResult = false;
            ArrayList retTemp = new ArrayList(1);
            ArrayList retTemp2 = new ArrayList(1);
            String retString = "";
            byte[] retTemp3;
            byte[] data = { 0x00, 0x00 };
            byte pEOM = 0;

            while (true)
            {
                _sessionManager._protocolManager.InitFrame();
                _sessionManager._protocolManager.AddParameter(data);
                if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.FW_REQUEST, 0x30, GlobalDefine.RQSA))
                {
                    bResult = true;

                    retTemp3 = (byte[])retTemp2[0];
                    pEOM = retTemp3[0];

                    retString += (String)retTemp2[1];
                }


                data[0] |= (byte)((retString.Length >> 8) & 0xff);
                data[1] = (byte)(retString.Length & 0xff);

                if ((pEOM & 0x40) != 0)
                {
                    break;
                }

            }

            // After the loop the length header is assigned outright rather than OR-ed. Example:
            // 300 collected characters give 0x01, 0x2C.
            data[0] = (byte)((retString.Length >> 8) & 0xff);
            data[1] = (byte)(retString.Length & 0xff);

            retValue.Clear();
            retValue.Add(data);
            retValue.Add(retString);

            return bResult;
        }

        /// <summary>
        /// Reads the first 16 bytes of the Get User Name reply, removes NUL characters and trims
        /// spaces. An empty result becomes "&lt;null user&gt;". The name is inserted at UserIndex;
        /// on a cleared list with rising indexes, as the list calls use it, this is the same as
        /// appending.
        /// </summary>
        private Boolean GetUserName(int UserID, int UserIndex)
        {
            Boolean bResult = false;
            byte[] data = { (byte)(UserID & 0x3f) };

            _sessionManager._protocolManager.InitFrame();

            _sessionManager._protocolManager.AddParameter(data);

            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.GET_USER_NAME, GlobalDefine.RQSA))
            {
        

                byte[] ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];

                String auUserName = IPMICore.Utils.ConversionUtils.NewString(ret, 0, 16);
                String NewuserName = auUserName.Replace("\0", string.Empty).Trim();

                if (NewuserName.Length == 0)
                {
                    NewuserName = "<null user>";
                }

                UserList.Insert(UserIndex, NewuserName);

                bResult = true;
            }
            return bResult;

        }

        /// <summary>
        /// Asks for channel 1 payload access with the ID sent unmasked. The return value only
        /// reports whether Execute succeeded.
        /// </summary>
        private Boolean getUserPayloadAccess(byte userID)
        {
            Boolean bResult = false;

            byte[] data = { 0x01, userID };

            _sessionManager._protocolManager.InitFrame();

            _sessionManager._protocolManager.AddParameter(data);

            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.GET_USER_PAYLOAD_ACCESS, GlobalDefine.RQSA))
            {

                bResult = true;
            }
            return bResult;


        }

        /// <summary>
        /// Builds a 17-byte request: the ID masked to six bits, then up to 16 name bytes. Shorter
        /// names are zero-padded and longer ones are cut to 16 bytes.
        /// </summary>
        private bool newUser(byte userID, string username)
        {

            bool bResult = false;
            byte[] data = new byte[17];


            data[0] = (byte)(userID & 0x3f);

            byte[] name = Utils.ConversionUtils.GetBytes(username);

            for (int i = 0; i < 16; i++)
            {
                if (i == name.Length)
                {
                    break;
                }
                data[i + 1] = name[i];
            }

            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_NAME, GlobalDefine.RQSA))
            {
                bResult = true;
            }

            return bResult;

        }

        /// <summary>
        /// Sends the same request as newUser with all 16 name bytes set to zero. GetUserName later
        /// reads this back as "&lt;null user&gt;".
        /// </summary>
        private bool clearUser(byte userID)
        {

            Boolean bResult = false;
            byte[] data = new byte[17];


            data[0] = (byte)(userID & 0x3f);

            for (int i = 0; i < 16; i++)
            {

                data[i + 1] = 0x00;
            }

            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_NAME, GlobalDefine.RQSA))
            {
                bResult = true;
            }
            return bResult;

        }

        /// <summary>
        /// Operation byte 0x02 sets the password. On IPMI v2.0+ sessions the ID byte gets bit 7 and
        /// the field is 20 bytes (a 22-byte request); otherwise the ID is masked to six bits and
        /// the field is 16 bytes (an 18-byte request). Short passwords are zero-padded and long
        /// ones are cut to the field size.
        /// </summary>
        private bool setPassword(byte userID, string password)
        {

            Boolean bResult = false;
            byte[] data = null;
            Int32 maxLength = 0;
            if (_sessionManager.Session.IPMIVersion == GlobalDefine.IPMIV20Plus)
            {
                data = new byte[22];

                data[0] = (byte)((userID) | 0x80);
                maxLength = 20;

            }
            else
            {
                data = new byte[18];

                data[0] = (byte)(userID & 0x3f);
                maxLength = 16;
            }

            data[1] = 0x02;


            byte[] pass = Utils.ConversionUtils.GetBytes(password);

            for (int i = 0; i < maxLength; i++)
            {
                if (i == pass.Length)
                {
                    break;
                }
                data[i + 2] = pass[i];
            }

            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_PASSWORD, GlobalDefine.RQSA))
            {
                bResult = true;
            }
            return bResult;

        }

        /// <summary>
        /// Always uses the 16-byte form, whatever the IPMI version, and writes zeros in every
        /// password byte with operation 0x02.
        /// </summary>
        private bool clearPassword(byte userID)
        {
            Boolean bResult = false;
            byte[] data = new byte[18];


            data[0] = (byte)(userID & 0x3f);
            data[1] = 0x02;

            for (int i = 0; i < 16; i++)
            {

                data[i + 2] = 0x00;
            }

            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_PASSWORD, GlobalDefine.RQSA))
            {
                bResult = true;
            }
            return bResult;

        }

        /// <summary>
        /// Sends the Set User Password command with operation byte 0x01 to enable or 0x00 to
        /// disable. On IPMI v2.0+ sessions the mask 0xbf keeps bit 7 of the ID byte and clears bit
        /// 6; otherwise 0x3f keeps only the six ID bits.
        /// </summary>
        private bool setEnableUser(byte userID, Boolean isEnable)
        {
            Boolean bResult = false;
            byte[] data = new byte[2];

            if (_sessionManager.Session.IPMIVersion == GlobalDefine.IPMIV20Plus)
            {
                data[0] = (byte)(userID & 0xbf);
            }
            else
            {
                data[0] = (byte)(userID & 0x3f);
            }

            if (isEnable)
            {
                data[1] = 0x01;
            }
            else
            {
                data[1] = 0x00;
            }


            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_PASSWORD, GlobalDefine.RQSA))
            {
                bResult = true;
            }
            return bResult;


        }

        /// <summary>
        /// Sends Set User Access with channel 1 in the low nibble of 0xf1 and all four upper flag
        /// bits set. The ID is masked to six bits, the privilege is sent unmasked, and the fourth
        /// byte stays zero.
        /// </summary>
        private bool setPrivilege(byte userID, byte privilege)
        {
            Boolean bResult = false;

            byte[] data = new byte[4];

            data[0] = 0xf1;

            data[1] = (byte)(userID & 0x3f);
            data[2] = privilege;

            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_ACCESS, GlobalDefine.RQSA))
            {
                bResult = true;
            }
            return bResult;

        }

        /// <summary>
        /// Same request as setPrivilege, except that the first byte is 0xB1, which leaves bit 6
        /// clear, and the ID is sent unmasked.
        /// </summary>
        private bool setUserAccessPlus(byte userID, byte privilege)
        {

            Boolean bResult = false;

            byte[] data = new byte[4];

            data[0] = 0xB1;
            data[1] = userID;
            data[2] = privilege;
            data[3] = 0x00;
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(data);
            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.SET_USER_ACCESS, GlobalDefine.RQSA))
            {
                bResult = true;
            }

            return bResult;
        }


        /// <summary>
        /// Looks up one name live and does not touch the caches. Returns the cleaned name,
        /// "&lt;null user&gt;" for an empty name, or an empty string when the command fails.
        /// </summary>
        private String GetUserName(byte UserID)
        {
            String userName = "";

            byte[] data = { (byte)(UserID & 0x3f) };

            _sessionManager._protocolManager.InitFrame();

            _sessionManager._protocolManager.AddParameter(data);

            if (_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.GET_USER_NAME, GlobalDefine.RQSA))
            {

  

                byte[] ret = (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[0];

                String auUserName = IPMICore.Utils.ConversionUtils.NewString(ret, 0, 16);
                userName = auUserName.Replace("\0", string.Empty).Trim();

                if (userName.Length == 0)
                {
                    userName = "<null user>";
                }
            }

            return userName;
        }

        /// <summary>
        /// Compares the name exactly, case-sensitive, against the trimmed cached names and returns
        /// the matching row's stored ID. It returns 0 when nothing matches; no cached ID can be 0,
        /// because IDs start at 2.
        /// </summary>
        private byte findUserIDByUsername(string username)
        {
            for (int i = 0; i < UserList.Count; i++)
            {
                String tempUser = UserList[i].Trim();
                if (username.Equals(tempUser))
                {
                    return UserRight[i][0];
                }
            }

            return 0;
        }

        private byte findEmptyUserID()
        {
            // The first cached slot with an empty name is free; only when none is, the next ID is
            // the count plus 2.
            int index = UserList.IndexOf("<null user>");
            // Example: with cached rows for IDs 2, 3 and 4 and none marked "<null user>", the
            // result is 5.
            byte userID = index >= 0 ? UserRight[index][0] : (byte)(UserList.Count + 2);
           
            return userID;

        }

        /// <summary>
        /// Counts the non-null cached names. Free slots are stored as "&lt;null user&gt;", so they
        /// are counted too.
        /// </summary>
        private int checkAvaiableUser()
        {

            int avaialble = 0;
            for (byte i = 0; i < UserList.Count; i++)
            {

                if (UserList[i] != null)
                {
                    avaialble++;
                }
            }

            return avaialble;
        }

        /// <summary>
        /// Queries IDs 2 to 10 live instead of using the cache and returns the first ID whose name
        /// equals username, or 0 if none does. A username of "&lt;null user&gt;" matches the first
        /// empty slot.
        /// </summary>
        private byte findUserID(string username)
        {

            for (byte i = 2; i <= 10; i++)
            {

                String currentUsername = GetUserName(i);

                if (username.Equals(currentUsername))
                {
                    return i;
                }

            }

            return 0;

        }

        /// <summary>
        /// Maps the four-bit privilege value to a label. Any value without a case, such as 0 or 6,
        /// returns an empty string.
        /// </summary>
        internal static String GetPrivilegeString(byte userAccess)
        {

            String Privilege = "";

            switch (userAccess)
            {
                case 0x01:

                    Privilege = "Callback";
                    break;

                case 0x02:

                    Privilege = "User";
                    break;

                case 0x03:

                    Privilege = "Operator";
                    break;

                case 0x04:

                    Privilege = "Administrator";
                    break;

                case 0x05:

                    Privilege = "OEMPropritery";
                    break;

                case 0x0f:

                    Privilege = "NoAccess";
                    break;
                default:
                    break;

            }

            return Privilege;

        }




    }
}
