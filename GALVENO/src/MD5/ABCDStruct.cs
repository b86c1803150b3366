/*
 * Groups four unsigned 32-bit values, A, B, C and D, as one value type.
 */
namespace MD5
{
    struct ABCDStruct
    {
        public uint A;
        public uint B;
        public uint C;
        public uint D;
    }
}
