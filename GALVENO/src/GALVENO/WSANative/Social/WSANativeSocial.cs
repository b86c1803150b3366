/*
 * Static calls to show store pages, compose an email and share content; all four bodies are empty
 * and return without acting.
 */
namespace GALVENO.WSANative.Social
{
    using System.Xml.Serialization;

    public static class WSANativeSocial
    {
        public static void ShowAppStoreDescriptionPage(string appId)
        {
        }

        public static void ShowAppStoreReviewPage(string appId)
        {
        }

        public static void ComposeEmail(string emailAddress)
        {

        }

        public static void Share<T>(string title, string description, T content)
        {
        }
    }
}
