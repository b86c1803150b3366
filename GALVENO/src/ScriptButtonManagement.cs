/*
 * Button handlers for the ad scene: quit to the stored next scene, open the game catalogue, or
 * follow the current own ad and show another.
 */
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
		AdElement ad = Snippets.g.ownAds.getCurrentAd();
		if (ad == null)
			return;

				// Links starting with http open in the browser with the bundle ID as a ref
				// parameter; any other value goes to openMarketplace as a store identifier.
				if (ad.gameLink1.StartsWith("http")) {
					Application.OpenURL(ad.gameLink1 + "?ref=" + Snippets.g.bundleID);
				} else {
					Tools.openMarketplace(ad.gameLink1, "own_ads_inters");
				}
		
		// The click is recorded and saved before reloadNextAd asks for another banner.
		Snippets.g.ownAds.addToClickedList(ad);
		Snippets.g.saveCfg();
		imageShower.reloadNextAd();
	}

}
