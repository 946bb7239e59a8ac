/*
 * Holds the fixed fields of an ASF message. MessageData loads constant values into them, and size
 * reports the byte count a sender would reserve for them.
 */
namespace IPMICore.Protocol
{
    class ASFMessage
    {
        public sbyte messagetype = 0;
        public byte messagetag = 0;
        public byte reserved = 0;
        public byte datalength = 0;
        public sbyte[] IANAnum = new sbyte[4];

        /**
         * ASF Message constructor.
         */
        public ASFMessage() { }

        /**
         * Message Data Filling.
         */
        public void MessageData()
        {
            IANAnum[0] = 0x00;
            IANAnum[1] = 0x00;
            IANAnum[2] = 0x11;
            // -66 and -128 are the sbyte forms of the byte values 0xBE and 0x80.
            IANAnum[3] = -66;
            messagetype = -128;
            messagetag = 0;
            reserved = 0;
            datalength = 0;
        }

        /**
         * @return int
         */
        public int size()
        {
            // The constant 8 counts the four IANA bytes plus the four one-byte fields.
            return 8;
        }

    }
}
