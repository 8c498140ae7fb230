/*
 * Holds one complex value as a pair of integer real and imaginary parts.
 */
namespace TransponderReport
{
    public struct Complex
    {
        public int Real;
        public int Imag;
    }
}
