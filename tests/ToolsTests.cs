/*
 * Tests call the game's helper code directly: progress storage and upgrade formulas, own-ad
 * selection and media download, tracking, the hello exchange, encryption, store links, file
 * access, parsing, KML and language lookup. Most first run World.start for a fresh persistent
 * folder and a running content server. Network effects are checked through console output, where
 * both the game's analytics log and the content server's request log appear. Private NetSend
 * methods are reached by reflection through call. png and loadAds build inputs: small image
 * headers of a chosen size, and own-ad configs with four banners.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using GALVENO.WSANative.FileStorage;
using GALVENO.WSANative.Security;
using GALVENO.WSANative.Serialisers;
using GALVENO.WSANative.Tile;
using Snippets;
using UnityEngine;
using Xunit;
using S = Snippets.g;

public class ToolsTests
{
	/// <summary>
	/// Polls every 50 ms for up to 200 tries, about 10 s of real time, and returns the last check.
	/// Background work such as downloads completes in real time, not in frames.
	/// </summary>
	static bool wait(Func<bool> f) { for (int i = 0; i < 200 && !f(); i++) Thread.Sleep(50); return f(); }
	static MemoryStream ms(string s) => new MemoryStream(Encoding.UTF8.GetBytes(s));
	/// <summary>
	/// Finds only non-public static methods; an unknown name makes GetMethod return null, so the
	/// call throws.
	/// </summary>
	static object call(string m, params object[] a) => typeof(NetSend).GetMethod(m, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, a);

	/// <summary>
	/// Builds a 33-byte buffer from 16 fixed leading bytes, with the width big-endian at bytes
	/// 18–19 and the height at 22–23. For example, png(64, 32) sets b[19] = 64 and b[23] = 32.
	/// Sizes above 65535 lose their high bits.
	/// </summary>
	static byte[] png(int w, int h)
	{
		byte[] b = new byte[33];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(b, 0);
		b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h; b[24] = 8; b[25] = 6;
		return b;
	}

	// Runs a, then waits until the console (content server log included) shows expect.
	static string capture(Action a, string expect)
	{
		// Console writes may come from other threads, so they go through a synchronized wrapper.
		// Reads take a lock on that wrapper, and the old writer is restored in finally even if a
		// throws.
		var w = new StringWriter();
		TextWriter s = TextWriter.Synchronized(w), old = Console.Out;
		Console.SetOut(s);
		Func<string> text = () => { lock (s) return w.ToString(); };
		try { a(); wait(() => text().Contains(expect)); return text(); }
		finally { Console.SetOut(old); }
	}

	static OwnAds loadAds(int method, string extra = "")
	{
		// Banners 12, 13, 14 and 7 each name an image b{id}.png. The order lists 7 first, and 7 is
		// the game's own ID, so the selection tests can show it is skipped.
		string b = string.Concat(new[] { 12, 13, 14, 7 }.Select(i => $"<banner><id>{i}</id><file>b{i}.png</file></banner>"));
		S.cfg.ownAdsCfg.ownAdsString = $"<kml>{b}<ownAdOrder>7,12,13,14</ownAdOrder><ownAdMethod>{method}</ownAdMethod>{extra}</kml>";
		// Reloads the ads from cfg and fails the test at once if parsing fails. The clicked list
		// lives in cfg, so clicks survive each reload.
		Assert.True(S.ownAds.reloadOwnAdInformation());
		return S.ownAds;
	}

	/// <summary>
	/// Calls getBannerAd n times, recording -1 when it returns null.
	/// </summary>
	static int[] seq(OwnAds o, int n, bool exit = false) => Enumerable.Range(0, n).Select(_ => o.getBannerAd(exit)?.gameID ?? -1).ToArray();

	[Fact]
	public void ProgressKeptBetweenRunsAndUpgrades()
	{
		string dir = World.start();
		global::g.progress = new GameProgress { bestScore = 900, xp = 42, maxWaveReached = 21, attributeLevel = new[] { 3, 5, 10, 4 } };
		GameStorage.saveProgress();
		Assert.Equal(900, KMLTree.createKMLTree(File.ReadAllBytes(Path.Combine(dir, "progress.kml"))).getSerializedProperty<GameProgress>("prg").bestScore);
		global::g.progress = null;
		GameStorage.loadProgress();
		GameProgress p = global::g.progress;
		// Level 3 fire power gives damage 4 and lives level 10 gives 15 lives.
		Assert.Equal((900, 42, 21, 4f, 15), (p.bestScore, p.xp, p.maxWaveReached, p.getDamage(), p.getStartingLives()));
		Assert.Equal(new[] { 3, 5, 10, 4 }, p.attributeLevel);
		// Fire rate level 5 gives 0.25 and reduce-enemies level 4 gives 0.8.
		Assert.Equal(0.25, p.getFireRate(), 4);
		Assert.Equal(0.8, p.getReduceEnemyCount(), 4);
	}

	[Fact]
	public void ProgressFreshWhenMissingAndFireRateClamped()
	{
		World.start();
		global::g.progress = null;
		GameStorage.loadProgress();
		GameProgress p = global::g.progress;
		// Fresh progress gives 5 lives, damage 1 and fire rate 0.4.
		Assert.Equal((0, 5, 1f), (p.xp, p.getStartingLives(), p.getDamage()));
		Assert.Equal(0.4, p.getFireRate(), 4);
		// At level 14 the fire rate stops at its lower bound of 0.1.
		p.attributeLevel[1] = 14;
		Assert.Equal(0.1, p.getFireRate(), 4);
	}

	[Fact]
	public void OwnAdMediaDownloadedAndShown()
	{
		World.start();
		string f = Guid.NewGuid().ToString("N") + ".png", img = Path.Combine(World.contentFolder, "ads", "img");
		Directory.CreateDirectory(img);
		// The image is placed in the content server's ads/img folder under a random name.
		// reloadOwnAdInformation then downloads it into local storage, which wait watches for all
		// 33 bytes.
		File.WriteAllBytes(Path.Combine(img, f), png(64, 32));
		S.cfg.ownAdsCfg.ownAdsString = $"<kml><banner><id>12</id><link>com.x</link><wLink></wLink><file>{f}</file></banner><ownAdOrder>12</ownAdOrder><ownAdMethod>1</ownAdMethod></kml>";
		Assert.True(S.ownAds.reloadOwnAdInformation());
		Assert.True(wait(() => FileIO.readLocalFile(f)?.Length == 33));
		AdElement ad = S.ownAds.getBannerAd();
		Assert.Equal((12, "com.x", 64, 32), (ad.gameID, ad.gameLink1, ad.tex.width, ad.tex.height));
		// The folder path is relative to the current directory, which World.start sets to the
		// test's base directory.
		string builtIn = Path.Combine("Assets", "KTools", "DorrarenIntAds", "builtInAds");
		Directory.CreateDirectory(builtIn);
		// Written as b13 without .png while the config names b13.png, yet it still loads from the
		// built-in folder, 16 wide.
		File.WriteAllBytes(Path.Combine(builtIn, "b13"), png(16, 8));
		S.cfg.ownAdsCfg.ownAdsString = "<kml><banner><id>13</id><file>b13.png</file></banner><ownAdOrder>13</ownAdOrder><ownAdMethod>1</ownAdMethod></kml>";
		Assert.True(S.ownAds.reloadOwnAdInformation());
		Assert.Equal(16, S.ownAds.getBannerAd().tex.width);
	}

	[Fact]
	public void OwnAdMethodsSkipOwnAndClickedGames()
	{
		World.start();
		foreach (int i in new[] { 12, 13, 14, 7 }) FileIO.writeLocalFile($"b{i}.png", new MemoryStream(png(4, 4)));
		OwnAds o = loadAds(1);
		// Method 1 cycles 12, 13, 14 and wraps around, skipping 7.
		Assert.Equal(new[] { 12, 13, 14, 12 }, seq(o, 4));
		// The current ad is the last one returned, 12. After it is clicked, the cycle runs 13, 14,
		// 13.
		o.addToClickedList(o.getCurrentAd());
		Assert.Equal(new[] { 13, 14, 13 }, seq(o, 3));
		// Method 3 keeps returning one banner, here 13, the first unclicked one.
		Assert.Equal(new[] { 13, 13 }, seq(loadAds(3), 2));
		// An ownAdOrder_7 entry replaces the order, leaving only 14.
		Assert.Equal(new[] { 14, 14 }, seq(loadAds(1, "<ownAdOrder_7>14</ownAdOrder_7>"), 2));
		o = loadAds(2);
		Assert.Equal(new[] { 13, 14 }, seq(o, 2));
		Assert.Equal(new[] { 13, 14 }, seq(o, 2, true));
		// Method 0 picks at random; 60 draws cover both unclicked banners and never 12.
		Assert.Equal(new[] { 13, 14 }, seq(loadAds(0), 60).Distinct().OrderBy(x => x));
		Assert.True(o.hasUnclickedBanners());
		o.addToClickedList(o.getBannerAdByID(13));
		o.addToClickedList(o.getBannerAdByID(14));
		Assert.False(o.hasUnclickedBanners());
		Assert.Null(o.getBannerAd());
		// override applies only while overrideUntil is still in the future.
		Assert.False(loadAds(1, "<override>1</override><overrideUntil>2000-01-01</overrideUntil>").mustOverrideOtherAds());
		Assert.True(loadAds(1, "<override>1</override><overrideUntil>2999-01-01</overrideUntil>").mustOverrideOtherAds());
	}

	[Fact]
	public void EventReachesTrackingService()
	{
		World.start();
		// Requests reach the content server through the proxy set up in World.start, so the
		// server's log line shows the full collect URL.
		string log = capture(() => TrackerManager.trackEvent("shoot", "wave", "3"), "ec=shoot&ea=wave&el=3");
		Assert.Contains("[analytics] shoot wave=3", log);
		Assert.Contains("[content server] GET http://www.google-analytics.com/collect?v=1&tid=UA-0000000-1&an=zombies&cid=", log);
		Assert.Contains("&t=event&ec=shoot&ea=wave&el=3", log);
	}

	[Fact]
	public void TrackerKeepAliveAfterQuietMinute()
	{
		World.start();
		Tracker t = S.tracker;
		Assert.True(t.requiresKeepAlive());
		TrackerManager.trackScore(10);
		Assert.False(t.requiresKeepAlive());
		// Two seconds inside the keep-alive window does not require one; exactly the window's
		// length does.
		t.lastHit = DateTime.Now.AddSeconds(-Tracker.keepAliveSeconds + 2);
		Assert.False(t.requiresKeepAlive());
		t.lastHit = DateTime.Now.AddSeconds(-Tracker.keepAliveSeconds);
		Assert.True(t.requiresKeepAlive());
		// keepAlive sends a screenview hit and resets the timer.
		Assert.Contains("t=screenview&cd=game", capture(() => t.keepAlive("game"), "cd=game"));
		Assert.False(t.requiresKeepAlive());
	}

	[Fact]
	public void HelloBuiltThenReplyUpdatesConfigAndOwnAds()
	{
		World.start();
		Assert.Throws<UriFormatException>(NetSend.sendAndProcessHello);
		string url = (string)call("getHelloUrl");
		// The data query value is URL-unescaped, then decrypted into a KML tree holding the hello
		// fields.
		KMLTree h = KMLTree.createKMLTree(new Encryption().decryptToArray(Uri.UnescapeDataString(url.Split("?data=")[1]), "ENCRYPTION_KEY_BASE64_PLACEHOLDER==", out bool ok));
		Assert.Equal((true, "HELLO", 7, "com.example.galveno"), (ok, h.getString("action", null), h.getInt("gameID", 0), h.getString("prName", null)));
		var w = new KMLWriter();
		w.writeProperty("gi", "inter-123");
		w.writeProperty("gb", "banner-9");
		w.writeProperty("petar", 1);
		w.writeProperty("oai", "<kml><banner><id>12</id><file>h.png</file></banner><ownAdMethod>3</ownAdMethod></kml>");
		byte[] d = w.getMemoryStream().ToArray();
		// Its return value is discarded; the same array d is then passed to helloDownloaded.
		call("unxor", d);
		call("helloDownloaded", d, true);
		Assert.Null(S.cfg.admobInter); // the reply is applied on the main thread, at the next frame
		World.run(0.02f);
		// gi, gb and petar become the interstitial unit, the banner unit and the petar flag, and
		// oai reloads the own ads.
		Assert.Equal(("inter-123", "banner-9", true), (S.cfg.admobInter, S.cfg.admobBanner, S.cfg.petar));
		Assert.True(S.ownAds.hasDataLoaded());
		Assert.Equal("inter-123", KMLTree.createKMLTree(FileIO.readLocalFile("config.kml")).getSerializedProperty<Config>("cfg").admobInter);
	}

	[Fact]
	public void EncryptThenDecrypt()
	{
		var e = new Encryption();
		// Encrypting and decrypting with the same key returns the original text and sets ok.
		Assert.Equal("zombie wave 12", e.decryptToString(e.encryptToBase64("zombie wave 12", "k3y"), "k3y", out bool ok));
		Assert.True(ok);
	}

	[Fact]
	public void DecryptionRejectsTamperedWrongKeyOrShort()
	{
		var e = new Encryption();
		byte[] enc = e.encryptToArray("zombie wave 12", "k3y");
		Assert.Equal("zombie", cpp.bytesToString(ms("zombie").getEncryptedMemoryStream("k").getDecryptedMemoryStream("k").ToArray()));
		// A wrong key fails the check.
		e.decryptToArray(enc, "k3x", out bool ok);
		Assert.False(ok);
		// Flipping one bit of byte 25 also makes decryption fail.
		enc[25] ^= 1;
		e.decryptToArray(enc, "k3y", out ok);
		Assert.False(ok);
		Assert.Null(new MemoryStream(enc).getDecryptedMemoryStream("k3y"));
		// Inputs of 19 and 5 bytes give null rather than throwing.
		Assert.Null(e.decryptToArray(new byte[19], "k3y", out ok));
		Assert.Null(new MemoryStream(new byte[5]).getDecryptedMemoryStream("k3y"));
	}

	[Fact]
	public void StoreLinksAndFiles()
	{
		string dir = World.start();
		Application.openedUrls.Clear();
		Tools.openMarketplace("com.z", "menu");
		Tools.rateUs();
		Tools.ourGames();
		var u = Application.openedUrls;
		// The referrer query is URL-encoded with lowercase hex and names game 7 and the campaign
		// passed in.
		Assert.Equal("market://details?id=com.z&referrer=utm_source%3dfrom_game_7%26utm_campaign%3dmenu", u[0]);
		Assert.Equal("market://details?id=com.example.galveno", u[1]);
		// ourGames opens two URLs, the first being the second plus a referrer with campaign
		// our_games.
		Assert.Equal(u[3] + "&referrer=utm_source%3dfrom_game_7%26utm_campaign%3dour_games", u[2]);
		Assert.True(FileIO.writeLocalFile("t.txt", ms("abc")) && FileIO.localFileExists("t.txt"));
		Assert.Equal("abc", File.ReadAllText(Path.Combine(dir, "t.txt")));
		Assert.Equal("abc", cpp.bytesToString(FileIO.readLocalFile("t.txt").ToArray()));
		Assert.True(FileIO.eraseLocalFile("t.txt"));
		Assert.False(File.Exists(Path.Combine(dir, "t.txt")));
		Assert.NotNull(FileIO.readContentFile("text/en.xml"));
	}

	[Fact]
	public void ParsingDefaultsRandomChecksumAndFileErrors()
	{
		World.start();
		// Unparsable input and null give the default, 0 if none is given; 1.5 is not an integer.
		Assert.Equal((12, 0, 5, 0), (cpp.atoi("12"), cpp.atoi("x"), cpp.atoi(null, 5), cpp.atoi("1.5", 0)));
		Assert.Equal((1.5f, 2f, 3f), (cpp.atof("1.5"), cpp.atof("bad", 2), cpp.atof("", 3)));
		// yes and True count as true, any other number than 0 counts as true, and other words
		// count as false.
		Assert.Equal(new[] { true, false, true, false, true, false }, new[] { "yes", "No", "3", "x", "True", "0" }.Select(cpp.atob));
		// Over 500 draws, randBetween(3, 7) yields 3 to 6 and never 7.
		Assert.Equal(new[] { 3, 4, 5, 6 }, Enumerable.Range(0, 500).Select(_ => cpp.randBetween(3, 7)).Distinct().OrderBy(x => x));
		// With the codes of a, b and c, this is 97 + 196 + 396 = 689.
		Assert.Equal(97 + (98 << 1) + (99 << 2), Tools.checksum24bits("abc"));
		// The long input shows the result is masked to 24 bits.
		Assert.Equal(625 * 122 * 255 & 0xffffff, Tools.checksum24bits(new string('z', 5000)));
		Assert.Equal("a%26b%2bc%3dd%2fe", Tools.urlEncode("a&b+c=d/e"));
		// Writing into a missing subfolder returns false, and reading a missing file returns null.
		Assert.False(FileIO.writeLocalFile("no/dir.txt", ms("x")));
		Assert.Null(FileIO.readLocalFile("none.txt"));
	}

	[Fact]
	public void SerialisationRoundTrip()
	{
		var c = new Config { admobInter = "ai", petar = true };
		c.ownAdsCfg.clickedGames.Add(5);
		// The XML round trip keeps strings, flags and list contents.
		Config b = WSANativeSerialisation.DeserialiseXML<Config>(WSANativeSerialisation.SerialiseToXML(c));
		Assert.Equal(("ai", true, 5), (b.admobInter, b.petar, b.ownAdsCfg.clickedGames.Single()));
	}

	[Fact]
	public void WSANativeNoOpsStaySo()
	{
		WSANativeStorage.SaveFile("f", "x");
		Assert.False(WSANativeStorage.DoesFileExist("f"));
		// The three calls concatenate to an empty string, so each returns empty.
		Assert.Equal("", WSANativeStorage.LoadFile("f") + WSANativeSecurity.EncodeBase64("x") + WSANativeSecurity.SymmetricEncrypt("k", "i", "x"));
		Assert.Empty(WSANativeStorage.GetAllFiles());
		Assert.Empty(WSANativeTile.FindAllSecondaryTiles());
	}

	[Fact]
	public void KmlRoundTripDefaultsAndMalformed()
	{
		var w = new KMLWriter();
		w.writeProperty("s", "a<b&");
		w.writeProperty("i", -42);
		w.writeProperty("f", "x");
		w.writeProperty("f", "y");
		w.writeSerializedProperty("p", new GameProgress { xp = 9 });
		KMLTree t = KMLTree.createKMLTree(w.getMemoryStream());
		// Text that is not a number gives the int default. A present but non-boolean value reads
		// as false, not as the default true.
		Assert.Equal(("a<b&", -42, 5, 3, true, false), (t.getString("s", null), t.getInt("i", 0), t.getInt("s", 5), t.getInt("no", 3), t.getBool("no", true), t.getBool("s", true)));
		// Repeated keys are all kept, in write order.
		Assert.Equal(new[] { "x", "y" }, t.findAll("f").Select(x => x.getValue()));
		Assert.Equal(9, t.getSerializedProperty<GameProgress>("p").xp);
		// A property of another type gives null.
		Assert.Null(t.getSerializedProperty<Config>("p"));
		// A tree built from null bytes still answers lookups with defaults, while malformed XML
		// gives no tree at all.
		Assert.Equal("d", KMLTree.createKMLTree((byte[])null).getString("x", "d"));
		Assert.Null(KMLTree.createKMLTree(ms("<kml><a>")));
	}

	[Fact]
	public void LangSpanishOverEnglishElseKey()
	{
		World.start();
		Lang.initializeXML("text/en.xml", "text/es.xml", "es");
		// Spanish text overrides English, and a key found in neither file is returned unchanged.
		Assert.Equal(("OLEADA {0}", "no such key"), (Lang.getText("WAVE {0}"), Lang.getText("no such key")));
		// When the language file is missing, English is used.
		Lang.initializeXML("text/en.xml", "text/none.xml", "fr");
		Assert.Equal("WAVE {0}", Lang.getText("WAVE {0}"));
	}
}
