// Stand-in for the Firebase Analytics SDK (Firebase.Analytics.FirebaseAnalytics): prints each event.
using System;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLevelUp = "level_up", ParameterLevel = "level", EventPostScore = "post_score", ParameterScore = "score";

		/// <summary>
		/// Only prints; the SDK sends the event to Analytics.
		/// </summary>
		public static void LogEvent(string name, string parameterName, int value) => Console.WriteLine($"[analytics] {name} {parameterName}={value}");
		public static void LogEvent(string name, string parameterName, string value) => Console.WriteLine($"[analytics] {name} {parameterName}={value}");
	}
}
