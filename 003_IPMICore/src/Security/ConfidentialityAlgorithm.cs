namespace IPMICore.Security
{
    /// <summary>
    /// Base for ciphers: each call takes an IV, a key and the data, in that order.
    /// </summary>
    abstract class ConfidentialityAlgorithm
    {
        public abstract byte[] encrypt(byte[] paramArrayOfByte1, byte[] paramArrayOfByte2, byte[] paramArrayOfByte3);
        public abstract byte[] decrypt(byte[] paramArrayOfByte1, byte[] paramArrayOfByte2, byte[] paramArrayOfByte3);
        protected ConfidentialityAlgorithm()
        {
        }
    }
}
