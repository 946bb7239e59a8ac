/*
 * Abstract base for integrity codes: code returns the authentication bytes for plainText under
 * key.
 */
using System.Security.Cryptography;

namespace IPMICore.Security
{
    abstract class IntegrityAlgorithm
    {
        public abstract byte[] code(byte[] key, byte[] plainText);
        protected IntegrityAlgorithm()
        {
        }
    }
}
