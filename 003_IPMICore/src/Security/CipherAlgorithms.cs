namespace IPMICore.Security
{
    /// <summary>
    /// Authentication algorithm codes, as CipherSuite holds them.
    /// </summary>
    enum AuthenticationAlgorithm : byte
    {
        NONE = CipherSuite.AUTHENTICATION_ALGORITHM_RAKP_NONE,
        HMAC_SHA1 = CipherSuite.AUTHENTICATION_ALGORITHM_RAKP_HMAC_SHA1,
        HMAC_MD5 = CipherSuite.AUTHENTICATION_ALGORITHM_RAKP_HMAC_MD5
    }

    /// <summary>
    /// Integrity algorithm codes, as CipherSuite holds them.
    /// </summary>
    enum IntegrityAlgorithms : byte
    {
        NONE = CipherSuite.INTEGRITY_ALGORITHM_NONE,
        HMAC_SHA1_96 = CipherSuite.INTEGRITY_ALGORITHM_HMAC_SHA1_96,
        HMAC_MD5_128 = CipherSuite.INTEGRITY_ALGORITHM_HMAC_MD5_128,
        MD5_128 = CipherSuite.INTEGRITY_ALGORITHM_MD5_128
    }

    /// <summary>
    /// Key-exchange "none": no digest, so it adds no bytes.
    /// </summary>
    class RAKP_HMAC_NONE : RAKPAlgorithm
    {
        public override byte[] mac(byte[] key, byte[] plainText)
        {
            return new byte[0];
        }
    }
}
