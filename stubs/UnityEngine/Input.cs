// Stand-in for Unity's Input: mouse, keys, axes and touches, which the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		A = 97, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323
	}

	/// <summary>
	/// Lacks Unity's Moved and Stationary phases, so Ended and Canceled are 1 and 2 here, not 3 and
	/// 4.
	/// </summary>
	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the state (mousePosition, SetKey, SetMouseButton, SetAxis, touches); a press counts as "down" for the frame it is set in.</summary>
	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && s_Held.Add(key)) s_Down.Add(key);
			if (!pressed && s_Held.Remove(key)) s_Up.Add(key);
		}
		public static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		/// <summary>
		/// Returns the last value set, with no smoothing, and 0 for an unknown axis, where Unity
		/// throws.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0; }

		internal static void EndFrame() { s_Down.Clear(); s_Up.Clear(); }
		internal static void Reset()
		{
			s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Axes.Clear();
			mousePosition = Vector3.zero; touches = new Touch[0];
		}
	}
}
