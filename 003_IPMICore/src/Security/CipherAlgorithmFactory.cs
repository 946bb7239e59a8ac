/*
 * Turns the algorithm numbers negotiated in a session's cipher suite into concrete algorithm
 * objects. Each method reads one number from session.cipherSuite, casts it to its enum and
 * switches to create a fresh instance, so every call returns a new object. An unmatched number
 * gives null, and callers must check for it before use.
 */
using IPMICore;
using IPMICore.Security.Impl;

namespace IPMICore.Security
{
    class CipherAlgorithmFactory
    {
        public static RAKPAlgorithm createRAKPAlgorithm(CSession session)
        {
            //Get Negotiated authentication Algorithm
            RAKPAlgorithm rakpAlgorithm = null;
            // The cast accepts any number, so values outside the enum pass through here and land
            // in the default case.
            AuthenticationAlgorithm authAlgo = (AuthenticationAlgorithm)session.cipherSuite.getAuthenticationAlgorithm();
            switch (authAlgo)
            {
                case AuthenticationAlgorithm.NONE:
                    {
                        rakpAlgorithm = new RAKP_HMAC_NONE();
                        break;
                    }
                case AuthenticationAlgorithm.HMAC_SHA1:
                    {
                        rakpAlgorithm = new RAKP_HMAC_SHA1();
                        break;
                    }
                case AuthenticationAlgorithm.HMAC_MD5:
                    {
                        rakpAlgorithm = new RAKP_HMAC_MD5();
                        break;
                    }
                // Leaves rakpAlgorithm null, and that null is what the method returns.
                default:
                    break;
            }
            return rakpAlgorithm;
        }

        public static IntegrityAlgorithm createIntegrityAlgorithm(CSession session)
        {
            //Get Negotiated integrity Algorithm
            IntegrityAlgorithm integrityAlgorithm = null;
            // Same pattern as the authentication lookup, but reading the integrity number.
            IntegrityAlgorithms intAlgo = (IntegrityAlgorithms)session.cipherSuite.getIntegrityAlgorithm();

            switch (intAlgo)
            {
                case IntegrityAlgorithms.NONE:
                    {
                        integrityAlgorithm = new Integrity_NONE();
                        break;
                    }
                case IntegrityAlgorithms.HMAC_SHA1_96:
                    {
                        integrityAlgorithm = new HMAC_SHA1_96();
                        break;
                    }
                case IntegrityAlgorithms.HMAC_MD5_128:
                    {
                        integrityAlgorithm = new HMAC_MD5_128();
                        break;
                    }

                // MD5_128 hashes the key, the data and the key again with plain MD5, and its code
                // method returns null if hashing throws.
                case IntegrityAlgorithms.MD5_128:
                    {
                        integrityAlgorithm = new MD5_128();
                        break;
                    }

                // An unknown integrity number returns null, just like an unknown authentication
                // number.
                default:
                    break;
            }

            return integrityAlgorithm;
        }
    }
}
