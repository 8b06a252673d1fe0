// Stand-in for PathologicalGames' TriggerEventPRO targeting: Targetable, Target, TargetList, TargetTracker, AreaTargetTracker and Area.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>Something trackers can find and event triggers can hit; hits run the OnHit delegates.</summary>
	public class Targetable : MonoBehaviour
	{
		public delegate void OnHitDelegate(EventInfoList eventInfoList, Target target);

		public bool isTargetable = true;

		OnHitDelegate m_OnHit;
		internal static readonly List<Targetable> s_Enabled = new List<Targetable>();

		static Targetable() { EngineHost.Resetting += s_Enabled.Clear; }

		void OnEnable() { if (!s_Enabled.Contains(this)) s_Enabled.Add(this); }
		void OnDisable() { s_Enabled.Remove(this); }

		/// <summary>Adds the delegate once: adding it again does not make it run twice.</summary>
		public void AddOnHitDelegate(OnHitDelegate del) { m_OnHit -= del; m_OnHit += del; }
		public void RemoveOnHitDelegate(OnHitDelegate del) { m_OnHit -= del; }

		/// <summary>Delivers a hit to the delegates.</summary>
		public void OnHit(EventInfoList eventInfoList, Target target)
		{
			if (m_OnHit != null) m_OnHit(eventInfoList, target);
		}

		/// <summary>Can be hit or tracked now: alive, on an active object, enabled and targetable.</summary>
		internal bool IsValid { get { return this != null && isTargetable && isActiveAndEnabled; } }

		/// <summary>The point of this target nearest to p: on its enabled collider's bounds, else its position.</summary>
		internal Vector3 ClosestPoint(Vector3 p)
		{
			Collider col = GetComponent<Collider>();
			if (col == null || !col.enabled) return transform.position;
			Bounds b = col.bounds;
			Vector3 lo = b.min, hi = b.max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}
	}

	/// <summary>One target: the Targetable and the event trigger that hit it.</summary>
	public struct Target
	{
		public Transform transform;
		public Targetable targetable;
		public EventTrigger eventTrigger;

		public Target(Targetable targetable)
		{
			this.targetable = targetable;
			transform = targetable.transform;
			eventTrigger = null;
		}
	}

	public class TargetList : List<Target>
	{
	}

	/// <summary>Keeps the list of targets, nearest first, refreshed every frame while enabled.</summary>
	public abstract class TargetTracker : MonoBehaviour
	{
		/// <summary>How many of the nearest targets are kept; -1 keeps all.</summary>
		public int numberOfTargets = 1;
		/// <summary>The layers whose Targetables this tracker finds.</summary>
		public LayerMask targetLayers = -1;

		readonly TargetList m_Targets = new TargetList();
		public TargetList targets { get { return m_Targets; } }

		void Update() { Refresh(); }
		void OnDisable() { m_Targets.Clear(); }

		internal void Refresh()
		{
			m_Targets.Clear();
			var found = new List<KeyValuePair<float, Targetable>>();
			foreach (Targetable t in Targetable.s_Enabled.ToArray())
			{
				if (!t.IsValid || (targetLayers.value & (1 << t.gameObject.layer)) == 0) continue;
				if (transform.IsChildOf(t.transform)) continue; // the tracker's own object or one it belongs to
				float distance;
				if (InRange(t, out distance)) found.Add(new KeyValuePair<float, Targetable>(distance, t));
			}
			found.Sort((a, b) => a.Key.CompareTo(b.Key));
			foreach (var pair in found)
			{
				if (numberOfTargets >= 0 && m_Targets.Count >= numberOfTargets) break;
				m_Targets.Add(new Target(pair.Value));
			}
		}

		/// <summary>Whether the Targetable is inside the tracked space, and how far it is.</summary>
		protected abstract bool InRange(Targetable t, out float distance);
	}

	/// <summary>Tracks the Targetables inside its Area: an ellipsoid around the area's position whose radii
	/// are range scaled by the area's world scale (so scaling the area to zero, or deactivating it, finds nothing).</summary>
	public class AreaTargetTracker : TargetTracker
	{
		public Vector3 range = Vector3.one * 10;

		Area m_Area;

		/// <summary>The child object that marks the tracked space; created on first use when there is none.</summary>
		public Area area { get { if (m_Area == null) m_Area = FindOrCreateArea(); return m_Area; } }

		void Awake() { if (m_Area == null) m_Area = FindOrCreateArea(); }

		Area FindOrCreateArea()
		{
			foreach (Transform child in transform)
			{
				Area found = child.GetComponent<Area>();
				if (found != null) return found;
			}
			var go = new GameObject(gameObject.name + "_Area");
			go.layer = gameObject.layer;
			go.transform.SetParent(transform, false);
			return go.AddComponent<Area>();
		}

		protected override bool InRange(Targetable t, out float distance)
		{
			distance = 0;
			Area a = area;
			if (!a.isActiveAndEnabled) return false;
			Vector3 centre = a.transform.position, scale = a.transform.lossyScale;
			var r = new Vector3(Mathf.Abs(range.x * scale.x), Mathf.Abs(range.y * scale.y), Mathf.Abs(range.z * scale.z));
			if (r.x <= 0 || r.y <= 0 || r.z <= 0) return false;
			Vector3 d = t.ClosestPoint(centre) - centre;
			distance = d.magnitude;
			return (d.x / r.x) * (d.x / r.x) + (d.y / r.y) * (d.y / r.y) + (d.z / r.z) * (d.z / r.z) <= 1;
		}
	}

	/// <summary>The space an AreaTargetTracker watches: its object's position, scale and active state.</summary>
	public class Area : MonoBehaviour
	{
	}
}
