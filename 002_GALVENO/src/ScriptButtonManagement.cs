using UnityEngine;
using UnityEngine.SceneManagement;
using Snippets;

public class ScriptButtonManagement : MonoBehaviour {
	public AdImageShower imageShower;

	public void OnClickQuit() {
		SceneManager.LoadScene(DorrarenIntAds.nextScene);
	}
	public void OnClickMoreGames() {
		Tools.ourGames("");
	}
	public void OnClickGetGame() {
		AdElement ad = g.ownAds.getCurrentAd();
		if (ad == null)
			return;

				if (ad.gameLink1.StartsWith("http")) {
					Application.OpenURL(ad.gameLink1 + "?ref=" + g.bundleID);
				} else {
					Tools.openMarketplace(ad.gameLink1, "own_ads_inters");
				}
		
		g.ownAds.addToClickedList(ad);
		g.saveCfg();
		imageShower.reloadNextAd();
	}

}
