/*
 * Integrity choice that adds nothing: code returns an empty array and ignores both arguments.
 */
namespace IPMICore.Security
{
    class Integrity_NONE : IntegrityAlgorithm
    {
        public override byte[] code(byte[] key, byte[] plainText)
        {
            return new byte[0];
        }
    }
}
