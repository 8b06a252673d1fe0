// Stand-in for the A* Pathfinding Project's Seeker: asks AstarPath for a path and calls back when it is ready.
using Pathfinding;
using UnityEngine;

public class Seeker : MonoBehaviour
{
	Path m_Current;

	/// <summary>Requests a path; the callback runs when AstarPath has calculated it (on its next Update).</summary>
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
	{
		// A seeker destroyed before its path is ready does not get it.
		var p = new Path(start, end, ready => { if (this != null && callback != null) callback(ready); });
		m_Current = p;
		if (AstarPath.active == null)
		{
			p.Fail("There is no AstarPath object in the scene");
			Debug.LogError(p.errorLog);
			p.Complete();
			return p;
		}
		AstarPath.active.Request(p);
		return p;
	}

	/// <summary>True when the last requested path has been calculated (or none was requested).</summary>
	public bool IsDone() { return m_Current == null || m_Current.IsDone(); }
}
