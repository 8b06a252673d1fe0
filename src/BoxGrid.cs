using System;
using UnityEngine;

/// <summary>
/// The island's building grid (GamePlayLogic.GetGrid): boxes of Spacing units on every axis,
/// counted from Origin.
/// </summary>
[Serializable]
public class BoxGrid {

	public Vector3 Origin = Vector3.zero;
	public float Spacing = 2f;

	/// <summary>
	/// Returns the centre of the box that holds the world point. A point lying on a box face
	/// belongs to the box on its upper side, e.g. with Spacing 2 and Origin 0, (0.5, 2, -0.5)
	/// gives (1, 3, -1).
	/// </summary>
	public Vector3 NearestBoxW(Vector3 worldPoint){
		return new Vector3(BoxCentre(worldPoint.x, Origin.x), BoxCentre(worldPoint.y, Origin.y), BoxCentre(worldPoint.z, Origin.z));
	}

	float BoxCentre(float value, float origin){
		return origin + (Mathf.Floor((value - origin) / Spacing) + 0.5f) * Spacing;
	}
}
