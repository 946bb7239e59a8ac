/*
 * Holds the IPMI cipher suite choice as three algorithm numbers: authentication, integrity and
 * confidentiality. Each number indexes its matching name array and equals one of the byte
 * constants. setCipherSuiteById copies one row of CIPHER_SUITES into all three values at once, and
 * the getters and setters read or change them one by one.
 */
namespace IPMICore.Security
{
    class CipherSuite
    {
        public string[] AUTHENTICATION_ALGORITHMS = { "RAKP-none", "RAKP-HMAC-SHA1", "RAKP-HMAC-MD5" };

        public string[] INTEGIRTY_ALGORITHMS = { "None", "HMAC-SHA1-96", "HMAC-MD5-128", "MD5-128" };

        public string[] CONFIDENTICALITY_ALGORITHMS = { "None", "AES-CBC-128", "xRC4-128", "xRC4-40" };

        public const byte AUTHENTICATION_ALGORITHM_RAKP_NONE = 0x00;

        public const byte AUTHENTICATION_ALGORITHM_RAKP_HMAC_SHA1 = 0x01;

        public const byte AUTHENTICATION_ALGORITHM_RAKP_HMAC_MD5 = 0x02;

        public const byte INTEGRITY_ALGORITHM_NONE = 0x00;

        public const byte INTEGRITY_ALGORITHM_HMAC_SHA1_96 = 0x01;

        public const byte INTEGRITY_ALGORITHM_HMAC_MD5_128 = 0x02;

        public const byte INTEGRITY_ALGORITHM_MD5_128 = 0x03;

        public const byte CONFIDENTIALITY_ALGORITHM_NONE = 0x00;

        public const byte CONFIDENTIALITY_ALGORITHM_AES_CBC_128 = 0x01;

        public const byte CONFIDENTIALITY_ALGORITHM_XRC4_128 = 0x02;

        public const byte CONFIDENTIALITY_ALGORITHM_XRC4_40 = 0x03;

        /// <summary>
        /// Row n is cipher suite n, given as {authentication, integrity, confidentiality}. Example:
        /// row 3 is {1, 1, 1}, which is RAKP-HMAC-SHA1, HMAC-SHA1-96 and AES-CBC-128.
        /// </summary>
        public byte[,] CIPHER_SUITES = {{ 0, 0, 0 },
		{ 1, 0 ,0 },
		{ 1, 1, 0 },
		{ 1, 1, 1 },
		{ 1, 1, 2 },
		{ 1, 1, 3 },
		{ 2, 0, 0 },
		{ 2, 2, 0 },
		{ 2, 2, 1 },
		{ 2, 2, 2 },
		{ 2, 2, 3 },		
		{ 2, 3, 0 },		
		{ 2, 3, 1 },		
		{ 2, 3, 2 },		
		{ 2, 3, 3 }};

        /// <summary>
        /// The defaults of 1, 1, 1 equal row 3 of CIPHER_SUITES.
        /// </summary>
        public byte authenticationAlgorithm = 1;

        public byte integrityAlgorithm = 1;

        public byte confidentialityAlgorithm = 1;


        public byte getAuthenticationAlgorithm()
        {
            return this.authenticationAlgorithm;
        }

        public void setAuthenticationAlgorithm(byte authenticationAlgorithm)
        {
            this.authenticationAlgorithm = authenticationAlgorithm;
        }

        public byte getIntegrityAlgorithm()
        {
            return this.integrityAlgorithm;
        }

        public void setIntegrityAlgorithm(byte integrityAlgorithm)
        {
            this.integrityAlgorithm = integrityAlgorithm;
        }

        public byte getConfidentialityAlgorithm()
        {
            return this.confidentialityAlgorithm;
        }

        public void setConfidentialityAlgorithm(byte confidentialityAlgorithm)
        {
            this.confidentialityAlgorithm = confidentialityAlgorithm;
        }

        /// <summary>
        /// Accepts IDs 0 to 14, one per row. An ID of 15 or more returns false and leaves all three
        /// values unchanged; a byte can never be below zero.
        /// </summary>
        public bool setCipherSuiteById(byte id)
        {
            if (id < 0 || id > 14)
            {
                return false;
            }
            this.setAuthenticationAlgorithm(this.CIPHER_SUITES[id, 0]);
            this.setIntegrityAlgorithm(this.CIPHER_SUITES[id, 1]);
            this.setConfidentialityAlgorithm(this.CIPHER_SUITES[id, 2]);

            return true;
        }
    }
}
