// Stand-in for NGUI's UICamera: turns the mouse and touches into OnHover/OnPress/OnClick messages on the UI colliders under them, and remembers the last hit.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Once a frame, only the enabled UICamera with the highest camera depth raycasts the mouse and
/// each touch against UI colliders. It sends OnHover when the hovered object changes and no button
/// is held. A press sends OnPress(true) to the object under the pointer. A release sends
/// OnPress(false) to the pressed object, then OnClick only if the pointer is still over it. Unlike
/// NGUI, this stub sends no OnDrag, OnSelect or OnDoubleClick.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>One pointer: the mouse (id -1) or a finger.</summary>
	public class MouseOrTouch
	{
		public GameObject pressed;
	}

	public static readonly List<UICamera> list = new List<UICamera>();

	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	public LayerMask eventReceiverMask = -1;
	public bool useMouse = true;
	public bool useTouch = true;
	public float rangeDistance = -1f;

	static readonly MouseOrTouch s_Mouse = new MouseOrTouch();
	static readonly Dictionary<int, MouseOrTouch> s_Touches = new Dictionary<int, MouseOrTouch>();
	static int s_LastFrame = -1;

	static UICamera() { EngineHost.Resetting += ClearStatics; }

	static void ClearStatics()
	{
		list.Clear();
		lastHit = new RaycastHit();
		hoveredObject = null;
		s_Touches.Clear();
		s_Mouse.pressed = null;
		s_LastFrame = -1;
	}

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>The UICamera that handles events: the one with the highest camera depth.</summary>
	public static UICamera eventHandler
	{
		get { return list.Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).OrderByDescending(c => c.cachedCamera != null ? c.cachedCamera.depth : 0).FirstOrDefault(); }
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>Sends funcName (with obj) to go's scripts, if go is active; no receiver is needed.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Finds the nearest UI collider under a screen point, over the UICameras from the front one back. Widgets faded out are skipped.</summary>
	public static bool Raycast(Vector3 screenPos)
	{
		foreach (UICamera uc in list.Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).OrderByDescending(c => c.cachedCamera != null ? c.cachedCamera.depth : 0).ToList())
		{
			Camera cam = uc.cachedCamera;
			if (cam == null || !cam.enabled) continue;
			Vector3 vp = cam.ScreenToViewportPoint(screenPos);
			if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) continue;
			Ray ray = cam.ScreenPointToRay(screenPos);
			float dist = uc.rangeDistance > 0f ? uc.rangeDistance : cam.farClipPlane - cam.nearClipPlane;
			foreach (RaycastHit hit in Physics.RaycastAll(ray, dist, cam.cullingMask & uc.eventReceiverMask))
			{
				UIWidget w = hit.collider.GetComponent<UIWidget>();
				if (w != null && !w.isVisible) continue;
				lastHit = hit;
				return true;
			}
		}
		return false;
	}

	void Update()
	{
		if (s_LastFrame == Time.frameCount || eventHandler != this) return;
		s_LastFrame = Time.frameCount;
		if (useMouse) ProcessMouse();
		if (useTouch) ProcessTouches();
	}

	static GameObject Pick(Vector2 pos)
	{
		return Raycast(pos) ? lastHit.collider.gameObject : null;
	}

	void ProcessMouse()
	{
		MouseOrTouch m = s_Mouse;
		Vector2 pos = Input.mousePosition;

		GameObject over = Pick(pos);
		if (m.pressed == null && over != hoveredObject)
		{
			if (hoveredObject != null) Notify(hoveredObject, "OnHover", false);
			hoveredObject = over;
			if (hoveredObject != null) Notify(hoveredObject, "OnHover", true);
		}
		if (Input.GetMouseButtonDown(0)) Press(m, over);
		if (Input.GetMouseButtonUp(0)) Release(m, over);
	}

	void ProcessTouches()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			MouseOrTouch mt;
			if (!s_Touches.TryGetValue(t.fingerId, out mt)) { mt = new MouseOrTouch(); s_Touches[t.fingerId] = mt; }

			GameObject over = Pick(t.position);
			if (t.phase == TouchPhase.Began) Press(mt, over);
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				Release(mt, t.phase == TouchPhase.Ended ? over : null);
				s_Touches.Remove(t.fingerId);
			}
		}
	}

	void Press(MouseOrTouch touch, GameObject over)
	{
		touch.pressed = over;
		if (over != null) Notify(over, "OnPress", true);
	}

	void Release(MouseOrTouch touch, GameObject over)
	{
		GameObject pressed = touch.pressed;
		touch.pressed = null;
		if (pressed == null) return;
		Notify(pressed, "OnPress", false);
		if (over == pressed) Notify(pressed, "OnClick", null);
	}
}
