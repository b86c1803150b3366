/*
 * Static symmetric encrypt/decrypt and Base64 encode/decode calls; each ignores its arguments and
 * returns an empty string, so no data round-trips through them.
 */
namespace GALVENO.WSANative.Security
{
    public static class WSANativeSecurity
    {
        public static string SymmetricEncrypt(string key, string iv, string data)
        {
            return string.Empty;
        }

        public static string SymmetricDecrypt(string key, string iv, string data)
        {
            return string.Empty;
        }

        public static string EncodeBase64(string data)
        {
            return string.Empty;
        }

        public static string DecodeBase64(string data)
        {
            return string.Empty;
        }
    }
}
