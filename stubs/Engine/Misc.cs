// Stand-in for the rest of Unity's engine API that the game's scripts call: time, input, screen,
// application, debug, physics, rendering, audio, animation and the Android bridge. What is played,
// shown or opened is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// Returns the set value at once, or 0 for an unknown axis; Unity smooths keyboard axes and
		/// throws for an axis not set up.
		/// </summary>
		public static float GetAxis(string axis) { return Host.axes.TryGetValue(axis, out float v) ? v : 0; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
	}

	public enum SystemLanguage { English, Spanish }

	public static class Application
	{
		static string path;

		/// <summary>The PERSISTENT_DATA_PATH setting, else a folder in the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (path == null)
					path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GALVENO");
				Directory.CreateDirectory(path);
				return path;
			}
			set { path = value; }
		}

		public static string identifier { get; set; } = "com.example.galveno";
		public static string version { get; set; } = "1.0";

		public static SystemLanguage systemLanguage
		{
			// Reports only English or Spanish, from LANG; Unity reads the device's language.
			get { return (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English; }
		}

		public static List<string> openedUrls = new List<string>();

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Console.WriteLine("[url] " + url);
		}
	}

	public static class Debug
	{
		/// <summary>The example host runs as a release player.</summary>
		public static bool isDebugBuild;
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public static class LayerMask
	{
		static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "EnemyLayer" };
		/// <summary>
		/// A fixed table; Unity reads the project's layer names.
		/// </summary>
		public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider on a layer of the mask that the ray meets within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Host.live().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
			{
				foreach (Collider c in go.components.OfType<Collider>())
				{
					float d;
					// Ignores the transform's scale and rotation, which Unity applies to a box
					// collider.
					if (slab(ray, c.transform.position + c.center, c.size / 2, out d) && d <= maxDistance && d < hit.distance)
						hit = new RaycastHit { collider = c, distance = d };
				}
			}
			return hit.collider != null;
		}

		static bool slab(Ray r, Vector3 c, Vector3 e, out float dist)
		{
			float tmin = 0, tmax = float.MaxValue;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { c.x - e.x, c.y - e.y, c.z - e.z }, hi = { c.x + e.x, c.y + e.y, c.z + e.z };
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			// A ray starting inside a box hits it at distance 0; Unity's Raycast skips colliders
			// that contain the origin.
			dist = tmin;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Reads a PNG's size from its header; false for data that isn't a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only a PNG's size is read; Unity's LoadImage also takes JPG and decodes the pixels.
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(sig)) return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class Material
	{
		Texture tex;
		internal string owner;
		public Texture mainTexture
		{
			get { return tex; }
			set { tex = value; Console.WriteLine("[render] " + owner + " shows a " + value.width + "x" + value.height + " texture"); }
		}
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material { get { return mat ?? (mat = new Material { owner = name }); } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public static List<string> played = new List<string>();

		public void Play()
		{
			record(clip, name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { record(clip, "point " + position); }

		static void record(AudioClip clip, string where)
		{
			string n = clip is null ? "(no clip)" : clip.name;
			played.Add(n);
			Console.WriteLine("[audio] " + n + " at " + where);
		}
	}

	public class Animator : Behaviour
	{
		public List<string> triggered = new List<string>();
		public void Play(string state) { triggered.Add(state); Console.WriteLine("[animator] " + name + " plays " + state); }
		public void SetTrigger(string trigger) { triggered.Add(trigger); Console.WriteLine("[animator] " + name + " trigger " + trigger); }
	}

	public class Camera : Behaviour { }

	/// <summary>The Android runtime's Java bridge: plain, it calls nothing.</summary>
	public class AndroidJavaObject
	{
		public T Call<T>(string method, params object[] args) { return default(T); }
		public void Call(string method, params object[] args) { }
	}
}
