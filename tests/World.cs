using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player would, in a fresh persistent folder, and runs frames without
/// waiting in real time.
/// </summary>
static class World
{
	static bool registered;

	/// <summary>The content server stand-in, serving this folder; every request of the game goes through it.</summary>
	public static string contentFolder = Path.Combine(Path.GetTempPath(), "galveno-content-" + Guid.NewGuid().ToString("N"));
	public static ContentServer server;

	/// <summary>Clears every object and the game's statics, then loads the scene (the first scene by default).</summary>
	public static string start(string scene = Scenes.First, Action before = null)
	{
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		if (!registered)
		{
			UnityEditor.EditorHost.initializeOnLoad(typeof(GalneNia.SelectParent.AlwaysSelectMyParent).Assembly);
			Scenes.registerAll();
			Directory.CreateDirectory(contentFolder);
			server = new ContentServer(contentFolder, 0);
			server.Start();
			System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:" + server.Port);
			registered = true;
		}
		Host.reset();
		string dir = Path.Combine(Path.GetTempPath(), "galveno-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		Snippets.FileIO.initialize();
		global::g.inst = null;
		global::g.progress = new GameProgress();
		global::g.score = 0;
		global::g.startWave = 0;
		setStatic(typeof(AdMobHelper), "interstitialAd", null);
		setStatic(typeof(AdMobHelper), "status", 0);
		setStatic(typeof(AdMobHelper), "failedTime", 0f);
		setStatic(typeof(MainMenu), "first", true);
		before?.Invoke();
		Host.start(scene);
		return dir;
	}

	public static void run(float seconds, float step = 0.02f)
	{
		for (int i = 0; i < Math.Round(seconds / step); i++)
			Host.frame(step);
	}

	public static void setStatic(Type t, string field, object value)
	{
		FieldInfo f = t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		f.SetValue(null, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
	}

	public static object getStatic(Type t, string field)
	{
		return t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
	}

	public static T find<T>(string name) where T : class
	{
		return Host.find(name)?.GetComponent<T>();
	}
}
