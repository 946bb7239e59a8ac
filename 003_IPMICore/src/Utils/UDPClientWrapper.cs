using System.Net;
using System.Net.Sockets;

namespace IPMICore.Utils
{
    /// <summary>
    /// One UDP socket for a session; every datagram goes to port 623 (RMCP) of the given address.
    /// </summary>
    class UDPClientWrapper
    {
        public const int RMCPPort = 623;
        private UdpClient client = new UdpClient(AddressFamily.InterNetwork);

        public void SetSocketOptions(int sendTimeout, int receiveTimeout)
        {
            client.Client.SendTimeout = sendTimeout;
            client.Client.ReceiveTimeout = receiveTimeout;
        }

        /// <summary>
        /// Drops replies that came too late for an earlier request, then sends.
        /// </summary>
        public void Send(string ipAddress, byte[] data, int length)
        {
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            while (client.Available > 0)
                client.Receive(ref remote);
            client.Send(data, length, new IPEndPoint(IPAddress.Parse(ipAddress), RMCPPort));
        }

        /// <summary>
        /// Returns the next datagram, or null when none arrives within the receive timeout.
        /// </summary>
        public byte[] Receive()
        {
            try
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                return client.Receive(ref remote);
            }
            catch (SocketException)
            {
                return null;
            }
        }
    }
}
