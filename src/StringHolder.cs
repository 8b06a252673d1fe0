/*
 * Holds one inspector-set string on a GameObject.
 */
using UnityEngine;

public class StringHolder : MonoBehaviour {
	public string StringText;
}
