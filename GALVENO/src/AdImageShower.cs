/*
 * Decides, while waiting, whether to show an in-house banner image or leave for the next scene
 * with a third-party interstitial. Each frame, Update polls both sources through updateAdStatus. A
 * 10-second timeout in updateWaitingMode forces a choice. Both showOurAd and gotoMainMenu clear
 * waitingMode, so the choice is made once. The scene to load is read from
 * DorrarenIntAds.nextScene, which is set before this scene opens.
 */
using UnityEngine;
using Snippets;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdImageShower : MonoBehaviour {
	public GameObject adButtons;

	float totalTime = 0;
	Image img;

	/// <summary>
	/// NotLoadedYet means polling goes on; the other two values stop further polling of that
	/// source.
	/// </summary>
	enum AdStatus {
		NotLoadedYet,
		LoadedOK,
		NoAdToShow
	}

	AdStatus ownAdStatus = AdStatus.NotLoadedYet;
	AdStatus otherAdStatus = AdStatus.NotLoadedYet;

	AdElement ownAd = null;

	/// <summary>
	/// Once cleared by showOurAd or gotoMainMenu, Update does nothing more.
	/// </summary>
	bool waitingMode = true;

	// Use this for initialization
	void Start () {
		img = GetComponent<Image>();

		adButtons.SetActive(false);
	}

	/// <summary>
	/// Called after a click to swap in the next own banner. Any result but LoadedOK, including a
	/// banner still loading, leaves the scene without an interstitial.
	/// </summary>
	public void reloadNextAd() {
		AdElement ad;
		AdStatus loadResult = tryToLoadImage(out ad);
		if (loadResult == AdStatus.LoadedOK) {
			img.color = Color.white;
			Sprite sp = Sprite.Create(ad.tex, new Rect(0, 0, ad.tex.width, ad.tex.height), new Vector2(0.5f, 0.5f));
			img.sprite = sp;
		} else {
			gotoMainMenu(false);
		}
	}

	/// <summary>
	/// Returns NotLoadedYet while the data, a banner or its texture is pending, so the caller
	/// retries next frame. It returns NoAdToShow only when no banner comes back and none remain
	/// unclicked.
	/// </summary>
	AdStatus tryToLoadImage(out AdElement ad) {
		ad = null;
		if (!Snippets.g.ownAds.hasDataLoaded()) {
			return AdStatus.NotLoadedYet;
		}

		ad = Snippets.g.ownAds.getBannerAd(false);
		if (ad == null) {
			if (Snippets.g.ownAds.hasUnclickedBanners()) {
				return AdStatus.NotLoadedYet;
			} else {
				return AdStatus.NoAdToShow;
			}
		}
		
		ad.loadImage();
		if (ad.tex == null) {
			return AdStatus.NotLoadedYet;
		}
		
		return AdStatus.LoadedOK;
	}

	
	
	// Update is called once per frame
	void Update () {
		if (waitingMode) {
			updateAdStatus();
			updateWaitingMode();//if too much, some decission is taken
			// updateWaitingMode may already have left the scene, and returning here avoids a
			// second decision in the same frame.
			if (!waitingMode) return;
			if (Snippets.g.ownAdsHavePriority && ownAdStatus == AdStatus.LoadedOK) {
				showOurAd();
			} else if (!Snippets.g.ownAdsHavePriority && otherAdStatus == AdStatus.LoadedOK) {
				gotoMainMenu(true);
			} else {
				// The preferred source is not ready, so the other one is used only after the
				// preferred one reports NoAdToShow. Otherwise waiting continues until the timeout.
				if (otherAdStatus == AdStatus.LoadedOK && ownAdStatus == AdStatus.NoAdToShow) {
					gotoMainMenu(true);
				} else if (ownAdStatus == AdStatus.LoadedOK && otherAdStatus == AdStatus.NoAdToShow) {
					showOurAd();
				}
			}
		}
	}

	void updateAdStatus() {
		if (ownAdStatus == AdStatus.NotLoadedYet) {
			ownAdStatus = tryToLoadImage(out ownAd);
		}
		if (otherAdStatus == AdStatus.NotLoadedYet) {
			if (!InterstitialHelper.isFetching()) {
				if (InterstitialHelper.hasAd()) {
					otherAdStatus = AdStatus.LoadedOK;
				} else {
					otherAdStatus = AdStatus.NoAdToShow;
				}
			}
		}
	}

	/// <summary>
	/// ownAd.tex is non-null here because this is only reached when ownAdStatus is LoadedOK.
	/// </summary>
	void showOurAd() {
		waitingMode = false;
		GameObject rr = GameObject.Find("ResizingRect");
		if (rr != null)
			rr.SetActive(false);
		if (adButtons != null)
			adButtons.SetActive(true);

		img.color = Color.white;
		Sprite sp = Sprite.Create(ownAd.tex, new Rect(0, 0, ownAd.tex.width, ownAd.tex.height), new Vector2(0.5f, 0.5f));
		img.sprite = sp;
	}

	void updateWaitingMode() {
		totalTime += Time.deltaTime;
		// After 10 seconds of summed frame time, a loaded interstitial wins over the own ad
		// whatever the priority. With neither loaded, gotoMainMenu(true) still calls
		// InterstitialHelper.show.
		if (totalTime > 10) {
			//hacemos algo si pasa mucho tiempo. Sacamos el que tengamos.
			if (otherAdStatus == AdStatus.LoadedOK) {
				gotoMainMenu(true);
			} else if (ownAdStatus == AdStatus.LoadedOK) {
				showOurAd();
			} else {
				gotoMainMenu(true);//goto mm without ad
			}
		}

	}

	void gotoMainMenu(bool showInterstitial) {
		waitingMode = false;
		if (showInterstitial)
			InterstitialHelper.show();
		SceneManager.LoadScene(DorrarenIntAds.nextScene);
	}
}
