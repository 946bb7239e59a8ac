using System.Security.Cryptography;

namespace IPMICore.Security
{
    /// <summary>
    /// Base for integrity algorithms: code(key, data) returns the integrity bytes.
    /// </summary>
    abstract class IntegrityAlgorithm
    {
        public abstract byte[] code(byte[] paramArrayOfByte1, byte[] paramArrayOfByte2);
        protected IntegrityAlgorithm()
        {
        }
    }
}
