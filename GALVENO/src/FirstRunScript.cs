/*
 * Copies the per-game inspector settings into the shared Snippets.g state, then initialises the
 * shared tools and the interstitial helpers before handing over to the ad scene. Awake has to run
 * before other code reads those globals, because they are only filled here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Snippets;

public class FirstRunScript : MonoBehaviour {
	[Tooltip("B64 Admob Interstitial per android")]
	public string AndroidAdMobInterstitialID;
	[Tooltip("ID d'app per al google tracker. No gaire important. i.e. cargame")]
	public string GoogleTrackerAppID;
	[Tooltip("Versio del joc. i.e. cargame=2, arkanoid=0, ...")]
	public int gameID = -1;
	[Tooltip("El que abans hi havia a XNAMain.cs.version")]
	public int gameWebVersion = -1;
	[Tooltip("XXXX en http://online.games.example/unity/XXXX/platform/vVersion")]
	public string WebProjectName;
	[Tooltip("B64 ID pel google tracker d'android i.e. UE-XXXXXXX-0")]
	public string tracker_androidKey;
	[Tooltip("B64 ID pel google tracker de windows i.e. UE-XXXXXXX-0")]
	public string tracker_winKey;
	[Tooltip("Si esta a true, els anuncis propis tenen prioritat. Si no, s'ofereixen quan no hi ha res mes")]
	public bool ownAdsHavePriority;

	void Awake() {
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		Snippets.g.GoogleTrackerAppID = GoogleTrackerAppID;
		Snippets.g.gameID = gameID;
		Snippets.g.gameWebVersion = gameWebVersion;
		Snippets.g.webProjectName = WebProjectName;
		Snippets.g.tracker_androidKey = tracker_androidKey;
		Snippets.g.tracker_winKey = tracker_winKey;
		Snippets.g.ownAdsHavePriority = ownAdsHavePriority;

		Snippets.g.DorrarenToolsInitialize();

		InterstitialHelper.init();
		string ai = AndroidAdMobInterstitialID;
		// An interstitial ID saved in the config replaces the inspector value only when it is
		// longer than 4 characters; null or shorter values keep the inspector one.
		if (Snippets.g.cfg.admobInter != null && Snippets.g.cfg.admobInter.Length > 4) {
			ai = Snippets.g.cfg.admobInter;
		}
		AdMobHelper.initInterstitial(ai);
		g.selfInstantiate();
	}

	
	/// <summary>
	/// Each call loads the ad scene and records MenuMain as the scene to open after it.
	/// </summary>
	void Update() {
		DorrarenIntAds.show("MenuMain");
	}
}
