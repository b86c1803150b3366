/*
 * Remembers the scene to open after the ad scene, then loads the ad scene, which reads nextScene
 * when it leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Snippets {
	public static class DorrarenIntAds {

		public static string nextScene;

		public static void show(string nextScene) {
			DorrarenIntAds.nextScene = nextScene;
			Debug.Log("Loading DorrarenAdScene");
			SceneManager.LoadScene("KTools/DorrarenIntAds/AdScene/DorrarenAdScene");
		}
	}
}
