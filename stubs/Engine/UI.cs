// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and scene management
// (UnityEngine.SceneManagement): only the members the game's scripts call. Text changes are printed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) { listeners.Add(a); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		string value = string.Empty;
		public string text
		{
			get { return value; }
			set
			{
				if (value == this.value) return;
				this.value = value;
				Console.WriteLine("[text] " + name + ": " + value);
			}
		}
	}

	public class Image : Graphic
	{
		Sprite sp;
		public Sprite sprite
		{
			get { return sp; }
			set { sp = value; Console.WriteLine("[image] " + name + " shows a " + value.texture.width + "x" + value.texture.height + " sprite"); }
		}
	}

	public class RawImage : Graphic { }

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		/// <summary>
		/// Host.click invokes this even when the button is disabled; Unity's Button ignores clicks
		/// while disabled or not interactable.
		/// </summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.load(sceneName, mode); }
		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
	}
}
