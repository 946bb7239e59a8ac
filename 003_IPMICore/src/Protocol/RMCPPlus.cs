using System;
using System.Security.Cryptography;
using IPMICore.Security;
using IPMICore.Utils;

namespace IPMICore.Protocol
{
    /// <summary>
    /// IPMI v2.0 (RMCP+) packet for an open session: the IPMI message is sent as an encrypted and
    /// authenticated payload. Replies are checked and decrypted, then resolved as RMCP resolves a
    /// v1.5 reply, so retValue has the same layout for both.
    /// </summary>
    class RMCPPlus : RMCP
    {
        public const byte PAYLOAD_IPMI = 0x00;
        public const byte PAYLOAD_ENCRYPTED = 0x80;
        public const byte PAYLOAD_AUTHENTICATED = 0x40;

        public SessionHeaderPlus HSessionPlus = new SessionHeaderPlus();
        public Payload payload = new Payload();
        public SessionTrailer trailer = new SessionTrailer();
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        public override int Encode(byte[] rawData)
        {
            byte[] message = new byte[IMessage.size()];
            message[0] = IMessage.rsSA;
            message[1] = IMessage.NetFnLun;
            message[2] = IMessage.checksum1;
            message[3] = IMessage.rqSA;
            message[4] = IMessage.rqSeqLun;
            message[5] = IMessage.cmd;
            Array.Copy(IMessage.Data, 0, message, 6, IMessage.DataPointer);
            message[6 + IMessage.DataPointer] = IMessage.checksum2();

            byte payloadType = PAYLOAD_IPMI;
            byte[] body = message;
            if (Session.cipherSuite.getConfidentialityAlgorithm() == CipherSuite.CONFIDENTIALITY_ALGORITHM_AES_CBC_128)
            {
                // Pad bytes 1, 2, 3 ... and the pad length fill the last 16-byte block.
                int padLength = (16 - (message.Length + 1) % 16) % 16;
                payload.confidentialityTrailer = new byte[padLength + 1];
                for (int i = 0; i < padLength; i++)
                {
                    payload.confidentialityTrailer[i] = (byte)(i + 1);
                }
                payload.confidentialityTrailer[padLength] = (byte)padLength;
                byte[] plain = new byte[message.Length + padLength + 1];
                Array.Copy(message, plain, message.Length);
                Array.Copy(payload.confidentialityTrailer, 0, plain, message.Length, padLength + 1);

                payload.confidentialityHeader = new byte[16];
                random.GetBytes(payload.confidentialityHeader);
                byte[] encrypted = new AES_CBC_128().encrypt(payload.confidentialityHeader, Session.K2, plain);
                body = new byte[16 + encrypted.Length];
                Array.Copy(payload.confidentialityHeader, body, 16);
                Array.Copy(encrypted, 0, body, 16, encrypted.Length);
                payloadType |= PAYLOAD_ENCRYPTED;
            }
            bool authenticated = Session.cipherSuite.getIntegrityAlgorithm() != CipherSuite.INTEGRITY_ALGORITHM_NONE;
            if (authenticated)
            {
                payloadType |= PAYLOAD_AUTHENTICATED;
            }

            HSessionPlus.setAuthTypeToBeRMCPPLus();
            HSessionPlus.setPayLoadType(payloadType);
            Array.Copy(HSession.SessionID, HSessionPlus.SessionID, 4);
            Array.Copy(HSession.SessionSeq, HSessionPlus.SessionSeq, 4);
            payload.payloadLength[0] = (byte)body.Length;
            payload.payloadLength[1] = (byte)(body.Length >> 8);

            int iPointer = 0;
            Array.Copy(Header.rawData(), 0, rawData, iPointer, Header.size());
            iPointer += Header.size();
            Array.Copy(HSessionPlus.rawData(), 0, rawData, iPointer, HSessionPlus.size());
            iPointer += HSessionPlus.size();
            Array.Copy(payload.payloadLength, 0, rawData, iPointer, 2);
            iPointer += 2;
            Array.Copy(body, 0, rawData, iPointer, body.Length);
            iPointer += body.Length;
            if (authenticated)
            {
                trailer.padLength = (byte)integrityPadLength(iPointer);
                trailer.integrityPAD = new byte[trailer.padLength];
                for (int i = 0; i < trailer.padLength; i++)
                {
                    rawData[iPointer++] = trailer.integrityPAD[i] = 0xFF;
                }
                rawData[iPointer++] = trailer.padLength;
                rawData[iPointer++] = trailer.nextHeader;
                trailer.authCode = integrityCode(rawData, iPointer);
                Array.Copy(trailer.authCode, 0, rawData, iPointer, trailer.authCode.Length);
                iPointer += trailer.authCode.Length;
            }
            return iPointer;
        }

        /// <summary>
        /// Leaves retValue empty and the completion code untouched when the reply is not an IPMI
        /// payload or its integrity data does not match.
        /// </summary>
        public override void ResolvePacket(byte[] recvBuf, int authcodeflag, int recvLength)
        {
            retValue.Clear();
            if (recvLength < 16 || recvBuf[4] != 0x06 || (recvBuf[5] & 0x3F) != PAYLOAD_IPMI)
                return;
            int length = ConversionUtils.ByteToInt(recvBuf, 14, 2);
            if (16 + length > recvLength)
                return;
            if ((recvBuf[5] & PAYLOAD_AUTHENTICATED) != 0)
            {
                int end = 16 + length + integrityPadLength(16 + length) + 2;
                byte[] code = integrityCode(recvBuf, end);
                if (end + code.Length != recvLength)
                    return;
                for (int i = 0; i < code.Length; i++)
                {
                    if (code[i] != recvBuf[end + i])
                        return;
                }
            }
            byte[] message = new byte[length];
            Array.Copy(recvBuf, 16, message, 0, length);
            if ((recvBuf[5] & PAYLOAD_ENCRYPTED) != 0)
            {
                if (length < 32 || length % 16 != 0)
                    return;
                byte[] iv = new byte[16];
                byte[] encrypted = new byte[length - 16];
                Array.Copy(message, iv, 16);
                Array.Copy(message, 16, encrypted, 0, encrypted.Length);
                byte[] plain = new AES_CBC_128().decrypt(iv, Session.K2, encrypted);
                int messageLength = plain.Length - 1 - plain[plain.Length - 1];
                if (messageLength < 0)
                    return;
                message = new byte[messageLength];
                Array.Copy(plain, message, messageLength);
            }
            // The v1.5 layout: the message length at byte 13 and the message from byte 14.
            byte[] v15 = new byte[recvLength];
            v15[13] = (byte)message.Length;
            Array.Copy(message, 0, v15, 14, message.Length);
            base.ResolvePacket(v15, 0, recvLength);
        }

        /// <summary>
        /// The count of 0xFF pad bytes after a payload ending at payloadEnd, so that the auth type
        /// through the next header byte is a multiple of 4 bytes; the integrity data covers those.
        /// </summary>
        private static int integrityPadLength(int payloadEnd)
        {
            return (4 - (payloadEnd - 4 + 2) % 4) % 4;
        }

        /// <summary>
        /// The integrity data, keyed with K1, over the bytes from the auth type up to end.
        /// </summary>
        private byte[] integrityCode(byte[] packet, int end)
        {
            byte[] covered = new byte[Math.Max(end - 4, 0)];
            Array.Copy(packet, 4, covered, 0, covered.Length);
            return CipherAlgorithmFactory.createIntegrityAlgorithm(Session).code(Session.K1, covered);
        }
    }
}
