using System;
using System.Linq;
using System.Security.Cryptography;
using IPMICore.Security;
using IPMICore.Utils;

namespace IPMICore.Protocol
{
    /// <summary>
    /// Opens an RMCP+ session: Open Session, then RAKP messages 1 to 4 with the session's cipher
    /// suite. A successful exchange leaves the managed system's session ID, SIK, K1 and K2 in the
    /// session.
    /// </summary>
    class RAKPTalker
    {
        public const byte OPEN_SESSION_REQUEST = 0x10;
        public const byte RAKP_MESSAGE_1 = 0x12;
        public const byte RAKP_MESSAGE_3 = 0x14;

        private CSession _session;
        private UDPClientWrapper _udpSocket;
        private RAKPAlgorithm _rakp;
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        // Values of the exchange in progress.
        private byte[] consoleSessionID = new byte[4];
        private byte[] managedSessionID = new byte[4];
        private byte[] consoleRandom = new byte[16];
        private byte[] managedRandom = new byte[16];
        private byte[] managedGUID = new byte[16];
        private byte[] roleAndName;

        public RAKPTalker(CSession session, UDPClientWrapper udpSocket)
        {
            _session = session;
            _udpSocket = udpSocket;
        }

        /// <summary>
        /// Returns the highest privilege level, from administrator down to user, that the BMC grants
        /// this user with this password, or 0. Each trial stops after RAKP 2 and is then abandoned.
        /// </summary>
        public byte testUserPrivilegeByLogin(string user, byte[] password)
        {
            for (byte level = GlobalDefine.PRIVILEGE_ADMINISTRATOR; level >= GlobalDefine.PRIVILEGE_USER; level--)
            {
                byte[] rakp2 = exchangeRAKP2(user, level);
                if (rakp2 == null)
                    continue;
                // A RAKP 3 with a non-zero status makes the BMC drop the half-open session.
                exchange(RAKP_MESSAGE_3, rakp3Packet(0x01, new byte[0]));
                // A wrong password fails at every level, so the search ends here.
                return checkRAKP2(rakp2, password) ? level : (byte)0;
            }
            return 0;
        }

        public bool openSession(string user, byte[] password, byte level)
        {
            byte[] rakp2 = exchangeRAKP2(user, level);
            if (rakp2 == null || !checkRAKP2(rakp2, password))
                return false;

            byte[] data = concat(managedRandom, consoleSessionID, roleAndName);
            byte[] rakp4 = exchange(RAKP_MESSAGE_3, rakp3Packet(0x00, _rakp.mac(password, data)));
            if (rakp4 == null || rakp4[1] != 0)
                return false;

            byte[] sik = _rakp.mac(password, concat(consoleRandom, managedRandom, roleAndName));
            // The RAKP 4 check value is the MAC keyed with SIK, cut to the integrity length.
            byte[] check = _rakp.mac(sik, concat(consoleRandom, managedSessionID, managedGUID));
            if (rakp4.Length <= 8 || rakp4.Length - 8 > check.Length)
                return false;
            for (int i = 8; i < rakp4.Length; i++)
            {
                if (rakp4[i] != check[i - 8])
                    return false;
            }

            _session.SIK = sik;
            _session.K1 = _rakp.mac(sik, Enumerable.Repeat((byte)0x01, 20).ToArray());
            _session.K2 = _rakp.mac(sik, Enumerable.Repeat((byte)0x02, 20).ToArray());
            Array.Copy(managedSessionID, _session.SessionID, 4);
            Array.Clear(_session.InboundSessionSeq, 0, 4);
            return true;
        }

        /// <summary>
        /// Open Session, RAKP 1 and RAKP 2; returns the RAKP 2 payload when the BMC accepts the
        /// user at this level, else null.
        /// </summary>
        private byte[] exchangeRAKP2(string user, byte level)
        {
            _rakp = CipherAlgorithmFactory.createRAKPAlgorithm(_session);
            random.GetBytes(consoleSessionID);
            consoleSessionID[0] |= 0x01;

            CipherSuite suite = _session.cipherSuite;
            byte[] open = new byte[32];
            open[1] = level;
            Array.Copy(consoleSessionID, 0, open, 4, 4);
            byte[] algorithms = { suite.getAuthenticationAlgorithm(), suite.getIntegrityAlgorithm(), suite.getConfidentialityAlgorithm() };
            for (int i = 0; i < 3; i++)
            {
                open[8 + 8 * i] = (byte)i;
                open[11 + 8 * i] = 0x08;
                open[12 + 8 * i] = algorithms[i];
            }
            byte[] reply = exchange(OPEN_SESSION_REQUEST, packet(OPEN_SESSION_REQUEST, open));
            if (reply == null || reply.Length < 12 || reply[1] != 0)
                return null;
            Array.Copy(reply, 8, managedSessionID, 0, 4);

            byte[] name = ConversionUtils.GetBytes(user);
            roleAndName = new byte[2 + name.Length];
            roleAndName[0] = level;
            roleAndName[1] = (byte)name.Length;
            Array.Copy(name, 0, roleAndName, 2, name.Length);
            random.GetBytes(consoleRandom);
            byte[] rakp1 = new byte[28 + name.Length];
            Array.Copy(managedSessionID, 0, rakp1, 4, 4);
            Array.Copy(consoleRandom, 0, rakp1, 8, 16);
            rakp1[24] = level;
            rakp1[27] = (byte)name.Length;
            Array.Copy(name, 0, rakp1, 28, name.Length);
            reply = exchange(RAKP_MESSAGE_1, packet(RAKP_MESSAGE_1, rakp1));
            if (reply == null || reply.Length < 40 || reply[1] != 0)
                return null;
            Array.Copy(reply, 8, managedRandom, 0, 16);
            Array.Copy(reply, 24, managedGUID, 0, 16);
            return reply;
        }

        /// <summary>
        /// True when the RAKP 2 code proves that the BMC holds this password for the user.
        /// </summary>
        private bool checkRAKP2(byte[] rakp2, byte[] password)
        {
            byte[] expected = _rakp.mac(password, concat(consoleSessionID, managedSessionID, consoleRandom, managedRandom, managedGUID, roleAndName));
            if (rakp2.Length < 40 + expected.Length)
                return false;
            for (int i = 0; i < expected.Length; i++)
            {
                if (rakp2[40 + i] != expected[i])
                    return false;
            }
            return true;
        }

        private byte[] rakp3Packet(byte status, byte[] authCode)
        {
            byte[] rakp3 = new byte[8 + authCode.Length];
            rakp3[1] = status;
            Array.Copy(managedSessionID, 0, rakp3, 4, 4);
            Array.Copy(authCode, 0, rakp3, 8, authCode.Length);
            return packet(RAKP_MESSAGE_3, rakp3);
        }

        /// <summary>
        /// One pre-session packet: session ID and sequence number 0, no encryption.
        /// </summary>
        private static byte[] packet(byte payloadType, byte[] payload)
        {
            RMCPHeader header = new RMCPHeader();
            header.init();
            SessionHeaderPlus sessionHeader = new SessionHeaderPlus();
            sessionHeader.setAuthTypeToBeRMCPPLus();
            sessionHeader.setPayLoadType(payloadType);
            return concat(header.rawData(), sessionHeader.rawData(), new byte[] { (byte)payload.Length, (byte)(payload.Length >> 8) }, payload);
        }

        /// <summary>
        /// Sends the packet and returns the payload of the reply of the next payload type, or null
        /// when none comes.
        /// </summary>
        private byte[] exchange(byte payloadType, byte[] packet)
        {
            for (int attempt = 0; attempt < 3; attempt++)
            {
                _udpSocket.Send(_session.SIP, packet, packet.Length);
                byte[] reply = _udpSocket.Receive();
                if (reply == null)
                    continue;
                if (reply.Length < 16 || (reply[5] & 0x3F) != payloadType + 1)
                    return null;
                int length = Math.Min(ConversionUtils.ByteToInt(reply, 14, 2), reply.Length - 16);
                byte[] data = new byte[length];
                Array.Copy(reply, 16, data, 0, length);
                return data;
            }
            return null;
        }

        internal static byte[] concat(params byte[][] parts)
        {
            int length = 0;
            foreach (byte[] part in parts)
                length += part.Length;
            byte[] result = new byte[length];
            int offset = 0;
            foreach (byte[] part in parts)
            {
                Array.Copy(part, 0, result, offset, part.Length);
                offset += part.Length;
            }
            return result;
        }
    }
}
