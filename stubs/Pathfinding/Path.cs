// Stand-in for the A* Pathfinding Project's Path, OnPathDelegate and GraphUpdateObject.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);
	public delegate void OnVoidDelegate();

	/// <summary>A path request: filled in by AstarPath (vectorPath, or error and errorLog), then handed to its callback.</summary>
	public class Path
	{
		public Vector3 startPoint, endPoint;
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
		public string errorLog = "";
		public OnPathDelegate callback;

		bool m_Done;
		readonly List<object> m_Claims = new List<object>();

		public Path(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			startPoint = start;
			endPoint = end;
			this.callback = callback;
		}

		public bool IsDone() { return m_Done; }

		/// <summary>Yields until the path has been calculated.</summary>
		public IEnumerator WaitForPath()
		{
			while (!m_Done) yield return null;
		}

		/// <summary>Marks the path as in use by o (paths are not recycled here, so this only keeps count).</summary>
		public void Claim(object o) { m_Claims.Add(o); }

		public void Release(object o)
		{
			if (!m_Claims.Remove(o)) Debug.LogError("Path.Release: the path was not claimed by " + o);
		}

		internal void Fail(string message)
		{
			error = true;
			errorLog = message;
			vectorPath.Clear();
		}

		internal void Complete()
		{
			m_Done = true;
			if (callback != null) callback(this);
		}
	}

	/// <summary>An area of the graph to check again against the colliders that are there now.</summary>
	public class GraphUpdateObject
	{
		public Bounds bounds;

		public GraphUpdateObject(Bounds b) { bounds = b; }
	}
}
