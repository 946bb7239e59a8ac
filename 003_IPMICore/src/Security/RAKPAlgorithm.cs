namespace IPMICore.Security
{
    /// <summary>
    /// Base for key-exchange MAC algorithms: mac(key, data) returns the digest.
    /// </summary>
    abstract class RAKPAlgorithm
    {
        public abstract byte[] mac(byte[] paramArrayOfByte1, byte[] paramArrayOfByte2);
        protected RAKPAlgorithm()
        {
        }
    }
}
