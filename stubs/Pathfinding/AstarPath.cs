// Stand-in for the A* Pathfinding Project's AstarPath: a grid over the ground whose cells the obstacle colliders block, and the path search over it.
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>The ground is a grid of nodeSize cells centred on multiples of nodeSize. Each cell records the height
/// spans of the obstacle colliders over it (scanned in Awake, checked again by UpdateGraphs). A walker at height h
/// cannot enter a cell holding a span that rises above h + maxClimb and starts below h + clearance.
/// Safe updates, graph updates and path requests are handled in Update, in that order.</summary>
public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public float nodeSize = 1;
	public float clearance = 2;
	public float maxClimb = 0.4f;
	public LayerMask obstacleLayers = Physics.DefaultRaycastLayers;
	/// <summary>How many cells beyond the start and end a search may go.</summary>
	public int searchMargin = 32;

	readonly Dictionary<long, List<Vector2>> m_Spans = new Dictionary<long, List<Vector2>>();
	readonly List<KeyValuePair<GraphUpdateObject, float>> m_Updates = new List<KeyValuePair<GraphUpdateObject, float>>();
	readonly List<Path> m_Requests = new List<Path>();
	static readonly List<OnVoidDelegate> s_SafeUpdates = new List<OnVoidDelegate>();

	static AstarPath() { EngineHost.Resetting += () => { active = null; s_SafeUpdates.Clear(); }; }

	void Awake()
	{
		active = this;
		Scan();
	}

	void OnDestroy() { if (active == this) active = null; }

	/// <summary>Records every obstacle collider in the scene.</summary>
	public void Scan()
	{
		m_Spans.Clear();
		foreach (Collider c in Obstacles())
		{
			Bounds b = c.bounds;
			int x0, x1, z0, z1;
			CellRange(b, out x0, out x1, out z0, out z1);
			for (int x = x0; x <= x1; x++)
				for (int z = z0; z <= z1; z++)
					if (Covers(b, x, z)) AddSpan(x, z, b);
		}
	}

	public void UpdateGraphs(GraphUpdateObject ob) { UpdateGraphs(ob, 0); }

	/// <summary>Checks the cells under ob.bounds again, t seconds from now (at the earliest on the next Update).</summary>
	public void UpdateGraphs(GraphUpdateObject ob, float t)
	{
		m_Updates.Add(new KeyValuePair<GraphUpdateObject, float>(ob, Time.time + t));
	}

	/// <summary>Runs the callback on the active AstarPath's next Update, when the graph may be changed.</summary>
	public static void RegisterSafeUpdate(OnVoidDelegate callback) { s_SafeUpdates.Add(callback); }

	internal void Request(Path p) { m_Requests.Add(p); }

	void Update()
	{
		OnVoidDelegate[] safe = s_SafeUpdates.ToArray();
		s_SafeUpdates.Clear();
		foreach (OnVoidDelegate callback in safe) callback();
		foreach (var u in m_Updates.ToArray())
		{
			if (u.Value > Time.time + 1e-5f) continue;
			m_Updates.Remove(u);
			Rescan(u.Key.bounds);
		}
		Path[] requests = m_Requests.ToArray();
		m_Requests.Clear();
		foreach (Path p in requests)
		{
			Calculate(p);
			p.Complete();
		}
	}

	// ---- the grid ----

	IEnumerable<Collider> Obstacles()
	{
		foreach (Collider c in FindObjectsOfType<Collider>())
			if (c.enabled && !c.isTrigger && (obstacleLayers.value & (1 << c.gameObject.layer)) != 0) yield return c;
	}

	static long Key(int x, int z) { return ((long)x << 32) ^ (uint)z; }
	int Cell(float v) { return Mathf.RoundToInt(v / nodeSize); }
	Vector3 Centre(int x, int z, float y) { return new Vector3(x * nodeSize, y, z * nodeSize); }

	void CellRange(Bounds b, out int x0, out int x1, out int z0, out int z1)
	{
		x0 = Cell(b.min.x); x1 = Cell(b.max.x); z0 = Cell(b.min.z); z1 = Cell(b.max.z);
	}

	// Whether the bounds reach into the cell's square (touching its edge does not count).
	bool Covers(Bounds b, int x, int z)
	{
		float half = nodeSize * 0.5f, eps = nodeSize * 1e-3f;
		return b.min.x < x * nodeSize + half - eps && b.max.x > x * nodeSize - half + eps
			&& b.min.z < z * nodeSize + half - eps && b.max.z > z * nodeSize - half + eps;
	}

	void AddSpan(int x, int z, Bounds b)
	{
		List<Vector2> spans;
		if (!m_Spans.TryGetValue(Key(x, z), out spans)) m_Spans[Key(x, z)] = spans = new List<Vector2>();
		spans.Add(new Vector2(b.min.y, b.max.y));
	}

	void Rescan(Bounds area)
	{
		var near = new List<Bounds>();
		foreach (Collider c in Obstacles())
		{
			Bounds b = c.bounds;
			if (b.min.x <= area.max.x + nodeSize && b.max.x >= area.min.x - nodeSize && b.min.z <= area.max.z + nodeSize && b.max.z >= area.min.z - nodeSize)
				near.Add(b);
		}
		int x0, x1, z0, z1;
		CellRange(area, out x0, out x1, out z0, out z1);
		for (int x = x0; x <= x1; x++)
			for (int z = z0; z <= z1; z++)
			{
				if (!Covers(area, x, z)) continue;
				m_Spans.Remove(Key(x, z));
				foreach (Bounds b in near) if (Covers(b, x, z)) AddSpan(x, z, b);
			}
	}

	/// <summary>Whether a walker at height y can stand in the cell.</summary>
	public bool IsWalkable(int x, int z, float y)
	{
		List<Vector2> spans;
		if (!m_Spans.TryGetValue(Key(x, z), out spans)) return true;
		foreach (Vector2 s in spans) if (s.y > y + maxClimb && s.x < y + clearance) return false;
		return true;
	}

	// ---- the search ----

	void Calculate(Path p)
	{
		Vector3 start = p.startPoint, end = p.endPoint;
		float y = start.y;
		int sx = Cell(start.x), sz = Cell(start.z), ex = Cell(end.x), ez = Cell(end.z);
		p.vectorPath.Clear();
		if (LineIsClear(start, end, y, sx, sz))
		{
			p.vectorPath.Add(start);
			p.vectorPath.Add(end);
			return;
		}
		int minX = Math.Min(sx, ex) - searchMargin, maxX = Math.Max(sx, ex) + searchMargin;
		int minZ = Math.Min(sz, ez) - searchMargin, maxZ = Math.Max(sz, ez) + searchMargin;
		long startKey = Key(sx, sz), goalKey = Key(ex, ez);
		var from = new Dictionary<long, long>();
		var cost = new Dictionary<long, float>();
		var open = new PriorityQueue<long, float>();
		cost[startKey] = 0;
		open.Enqueue(startKey, Heuristic(sx, sz, ex, ez));
		long best = startKey;
		float bestDistance = Heuristic(sx, sz, ex, ez);
		bool reached = false;
		while (open.Count > 0)
		{
			long k = open.Dequeue();
			int cx = (int)(k >> 32), cz = (int)(uint)k;
			if (k == goalKey) { reached = true; best = k; break; }
			float h = Heuristic(cx, cz, ex, ez);
			if (h < bestDistance) { bestDistance = h; best = k; }
			for (int dx = -1; dx <= 1; dx++)
				for (int dz = -1; dz <= 1; dz++)
				{
					if (dx == 0 && dz == 0) continue;
					int nx = cx + dx, nz = cz + dz;
					if (nx < minX || nx > maxX || nz < minZ || nz > maxZ || !IsWalkable(nx, nz, y)) continue;
					// no cutting a corner between two cells
					if (dx != 0 && dz != 0 && (!IsWalkable(cx + dx, cz, y) || !IsWalkable(cx, cz + dz, y))) continue;
					long nk = Key(nx, nz);
					float c = cost[k] + (dx != 0 && dz != 0 ? 1.41421356f : 1f);
					float old;
					if (cost.TryGetValue(nk, out old) && old <= c) continue;
					cost[nk] = c;
					from[nk] = k;
					open.Enqueue(nk, c + Heuristic(nx, nz, ex, ez));
				}
		}
		var cells = new List<long>();
		for (long k = best; ; k = from[k])
		{
			cells.Add(k);
			if (k == startKey) break;
		}
		cells.Reverse();
		// The walk: the start, the cells where the way turns (keeping only those needed to stay clear), then the end
		// or, when the end cannot be reached, the reachable cell nearest to it.
		p.vectorPath.Add(start);
		Vector3 last = reached ? end : CellPoint(best, y);
		Vector3 anchor = start;
		int i = 1;
		while (i < cells.Count)
		{
			int far = i;
			for (int j = cells.Count - 1; j > i; j--)
			{
				Vector3 to = j == cells.Count - 1 ? last : CellPoint(cells[j], y);
				if (LineIsClear(anchor, to, y, sx, sz)) { far = j; break; }
			}
			anchor = far == cells.Count - 1 ? last : CellPoint(cells[far], y);
			p.vectorPath.Add(anchor);
			i = far + 1;
		}
		if (cells.Count == 1) p.vectorPath.Add(last);
	}

	Vector3 CellPoint(long k, float y) { return Centre((int)(k >> 32), (int)(uint)k, y); }

	float Heuristic(int x, int z, int ex, int ez)
	{
		float dx = x - ex, dz = z - ez;
		return Mathf.Sqrt(dx * dx + dz * dz);
	}

	// Whether every cell along the ground line from a to b is walkable (the start cell always is).
	bool LineIsClear(Vector3 a, Vector3 b, float y, int sx, int sz)
	{
		Vector3 d = b - a;
		d.y = 0;
		int steps = Mathf.CeilToInt(d.magnitude / (nodeSize * 0.25f));
		for (int s = 0; s <= steps; s++)
		{
			Vector3 q = steps == 0 ? a : a + d * ((float)s / steps);
			int x = Cell(q.x), z = Cell(q.z);
			if (x == sx && z == sz) continue;
			if (!IsWalkable(x, z, y)) return false;
		}
		return true;
	}
}
