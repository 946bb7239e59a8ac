using System;
using System.Security.Cryptography;

namespace IPMICore.Security.Impl
{
    class MD5_128 : IntegrityAlgorithm
    {
        #region IntegrityAlgorithm Members
        /// <summary>
        /// Any exception while hashing is swallowed and the method returns null. On success the
        /// result is the 16-byte MD5 digest.
        /// </summary>
        public override byte[] code(byte[] key, byte[] plainText)
        {
            byte[] result = null;
            try
            {
                MD5 mD5 = MD5.Create();
                // The digest covers the key, the data and the key again, so only a holder of the
                // key can make it.
                result = mD5.ComputeHash(Protocol.RAKPTalker.concat(key, plainText, key));
            }
            catch (Exception)
            {
            }
            return result;
        }
        #endregion
    }
}
