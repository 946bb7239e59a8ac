/*
 * Builds outgoing RMCP request packets and parses the IPMI responses to them. RMCPSetup fills the
 * RMCP header, the session header and the IPMI message. For MD5 or OEM auth types it computes a
 * 16-byte digest into the shared CSession and copies it into the session header. It then calls
 * Encode to lay the packet out in a caller-supplied array. After a reply arrives, ResolvePacket
 * finds the command and completion code at fixed offsets. It picks a branch by network function
 * and command and appends each response field to retValue as a separate byte array.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using IPMICore.Security;

namespace IPMICore.Protocol
{
    class RMCP
    {
        public RMCPHeader Header = new RMCPHeader();			//RMCP Header
        public SessionHeader HSession = new SessionHeader();    //Session Header
        public IPMIMessage IMessage = new IPMIMessage();		//IPMI Message
        private ASFMessage ASFMsg = new ASFMessage();			//ASF Message
        /// <summary>
        /// Results of the last ResolvePacket call, one byte[] per response field in the order the
        /// parser adds them. RMCPSetup clears the list and ResolvePacket only appends, so callers
        /// read it after ResolvePacket and before the next setup.
        /// </summary>
        public ArrayList retValue= new ArrayList(1);
        private GlobalDefine gd = new GlobalDefine();
        /// <summary>
        /// Completion code of the last parsed response, taken from the byte right after the command
        /// byte. It keeps its earlier value when ResolvePacket returns early on a short buffer.
        /// </summary>
        public byte compeletecode;
        /// <summary>
        /// Session whose password, ID, sequence and challenge the encrypt methods read. RMCPSetup
        /// assigns it, and both encrypt methods overwrite its ChallengeStringData with their
        /// digest, so a later call starts from the digest rather than the earlier challenge.
        /// </summary>
        public CSession  Session;

        //初始化
        public void RMCPSetup(byte ClassMsg, byte NetFn, byte CmdFn, byte RqSa, ArrayList pPara,CSession iSession,byte[] rawData, int[] length )
        {
            // Cleared first so that fields from the previous exchange never mix with the next
            // response's entries.
            retValue.Clear();
            // The class byte set here also decides which branch Encode takes, IPMI or ASF.
            Header.init(ClassMsg);
            Session = iSession;
            if (ClassMsg == GlobalDefine.IPMIMessage)     	//IPMI的初始化
            {
                // pPara must start with the auth type, a 4-byte session sequence and a 4-byte
                // session ID. The same list is then handed to MessageData.
                HSession.init(pPara);    //Session报文头的初始化
                IMessage.MessageCmd(NetFn, CmdFn, RqSa);  //IPMI Message头的初始化
                IMessage.MessageData(pPara); //IMPI Message的Data初始化
                // The checksum is stored in Data before the auth step, so the message data that
                // EncryptMD5 hashes already holds it.
                IMessage.Data[IMessage.DataPointer] = IMessage.checksum2();	 //计算校验和，放在Data中
                // Types 2 and 5 replace Session.ChallengeStringData with a digest and copy its
                // first 16 bytes into AuthCode. Any other type leaves AuthCode as it was, yet
                // Encode still sends those 16 bytes whenever the type is non-zero.
                switch (HSession.AuthType)  	  //判断鉴别码类型
                {
                    case 2:    //鉴别码类型为MD5
                        EncryptMD5();	///加密
                        Array.Copy(Session.ChallengeStringData, 0, HSession.AuthCode, 0, 16);
                        break;
                    case 5:    //鉴别码类型为OEM Proprietary
                        EncryptOEM(); ///加密
                        Array.Copy(Session.ChallengeStringData, 0, HSession.AuthCode, 0, 16);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // ASF requests carry no session header or auth code; only the ASF fields are
                // prepared.
                ASFMsg.MessageData();
            }
            // rawData must be large enough for the whole packet, because Encode writes without
            // bounds checks and throws IndexOutOfRangeException otherwise. The packet length comes
            // back through the first slot of the length array.
            length[0] = Encode(rawData);
         
        }

        /**
         *	编码：将报文编为byte[]类型
         *  @return 编码后的byte[]数组长度
         */
        public virtual int Encode(byte[] rawData)
        {
            // iPointer advances through the RMCP and session header fields. The IPMI message part
            // is then written at fixed offsets from the final iPointer.
            int iPointer = 0;
            //RMCP Header
            rawData[iPointer++] = Header.Version;
            rawData[iPointer++] = Header.Reserved;
            rawData[iPointer++] = Header.RMCPSeqNum;
            rawData[iPointer++] = Header.ClassOfMesg;
            if (Header.ClassOfMesg == GlobalDefine.IPMIMessage)
            {   //if IMPI, go here
                //Session Header			
                rawData[iPointer++] = HSession.AuthType;
                Array.Copy(HSession.SessionSeq, 0, rawData, iPointer, 4);
                iPointer += 4;
                Array.Copy(HSession.SessionID, 0, rawData, iPointer, 4);
                iPointer += 4;
                // The 16-byte auth code field exists only for non-zero auth types, and it shifts
                // every later offset by 16. On the receive side, ResolvePacket's authcodeflag
                // selects the matching offsets.
                if (HSession.AuthType != 0)
                    {
                    Array.Copy(HSession.AuthCode, 0, rawData, iPointer, 16);
                    iPointer += 16;
                }
                //IPMI Message
                rawData[iPointer] = (byte)IMessage.size();
                rawData[iPointer + 1] = IMessage.rsSA;
                rawData[iPointer + 2] = IMessage.NetFnLun;
                rawData[iPointer + 3] = IMessage.checksum1;
                rawData[iPointer + 4] = IMessage.rqSA;
                rawData[iPointer + 5] = IMessage.rqSeqLun;
                rawData[iPointer + 6] = IMessage.cmd;
                // The second checksum goes right after the DataPointer data bytes. The copy below
                // stops just before it, so the two writes do not overlap.
                rawData[iPointer + 7 + IMessage.DataPointer] = IMessage.checksum2();
                Array.Copy(IMessage.Data, 0, rawData, iPointer + 7, IMessage.DataPointer);
                // The total is the IPMI message size, plus the length byte, the 4-byte RMCP
                // header, the 9-byte session header (type, sequence, ID) and the 16 auth code
                // bytes when present. For example, a message size of 8 with auth type 0 gives
                // 8+1+4+9 = 22.
                if (HSession.AuthType != 0)
                    return IMessage.size() + 1 + 4 + (1 + 4 + 4) + 16;
                else
                    return IMessage.size() + 1 + 4 + (1 + 4 + 4);
            }
            else
            {  //ASF Message
                // ASF layout after the 4-byte RMCP header: a 4-byte IANA number, then type, tag,
                // reserved and data length, one byte each.
                Array.Copy(ASFMsg.IANAnum, 0, rawData, iPointer, 4);
                iPointer += 4;
                rawData[iPointer++] = (byte)ASFMsg.messagetype;
                rawData[iPointer++] = ASFMsg.messagetag;
                rawData[iPointer++] = ASFMsg.reserved;
                rawData[iPointer++] = ASFMsg.datalength;
                return (ASFMsg.size() + Header.size());
            }
        }

        /*
        * 解析返回值,外面传进来的值为一个数组,
        * 第一个元素为IPMI报文获得的值第二个元素为PET报文獲取到的值
        * 用户不需要关心返回是哪种，因为数组都传进来，用户也不应该指定要获取的返回值类型（Management Controller）
        * 对应下来的返回值类型都是接收（0x01）也就是要解析的值来自于BMC的response报文
        * 寻求传入的是sa和两种命令语句中都含有的sa就可以了
        * @@@@返回值最后都放到ArrayList中，
        *
        * @param recvBuf, IPMI报文或者PET报文对应的返回值原始byte数组
        * @param authcodeflag 认证码，假如返回值是基于PET的，那么长度要不同于IPMI报文,IPMI报文为45（byte）
        */
        public virtual void ResolvePacket(byte[] recvBuf, int authcodeflag, int recvLength)
        {

            // These arrays are allocated fresh on every call, so retValue entries are never shared
            // with an earlier call's results. Several are reused across branches, but only one
            // branch runs per call.
            byte[] oneByte = new byte[1];
            byte[] rqSA = new byte[1];
            byte[] twoByte = new byte[2];
            byte[] retChassisID = new byte[1];
            byte[] retChassisCap = new byte[1];
            byte[] retChassisAdd = new byte[1];
            byte[] retChassisInfo = new byte[1];
            byte[] threeByte = new byte[3];
            byte[] twoByte2 = new byte[2];
            byte[] fourByte = new byte[4];
            byte[] sixteenByte = new byte[16];
            byte[] fourByte1 = new byte[4];
            byte[] fourByte2 = new byte[4];
            int iValue;//指向completion code
            int ilength;
            sbyte NetFunc;
            sbyte cmd;
            byte[] sIPMIBuff = recvBuf;
            // limit caps every InRange check by both the reported length and the real buffer size,
            // so a recvLength larger than the buffer cannot push those reads past its end.
            int limit = Math.Min(recvLength, sIPMIBuff.Length);
            // The minimum is the completion code index plus one: 20+1 = 21 bytes without an auth
            // code and 36+1 = 37 with one. This keeps the four fixed header reads below in range.
            if (limit < ((authcodeflag == 1) ? 37 : 21))
                return;
            // With an auth code every field sits 16 bytes later. The length byte is at 13 or 29,
            // the NetFn/LUN byte at 15 or 31, and the command at 19 or 35. iValue holds the
            // command's index, so the completion code is at iValue+1 and response data starts at
            // iValue+2.
            if (authcodeflag == 1)
            {
                iValue = 35;
                compeletecode = sIPMIBuff[iValue + 1];
                // ilength is the message length byte. The variable-length branches below get their
                // copy sizes by subtracting fixed counts from it.
                ilength = sIPMIBuff[29] & 0xff;
                NetFunc = (sbyte)sIPMIBuff[31];
                cmd = (sbyte)sIPMIBuff[35];
            }
            else
            {
                iValue = 19;
                compeletecode = sIPMIBuff[iValue + 1];
                ilength = sIPMIBuff[13] & 0xff;
                NetFunc = (sbyte)sIPMIBuff[15];
                cmd = (sbyte)sIPMIBuff[19];
            }
            // NetFunc is the whole NetFn/LUN byte read as signed, and it is compared directly
            // against the response constants.
            if (NetFunc == GlobalDefine.FW_RESPONSE)//ipmi default
            {
                if (cmd == 48)
                {
                    //只有device id
                    if ((compeletecode == 0) && (ilength - 9) > 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                    }
                }
            }
            else if (NetFunc == GlobalDefine.CHASSIS_RESPONSE)//Chassisctrol
            {
                if (cmd == GlobalDefine.GET_CHASSIS_STATUS)
                {
                    byte[] fourByte3 = new byte[4];
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, fourByte3, 0, 4);
                        retValue.Add(fourByte3);
                    }
                }//Chassisctrol
            }
            else if (NetFunc == GlobalDefine.APP_RESPONSE)
            {
                if (cmd == GlobalDefine.GET_SESSION_CHALLENGE)
                {
                    byte[] tempBuff1 = new byte[4];
                    byte[] sixteenByte1 = new byte[16];
                    if (compeletecode == 0)
                    {
                        // Copies the 4 bytes after the completion code, then the 16 after those
                        // (iValue+2 to +5, then +6 to +21). No InRange check guards these fixed
                        // copies. A buffer shorter than iValue+22 makes Array.Copy throw
                        // ArgumentException out of ResolvePacket.
                        Array.Copy(sIPMIBuff, iValue + 2, tempBuff1, 0, 4);
                        retValue.Add(tempBuff1);
                        Array.Copy(sIPMIBuff, iValue + 6, sixteenByte1, 0, 16);
                        retValue.Add(sixteenByte1);
                    }
                }
                else if (cmd == GlobalDefine.GET_SYSTEM_GUID)
                {
                    byte[] sixteenByte1 = new byte[16];
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, sixteenByte1, 0, 16);
                        retValue.Add(sixteenByte1);
                    }
                }
                else if (cmd == GlobalDefine.GET_CHANNEL_AUTH_CAP && compeletecode == 0 && InRange(iValue + 2, 8, limit))
                {
                    byte[] oneByte3 = new byte[1];
                    byte[] oneByte4 = new byte[1];
                    byte[] oneByte5 = new byte[1];
                    byte[] oneByte6 = new byte[1];
                    byte[] threeByte2 = new byte[3];
                    byte[] oneByte7 = new byte[1];
                    Array.Copy(sIPMIBuff, iValue + 2, oneByte3, 0, 1);
                    retValue.Add(oneByte3);
                    Array.Copy(sIPMIBuff, iValue + 3, oneByte4, 0, 1);
                    retValue.Add(oneByte4);
                    Array.Copy(sIPMIBuff, iValue + 4, oneByte5, 0, 1);
                    retValue.Add(oneByte5);
                    Array.Copy(sIPMIBuff, iValue + 5, oneByte6, 0, 1);
                    retValue.Add(oneByte6);
                    Array.Copy(sIPMIBuff, iValue + 6, threeByte2, 0, 3);
                    retValue.Add(threeByte2);
                    Array.Copy(sIPMIBuff, iValue + 9, oneByte7, 0, 1);
                    retValue.Add(oneByte7);
                }
                else if (cmd == GlobalDefine.ACTIVATE_SESSION)
                {
                    byte[] oneByte8 = new byte[1];
                    byte[] fourByte3 = new byte[4];
                    byte[] fourByte4 = new byte[4];
                    byte[] fourByte5 = new byte[4];
                    byte[] oneByte9 = new byte[1];
                    if (compeletecode == 0)
                    {
                        // Fields of 1, 4, 4 and 1 bytes are taken from iValue+2 onward.
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte8, 0, 1);
                        retValue.Add(oneByte8);

                        Array.Copy(sIPMIBuff, iValue + 3, fourByte3, 0, 4);
                        retValue.Add(fourByte3);

                        Array.Copy(sIPMIBuff, iValue + 7, fourByte4, 0, 4);
                        retValue.Add(fourByte4);

                        Array.Copy(sIPMIBuff, iValue + 11, oneByte9, 0, 1);
                        retValue.Add(oneByte9);

                        // The last entry does not come from the response data: it is bytes 1 to 4
                        // from the start of the raw packet.
                        Array.Copy(sIPMIBuff, 1, fourByte5, 0, 4);
                        retValue.Add(fourByte5);

                    }
                }
                else if (cmd == GlobalDefine.GET_SESSION_INFO)
                {
                    byte[] sixByte = new byte[6];
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, sixByte, 0, 6);
                        retValue.Add(sixByte);
                    }
                }
                else if (cmd == GlobalDefine.SET_SESSION_PRIVILEGE)
                {
                    byte[] oneByte10 = new byte[1];
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte10, 0, 1);
                        retValue.Add(oneByte10);
                    }
                }
                else if (cmd == GlobalDefine.GET_DEVICE_ID)
                {
                    if (compeletecode == 0)
                    {
                        // GET_DEVICE_ID yields nine entries: six single bytes, then 3, 2 and 4
                        // bytes. This is the exact shape that DeviceVersionInfo.fromRaw reads,
                        // with the ninth entry filling its auxiliary revision.
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);  //oneByte = 00
                        retValue.Add(oneByte);
                        Array.Copy(sIPMIBuff, iValue + 3, rqSA, 0, 1);  //rqSA = 5D
                        retValue.Add(rqSA);
                        Array.Copy(sIPMIBuff, iValue + 4, retChassisID, 0, 1); //retChassisID = 02
                        retValue.Add(retChassisID);
                        Array.Copy(sIPMIBuff, iValue + 5, retChassisCap, 0, 1); //retChassisCap = BC
                        retValue.Add(retChassisCap);
                        Array.Copy(sIPMIBuff, iValue + 6, retChassisAdd, 0, 1);//retChassisAdd = 00
                        retValue.Add(retChassisAdd);
                        Array.Copy(sIPMIBuff, iValue + 7, retChassisInfo, 0, 1); //retChassisInfo = 00
                        retValue.Add(retChassisInfo);
                        Array.Copy(sIPMIBuff, iValue + 8, threeByte, 0, 3); //threeByte = 0x040010
                        retValue.Add(threeByte);
                        Array.Copy(sIPMIBuff, iValue + 11, twoByte, 0, 2);////twoByte = 0x0800
                        retValue.Add(twoByte);
                        Array.Copy(sIPMIBuff, iValue + 13, fourByte, 0, 4);//fourByte = OxFFFFFFFF
                        retValue.Add(fourByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_SELF_TEST_RESULTS)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);
                        retValue.Add(oneByte);
                        Array.Copy(sIPMIBuff, iValue + 3, rqSA, 0, 1);
                        retValue.Add(rqSA);
                    }
                }
                else if (cmd == GlobalDefine.GET_ACPI_POWER_STATE)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);
                        retValue.Add(oneByte);
                        Array.Copy(sIPMIBuff, iValue + 3, rqSA, 0, 1);
                        retValue.Add(rqSA);
                    }
                }
                else if (cmd == GlobalDefine.GET_DEVICE_GUID)
                {
                    if (compeletecode == 0)
                    {
                        // sixteenByte is shared with the user name branch, which is safe because
                        // only one branch runs per call.
                        Array.Copy(sIPMIBuff, iValue + 2, sixteenByte, 0, 16);
                        retValue.Add(sixteenByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_USER_ACCESS)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, fourByte1, 0, 4);
                        retValue.Add(fourByte1);
                    }
                }
                else if (cmd == GlobalDefine.GET_USER_NAME)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, sixteenByte, 0, 16);
                        retValue.Add(sixteenByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_CHANNEL_CIPHER_SUITES)
                {
                    // This branch and GET_USER_PAYLOAD_ACCESS add their entries without testing
                    // the completion code, so a failed response still yields entries.
                    byte[] oneByte16 = new byte[1];
                    byte[] sixteenByte3 = new byte[16];
                    Array.Copy(sIPMIBuff, iValue + 2, oneByte16, 0, 1);
                    Array.Copy(sIPMIBuff, iValue + 3, sixteenByte3, 0, 16);
                    retValue.Add(oneByte16);
                    retValue.Add(sixteenByte3);
                }
                else if (cmd == GlobalDefine.GET_USER_PAYLOAD_ACCESS)
                {
                    Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);
                    Array.Copy(sIPMIBuff, iValue + 3, rqSA, 0, 1);
                    Array.Copy(sIPMIBuff, iValue + 4, retChassisID, 0, 1);
                    Array.Copy(sIPMIBuff, iValue + 5, retChassisCap, 0, 1);
                    retValue.Add(oneByte);
                    retValue.Add(rqSA);
                    retValue.Add(retChassisID);
                    retValue.Add(retChassisCap);
                }
            }
            else if (NetFunc == GlobalDefine.STORAGE_RESPONSE)
            {
                if (cmd == GlobalDefine.GET_SEL_INFO)
                {
                    // Splits the 14 bytes after the completion code into fields of 1, 2, 2, 4, 4
                    // and 1 bytes.
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);      //oneByte = C3
                        retValue.Add(oneByte);
                        Array.Copy(sIPMIBuff, iValue + 3, twoByte, 0, 2);      //twoByte = EF3B
                        retValue.Add(twoByte);
                        Array.Copy(sIPMIBuff, iValue + 5, twoByte2, 0, 2);	   //twoByte2 = 4000
                        retValue.Add(twoByte2);
                        Array.Copy(sIPMIBuff, iValue + 7, fourByte1, 0, 4);
                        retValue.Add(fourByte1);
                        Array.Copy(sIPMIBuff, iValue + 11, fourByte2, 0, 4);
                        retValue.Add(fourByte2);
                        Array.Copy(sIPMIBuff, iValue + 15, rqSA, 0, 1);     //rqSA = 02
                        retValue.Add(rqSA);
                    }
                }
                else if (cmd == GlobalDefine.GET_SEL)
                {
                    if (compeletecode == 0)
                    {
                        // Two bytes after the completion code, then a fixed 16-byte block from
                        // iValue+4.
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                        Array.Copy(sIPMIBuff, iValue + 4, sixteenByte, 0, 16);
                        retValue.Add(sixteenByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_SEL_TIME)
                {

                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, fourByte1, 0, 4);
                        retValue.Add(fourByte1);
                    }
                }
                else if (cmd == GlobalDefine.GET_SDR_REPOSITORY_INFO)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, retChassisID, 0, 1);
                        retValue.Add(retChassisID);
                        Array.Copy(sIPMIBuff, iValue + 3, twoByte, 0, 2);
                        retValue.Add(twoByte);
                        Array.Copy(sIPMIBuff, iValue + 5, twoByte2, 0, 2);
                        retValue.Add(twoByte2);
                        Array.Copy(sIPMIBuff, iValue + 7, fourByte1, 0, 4);
                        retValue.Add(fourByte1);
                        Array.Copy(sIPMIBuff, iValue + 11, fourByte2, 0, 4);
                        retValue.Add(fourByte2);
                        Array.Copy(sIPMIBuff, iValue + 15, oneByte, 0, 1);
                        retValue.Add(oneByte);
                    }

                }
                else if (cmd == GlobalDefine.GET_SDR_REPOSITORY_TIME)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, fourByte1, 0, 4);
                        retValue.Add(fourByte1);
                    }
                }
                else if (cmd == GlobalDefine.GET_SDR)
                {
                    // The record length is ilength less the six header bytes, the completion code,
                    // the 2-byte next ID and the last message byte. For example, ilength 30
                    // without an auth code gives 20 bytes at 23 to 42, so limit must be at least
                    // 43. A length byte below 10 makes the count negative, which InRange rejects.
                    if (compeletecode == 0 && InRange(iValue + 4, ilength - 6 - 4, limit))
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                        // recordData is sized to exactly the count that InRange just checked.
                        byte[] recordData = new byte[ilength - 6 - 4];
                        Array.Copy(sIPMIBuff, iValue + 4, recordData, 0, ilength - 6 - 4);
                        retValue.Add(recordData);
                    }
                }
                else if (cmd == GlobalDefine.RESERVE_SDR_REPOSITORY)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                    }
                }
                else if (cmd == GlobalDefine.RESERVE_SEL_REPOSITORY)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                    }
                }
                else if (cmd == GlobalDefine.DELETE_SEL)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                    }
                }
                else if (cmd == GlobalDefine.CLEAR_SEL)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, retChassisID, 0, 1);
                        retValue.Add(retChassisID);
                    }
                }
                else if (cmd == GlobalDefine.GET_FRU_INVENTORY_AREA_INFO)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);
                        Array.Copy(sIPMIBuff, iValue + 3, rqSA, 0, 1);
                        Array.Copy(sIPMIBuff, iValue + 4, retChassisID, 0, 1);
                        retValue.Add(oneByte);
                        retValue.Add(rqSA);
                        retValue.Add(retChassisID);
                    }
                }
                else if (cmd == GlobalDefine.READ_FRU_INVENTORY_DATA)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);
                        byte sessionValidFlag = oneByte[0];
                        // The first data byte gives the number of data bytes that follow. Both
                        // entries are added only if that many bytes fit below limit. For example,
                        // a count of 16 without an auth code needs bytes 22 to 37, so limit must
                        // be at least 38.
                        if (InRange(iValue + 3, sessionValidFlag, limit))
                        {
                            byte[] sessionData = new byte[sessionValidFlag];
                            Array.Copy(sIPMIBuff, iValue + 3, sessionData, 0, sessionValidFlag);
                            retValue.Add(oneByte);
                            retValue.Add(sessionData);
                        }
                    }
                }
            }
            else if (NetFunc == GlobalDefine.SENSOR_EVENT_RESPONSE)
            {
                if (cmd == GlobalDefine.GET_DEVICE_SDR)
                {
                    // Uses the same ilength - 10 record sizing and checks as GET_SDR.
                    if (compeletecode == 0 && InRange(iValue + 4, ilength - 6 - 4, limit))
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte, 0, 2);
                        retValue.Add(twoByte);
                        byte[] recordData = new byte[ilength - 6 - 4];
                        Array.Copy(sIPMIBuff, iValue + 4, recordData, 0, ilength - 6 - 4);
                        retValue.Add(recordData);
                    }
                }
                else if (cmd == GlobalDefine.GET_SENSOR_THRESHOLD)
                {
                    if (compeletecode == 0 && InRange(iValue + 4, ilength - 6 - 2, limit))
                    {
                        // Only 7 bytes go into the 16-byte array, so its last 9 bytes stay zero.
                        // The second entry copies ilength - 8 bytes starting at iValue+4.
                        Array.Copy(sIPMIBuff, iValue + 2, sixteenByte, 0, 7);
                        retValue.Add(sixteenByte);
                        byte[] responseData = new byte[ilength - 6 - 2];
                        Array.Copy(sIPMIBuff, iValue + 4, responseData, 0, ilength - 6 - 2);
                        retValue.Add(responseData);
                    }
                }
                else if (cmd == GlobalDefine.GET_SENSOR_READING)
                {
                    if (compeletecode == 0 && InRange(iValue + 4, ilength - 6 - 2, limit))
                    {
                        // The 4-byte entry and the ilength - 8 entry both cover iValue+4 onward.
                        // For example, ilength 12 gives a 4-byte second entry spanning iValue+4 to
                        // iValue+7.
                        Array.Copy(sIPMIBuff, iValue + 2, fourByte1, 0, 4);
                        retValue.Add(fourByte1);
                        byte[] responseData = new byte[ilength - 6 - 2];
                        Array.Copy(sIPMIBuff, iValue + 4, responseData, 0, ilength - 6 - 2);
                        retValue.Add(responseData);
                    }
                }
                else if (cmd == GlobalDefine.GET_PEF_CAPABILITIES)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, threeByte, 0, 3);
                        retValue.Add(threeByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_PEF_CONFIGURATION_PARAMETERS)
                {
                    // Here the copy starts right after the completion code, taking ilength - 8
                    // bytes.
                    if (compeletecode == 0 && InRange(iValue + 2, ilength - 6 - 2, limit))
                    {
                        byte[] responseData = new byte[ilength - 6 - 2];
                        Array.Copy(sIPMIBuff, iValue + 2, responseData, 0, ilength - 6 - 2);
                        retValue.Add(responseData);
                    }
                }
            }
            else if (NetFunc == GlobalDefine.TRANSPORT_RESPONSE)//Transport
            {
                if (cmd == GlobalDefine.GET_LAN_CONFIGURATION) //GetLanConfig
                {
                    // The first data byte is its own entry, and the parameter data is the ilength
                    // - 9 bytes after it. A length byte below 9 gives a negative count, which
                    // InRange rejects.
                    if (compeletecode == 0 && InRange(iValue + 3, ilength - 6 - 3, limit))
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte, 0, 1);//乱七八糟的参数
                        retValue.Add(oneByte);
                        byte[] parameterData = new byte[ilength - 6 - 3];
                        Array.Copy(sIPMIBuff, iValue + 3, parameterData, 0, ilength - 6 - 3);
                        retValue.Add(parameterData);
                    }
                }
                else if (cmd == GlobalDefine.GET_LAN_STATISTICS)
                {
                    if (compeletecode == 0)
                    {
                        // Eighteen fixed bytes are copied with no InRange check.
                        byte[] eighteenByte = new byte[18];
                        Array.Copy(sIPMIBuff, iValue + 2, eighteenByte, 0, 18);
                        retValue.Add(eighteenByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_SOL_CONFIGURATION_PARAMETERS)
                {
                    if (compeletecode == 0)
                    {
                        byte[] twoByte3 = new byte[2];
                        Array.Copy(sIPMIBuff, iValue + 2, twoByte3, 0, 2);
                        retValue.Add(twoByte3);
                    }
                }
            }
            else if (NetFunc == GlobalDefine.OEM_RESPONSE)
            {
                // Each OEM command below adds one fixed span of 1, 2, 4 or 8 bytes from iValue+2,
                // only when the completion code is 0.
                if (cmd == GlobalDefine.GET_BIOS_TYPE)
                {
                    if (compeletecode == 0)
                    {
                        Array.Copy(sIPMIBuff, iValue + 2, retChassisID, 0, 1);
                        retValue.Add(retChassisID);
                        Array.Copy(sIPMIBuff, iValue + 3, oneByte, 0, 1);
                        retValue.Add(oneByte);
                    }
                }
                else if (cmd == GlobalDefine.GET_PRODUCT_ID)
                {
                    if (compeletecode == 0)
                    {
                        byte[] eightByte = new byte[8];
                        Array.Copy(sIPMIBuff, iValue + 2, eightByte, 0, 8);
                        retValue.Add(eightByte);
                    }
                }
                else if (cmd == GlobalDefine.IS_UID_LED_PRESENT)
                {
                    if (compeletecode == 0)
                    {
                        byte[] oneByte11 = new byte[1];
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte11, 0, 1);
                        retValue.Add(oneByte11);
                    }
                }
                else if (cmd == GlobalDefine.IS_SUPPORT_STANDARD_GRACEFUL_SHUTDOWN_FOR_OSA)
                {
                    if (compeletecode == 0)
                    {
                        byte[] oneByte12 = new byte[1];
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte12, 0, 1);
                        retValue.Add(oneByte12);
                    }
                }
                else if (cmd == GlobalDefine.GET_LAN_DRIVER)
                {
                    if (compeletecode == 0)
                    {
                        byte[] fourByte3 = new byte[4];
                        Array.Copy(sIPMIBuff, iValue + 2, fourByte3, 0, 4);
                        retValue.Add(fourByte3);
                    }
                }
                else if (cmd == GlobalDefine.IS_POWER_SUPPLY_FAILURE_REVERSE)
                {
                    if (compeletecode == 0)
                    {
                        byte[] oneByte13 = new byte[1];
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte13, 0, 1);
                        retValue.Add(oneByte13);
                    }
                }
                else if (cmd == GlobalDefine.CHECK_NO_VM_AND_WEB)
                {
                    if (compeletecode == 0)
                    {
                        byte[] oneByte14 = new byte[1];
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte14, 0, 1);
                        retValue.Add(oneByte14);
                    }
                }
                else if (cmd == GlobalDefine.IS_OEM_COMMAND_SUPPORTED)
                {
                    if (compeletecode == 0)
                    {
                        byte[] oneByte15 = new byte[1];
                        Array.Copy(sIPMIBuff, iValue + 2, oneByte15, 0, 1);
                        retValue.Add(oneByte15);
                    }
                }
            }
        }




        private static bool InRange(int offset, int count, int limit)
        {
            // Rejects negative offsets and counts, so a length byte smaller than a branch's fixed
            // overhead yields no entries instead of a negative array size. For example, offset 23,
            // count 20 and limit 40 fail because 43 > 40.
            return offset >= 0 && count >= 0 && offset + count <= limit;
        }

        /*加密方式OEM*/
        private void EncryptOEM()
        {
            // The auth code is MD5 of (MD5(password) XOR challenge). The password digest is XORed
            // byte by byte with the first 16 challenge bytes and hashed again. The result replaces
            // those challenge bytes, which RMCPSetup then copies into AuthCode.
            byte[] temp = new byte[16];
            // Only PasswordLength bytes are hashed here, so a short password is not padded to 16
            // bytes as it is in EncryptMD5.
            byte[] bUserpassword = new byte[Session.PasswordLength];
            try
            {
                MD5 md = new MD5CryptoServiceProvider();

                Array.Copy(Session.UserPassword, 0, bUserpassword, 0, Session.PasswordLength);
                md.ComputeHash(bUserpassword);
                byte[] result = md.Hash;

                for (int i = 0; i < 16; i++)
                    temp[i] = (byte)((Session.ChallengeStringData[i]) ^ (result[i]));

                // Resets the hasher before the second pass, so md.Hash afterwards holds only the
                // digest of temp.
                md.Initialize();
                md.ComputeHash(temp);
                result = md.Hash;
                Array.Copy(result, 0, Session.ChallengeStringData, 0, 16);
            }
            // A failed hash ends the request: the raw challenge is never sent as the auth code.
            catch (System.Exception) { throw; }
        }

        /*
         * 加密方式Md5
         * 1.Authentication性质需为Open+MD2+MD5
         * 2.User Password不能为Default Password (Empty)
         * 3.服务器的Password不能为Default Password (Empty)
         * 4.ClientCanCheck选项被打开
         */
        private void EncryptMD5()
        {
            // The hash input is the password, session ID, whole IPMI message, session sequence,
            // then the password again. The message part is six header bytes plus size()-6 data
            // bytes. That makes 16 + 4 + size + 4 + 16 bytes, for example 48 for a message size of
            // 8.
            byte[] temp = new byte[20 + IMessage.size() + 4 + 16];
            int iPointer = 0;
            // The password is copied at its real length but the pointer always moves 16, so a
            // shorter password is zero-padded by the freshly allocated array.
            Array.Copy(Session.UserPassword, 0, temp, iPointer, Session.PasswordLength);
            iPointer += 16;
            // The session ID here and the sequence below come from the CSession, not from the
            // HSession fields that Encode writes.
            Array.Copy(Session.SessionID, 0, temp, iPointer, 4);
            iPointer += 4;

            temp[iPointer++] = IMessage.rsSA;
            temp[iPointer++] = IMessage.NetFnLun;
            temp[iPointer++] = IMessage.checksum1;
            temp[iPointer++] = IMessage.rqSA;
            temp[iPointer++] = IMessage.rqSeqLun;
            temp[iPointer++] = IMessage.cmd;
            Array.Copy(IMessage.Data, 0, temp, iPointer, IMessage.size() - 6);
            iPointer += ((IMessage.size() - 6));
            Array.Copy(Session.SessionSeq, 0, temp, iPointer, 4);
            iPointer += 4;
            Array.Copy(Session.UserPassword, 0, temp, iPointer, Session.PasswordLength);
            iPointer += 16;
            
            try
            {
                MD5 md = new MD5CryptoServiceProvider();
                md.Initialize();
                md.ComputeHash(temp);
                byte[] result = md.Hash;
                // The 16-byte digest replaces the challenge data, and RMCPSetup copies it into
                // AuthCode next.
                Array.Copy(result, 0, Session.ChallengeStringData, 0, 16);
            }
            // A failed hash ends the request: the raw challenge is never sent as the auth code.
            catch (System.Exception) { throw; }
        }


    }
}
