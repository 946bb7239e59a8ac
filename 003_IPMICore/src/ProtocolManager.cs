using System.Collections;
using IPMICore.Protocol;

namespace IPMICore
{
    /// <summary>
    /// Builds one request from the frame's parameters, sends it and resolves the reply. The first
    /// three frame entries are the session's auth type, sequence number and session ID; the
    /// command's own data follows them.
    /// </summary>
    class ProtocolManager
    {
        private CSession _session;
        private Utils.UDPClientWrapper _udpSocket;
        private ArrayList _parameters = new ArrayList();

        // Both name the packet of the last Execute, chosen through RMCPFactory by the session's
        // IPMI version.
        public RMCP rmcpPacket;
        public RMCP rmcpPlusPacket;

        public ProtocolManager(CSession session, Utils.UDPClientWrapper udpSocket)
        {
            _session = session;
            _udpSocket = udpSocket;
        }

        public void InitFrame()
        {
            _parameters.Clear();
            _parameters.Add(_session.AuthType);
            _parameters.Add(_session.SessionSeq);
            _parameters.Add(_session.SessionID);
        }

        public void AddParameter(object parameter)
        {
            _parameters.Add(parameter);
        }

        /// <summary>
        /// True only when a reply arrived with completion code 0. A request that gets no reply
        /// within the socket timeout is sent again, up to three times in all.
        /// </summary>
        public bool Execute(byte classMsg, byte netFn, byte cmd, byte rqSA)
        {
            rmcpPacket = RMCPFactory.Instance.createRMCP(_session);
            rmcpPlusPacket = rmcpPacket;
            byte[] rawData = new byte[512];
            int[] length = new int[1];
            for (int attempt = 0; attempt < 3; attempt++)
            {
                _session.IncreaseSessionSeq();
                rmcpPacket.RMCPSetup(classMsg, netFn, cmd, rqSA, _parameters, _session, rawData, length);
                _udpSocket.Send(_session.SIP, rawData, length[0]);
                byte[] reply = _udpSocket.Receive();
                if (reply != null && reply.Length > 4)
                {
                    rmcpPacket.compeletecode = 0xFF;
                    rmcpPacket.ResolvePacket(reply, reply[4] == 0 ? 0 : 1, reply.Length);
                    return rmcpPacket.compeletecode == 0;
                }
            }
            return false;
        }
    }
}
