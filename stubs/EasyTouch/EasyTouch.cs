// Stand-in for EasyTouch 3: the static gesture events, raised by the host at a screen point.
using UnityEngine;

/// <summary>The gesture events. The host raises them with the Raise methods; each sets Input.mousePosition to the
/// point (where the finger or mouse is) and picks the object under it by a raycast through Camera.main.</summary>
public static class EasyTouch
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void SimpleTapHandler(Gesture gesture);
	public delegate void DoubleTapHandler(Gesture gesture);
	public delegate void DragStartHandler(Gesture gesture);
	public delegate void DragHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchUpHandler On_TouchUp;
	public static event SimpleTapHandler On_SimpleTap;
	public static event DoubleTapHandler On_DoubleTap;
	public static event DragStartHandler On_DragStart;
	public static event DragHandler On_Drag;
	public static event SwipeHandler On_Swipe;

	// The object under the finger when it came down: a drag keeps it as its picked object, as EasyTouch does.
	static GameObject s_Touched;

	static EasyTouch()
	{
		EngineHost.Resetting += () =>
		{
			On_TouchStart = null; On_TouchUp = null; On_SimpleTap = null; On_DoubleTap = null;
			On_DragStart = null; On_Drag = null; On_Swipe = null; s_Touched = null;
		};
	}

	public static void RaiseTouchStart(Vector2 screenPos) { Gesture g = Make(screenPos, Vector2.zero); s_Touched = g.pickedObject; if (On_TouchStart != null) On_TouchStart(g); }
	public static void RaiseTouchUp(Vector2 screenPos) { Gesture g = Make(screenPos, Vector2.zero); s_Touched = null; if (On_TouchUp != null) On_TouchUp(g); }
	public static void RaiseSimpleTap(Vector2 screenPos) { Gesture g = Make(screenPos, Vector2.zero); if (On_SimpleTap != null) On_SimpleTap(g); }
	public static void RaiseDoubleTap(Vector2 screenPos) { Gesture g = Make(screenPos, Vector2.zero); if (On_DoubleTap != null) On_DoubleTap(g); }
	/// <summary>A drag that moved by delta (screen pixels) this frame and is now at screenPos.</summary>
	public static void RaiseDrag(Vector2 screenPos, Vector2 delta) { Gesture g = Dragged(Make(screenPos, delta)); if (On_Drag != null) On_Drag(g); }

	static Gesture Dragged(Gesture g)
	{
		if (s_Touched != null) g.pickedObject = s_Touched;
		return g;
	}

	static Gesture Make(Vector2 screenPos, Vector2 delta)
	{
		Input.mousePosition = new Vector3(screenPos.x, screenPos.y, 0);
		var g = new Gesture { deltaPosition = delta, swipeVector = delta };
		Camera cam = Camera.main;
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) g.pickedObject = hit.collider.gameObject;
		return g;
	}
}

/// <summary>One gesture: how it moved, and the object under it.</summary>
public class Gesture
{
	public Vector2 deltaPosition;
	/// <summary>The movement of a drag or swipe.</summary>
	public Vector2 swipeVector;
	public float deltaPinch;
	public GameObject pickedObject;
}
