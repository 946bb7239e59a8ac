using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using IPMICore.Utils;
using Models;

namespace IPMICore.Commands
{
    /// <summary>
    /// LAN configuration parameters of LAN channel 1: the address settings and the alert
    /// destinations. A parameter the device answers with a non-zero completion code leaves its
    /// field unset.
    /// </summary>
    class LANCommands
    {
        private SessionManager _sessionManager;

        public LANCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public LANInfo GetLanInfo()
        {
            LANInfo info = new LANInfo();
            byte[] d;
            // Parameter 1 is the authentication type support bits; the IP address source is in
            // the low nibble of parameter 4.
            if ((d = GetLanConfig(1, 0)) != null) info.AuthenticationType = d[0];
            if ((d = GetLanConfig(3, 0)) != null) info.IPAddress = AddressText(d, 0, 4);
            if ((d = GetLanConfig(4, 0)) != null) info.IPSelection = d[0] & 0x0f;
            if ((d = GetLanConfig(5, 0)) != null) info.MAC = AddressText(d, 0, 6);
            if ((d = GetLanConfig(6, 0)) != null) info.Netmask = AddressText(d, 0, 4);
            if ((d = GetLanConfig(8, 0)) != null) info.PrimaryRMCPPort = ConversionUtils.ByteToInt(d, 0, 2).ToString();
            if ((d = GetLanConfig(9, 0)) != null) info.SecodaryRMCPPort = ConversionUtils.ByteToInt(d, 0, 2).ToString();
            if ((d = GetLanConfig(12, 0)) != null) info.Gateway = AddressText(d, 0, 4);
            if ((d = GetLanConfig(13, 0)) != null) info.GatewayMac = AddressText(d, 0, 6);
            return info;
        }

        /// <summary>
        /// Writes the IP address source, then the addresses and ports (AuthenticationType is
        /// read-only). Stops at the first parameter the device refuses, so the ones before it stay
        /// written.
        /// </summary>
        public bool SetLanInfo(LANInfo info)
        {
            return SetLanConfig(1, 4, new byte[] { (byte)info.IPSelection })
                && SetLanText(3, info.IPAddress) && SetLanText(6, info.Netmask) && SetLanText(12, info.Gateway)
                && SetLanText(5, info.MAC) && SetLanText(13, info.GatewayMac)
                && SetLanText(8, info.PrimaryRMCPPort) && SetLanText(9, info.SecodaryRMCPPort);
        }

        /// <summary>
        /// Writes one text field in the form GetLanInfo gives it; a field left null, as GetLanInfo
        /// leaves one the device does not answer, is not written.
        /// </summary>
        private bool SetLanText(byte parameter, string text)
        {
            if (text == null)
                return true;
            if (parameter == 5 || parameter == 13)
                return SetLanConfig(1, parameter, PhysicalAddress.Parse(text).GetAddressBytes());
            if (parameter == 8 || parameter == 9)
                return SetLanConfig(1, parameter, new byte[] { (byte)int.Parse(text), (byte)(int.Parse(text) >> 8) });
            return SetLanConfig(1, parameter, IPAddress.Parse(text).GetAddressBytes());
        }

        /// <summary>
        /// Parameter 17; 0 when the device does not answer it.
        /// </summary>
        public int GetNumberOfLANDestinations()
        {
            byte[] d = GetLanConfig(17, 0);
            return d == null ? 0 : d[0] & 0x0f;
        }

        /// <summary>
        /// One entry per non-volatile destination (selectors 1 to the count of parameter 17), from
        /// the destination type (18) and address (19) parameters.
        /// </summary>
        public List<LANDestinationInfo> GetLANDestinationInfo()
        {
            List<LANDestinationInfo> list = new List<LANDestinationInfo>();
            int count = GetNumberOfLANDestinations();
            for (byte i = 1; i <= count; i++)
            {
                LANDestinationInfo info = new LANDestinationInfo();
                info.DestSelector = i;
                byte[] d = GetLanConfig(18, i);
                if (d != null)
                {
                    // Bit 7 is the acknowledge flag, bits 0-2 the destination type.
                    info.ACK = (byte)(d[1] >> 7);
                    info.DestinationType = (byte)(d[1] & 0x07);
                    info.AckTimeOut = d[2];
                    info.RetryCount = (byte)(d[3] & 0x07);
                }
                d = GetLanConfig(19, i);
                if (d != null)
                {
                    // After the selector come the address format and the gateway selector.
                    info.IP = AddressText(d, 3, 4);
                    info.MAC = AddressText(d, 7, 6);
                }
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Writes the destination type, then the IPv4 address and MAC through the default gateway.
        /// </summary>
        public bool SetLANDestinationInfo(byte channelNo, LANDestinationInfo info)
        {
            byte[] type = { info.DestSelector, (byte)((info.ACK != 0 ? 0x80 : 0) | (info.DestinationType & 0x07)),
                info.AckTimeOut, (byte)(info.RetryCount & 0x07) };
            byte[] address = new byte[13];
            address[0] = info.DestSelector;
            IPAddress.Parse(info.IP).GetAddressBytes().CopyTo(address, 3);
            PhysicalAddress.Parse(info.MAC).GetAddressBytes().CopyTo(address, 7);
            return SetLanConfig(channelNo, 18, type) && SetLanConfig(channelNo, 19, address);
        }

        /// <summary>
        /// An IPv4 address as dotted decimal, a MAC address as hex with dashes
        /// (00-1A-2B-3C-4D-5E); SetLanInfo and SetLANDestinationInfo take the same forms.
        /// </summary>
        private static string AddressText(byte[] data, int offset, int length)
        {
            byte[] address = new byte[length];
            Array.Copy(data, offset, address, 0, length);
            return length == 4 ? new IPAddress(address).ToString() : BitConverter.ToString(address);
        }

        /// <summary>
        /// Get LAN Configuration Parameters on channel 1: the parameter's data after the revision
        /// byte, or null when the device answers with a non-zero completion code.
        /// </summary>
        private byte[] GetLanConfig(byte parameter, byte setSelector)
        {
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(new byte[] { 0x01, parameter, setSelector, 0x00 });
            if (!_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.TRANSPORT_REQUEST, GlobalDefine.GET_LAN_CONFIGURATION, GlobalDefine.RQSA))
                return null;
            return (byte[])_sessionManager._protocolManager.rmcpPlusPacket.retValue[1];
        }

        private bool SetLanConfig(byte channel, byte parameter, byte[] data)
        {
            _sessionManager._protocolManager.InitFrame();
            _sessionManager._protocolManager.AddParameter(new byte[] { channel, parameter });
            _sessionManager._protocolManager.AddParameter(data);
            return _sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.TRANSPORT_REQUEST, GlobalDefine.SET_LAN_CONFIGURATION, GlobalDefine.RQSA);
        }
    }
}
