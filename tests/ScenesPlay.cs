/*
 * Gameplay and progression tests start the game, GainXpMenu, LevelUp and MainMenu scenes with
 * preset progress. They step frames and read positions, scales, colours and private fields to
 * check movement, wave sizing, lives, scoring, XP levels and animations. save writes xp and
 * attribute levels to the progress file from before callbacks, so the scene's own load picks them
 * up. watch samples a value frame by frame, and private state of _WaveManager is read and set by
 * reflection with F.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScenesPlay : SceneTest
{
	/// <summary>
	/// Matches only private instance members. GetField returns null for an unknown name, so field
	/// then throws.
	/// </summary>
	const BindingFlags F = BindingFlags.Instance | BindingFlags.NonPublic;
	static object field(object o, string n) => o.GetType().GetField(n, F).GetValue(o);
	static IEnumerable<ZombieController> zombies() => Host.live().Select(o => o.GetComponent<ZombieController>()).Where(z => z != null);
	/// <summary>
	/// Takes one sample after each 0.02 s frame, roughly s / 0.02 samples in all. Index 49 is
	/// therefore the value after 50 frames, or 1 s.
	/// </summary>
	static List<float> watch(Func<float> f, float s)
	{
		var v = new List<float>();
		for (int i = 0; i < s / 0.02f; i++) { Host.frame(0.02f); v.Add(f()); }
		return v;
	}
	/// <summary>
	/// Copies levels into the start of attributeLevel and leaves later entries unchanged. By the
	/// tests below, index 0 is fire power, 1 fire rate, 2 lives and 3 reduce enemies.
	/// </summary>
	static void save(int xp, params int[] levels)
	{
		global::g.progress.xp = xp;
		levels.CopyTo(global::g.progress.attributeLevel, 0);
		GameStorage.saveProgress();
	}

	[Fact]
	public void PlayerRunsSteersRoadRecyclesZombiesWalkAndDieToBullets()
	{
		// Starting at wave 9 with fire power 10 makes kills quick and worth a fixed amount each.
		World.start("game", () => { tracked(); global::g.startWave = 9; save(0, 10); });
		Transform p = go("Player").transform;
		World.run(1);
		// After 1 s the player is about 5 units forward.
		Assert.InRange(p.position.z, 4.8f, 5.2f);
		Host.setAxis("Horizontal", 1);
		World.run(1.5f);
		Assert.Equal(-0.5f, p.position.x);
		Host.setAxis("Horizontal", -1);
		World.run(1.5f);
		Assert.Equal(-6.5f, p.position.x);
		Host.setAxis("Horizontal", 0);
		ZombieController z = zombies().First(c => c.health > 0);
		// The zombie is placed 30 units ahead in the player's lane. One frame later it has moved
		// toward the player, and it must die to bullets within 4.5 s.
		z.transform.position = new Vector3(p.position.x, 0.2f, p.position.z + 30);
		float zz = z.transform.position.z;
		Host.frame(0.02f);
		Assert.True(z.transform.position.z < zz);
		Assert.True(until(() => z.health <= 0, 4.5f));
		// 9/2 is integer division, giving 4, so each kill adds 29 and the score is a multiple of
		// it.
		Assert.True(global::g.score > 0 && global::g.score % 29 == 0); // 25 + 9/2 a kill
		// Once the player passes z 51, the road sections lie between 50 and 200, so the sections
		// left behind have been moved ahead.
		Assert.True(until(() => p.position.z > 51, 8));
		var road = Host.live().Where(o => o.name == "RoadSection(Clone)").Select(o => o.transform.position.z).ToList();
		Assert.Equal((50f, 200f), (road.Min(), road.Max()));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WaveScheduleGrowsAndIsCapped()
	{
		World.start("game", tracked);
		var wm = get<_WaveManager>("WaveManager");
		// Sets the reduce-enemies level and the private nWave, reruns calculateWaveData and reads
		// field n. Each call recomputes everything, so the extra field reads at the end see the
		// wave-60 values.
		object at(int wave, int reduce, string n)
		{
			global::g.progress.attributeLevel[3] = reduce;
			typeof(_WaveManager).GetField("nWave", F).SetValue(wm, wave);
			typeof(_WaveManager).GetMethod("calculateWaveData", F).Invoke(wm, null);
			return field(wm, n);
		}
		Assert.Equal(15, at(0, 0, "zombiesPerWave"));
		// A reduce level of 2 at wave 10 gives 31.
		Assert.Equal(31, at(10, 2, "zombiesPerWave"));
		Assert.Equal(100, at(60, 0, "zombiesPerWave"));
		// 100 is the cap; reduce level 10 then halves it to 50.
		Assert.Equal(50, at(60, 10, "zombiesPerWave")); // factor after the cap
		// Time per wave falls from 17.5 s at wave 10 to 10 s at wave 60.
		Assert.Equal(17.5f, at(10, 0, "timePerWave"));
		Assert.Equal(10f, at(60, 0, "timePerWave"));
		Assert.Equal((1.1f, 1.75f, 6), ((float)at(60, 0, "zombieMinSpeed"), (float)field(wm, "zombieMaxSpeed"), (int)field(wm, "minAliveZombies")));
	}

	[Fact]
	public void WaveWithoutMissesGivesBonus()
	{
		World.start("game", tracked);
		// With firing off, the loop zeroes every zombie's health each frame so none is missed. The
		// final score of exactly 100 shows these deaths score nothing and only the bonus counts.
		get<PlayerFire>("Player").enabled = false;
		Assert.True(until(() =>
		{
			foreach (var z in zombies()) z.health = 0;
			return go("ZombiesMissed").activeSelf;
		}, 25));
		Assert.Equal(("PERFECT WAVE! BONUS +100", 100), (get<Text>("ZombiesMissed").text, global::g.score));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MissesCostLivesThenGameOverKeepsBestAndMaxWave()
	{
		// Lives level 10 (15 lives), enemies halved: wave 1 sends 7, wave 2 sends 8.
		World.start("game", () => { tracked(); global::g.progress.bestScore = 30; save(0, 0, 0, 10, 10); });
		get<PlayerFire>("Player").enabled = false;
		var wm = get<_WaveManager>("WaveManager");
		// Firing is off, so all 7 zombies of wave 1 are missed; up to 40 s are allowed for the
		// wave to end.
		Assert.True(until(() => go("ZombiesMissed").activeSelf, 40));
		Assert.Equal("ZOMBIES MISSED: 7", get<Text>("ZombiesMissed").text);
		Assert.True(until(() => wm.livesDisplayed.Count == 15, 2));
		World.run(2);
		// 15 lives minus 7 misses leaves 8. The first 8 icons stay opaque and the other 7 are
		// partway through fading.
		var alpha = wm.livesDisplayed.Select(l => l.GetComponent<RawImage>().color.a).ToList();
		Assert.All(alpha.Take(8), a => Assert.Equal(1, a));
		Assert.All(alpha.Skip(8), a => Assert.InRange(a, 0.01f, 0.99f));
		Assert.True(until(() => get<Text>("NextWave").text == "WAVE 2", 4));
		Assert.Equal(8, field(wm, "currentLives"));
		// 40 beats the stored best of 30. Wave 2's 8 misses take the remaining 8 lives, which ends
		// the game and leads to GainXpMenu with best score and max wave stored.
		global::g.score = 40;
		Assert.True(until(() => Host.activeScene == "GainXpMenu", 45));
		Assert.Equal((40, 2), (global::g.progress.bestScore, global::g.progress.maxWaveReached));
		Assert.Equal("menu music", AudioSource.played.Last());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ScoreFlowsIntoXpPulsingEachLevelThenLevelUp()
	{
		// The score of 1600 is added to xp 0 over about 5 s.
		World.start("GainXpMenu", () => global::g.score = 1600);
		Transform lvl = go("Level").transform;
		var scale = watch(() => lvl.localScale.x, 5);
		// The scale rises on exactly two frames, one per level threshold crossed. Each pulse jumps
		// up in a single frame and then shrinks back.
		Assert.Equal(2, scale.Zip(scale.Skip(1), (a, b) => b > a).Count(x => x)); // 250 and 1500 crossed
		Assert.Equal(1600, global::g.progress.xp);
		Assert.Equal(string.Format(global::g.t("LEVEL {0}"), 3), get<Text>("Level").text);
		// The bar shows 0.2 of the way to the next level.
		Assert.Equal(0.2f, go("Yellow").transform.localScale.x, 3);
		Assert.True(go("BestScore").activeSelf);
		Assert.Equal(global::g.t("LEVEL UP"), go("Continue").GetComponentInChildren<Text>().text);
		// Reloading from the file still gives 1600, so the XP was saved.
		GameStorage.loadProgress();
		Assert.Equal(1600, global::g.progress.xp);
		Host.click("Continue");
		Host.frame(0.02f);
		Assert.Equal("LevelUp", Host.activeScene);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void NoPendingLevelContinuesToMenuWithoutBestLabel()
	{
		World.start("GainXpMenu", () => { tracked(); global::g.score = 100; global::g.progress.bestScore = 500; });
		// Score 100 is below the best of 500, so the best label stays hidden. With no level
		// pending, the button reads CONTINUE and leads to MenuMain.
		World.run(4.5f);
		Assert.False(go("BestScore").activeSelf);
		Assert.Equal(global::g.t("CONTINUE"), go("Continue").GetComponentInChildren<Text>().text);
		Host.click("Continue");
		Host.frame(0.02f);
		Assert.Equal("MenuMain", Host.activeScene);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LevelUpSpendsPendingLevelsCapsAtTenThenContinues()
	{
		// xp 60000 is level 12; 10 already spent.
		World.start("LevelUp", () => { tracked(); save(60000, 9, 1); });
		Host.frame(0.02f);
		Assert.Equal(new[] { "FIRE POWER", "FIRE RATE", "LIVES", "REDUCE ENEMIES" }.Select(global::g.t),
			new[] { "FirePower", "FireRate", "Lives", "ReduceEnemies" }.Select(s => child(s, "StatName").GetComponent<Text>().text));
		// Continue stays hidden while pending levels remain.
		Assert.False(go("Continue").activeSelf);
		Host.click("FirePower/Button");
		// The first click raises fire power from 9 to 10 and spends one level. The second is
		// refused at the cap of 10, so only one upgrade sound plays.
		Host.click("FirePower/Button");
		Assert.Equal(string.Format(global::g.t("LEVEL {0}/{1}"), 10, 10), child("FirePower", "ProgressBar").Find("Level").GetComponent<Text>().text);
		Assert.Equal(1, child("FirePower", "ProgressBar").Find("Yellow").localScale.x);
		Assert.Equal(new[] { "upgrade" }, AudioSource.played);
		Host.click("Lives/Button");
		// The first Lives click spends the second and last pending level. The second click has
		// nothing left to spend, so lives end at 1 and Continue appears.
		Host.click("Lives/Button");
		Host.frame(0.02f);
		Assert.True(go("Continue").activeSelf);
		Host.click("Continue");
		Host.frame(0.02f);
		Assert.Equal("MenuMain", Host.activeScene);
		Assert.Equal(new[] { 10, 1, 1, 0 }, global::g.progress.attributeLevel);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ScreenEffectsAnimateFrameByFrame()
	{
		World.start("MenuMain", tracked);
		Transform title = go("Title").transform, play = go("Play").transform;
		Assert.Equal(0, title.localScale.x);
		var v = watch(() => title.localScale.x, 2.1f);
		// The title grows from 0, is about half size after 1 s and reaches full size by 2.1 s.
		Assert.InRange(v[49], 0.48f, 0.52f);
		Assert.Equal(1, v.Last());
		v = watch(() => play.localScale.x, 1);
		// The Play button keeps pulsing within 2.5 % of its normal size, changing on most frames.
		Assert.True(v.Distinct().Count() > 40 && v.All(s => s >= 0.975f && s <= 1.025f));
		// Starting with the default scene shows the ad scene, whose ResizingRect animates
		// continuously.
		World.start();
		Host.frame(0.02f);
		Transform rr = go("ResizingRect").transform;
		Assert.True(watch(() => rr.localScale.x, 0.5f).Distinct().Count() > 20);
		World.start("GainXpMenu", () => global::g.score = 300);
		Transform lvl = go("Level").transform, bar = go("Yellow").transform;
		var zoom = new List<float>();
		v = watch(() => { zoom.Add(lvl.localScale.x); return bar.localScale.x; }, 5);
		// At score 300 the level label zooms above 1.5 and settles back at 1, while the bar moves
		// over more than 50 frames.
		Assert.True(zoom.Max() > 1.5f && zoom.Last() == 1);
		Assert.True(v.Distinct().Count() > 50);
		World.start("game", tracked);
		Text over = go("GameOver").GetComponent<Text>();
		over.gameObject.SetActive(true);
		var wm = get<_WaveManager>("WaveManager").waveMenuData;
		var life = UnityEngine.Object.Instantiate(wm.livePrefab, wm.livesFolder.transform);
		life.GetComponent<FadeOutImage>().fadeOut();
		var blink = new List<float>();
		var a = watch(() => { blink.Add(over.color.g); return life.GetComponent<RawImage>().color.a; }, 1.2f);
		// The life icon's alpha is about half after 25 frames (0.5 s) and reaches 0 within 1.2 s.
		Assert.InRange(a[24], 0.47f, 0.53f);
		Assert.Equal(0, a.Last());
		// The green channel of GameOver shows the blink: 1 on frame 10, 0 on frame 35, 1 again on
		// frame 55.
		Assert.Equal((1f, 0f, 1f), (blink[10], blink[35], blink[55])); // white, red, white
		Assert.Empty(Host.errors);
	}
}
