/*
 * Returns the full 20-byte HMAC-SHA1 of plainText under key, for use in the RAKP exchange. If
 * hashing throws, the exception is swallowed and null is returned.
 */
using System;
using System.Security.Cryptography;

namespace IPMICore.Security
{
    class RAKP_HMAC_SHA1 : RAKPAlgorithm
    {
        public override byte[] mac(byte[] key, byte[] plainText)
        {
            byte[] resultHmac = null;
            try
            {
                HMACSHA1 hmac = new HMACSHA1(key);
                resultHmac = hmac.ComputeHash(plainText);
            }
            catch (Exception)
            {
            }
            return resultHmac;
        }
    }
}
