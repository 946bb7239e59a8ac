/*
 * Holds the session header fields that RMCP.Encode writes after the RMCP header. AuthCode is
 * filled later by RMCPSetup's auth step.
 */
using System;
using System.Collections;

namespace IPMICore.Protocol
{
        class SessionHeader
        {

            public byte AuthType;
            public byte[] SessionSeq = new byte[4];
            public byte[] SessionID = new byte[4];
            public byte[] AuthCode = new byte[16];

            /**
             * @function 初始化SessionHeader。AuthCode保留，因为要根据别的来设置，所以不在这里初始化
             */
            public void init(ArrayList pPara)
            {
                // pPara must hold at least three byte[] entries: the auth type in the first byte
                // of entry 0, then a 4-byte sequence and a 4-byte session ID.
                byte[] temp = (byte[])pPara[0];
                this.AuthType = temp[0];
                temp = (byte[])pPara[1];
                Array.Copy(temp, 0, SessionSeq, 0, 4);
                temp = (byte[])pPara[2];
                Array.Copy(temp, 0, SessionID, 0, 4);
            }
        }
}
