/*
 * Holds the state of one connection to a managed host. InitSessionManager must run first: it
 * creates the CSession, the UDP wrapper, the ProtocolManager and the session commands that the
 * other methods use. Login then runs the IPMI 2.0 RAKP handshake through RAKPTalker and raises the
 * session privilege. Logout and IsSessionInValid send session commands over that same state.
 * Calling any of them before initialization throws NullReferenceException.
 */
using System;
using System.Text;

namespace IPMICore
{
    class SessionManager
    {
        private Protocol.RAKPTalker rakpTalker;
        public Utils.UDPClientWrapper udpSocket;
        public CSession Session;
        private string CurrentUser = "";
        string password = "";
        string sessionIP = "";
        /// <summary>
        /// Constructor
        /// </summary>
        public SessionManager()
        {
        }

        public ProtocolManager _protocolManager;
        Commands.SessionCommands _sessioncmds;

        /// <summary>
        /// This function is to initialize an updSocket and Session parameters.
        /// </summary>
        public void InitSessionManager(string IPAddress)
        {
            // Each call replaces the session, socket and protocol objects, so earlier sessions are
            // dropped from this manager.
            sessionIP = IPAddress;
            Session = new CSession();
            Session.SIP = sessionIP;

            udpSocket = new Utils.UDPClientWrapper();
            udpSocket.SetSocketOptions(100, 100);

            _protocolManager = new ProtocolManager(Session, udpSocket);

            _sessioncmds = new Commands.SessionCommands(this);
        }

        public bool Login(string username, string password)
        {
            // The version is forced to 2.0 here, so the version test further down always passes.
            Session.IPMIVersion = GlobalDefine.IPMIV20Plus;
            byte[] zero = new byte[4];
            byte[] passwordBytes;
            bool bRet = false;
            // A fresh buffer is zero-filled, so a short password is zero-padded. For example, a
            // 5-byte password leaves 15 trailing zeros, and PasswordLength is 5. The buffer is
            // replaced before the length check, so a rejected password still clears the stored
            // one.
            Session.UserPassword = new byte[20];
            passwordBytes = Utils.ConversionUtils.GetBytes(password);
            // IPMI 2.0 passwords hold at most 20 bytes; a longer one cannot log in.
            if (passwordBytes.Length > 20)
                return false;
            System.Array.Copy(passwordBytes, 0, Session.UserPassword, 0, passwordBytes.Length);
            Session.PasswordLength = passwordBytes.Length;
            Session.userID = username;
            CurrentUser = username;
            this.password = password;
            // The session is marked active before the handshake runs, and it stays marked even if
            // a later step fails.
            Session.SessionActivated = true;
            // Resets the four-byte session sequence to zero for the new session.
            System.Array.Copy(zero, 0, Session.SessionSeq, 0, 4);
            if (Session.IPMIVersion == GlobalDefine.IPMIV20Plus)
            {
                Session.cipherSuite.setAuthenticationAlgorithm(Security.CipherSuite.AUTHENTICATION_ALGORITHM_RAKP_HMAC_SHA1);
                Session.cipherSuite.setIntegrityAlgorithm(Security.CipherSuite.INTEGRITY_ALGORITHM_HMAC_SHA1_96);
                // Fixes the cipher suite to RAKP-HMAC-SHA1, HMAC-SHA1-96 integrity and AES-CBC-128
                // confidentiality before RAKPTalker reads the session.
                Session.cipherSuite.setConfidentialityAlgorithm(Security.CipherSuite.CONFIDENTIALITY_ALGORITHM_AES_CBC_128);
                rakpTalker = new Protocol.RAKPTalker(Session, udpSocket);
                byte privilegeLevel = rakpTalker.testUserPrivilegeByLogin(username, Session.UserPassword);
                // A privilege level of 0 means the login test failed. The && short-circuits, so
                // openSession is only tried with a nonzero level.
                if (privilegeLevel != 0x00 && rakpTalker.openSession(username, Session.UserPassword, privilegeLevel))
                {
                    // Records the granted level before SetSessionPrivilegePlus, which works on
                    // this session.
                    Session.MaxLevel[0] = privilegeLevel;
                    if(_sessioncmds.SetSessionPrivilegePlus())
                        bRet= true;
                    else
                        bRet= false;
                }
            }
            // Returns false if any step fails: the length check, the privilege test, session
            // opening or the privilege set.
            return bRet;
        }

        public void Logout()
        {
            _sessioncmds.closeSession();
        }
        /// <summary>
        /// Returns true when the first byte of the session info is 0x00. GetSessionInfo must return
        /// at least one byte, or indexing throws.
        /// </summary>
        public bool IsSessionInValid()
        {
            byte[] Sessioninfo = _sessioncmds.GetSessionInfo();
            if (Sessioninfo[0] == 0x00)
                return true;
            else return false;
        }

    }
}
