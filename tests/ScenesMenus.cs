/*
 * Scene tests drive the menus and the ad scene frame by frame. Each test calls World.start, often
 * presetting saved config or progress in its before callback, then advances frames and clicks
 * named objects through Host. SceneTest supplies the shared plumbing: it forces an English LANG
 * for each test and restores the old value on Dispose, counts interstitial openings in shown, and
 * looks up live objects by name. ownAds writes a saved config with two own banners and the image
 * files they name, so the ad scene has something to show.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using S = Snippets.g;

public abstract class SceneTest : IDisposable
{
	protected const string AdScene = "KTools/DorrarenIntAds/AdScene/DorrarenAdScene";
	/// <summary>
	/// Read when the instance is built, before the constructor overwrites LANG. xUnit builds a new
	/// instance for each test, so each test gets its own set-and-restore pair and a fresh shown
	/// count.
	/// </summary>
	readonly string lang = Environment.GetEnvironmentVariable("LANG");
	protected int shown;

	protected SceneTest()
	{
		// Language follows LANG, as the Spanish test shows, so tests expect English text unless
		// they set LANG themselves.
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		// Both logs are static and grow across tests. Clearing them here lets checks like
		// openedUrls[0] and played[1] refer to this test's entries.
		Application.openedUrls.Clear();
		AudioSource.played.Clear();
	}

	public void Dispose() { Environment.SetEnvironmentVariable("LANG", lang); }

	// Counts the interstitials the ad service stand-in shows.
	protected void hook() { ((InterstitialAd)World.getStatic(typeof(AdMobHelper), "interstitialAd")).OnAdOpening += (s, e) => shown++; }
	// A scene started on its own has no tracker: give it one.
	protected static void tracked() { S.tracker = new Snippets.Tracker("", ""); }
	/// <summary>
	/// First throws when no live object has that name, so a missing object fails the test at the
	/// lookup.
	/// </summary>
	protected static GameObject go(string n) => Host.live().First(o => o.name == n);
	protected static T get<T>(string n) where T : class => go(n).GetComponent<T>();
	protected static Transform child(string p, string n) => go(p).transform.Find(n);
	/// <summary>
	/// Checks c before each 0.02 s frame and stops once it holds or max seconds of game time have
	/// passed, then returns c evaluated once more. For example, max 0.5 allows up to 25 frames, and
	/// a condition that already holds runs none.
	/// </summary>
	protected static bool until(Func<bool> c, float max)
	{
		for (float t = 0; t < max && !c(); t += 0.02f) Host.frame(0.02f);
		return c();
	}
}

public class ScenesMenus : SceneTest
{
	/// <summary>
	/// Runs as a before callback, so the saved config replaces the default before the scene loads.
	/// Banner 12 links to a package and banner 13 to a web page, shown in order 12 then 13.
	/// </summary>
	static void ownAds()
	{
		S.cfg = new Snippets.Config();
		S.cfg.ownAdsCfg.ownAdsString = "<kml><banner><id>12</id><link>com.example.other</link><file>a.png</file></banner>"
			+ "<banner><id>13</id><link>http://x.example/g</link><file>b.png</file></banner><ownAdOrder>12,13</ownAdOrder><ownAdMethod>1</ownAdMethod></kml>";
		S.saveCfg();
		// The size byte goes to index 19. The tests later expect textures 64 and 32 wide, matching
		// these values.
		foreach (var (f, w) in new[] { ("a.png", 64), ("b.png", 32) })
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, f), new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, (byte)w, 0, 0, 0, 16 });
	}

	[Fact]
	public void StartUpFillsToolsMakesGAndShowsOwnAdsScene()
	{
		World.start(before: () =>
		{
			// The saved unit ID is written to disk and then the statics are cleared, so start-up
			// must rebuild cfg, ownAds and tracker from storage.
			S.cfg = new Snippets.Config { admobInter = "cfg-unit" };
			S.saveCfg();
			S.cfg = null; S.ownAds = null; S.tracker = null; S.gameID = -1;
			// Set only in memory, with no progress file saved, so the load at start-up replaces it
			// with fresh progress.
			global::g.progress.xp = 5;
		});
		Assert.Equal((7, 1, "zombies", true), (S.gameID, S.gameWebVersion, S.webProjectName, S.ownAdsHavePriority));
		Assert.Equal("cfg-unit", S.cfg.admobInter);
		Assert.NotNull(S.ownAds);
		Assert.NotNull(S.tracker);
		Assert.Equal("cfg-unit", World.getStatic(typeof(AdMobHelper), "interstitialUnitID"));
		// Fetching starts during start-up itself, before any frame runs.
		Assert.True(InterstitialHelper.isFetching());
		Assert.Same(get<global::g>("g"), global::g.inst);
		Assert.Equal(0, global::g.progress.xp); // no progress.kml: fresh
		// One frame is enough for the first scene to hand over to the ad scene, recording MenuMain
		// as the scene that follows.
		Host.frame(0.02f);
		Assert.Equal((AdScene, "MenuMain"), (Host.activeScene, Snippets.DorrarenIntAds.nextScene));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GLoadsProgressPlaysMusicAndSpeaksSystemLanguage()
	{
		Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
		// bestScore is saved and then wiped in memory, so 321 proves it was read back from the
		// file.
		World.start(before: () => { global::g.progress.bestScore = 321; GameStorage.saveProgress(); global::g.progress = new GameProgress(); });
		global::g gi = global::g.inst;
		Assert.Equal(321, global::g.progress.bestScore);
		Assert.Equal("OLEADA 3", string.Format(global::g.t("WAVE {0}"), 3));
		Assert.Equal("¡nivel máximo!", global::g.tLOW("MAX LEVEL!"));
		Assert.Equal("PARA EL SIGUIENTE NIVEL: {0}", global::g.tUP("to next level: {0}"));
		// Requesting the same music twice adds one entry to played, as the expected list shows;
		// the menu music below does the same.
		gi.playGameMusic(); gi.playGameMusic();
		gi.playSampleInsteadOfMusic(new AudioClip("sample"));
		Assert.False(gi.GetComponent<AudioSource>().loop);
		gi.playMenuMusic(); gi.playMenuMusic();
		Assert.Equal(new[] { "menu music", "game music", "sample", "menu music" }, AudioSource.played);
		Host.frame(0.02f);
		// The first frame sends a keep-alive, since a fresh tracker requires one.
		Assert.NotEqual(DateTime.MinValue, S.tracker.lastHit); // keep-alive sent
		// Restarting with French yields the English text.
		Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
		World.start();
		Assert.Equal("WAVE 3", string.Format(global::g.t("WAVE {0}"), 3));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OwnAdShowsWithButtonsAndQuitGoesOn()
	{
		World.start(before: ownAds);
		// 0.1 s lets the ad scene load the first banner, 12, whose image is 64 wide.
		World.run(0.1f);
		Assert.Equal(AdScene, Host.activeScene);
		Assert.Equal(64, get<Image>("AdImage").sprite.texture.width);
		Assert.True(go("AdButtons").activeSelf);
		Assert.False(go("ResizingRect").activeSelf);
		Host.click("MoreGames");
		Assert.Contains("our_games", Application.openedUrls[0]);
		// click returns whether the object was found and clicked; one more frame completes the
		// move to MenuMain.
		Assert.True(Host.click("Quit"));
		Host.frame(0.02f);
		Assert.Equal("MenuMain", Host.activeScene);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GetGameOpensLinkSavesClickAndShowsNextAd()
	{
		World.start(before: ownAds);
		World.run(0.1f);
		// Clicking banner 12 opens its market link, adds 12 to clickedGames, saves the config and
		// then shows banner 13 (32 wide).
		Host.click("GetGame");
		Assert.StartsWith("market://details?id=com.example.other&", Application.openedUrls.Last());
		var saved = Snippets.KMLTree.createKMLTree(Snippets.FileIO.readLocalFile("config.kml")).getSerializedProperty<Snippets.Config>("cfg");
		Assert.Equal(new[] { 12 }, saved.ownAdsCfg.clickedGames);
		Assert.Equal(32, get<Image>("AdImage").sprite.texture.width);
		Host.click("GetGame");
		Host.frame(0.02f);
		Assert.Equal("http://x.example/g?ref=com.example.galveno", Application.openedUrls.Last());
		// After 13 is also clicked, no unclicked banner remains, so the scene moves on.
		Assert.Equal("MenuMain", Host.activeScene); // no unclicked ad left
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WithoutOwnAdsGoesOnAfter10sWithInterstitial()
	{
		World.start();
		hook();
		// With no own ads, the scene is still up at 9.8 s and gone by 10.2 s, after one
		// interstitial; the wait is about 10 s.
		World.run(9.8f);
		Assert.Equal(AdScene, Host.activeScene);
		World.run(0.4f);
		Assert.Equal(("MenuMain", 1), (Host.activeScene, shown));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AdMobWinsOverOwnAdWithoutPriority()
	{
		World.start(before: ownAds);
		// Turned off after start but before the first frame, so the interstitial is chosen over
		// banner 12 within 0.1 s.
		S.ownAdsHavePriority = false;
		hook();
		World.run(0.1f);
		Assert.Equal(("MenuMain", 1), (Host.activeScene, shown));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MainMenuStartsWavesLocksUnreachedAndShowsInterstitialOnReturn()
	{
		World.start();
		S.ownAdsHavePriority = false;
		hook();
		World.run(0.1f);
		// The single interstitial comes from the ad scene. World.start resets MainMenu.first, so
		// this visit counts as the first.
		Assert.Equal(("MenuMain", 1), (Host.activeScene, shown)); // none on the first visit
		// Wave10 is tinted darker while maxWaveReached is still 0.
		Assert.True(get<Image>("Wave10").color.r < 1);
		Host.click("Wave10");
		Assert.Equal("BEAT WAVE 9 TO START FROM WAVE 10", get<Text>("PopupText").text);
		Assert.Contains("Entry", get<Animator>("Popup").triggered);
		Host.click("Dismiss");
		Assert.False(go("Popup").activeSelf);
		Host.click("ZombieDoom");
		Assert.StartsWith("market://details?id=com.elvolix.zombie.doom&", Application.openedUrls[0]);
		Host.click("Play");
		Host.frame(0.02f);
		Assert.Equal(("game", 0, "start sample"), (Host.activeScene, global::g.startWave, AudioSource.played[1]));
		// Raising maxWaveReached unlocks Wave10. Reloading the menu is a second visit, which shows
		// an interstitial, and the wave button starts at wave index 9.
		global::g.progress.maxWaveReached = 10;
		SceneManager.LoadScene("MenuMain");
		World.run(0.1f);
		Assert.Equal(2, shown);
		Assert.Equal(1, get<Image>("Wave10").color.r);
		Host.click("Wave10");
		Host.frame(0.02f);
		Assert.Equal(("game", 9), (Host.activeScene, global::g.startWave));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void InterstitialLoadsShowsReloadsAndRetriesAfterFailure()
	{
		World.start();
		hook();
		Assert.True(InterstitialHelper.isFetching());
		Host.frame(0.02f);
		Assert.True(InterstitialHelper.hasAd());
		// The first show consumes the loaded ad, so the second call finds none and returns false.
		Assert.True(InterstitialHelper.show());
		Assert.False(InterstitialHelper.show());
		Host.frame(0.02f);
		Assert.Equal(1, shown);
		// Closing the ad on the next frame counts the opening and immediately starts loading the
		// next one.
		Assert.True(InterstitialHelper.isFetching()); // closed: reloads
		Host.frame(0.02f);
		Assert.True(InterstitialHelper.hasAd());
		// Restarts in MenuMain and calls initInterstitial directly, without going through the ad
		// scene.
		World.start("MenuMain", () => { tracked(); AdMobHelper.initInterstitial(""); });
		World.run(19.8f);
		// After this load fails, nothing is fetched or held for 19.8 s, and fetching resumes
		// within the next 0.5 s, so the retry comes about 20 s after the failure.
		Assert.False(InterstitialHelper.isFetching() || InterstitialHelper.hasAd());
		Assert.True(until(InterstitialHelper.isFetching, 0.5f));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SelectingMarkedChildSelectsItsParent()
	{
		World.start("MenuMain", tracked);
		// The class under [InitializeOnLoad] in GalneNia.SelectParent reacts to Selection changes.
		// Selecting LogoText is redirected to its parent Logo, while Title stays selected.
		UnityEditor.Selection.activeGameObject = Host.find("LogoText");
		Assert.Same(Host.find("Logo"), UnityEditor.Selection.activeGameObject);
		UnityEditor.Selection.activeGameObject = Host.find("Title");
		Assert.Same(Host.find("Title"), UnityEditor.Selection.activeGameObject);
	}
}
