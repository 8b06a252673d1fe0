// Stand-in for PathologicalGames' PoolManager: named pools that reuse despawned instances of their prefabs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

		static PoolManager() { EngineHost.Resetting += Pools.Clear; }
	}

	/// <summary>A pool: a GameObject whose poolName (or name without "Pool") registers it in PoolManager.Pools on Awake.
	/// Prefabs are GameObjects listed in prefabList or added with AddPrefab; they are best kept inactive.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<GameObject> prefabList = new List<GameObject>();
		/// <summary>The prefabs by name.</summary>
		public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

		readonly Dictionary<Transform, List<Transform>> m_Despawned = new Dictionary<Transform, List<Transform>>();
		readonly Dictionary<Transform, Transform> m_SpawnedFrom = new Dictionary<Transform, Transform>();
		readonly Dictionary<Transform, int> m_Count = new Dictionary<Transform, int>();
		readonly Dictionary<Transform, int> m_SpawnId = new Dictionary<Transform, int>();
		int m_NextSpawnId;

		void Awake()
		{
			foreach (GameObject prefab in prefabList) if (prefab != null) AddPrefab(prefab);
			Register();
		}

		internal void Register()
		{
			if (string.IsNullOrEmpty(poolName))
			{
				poolName = gameObject.name;
				// Only a trailing "Pool" is cut, unlike PoolManager, which removes every "Pool" in
				// the name.
				if (poolName.EndsWith("Pool")) poolName = poolName.Substring(0, poolName.Length - 4);
			}
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && (object)registered == this) PoolManager.Pools.Remove(poolName);
		}

		public void AddPrefab(GameObject prefab)
		{
			prefabs[prefab.name] = prefab.transform;
			if (!m_Despawned.ContainsKey(prefab.transform)) m_Despawned[prefab.transform] = new List<Transform>();
		}

		public Transform Spawn(string prefabName) { return Spawn(Lookup(prefabName)); }
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(Lookup(prefabName), pos, rot); }
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(Lookup(prefabName), pos, rot, parent); }
		public Transform Spawn(Transform prefab) { return prefab == null ? null : SpawnInstance(prefab, false, Vector3.zero, Quaternion.identity, transform); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, transform); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			return prefab == null ? null : SpawnInstance(prefab, true, pos, rot, parent);
		}

		Transform Lookup(string prefabName)
		{
			Transform prefab;
			if (prefabs.TryGetValue(prefabName, out prefab) && prefab != null) return prefab;
			Debug.LogError("SpawnPool " + poolName + ": prefab '" + prefabName + "' is not in this pool.");
			return null;
		}

		Transform SpawnInstance(Transform prefab, bool setPose, Vector3 pos, Quaternion rot, Transform parent)
		{
			if (!m_Despawned.ContainsKey(prefab)) AddPrefab(prefab.gameObject);
			List<Transform> free = m_Despawned[prefab];
			free.RemoveAll(t => t == null);
			Transform inst;
			if (free.Count > 0)
			{
				inst = free[0];
				free.RemoveAt(0);
			}
			else
			{
				inst = Instantiate(prefab.gameObject).transform;
				int n;
				m_Count.TryGetValue(prefab, out n);
				m_Count[prefab] = ++n;
				inst.name = prefab.name + n.ToString("000");
			}
			m_SpawnedFrom[inst] = prefab;
			m_SpawnId[inst] = ++m_NextSpawnId;
			inst.SetParent(parent, false);
			if (setPose) { inst.position = pos; inst.rotation = rot; }
			else { inst.localPosition = prefab.localPosition; inst.localRotation = prefab.localRotation; }
			inst.gameObject.SetActive(true);
			inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			Transform prefab;
			if (instance == null || !m_SpawnedFrom.TryGetValue(instance, out prefab))
			{
				Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool.");
				return;
			}
			m_SpawnedFrom.Remove(instance);
			instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			if (instance == null) return;
			instance.SetParent(transform, false);
			m_Despawned[prefab].Add(instance);
		}

		public void Despawn(Transform instance, float seconds)
		{
			if (instance == null || !m_SpawnedFrom.ContainsKey(instance))
			{
				Despawn(instance);
				return;
			}
			StartCoroutine(DespawnLater(instance, m_SpawnId[instance], seconds));
		}

		IEnumerator DespawnLater(Transform instance, int spawnId, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			int now;
			// Only if it was not despawned (and perhaps spawned again) in the meantime.
			if (instance != null && m_SpawnedFrom.ContainsKey(instance) && m_SpawnId.TryGetValue(instance, out now) && now == spawnId) Despawn(instance);
		}

		/// <summary>The pool that spawned this instance and has not despawned it, or null.</summary>
		internal static SpawnPool Owner(Transform instance)
		{
			foreach (SpawnPool pool in PoolManager.Pools.Values)
				if (pool != null && pool.m_SpawnedFrom.ContainsKey(instance)) return pool;
			return null;
		}
	}
}
