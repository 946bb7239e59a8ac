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
                result = mD5.ComputeHash(plainText);
            }
            catch (Exception)
            {
            }
            return result;
        }
        #endregion
    }
}
