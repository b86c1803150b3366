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
		if(g.tracker!=null)
			g.tracker.trackEvent("level_up",""+newLevel,string.Empty);
	}
	
	public static void trackScore(int newScore)
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore,FirebaseAnalytics.ParameterScore,newScore);
		if(g.tracker!=null)
			g.tracker.trackEvent("score",""+newScore,string.Empty);
	}
	
	public static void trackEvent(string cat,string act,string lab="")
	{
        FirebaseAnalytics.LogEvent(cat,act,lab);
		if(g.tracker!=null)
			g.tracker.trackEvent(cat,act,lab);
    }
}
