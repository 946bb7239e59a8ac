/*
 * Computes HMAC-MD5 of plainText with key through the .NET HMACMD5 class and returns the 16-byte
 * digest as the integrity code.
 */
using System;
using System.Security.Cryptography;

namespace IPMICore.Security
{
    class HMAC_MD5_128 : IntegrityAlgorithm
    {
        public HMAC_MD5_128()
        {
        }

        public override byte[] code(byte[] key, byte[] plainText)
        {

            byte[] dRet = null;
            try
            {
                HMACMD5 hMac = new HMACMD5(key);
                dRet = hMac.ComputeHash(plainText);
            }
            catch (Exception)
            {

            }
            byte[] cipherTextTrunc = new byte[16];
            System.Array.Copy(dRet, 0, cipherTextTrunc, 0, 16);

            return cipherTextTrunc;
        }
    }
}
