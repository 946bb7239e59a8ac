/*
 * Hex string parsing and keyed MD5 helpers; RAKP_HMAC_MD5 implements RAKPAlgorithm's mac with
 * HMAC-MD5.
 */
using System;
using System.Security.Cryptography;

namespace IPMICore.Security
{
        class Algorithm
        {
            /**
             * @return the key value of type byte[]
             */
            public byte[] hexToBytes(String s)
            {
                // Two characters make one byte, so "0A1F" gives {0x0A, 0x1F}. An odd trailing
                // character is ignored, and a non-hex pair throws FormatException.
                byte[] key = new byte[s.Length / 2];
                for (int i = 0; i < key.Length; i++)
                {
                    key[i] = (byte)(int.Parse(s.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber));
                }
                return key;
            }
        }
    abstract class RAKPAlgorithm :Algorithm {

        public abstract byte[] mac(byte[] key, byte[] plainText);
    }
    class RAKP_HMAC_MD5 :RAKPAlgorithm
    {
        public override byte[] mac(byte[] key, byte[] plainText)
        {
            // Returns the 16-byte digest, or null if creating the HMAC or hashing throws, for
            // example on a null key.
            byte[] ret = null;
            try
            {
                HMACMD5 md = new HMACMD5(key);
                ret = md.ComputeHash(plainText);
            }
            catch (System.Exception e) { }
            return ret;
        }
    }
}
