/*
 * Builds the body of an IPMI request. MessageCmd sets the header bytes and the first checksum, and
 * MessageData lays out the payload. checksum2 and size are then read from that state when the
 * frame is assembled, so both setup methods must run first.
 */
using System;
using System.Collections;

namespace IPMICore.Protocol
{
    class IPMIMessage
    {
        public byte rsSA = 0;
        public byte NetFnLun = 0;
        public byte checksum1 = 0;
        public byte rqSA = 0;
        public byte rqSeqLun = 0;
        public byte cmd = 0;

        public byte[] Data = new byte[256];
        public int DataPointer = 0;

        public IPMIMessage()
        {
        }

        /**
         * Message Command Filling
         * 
         * @param NetFn
         * @param cmdFN
         * @param rqSA
         */
        public void MessageCmd(byte NetFn, byte CmdFN, byte RqSa)
        {
            rsSA = 0x20;
            NetFnLun = NetFn;
            // Two's-complement checksum over rsSA and NetFnLun, so that their sum plus checksum1
            // is 0 modulo 256. For example, NetFn 0x18 gives 0x100 - 0x38 = 0xC8, and 0x20 + 0x18
            // + 0xC8 = 0x100.
            checksum1 = (byte)(0x100 - (0x20 + NetFn));
            rqSA = RqSa;
            rqSeqLun = 0;
            cmd = CmdFN;
        }

        /**
         * Message Data Filling
         * 
         * @param pPara Message parameter.
         */
        public void MessageData(ArrayList pPara)
        {
            DataPointer = 0;
            for (int i = 0; i < 256; i++)
            {
                Data[i] = 0x00;
            }
            // The first three entries of pPara are skipped. Strings and types other than Int32 and
            // byte[] are ignored. An Int32 writes its low byte followed by a 0. For example, [x,
            // y, z, 5, {1,2}] gives 05 00 01 02 and DataPointer 4. More than 256 bytes in total
            // throws.
            for (int i = 3; i < pPara.Count; i++)
            {
                if (pPara[i].GetType().FullName.CompareTo("System.String") != 0)
                {
                    if (pPara[i].GetType().FullName.CompareTo("System.Int32") == 0)
                    {
                        int tmp = (int)pPara[i];
                        Data[DataPointer++] = (byte)tmp;
                        Data[DataPointer++] = 0;
                    }
                    if (pPara[i].GetType().FullName.CompareTo("System.Byte[]") == 0)
                    {
                        byte[] tmpArray = (byte[])pPara[i];
                        int dataLen = tmpArray.Length;
                        Array.Copy(tmpArray, 0, Data, DataPointer, dataLen);
                        DataPointer += dataLen;
                    }
                }
            }
        }

        public byte checksum2()
        {
            // Byte arithmetic wraps each addition modulo 256. The final subtraction makes rqSA +
            // rqSeqLun + cmd + data + checksum2 equal 0 modulo 256.
            byte cs2 = (byte)(rqSA + rqSeqLun + cmd);
            for (int i = 0; i < DataPointer; i++)
            {
                cs2 += Data[i];
            }
            return (byte)(0x100 - cs2);
        }

        public int size()
        {
            // The 7 counts the six header bytes plus checksum2, and DataPointer adds the payload
            // length.
            return 7 + DataPointer;
        }
        

    }
}
