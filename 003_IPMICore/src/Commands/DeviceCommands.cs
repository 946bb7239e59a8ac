/*
 * Sends one Get Device ID request over the session's protocol manager and turns the returned bytes
 * into a DeviceVersionInfo. It returns null when Execute reports failure. The SessionManager must
 * already have been initialized so that its protocol manager exists.
 */
using IPMICore.Models;

namespace IPMICore.Commands
{
    class DeviceCommands
    {
        SessionManager _sessionManager;
        public DeviceCommands(SessionManager sessionManager)
        {
            _sessionManager = sessionManager; 
        }

        /**
         * Execute a 'Get Device ID' command in a IPMI session.
         * 
         * @return Models::DeviceVersionInfo 
         */
        public DeviceVersionInfo GetDeviceInfoCommand()
        {
            DeviceVersionInfo devInfo = null;

            // Resets the outgoing frame so fields from an earlier command do not leak into this
            // request.
            _sessionManager._protocolManager.InitFrame();
		    if(_sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST, GlobalDefine.GET_DEVICE_ID, GlobalDefine.RQSA)){
			    devInfo = DeviceVersionInfo.fromRaw(_sessionManager._protocolManager.rmcpPlusPacket.retValue);
		    }
            return devInfo;
        }
    }
}
