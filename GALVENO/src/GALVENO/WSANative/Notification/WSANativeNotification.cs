/*
 * Static toast and push-notification calls plus a channel type; every method body is empty, so
 * nothing is shown, scheduled or removed, and no response callback runs.
 */
namespace GALVENO.WSANative.Notification
{
    using System;

    public static class WSANativeNotification
    {
        public static void ShowToastNotification(string title, string text, string tag, Uri image = null)
        {
        }

        public static void ShowScheduledToastNotification(string title, string text, DateTime deliveryTime, string tag, Uri image = null)
        {
        }

        public static void RemoveToastNotification(string tag)
        {
        }

        public static void CreatePushNotificationChannel(Action<WSAPushNotificationChannel> response)
        {
        }

        public static void SendPushNotificationUriToServer(string serverUrl, string channelUri, string authorisation, Action<bool, string> response)
        {
        }
    }

    public class WSAPushNotificationChannel
    {
        /// <summary>
        /// A public delegate field that no code in this class invokes.
        /// </summary>
        public Action PushNotificationReceived;

        /// <summary>
        /// Uri always reads as an empty string, and ExpirationTime as DateTimeOffset.MinValue.
        /// </summary>
        public string Uri
        {
            get { return string.Empty; }
        }

        public DateTimeOffset ExpirationTime
        {
            get { return DateTimeOffset.MinValue; }
        }

        public void Close()
        {
        }
    }
}
