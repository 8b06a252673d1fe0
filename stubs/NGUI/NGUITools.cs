// Stand-in for NGUI's NGUITools: activation that reaches the children, an inclusive RandomRange, depth ordering, camera lookup.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Random integer from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>Activates or deactivates go. Activating also wakes the children when none of them is active, level by level.</summary>
	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }
	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		if (state) Activate(go.transform, compatibilityMode);
		else go.SetActive(false);
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		t.gameObject.SetActive(true);
		if (!compatibilityMode) return;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) Activate(t.GetChild(i), true);
	}

	/// <summary>Puts the panels (or, without panels, the widgets) under go in front of all others.</summary>
	public static void BringForward(GameObject go) { Reorder(go, 1000); }
	/// <summary>Puts the panels (or, without panels, the widgets) under go behind all others.</summary>
	public static void PushBack(GameObject go) { Reorder(go, -1000); }

	static void Reorder(GameObject go, int adjustment)
	{
		if (go == null) return;
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		if (panels.Length > 0)
		{
			foreach (UIPanel p in panels) p.depth += adjustment;
			Normalize(Object.FindObjectsOfType<UIPanel>().Select(p => new KeyValuePair<int, System.Action<int>>(p.depth, d => p.depth = d)));
			return;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget w in widgets) w.depth += adjustment;
		Normalize(Object.FindObjectsOfType<UIWidget>().Select(w => new KeyValuePair<int, System.Action<int>>(w.depth, d => w.depth = d)));
	}

	// Renumbers depths 0, 1, 2, ... in their current order; equal depths stay equal.
	static void Normalize(IEnumerable<KeyValuePair<int, System.Action<int>>> items)
	{
		int rank = -1, last = int.MinValue;
		foreach (var item in items.OrderBy(i => i.Key).ToList())
		{
			if (rank < 0 || item.Key != last) { rank++; last = item.Key; }
			item.Value(rank);
		}
	}

	/// <summary>The camera that draws the given layer: the main camera when it does, else the first enabled one that does.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera main = Camera.main;
		if (main != null && (main.cullingMask & mask) != 0) return main;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if (cam.enabled && (cam.cullingMask & mask) != 0) return cam;
		return null;
	}
}
