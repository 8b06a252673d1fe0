// Stand-in for PathologicalGames' TriggerEventPRO events: EventInfo(List), EventFireController, EventTrigger, AngleLimitModifier, SetConstraintTarget.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>One effect an event carries, e.g. name "Damage", value 20.</summary>
	[Serializable]
	public struct EventInfo
	{
		public string name;
		public float value;
		public float duration;
	}

	[Serializable]
	public class EventInfoList
	{
		[SerializeField] List<EventInfo> m_Items = new List<EventInfo>();

		public int Count { get { return m_Items.Count; } }
		public void Add(EventInfo info) { m_Items.Add(info); }
		public bool Remove(EventInfo info) { return m_Items.Remove(info); }
		public void Clear() { m_Items.Clear(); }
		public List<EventInfo>.Enumerator GetEnumerator() { return m_Items.GetEnumerator(); }
	}

	/// <summary>Fires at its tracker's targets every interval: runs the fire delegates, then for each target
	/// spawns the eventTriggerPrefab (from the pool eventTriggerPoolName when pooling, else Instantiate) which
	/// delivers eventInfoList; without a prefab the targets are hit at once.</summary>
	public class EventFireController : MonoBehaviour
	{
		public delegate void OnFireDelegate(TargetList targets);

		public float interval = 1;
		/// <summary>Seconds until the next shot; counts down every frame, firing when it reaches 0 with a target.</summary>
		public float fireIntervalCounter;
		public EventInfoList eventInfoList = new EventInfoList();
		/// <summary>Where the targets come from; this object's (or a child's) tracker when unset.</summary>
		public TargetTracker targetTracker;
		public EventTrigger eventTriggerPrefab;
		public Transform spawnEventTriggerAtTransform;
		public bool usePooling = true;
		public string eventTriggerPoolName = "EventTriggers";

		OnFireDelegate m_OnFire;

		public void AddOnFireDelegate(OnFireDelegate del) { m_OnFire -= del; m_OnFire += del; }

		void Awake()
		{
			if (targetTracker == null) targetTracker = GetComponent<TargetTracker>();
			if (targetTracker == null) targetTracker = GetComponentInChildren<TargetTracker>(true);
			if (spawnEventTriggerAtTransform == null) spawnEventTriggerAtTransform = transform;
		}

		/// <summary>The tracker's targets that can be hit now, less those an IgnoreTargetTracking angle limit leaves out.</summary>
		public TargetList targets
		{
			get
			{
				var list = new TargetList();
				if (targetTracker == null || !targetTracker.isActiveAndEnabled) return list;
				AngleLimitModifier limit = GetComponent<AngleLimitModifier>();
				foreach (Target t in targetTracker.targets)
				{
					if (!t.targetable.IsValid) continue;
					if (limit != null && limit.enabled && limit.filterType == AngleLimitModifier.FILTER_TYPE.IgnoreTargetTracking && !limit.InAngle(t.transform)) continue;
					list.Add(t);
				}
				return list;
			}
		}

		void Update()
		{
			if (fireIntervalCounter > 0) fireIntervalCounter -= Time.deltaTime;
			if (fireIntervalCounter > 0) return;
			TargetList current = targets;
			if (current.Count == 0) return;
			AngleLimitModifier limit = GetComponent<AngleLimitModifier>();
			if (limit != null && limit.enabled && limit.filterType == AngleLimitModifier.FILTER_TYPE.WaitToFireEvent && !limit.InAngle(current[0].transform)) return;
			Fire(current);
			fireIntervalCounter = interval;
		}

		/// <summary>Fires now at the current targets; the interval starts again when resetIntervalCounter is true.</summary>
		public void FireImmediately(bool resetIntervalCounter)
		{
			Fire(targets);
			if (resetIntervalCounter) fireIntervalCounter = interval;
		}

		void Fire(TargetList current)
		{
			if (m_OnFire != null) m_OnFire(current);
			foreach (Target target in current)
			{
				if (eventTriggerPrefab == null)
				{
					if (target.targetable.IsValid) target.targetable.OnHit(eventInfoList, target);
					continue;
				}
				EventTrigger trigger = SpawnEventTrigger(target.transform.position);
				if (trigger == null) continue;
				trigger.eventInfoList = eventInfoList;
				trigger.fireController = this;
				trigger.target = target;
			}
		}

		EventTrigger SpawnEventTrigger(Vector3 aimAt)
		{
			Transform at = spawnEventTriggerAtTransform != null ? spawnEventTriggerAtTransform : transform;
			Vector3 dir = aimAt - at.position;
			Quaternion rot = dir.sqrMagnitude > 1e-8f ? Quaternion.LookRotation(dir) : at.rotation;
			SpawnPool pool;
			Transform inst;
			if (usePooling && PoolManager.Pools.TryGetValue(eventTriggerPoolName, out pool) && pool != null)
				inst = pool.Spawn(eventTriggerPrefab.transform, at.position, rot);
			else
			{
				inst = Instantiate(eventTriggerPrefab.gameObject, at.position, rot).transform;
				inst.gameObject.SetActive(true);
			}
			return inst == null ? null : inst.GetComponent<EventTrigger>();
		}
	}

	/// <summary>Carries an EventInfoList to what it hits, on its first Update after being spawned: the target the
	/// fire controller gave it, or else the first Targetable straight ahead (a ray along its forward, up to range).
	/// Then it goes back to its pool, or is destroyed when it did not come from one.</summary>
	public class EventTrigger : MonoBehaviour
	{
		public EventInfoList eventInfoList = new EventInfoList();
		public EventFireController fireController;
		/// <summary>How far a trigger fired without a target looks ahead, and on which layers.</summary>
		public float range = 100;
		public LayerMask targetLayers = Physics.DefaultRaycastLayers;
		[NonSerialized] public Target target;

		bool m_Pending;

		void OnEnable()
		{
			m_Pending = true;
			target = default(Target);
		}

		void Update()
		{
			if (!m_Pending) return;
			m_Pending = false;
			Target hit;
			if (target.targetable != null) hit = target;
			else if (!FindAhead(out hit)) { Release(); return; }
			if (hit.targetable.IsValid)
			{
				hit.eventTrigger = this;
				hit.targetable.OnHit(eventInfoList, hit);
			}
			Release();
		}

		bool FindAhead(out Target hit)
		{
			hit = default(Target);
			foreach (RaycastHit rh in Physics.RaycastAll(new Ray(transform.position, transform.forward), range, targetLayers))
			{
				Transform t = rh.transform;
				if (t.IsChildOf(transform) || (fireController != null && t.IsChildOf(fireController.transform))) continue;
				if (rh.collider.isTrigger) continue;
				Targetable targetable = t.GetComponentInParent<Targetable>();
				if (targetable == null || !targetable.IsValid) return false; // something else is in the way
				hit = new Target(targetable);
				return true;
			}
			return false;
		}

		void Release()
		{
			if (this == null || !gameObject.activeSelf) return;
			SpawnPool pool = SpawnPool.Owner(transform);
			if (pool != null) pool.Despawn(transform);
			else Destroy(gameObject);
		}
	}

	/// <summary>Limits firing to targets within angle degrees (on the ground plane) of origin's forward:
	/// WaitToFireEvent holds fire until the first target is inside, IgnoreTargetTracking leaves out the targets outside.</summary>
	public class AngleLimitModifier : MonoBehaviour
	{
		public enum FILTER_TYPE { IgnoreTargetTracking, WaitToFireEvent }

		/// <summary>The part that turns toward the target; this object when unset.</summary>
		public Transform origin;
		public float angle = 5;
		public FILTER_TYPE filterType = FILTER_TYPE.WaitToFireEvent;

		public bool InAngle(Transform target)
		{
			Transform from = origin != null ? origin : transform;
			Vector3 fwd = from.forward, dir = target.position - from.position;
			fwd.y = 0; dir.y = 0;
			if (fwd.sqrMagnitude < 1e-8f || dir.sqrMagnitude < 1e-8f) return true;
			return Vector3.Angle(fwd, dir) <= angle;
		}
	}

	/// <summary>Gives a constraint the first target of a tracker every frame (none when it has no target).</summary>
	public class SetConstraintTarget : MonoBehaviour
	{
		public ConstraintBaseClass unityConstraint;
		/// <summary>This object's tracker when unset.</summary>
		public TargetTracker targetTracker;

		void Update()
		{
			if (unityConstraint == null) return;
			TargetTracker tracker = targetTracker != null ? targetTracker : GetComponent<TargetTracker>();
			if (tracker != null && tracker.isActiveAndEnabled && tracker.targets.Count > 0) unityConstraint.target = tracker.targets[0].transform;
			else unityConstraint.target = null;
		}
	}
}
