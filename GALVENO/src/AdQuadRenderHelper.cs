using UnityEngine;
using Snippets;

public class AdQuadRenderHelper : MonoBehaviour {
	Renderer myRenderer;

	// Use this for initialization
	void Start() {
		myRenderer = GetComponent<Renderer>();
		AdElement ad = Snippets.g.ownAds.getBannerAd(false);
		if (ad != null && ad.loadImage())
			myRenderer.material.mainTexture = ad.tex;
		
	}
	
	// Update is called once per frame
	void Update() {
		
	}
}
