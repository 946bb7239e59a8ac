/*
 * Sends IPMI session commands: set the privilege level, close the session, and read session info.
 * Each method uses the session manager's shared protocol manager in the same order: InitFrame,
 * AddParameter with the request bytes, Execute, then read the response from the shared packet.
 * Both privilege methods write the first response byte back into the session's MaxLevel, so
 * MaxLevel changes after a successful call.
 */
using System;

namespace IPMICore.Commands
{
    /// <summary>
    /// 会话管理指令
    /// </summary>
    class SessionCommands
    {

        private SessionManager _sessionManager;

        public SessionCommands(SessionManager sessionManager)
        {
            this._sessionManager = sessionManager;
        }

        /// <summary>
        /// 设置会话权限级别
        /// </summary>
        /// <returns></returns>
        public bool SetSessionPrivilegePlus()
        {
            byte[] currentLevel = new byte[]{ 
                0x04
            };

            bool result = false;
            currentLevel = this._sessionManager.Session.MaxLevel;
            this._sessionManager._protocolManager.InitFrame();
            this._sessionManager._protocolManager.AddParameter(currentLevel);

            if (this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST
                , GlobalDefine.SET_SESSION_PRIVILEGE, 0xc2))
            {
                byte[] retValue = (byte[])this._sessionManager._protocolManager.rmcpPlusPacket.retValue[0];

                if (retValue != null && retValue.Length != 0)
                {
                    System.Array.Copy(retValue, 0, this._sessionManager.Session.MaxLevel, 0, 1);
                    result = true;
                }

            }
            
            return result;
        }

        /// <summary>
        /// 设置会话权限级别
        /// </summary>
        /// <returns></returns>
        public bool SetSessionPrivilege()
        {
            byte[] currentLevel = new byte[]{
                0x04
            };

            bool result = false;
            currentLevel = this._sessionManager.Session.MaxLevel;
            this._sessionManager._protocolManager.InitFrame();
            this._sessionManager._protocolManager.AddParameter(currentLevel);
            if (this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST,
                GlobalDefine.SET_SESSION_PRIVILEGE, GlobalDefine.RQSA))
            {
                byte[] retValue = (byte[])this._sessionManager._protocolManager.rmcpPacket.retValue[0];
                if (retValue != null && retValue.Length != 0)
                {
                    System.Array.Copy(retValue, 0, this._sessionManager.Session.MaxLevel, 0, 1);
                    result = true;
                }

            }
            
            return result;
        }

        /// <summary>
        /// 关闭会话
        /// </summary>
        public void closeSession()
        {
            this._sessionManager._protocolManager.InitFrame();
            this._sessionManager._protocolManager.AddParameter(this._sessionManager.Session.SessionID);
            this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST,
                GlobalDefine.CLOSE_SESSION, GlobalDefine.RQSA);
        }

        /// <summary>
        /// 获取会话信息
        /// </summary>
        /// <returns></returns>
        public byte[] GetSessionInfo()
        {
            var data = new byte[]
                {
                    0xff,
                    this._sessionManager.Session.SessionID[0],
                    this._sessionManager.Session.SessionID[1],
                    this._sessionManager.Session.SessionID[2],
                    this._sessionManager.Session.SessionID[3]
                };
            var sessionData = new byte[6];
            this._sessionManager._protocolManager.InitFrame();
            this._sessionManager._protocolManager.AddParameter(data);
            if (this._sessionManager._protocolManager.Execute(GlobalDefine.IPMIMessage, GlobalDefine.APP_REQUEST,
                GlobalDefine.GET_SESSION_INFO, GlobalDefine.RQSA))
            {
                byte[] retValue = (byte[])this._sessionManager._protocolManager.rmcpPlusPacket.retValue[0];
                System.Array.Copy(retValue, 0, sessionData, 0, retValue.Length);
            }
            return sessionData;
        }

    }
}
