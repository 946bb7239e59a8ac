/*
 * Builds a jagged byte array of Size1 rows, each a new Size2-byte array; a negative Size1 gives
 * null, and a negative Size2 leaves every row null.
 */
namespace IPMICore.Commands
{
    static class RectangularArrays
    {
        internal static byte[][] ReturnRectangularByteArray(int Size1, int Size2)
        {

            byte[][] matrix;
            if (Size1 > -1)
            {
                matrix = new byte[Size1][];
                if (Size2 > -1)
                {
                    for (int i = 0; i < Size1; i++)
                    {
                        matrix[i] = new byte[Size2];
                    }
                }
            }
            else
            {
                matrix = null;
            }
            return matrix;
        }

    }
}
