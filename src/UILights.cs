/*
 * Parents the point light to a target, switches it on and sets it at zero scale, local z 10.
 */
using UnityEngine;

public class UILights : MonoBehaviour {
	public Light UIDirectional;
	public Light UIPoint;

	public void MovePoint(Transform target)
	{
		UIPoint.gameObject.SetActive(true);
		UIPoint.transform.parent = target;
		UIPoint.transform.localScale = Vector3.zero;
		UIPoint.transform.localPosition = new Vector3(0,0,10);
	}

}
