namespace IPMICore
{
    /// <summary>
    /// Finds out whether an address answers IPMI and which version, by an IPMI 1.5 Get Channel
    /// Authentication Capabilities request outside a session. GetStatus gives the version found by
    /// the last RunDiscover as GlobalDefine.IPMIV20Plus or IPMIV15, or IPMIVERSION_UNKNOWN when
    /// there was no answer or no version the caller asked for.
    /// </summary>
    public class IPMIDiscover : IIPMIDiscover
    {
        private int _status = GlobalDefine.IPMIVERSION_UNKNOWN;
        private string _version = "";

        public IIPMIDiscover GetIPMIInterface()
        {
            return this;
        }

        public bool RunDiscover(string ipAddress, bool bIPMI20, bool bIPMI15)
        {
            _status = GlobalDefine.IPMIVERSION_UNKNOWN;
            _version = "";
            // Session.IPMIVersion stays -1, so the request goes as plain RMCP with auth type,
            // sequence and session ID all zero.
            SessionManager sessionManager = new SessionManager();
            sessionManager.InitSessionManager(ipAddress);
            sessionManager._protocolManager.InitFrame();
            // Current channel, with the IPMI 2.0 extended data; administrator level.
            sessionManager._protocolManager.AddParameter(new byte[] { 0x8E, GlobalDefine.PRIVILEGE_ADMINISTRATOR });
            if (!sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST,
                GlobalDefine.GET_CHANNEL_AUTH_CAP, GlobalDefine.RQSA))
                return false;

            // Reply: channel, auth type support, auth status, extended capabilities, OEM id, OEM aux.
            System.Collections.ArrayList ret = sessionManager._protocolManager.rmcpPlusPacket.retValue;
            byte authSupport = ((byte[])ret[1])[0];
            byte extended = ((byte[])ret[3])[0];
            // Without bit 7 of the auth type support there is no extended data: an IPMI 1.5 BMC.
            bool has20 = Utils.ConversionUtils.IsBitSet(authSupport, 7) && Utils.ConversionUtils.IsBitSet(extended, 1);
            bool has15 = !Utils.ConversionUtils.IsBitSet(authSupport, 7) || Utils.ConversionUtils.IsBitSet(extended, 0);
            if (bIPMI20 && has20)
            {
                _status = GlobalDefine.IPMIV20Plus;
                _version = "2.0";
            }
            else if (bIPMI15 && has15)
            {
                _status = GlobalDefine.IPMIV15;
                _version = "1.5";
            }
            return _status != GlobalDefine.IPMIVERSION_UNKNOWN;
        }

        public string GetIPMIVersion()
        {
            return _version;
        }

        public int GetStatus()
        {
            return _status;
        }
    }
}
