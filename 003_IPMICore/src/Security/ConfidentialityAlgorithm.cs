/*
 * Abstract base for ciphers that take an IV, a key and data and return the transformed bytes.
 */
namespace IPMICore.Security
{
    abstract class ConfidentialityAlgorithm
    {
        public abstract byte[] encrypt(byte[] iv, byte[] key, byte[] plainText);
        public abstract byte[] decrypt(byte[] iv, byte[] key, byte[] encryptText);
        protected ConfidentialityAlgorithm()
        {
        }
    }
}
