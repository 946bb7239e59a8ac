using System;
using System.Security.Cryptography;

namespace IPMICore.Security.Impl
{
    class MD5_128 : IntegrityAlgorithm
    {
        #region IntegrityAlgorithm Members
        public override byte[] code(byte[] key, byte[] plainText)
        {
            byte[] result = null;
            try
            {
                MD5 mD5 = MD5.Create();
                // The digest covers the key, the data and the key again, so only a holder of the
                // key can make it.
                byte[] keyed = new byte[key.Length * 2 + plainText.Length];
                Array.Copy(key, 0, keyed, 0, key.Length);
                Array.Copy(plainText, 0, keyed, key.Length, plainText.Length);
                Array.Copy(key, 0, keyed, key.Length + plainText.Length, key.Length);
                result = mD5.ComputeHash(keyed);
            }
            catch (Exception)
            {
            }
            return result;
        }
        #endregion
    }
}
