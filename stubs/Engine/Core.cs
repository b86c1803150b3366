// Stand-in for Unity's engine core (UnityEngine objects, components, scenes and the frame loop).
// Unity isn't rebuilt: this only lets the game's scripts run in a host program (example/, tests/).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// Unity compares destroyed objects equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Host.destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			// Marks the root of the hierarchy as kept across single loads; Unity's
			// DontDestroyOnLoad works only on root objects and warns for a child.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.persistent = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return Host.clone(original, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Host.clone(original, parent, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T t = Host.clone(original, null, position);
			Host.goOf(t).transform.rotation = rotation;
			return t;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool persistent, prefab;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here; Unity gives a plain Transform to an object
			// made this way.
			transform = add<RectTransform>();
			Host.world.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Host.wake(this);
		}

		internal T add<T>() where T : Component { return (T)add(typeof(T)); }
		internal Component add(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = add<T>();
			if (!Host.building && activeInHierarchy) Host.awake(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : class
		{
			// Finds components on inactive children too; Unity's default skips inactive ones.
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Compares strings only; Unity reports an error for a tag that isn't defined in the
		/// project.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		/// <summary>
		/// Matches a whole name only; Unity's Find also follows a path with slashes through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		// World position: the parent's position plus the local offset (no rotation or scale in the
		// hierarchy, which the scripts never use).
		public Vector3 position
		{
			get { return _parent is null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent is null ? value : value - _parent.position; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
			}
		}

		internal void setParentLocal(Transform p)
		{
			_parent = p;
			p.children.Add(this);
		}

		/// <summary>
		/// Looks at direct children by whole name only; Unity's Transform.Find also follows a path
		/// such as a/b.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
		public Transform FindChild(string n) { return Find(n); }
	}

	public class RectTransform : Transform { }

	public enum LoadSceneMode { Single, Additive }

	/// <summary>
	/// The host side of the stand-in: scene builders, the frame loop, the input axes and the clicks.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> world = new List<GameObject>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<(string, LoadSceneMode)> pendingLoads = new List<(string, LoadSceneMode)>();
		static List<Object> pendingDestroy = new List<Object>();
		static List<Action> laterActions = new List<Action>();
		static Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool building;
		public static string activeScene = string.Empty;
		public static List<Exception> errors = new List<Exception>();

		public static void register(string scene, Action build) { builders[scene] = build; }

		/// <summary>Removes every object and queued action, as a fresh start of the player would.</summary>
		public static void reset()
		{
			foreach (GameObject go in world.ToList()) kill(go);
			world.Clear(); pendingLoads.Clear(); pendingDestroy.Clear(); laterActions.Clear(); axes.Clear(); errors.Clear();
			activeScene = string.Empty;
		}

		/// <summary>Loads the first scene as the player does on start-up.</summary>
		public static void start(string scene)
		{
			load(scene, LoadSceneMode.Single);
			endOfFrame();
		}

		public static void setAxis(string axis, float value) { axes[axis] = value; }

		/// <summary>Runs the action at the start of the next frame.</summary>
		public static void later(Action a) { lock (laterActions) laterActions.Add(a); }

		/// <summary>Hides an object built in a scene builder from the scene: it becomes a prefab.</summary>
		public static GameObject prefab(GameObject go)
		{
			go.prefab = true;
			world.Remove(go);
			foreach (Transform c in go.transform.children) prefab(c.gameObject);
			return go;
		}

		public static IEnumerable<GameObject> live() { return world.Where(g => !g.destroyed).ToList(); }

		public static GameObject find(string name) { return GameObject.Find(name); }

		/// <summary>Clicks the active button of that name ("Parent/Button" where names repeat), as a user would.</summary>
		public static bool click(string name)
		{
			string[] p = name.Split('/');
			UI.Button b = live().Where(g => g.name == p[p.Length - 1] && g.activeInHierarchy && (p.Length == 1 || g.transform.parent?.name == p[0]))
				.Select(g => g.GetComponent<UI.Button>()).FirstOrDefault(x => x != null);
			if (b is null) return false;
			b.onClick.Invoke();
			return true;
		}

		/// <summary>Runs one frame of the given step: Start, FixedUpdate and Update, then destroys and scene loads.</summary>
		public static void frame(float dt)
		{
			Time.deltaTime = dt;
			List<Action> acts;
			lock (laterActions) { acts = laterActions.ToList(); laterActions.Clear(); }
			foreach (Action a in acts) run(a);
			// FixedUpdate runs exactly once per frame here, with the frame's step; Unity runs it
			// zero or more times per frame on a fixed timestep.
			foreach (string m in new[] { "Start", "FixedUpdate", "Update" })
			{
				foreach (GameObject go in live())
				{
					foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
					{
						if (go.destroyed || !go.activeInHierarchy || !b.enabled || !b.awoken) continue;
						if (m == "Start") { if (b.started) continue; b.started = true; }
						else if (!b.started) continue;
						call(b, m);
					}
				}
			}
			endOfFrame();
		}

		static void endOfFrame()
		{
			while (pendingDestroy.Count > 0 || pendingLoads.Count > 0)
			{
				foreach (Object o in pendingDestroy.ToList()) kill(o);
				pendingDestroy.Clear();
				if (pendingLoads.Count == 0) break;
				var (scene, mode) = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				if (mode == LoadSceneMode.Single)
				{
					foreach (GameObject go in live().Where(g => g.transform.parent is null && !g.persistent)) kill(go);
					activeScene = scene;
				}
				Console.WriteLine("[scene] loaded " + scene + (mode == LoadSceneMode.Additive ? " (additive)" : string.Empty));
				List<GameObject> before = live().ToList();
				building = true;
				try { builders[scene](); }
				finally { building = false; }
				foreach (GameObject go in live().Except(before).ToList()) wake(go);
			}
		}

		internal static void load(string scene, LoadSceneMode mode)
		{
			// An unregistered scene throws here; Unity's LoadScene logs an error for a scene
			// missing from the build settings instead.
			if (!builders.ContainsKey(scene)) throw new ArgumentException("Scene '" + scene + "' couldn't be loaded: no builder registered");
			pendingLoads.Add((scene, mode));
		}

		internal static void destroy(Object o) { if (!(o is null)) pendingDestroy.Add(o); }

		static void kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToList()) kill(c.gameObject);
				go.transform.parent?.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				world.Remove(go);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		internal static void wake(GameObject go)
		{
			if (building || go.prefab || !go.activeInHierarchy) return;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
				if (!b.awoken) awake(b);
			foreach (Transform c in go.transform.children.ToList()) wake(c.gameObject);
		}

		internal static void awake(Component c)
		{
			if (c is Behaviour b && !b.awoken) { b.awoken = true; call(b, "Awake"); }
		}

		static void call(Behaviour b, string m)
		{
			MethodInfo mi = find(b.GetType(), m);
			if (mi != null) run(() => mi.Invoke(b, null));
		}

		static void run(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException) e = e.InnerException;
				errors.Add(e);
				Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message);
			}
		}

		/// <summary>
		/// Only these four messages are sent; Unity also sends others such as OnEnable, LateUpdate
		/// and OnDestroy.
		/// </summary>
		static readonly string[] names = { "Awake", "Start", "FixedUpdate", "Update" };

		// Unity finds the message methods by name, private ones too.
		static MethodInfo find(Type t, string m)
		{
			MethodInfo[] ms;
			if (!methods.TryGetValue(t, out ms))
			{
				ms = new MethodInfo[names.Length];
				for (int i = 0; i < names.Length; i++)
					for (Type x = t; x != null && x != typeof(MonoBehaviour) && ms[i] == null; x = x.BaseType)
						ms[i] = x.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[t] = ms;
			}
			return ms[Array.IndexOf(names, m)];
		}

		internal static GameObject goOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		/// <summary>Copies an object with its children and its components' public fields, then wakes the copy.</summary>
		internal static T clone<T>(T original, Transform parent, Vector3? position) where T : Object
		{
			GameObject src = goOf(original);
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = copyTree(src, map);
			if (parent != null) copy.transform.setParentLocal(parent);
			if (position.HasValue) copy.transform.position = position.Value;
			foreach (var pair in map)
			{
				if (!(pair.Key is Component from) || from is Transform) continue;
				// Copies every public instance field; Unity copies serialized fields, which
				// include private ones marked SerializeField and leave out NonSerialized ones.
				foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					f.SetValue(pair.Value, v);
				}
			}
			wake(copy);
			return (T)map[original];
		}

		static GameObject copyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name + (map.Count == 0 ? "(Clone)" : string.Empty));
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.add(c.GetType());
			foreach (Transform child in src.transform.children)
				copyTree(child.gameObject, map).transform.setParentLocal(go.transform);
			return go;
		}
	}
}
