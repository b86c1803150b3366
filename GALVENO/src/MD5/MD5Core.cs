namespace MD5
{
    /// <summary>
    /// The 16-byte MD5 digest that Encryption stores and checks.
    /// </summary>
    static class MD5Core
    {
        public static byte[] GetHash(byte[] input)
        {
            return global::System.Security.Cryptography.MD5.HashData(input);
        }
    }
}
