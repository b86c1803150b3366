/*
 * Forwards level, score and custom events to Firebase Analytics and, when g.tracker is set, to
 * that tracker as well.
 */
using Firebase.Analytics;
using Snippets;

/// <summary>
/// Sends events to Firebase Analytics and to the game tracker
/// </summary>
static class TrackerManager
{
	public static void trackLevelUp(int newLevel)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp,FirebaseAnalytics.ParameterLevel,newLevel);		
		if(Snippets.g.tracker!=null)
			Snippets.g.tracker.trackEvent("level_up",""+newLevel,string.Empty);
	}
	
	public static void trackScore(int newScore)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore,FirebaseAnalytics.ParameterScore,newScore);
		if(Snippets.g.tracker!=null)
			Snippets.g.tracker.trackEvent("score",""+newScore,string.Empty);
	}
	
	public static void trackEvent(string cat,string act,string lab="")
	{
        // Firebase gets cat as event name, act as parameter name and lab as its value.
        FirebaseAnalytics.LogEvent(cat,act,lab);
		if(Snippets.g.tracker!=null)
			Snippets.g.tracker.trackEvent(cat,act,lab);
    }
}
