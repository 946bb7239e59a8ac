/*
 * Computes HMAC-SHA1 of plainText under key and keeps the first 12 of its 20 bytes, which is 96
 * bits. If hashing throws, the exception is swallowed and Array.Copy throws ArgumentNullException
 * on null.
 */
using System;
using System.Security.Cryptography;

namespace IPMICore.Security
{
    class HMAC_SHA1_96 : IntegrityAlgorithm
    {
        public override byte[] code(byte[] key, byte[] plainText)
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
            byte[] integrityData = new byte[12];
            Array.Copy(resultHmac, 0, integrityData, 0, 12);
            return integrityData;
        }
    }
}
