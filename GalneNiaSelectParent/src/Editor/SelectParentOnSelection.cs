using UnityEditor;
using UnityEngine;

namespace GalneNia.SelectParent
{
	/// <summary>
	/// When an object carrying AlwaysSelectMyParent is selected, selects its parent instead.
	/// </summary>
	[InitializeOnLoad]
	public static class SelectParentOnSelection
	{
		static SelectParentOnSelection()
		{
			Selection.selectionChanged += OnSelectionChanged;
		}

		static void OnSelectionChanged()
		{
			GameObject selected = Selection.activeGameObject;
			if (selected == null || selected.GetComponent<AlwaysSelectMyParent>() == null) return;
			Transform parent = selected.transform.parent;
			if (parent != null)
				Selection.activeGameObject = parent.gameObject;
		}
	}
}
