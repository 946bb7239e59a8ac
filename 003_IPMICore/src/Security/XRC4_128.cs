/*
 * Cipher on the ConfidentialityAlgorithm contract whose encrypt and decrypt both return null for
 * any input.
 */
namespace IPMICore.Security
{
    class XRC4_128 : ConfidentialityAlgorithm
    {
        public override byte[] encrypt(byte[] iv, byte[] key, byte[] plainText)
        {
            return null;
        }

        public override byte[] decrypt(byte[] iv, byte[] key, byte[] encryptText)
        {
            return null;
        }
    }
}
