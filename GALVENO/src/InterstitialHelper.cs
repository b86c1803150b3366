/// <summary>
/// Thin facade that forwards interstitial update, readiness, fetching and show calls to
/// AdMobHelper.
/// </summary>
public static class InterstitialHelper
{

	public static void init()
	{

	}

	public static void update()
	{
		AdMobHelper.update();
	}

	public static bool hasAd()
	{
		return AdMobHelper.isReady();
	}

	public static bool isFetching()
	{
		return AdMobHelper.isFetching();
	}

	public static bool show()
	{
		return AdMobHelper.show();
	}

}
