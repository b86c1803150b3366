// Stand-in for the UnityEditor API: Selection, [InitializeOnLoad], and a host hook that runs those classes on load.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Class)]
	public class InitializeOnLoadAttribute : Attribute { }

	public static class Selection
	{
		static GameObject active;
		public static Action selectionChanged;

		public static GameObject activeGameObject
		{
			get => active;
			set { if (active == value) return; active = value; selectionChanged?.Invoke(); }
		}
	}

	public static class EditorHost
	{
		// Runs the static constructor of each [InitializeOnLoad] class, as the editor does on load.
		public static void initializeOnLoad(Assembly a)
		{
			foreach (var t in a.GetTypes())
				if (t.IsDefined(typeof(InitializeOnLoadAttribute), false))
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
		}
	}
}
