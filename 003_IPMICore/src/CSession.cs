/*
 * Holds the state of one IPMI session with a remote host: identifiers, sequence counters, the
 * challenge, password bytes, RMCP+ keys and the negotiated cipher suite. Other code fills and
 * reads these public fields directly, and IncreaseSessionSeq advances both sequence counters
 * together once the session is marked active.
 */
using System;
using IPMICore.Security;
using IPMICore.Utils;

namespace IPMICore
{
    class CSession
    {
        public string SIP = "";
        public int PasswordLength;
        public byte[] AuthType = new byte[1];
        public byte[] SessionID = new byte[4];
        public byte[] SessionSeq = new byte[4];
        public byte[] ChallengeStringData = new byte[16];
        public byte[] MaxLevel = new byte[1];
        public byte[] UserPassword = new byte[16];
        public byte[] InboundSessionSeq = new byte[4];
        public int IPMIVersion = -1;
        public string userID = "";
        public string hostName = "";

        // RMCP+ info       
        public bool SessionActivated;
        public byte[] SIK;
        public byte[] K1;
        public byte[] K2;
        public byte[] originalEncryptedpayLoadWithoutAuthcode;
        public byte[] productID;
        public CipherSuite cipherSuite = new CipherSuite();
        public SessionManager _Manager;
        /// <summary>
        /// Set once from the clock when the object is built.
        /// </summary>
        public long lastsessiontime = DateTime.Now.Ticks;

        #region Public Methods
        public void IncreaseSessionSeq()
        {
            // Nothing changes until SessionActivated is set, so calls made before then leave both
            // counters as they are.
            if (SessionActivated)
            {
                int seq = ConversionUtils.ByteToInt(SessionSeq, 0, 4);
                // Integer addition is unchecked by default, so 0x7FFFFFFF + 1 wraps to
                // int.MinValue instead of throwing, unless the build enables overflow checking.
                seq = seq + 1;
                ConversionUtils.IntToByte(SessionSeq, 0, seq);
                seq = ConversionUtils.ByteToInt(InboundSessionSeq, 0, 4);
                seq = seq + 1;
                ConversionUtils.IntToByte(InboundSessionSeq, 0, seq);
            }
        }
        #endregion
    }
}
