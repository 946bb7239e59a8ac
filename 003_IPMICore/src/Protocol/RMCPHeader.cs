/*
 * Holds the 4-byte RMCP header that RMCP.Encode writes first: version 6, reserved 0, sequence
 * number and message class. init restores version and reserved and sets the class, and the
 * parameterless form picks the IPMI class.
 */
using System;

namespace IPMICore.Protocol
{
        class RMCPHeader
        {
            public byte Version = 6;
            public byte Reserved = 0;
            public byte RMCPSeqNum;		//RMCP序列号
            public byte ClassOfMesg;			//Message Type
            private int initialVal = -1;

            public void init(byte ClassMsg)//针对不同类型的ClassMessage,初始化时必须传有不同的值
            {
                Version = 6;
                Reserved = 0;
                // initialVal of -1 cast to byte gives 0xFF, the RMCP sequence value meaning no
                // RMCP acknowledgement is wanted.
                RMCPSeqNum = (byte)this.initialVal;
                ClassOfMesg = ClassMsg;
            }
            public void init()//针对不同类型的ClassMessage,初始化时必须传有不同的值
            {
                init(GlobalDefine.IPMIMessage);

            }

            public int size() { return 4; }

            public byte[] rawData()
            {
                byte[] rawdata = new byte[4];
                rawdata[0] = this.Version;
                rawdata[1] = this.Reserved;
                rawdata[2] = this.RMCPSeqNum;
                rawdata[3] = this.ClassOfMesg;
                return rawdata;
            }
        }
}
