using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grid cells taken by turrets and placed blocks (GUILogics.GetGridData). Each cell is kept
/// once, by the position its owner was spawned at.
/// </summary>
[Serializable]
public class GridData {

	public List<Vector3> OccupiedPosition = new List<Vector3>();

	public void AddOccupiedPosition(Vector3 position){
		if(!OccupiedPosition.Contains(position)){
			OccupiedPosition.Add(position);
		}
	}

	public void RemoveOccupiedPosition(Vector3 position){
		OccupiedPosition.Remove(position);
	}
}
