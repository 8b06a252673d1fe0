/*
 * Activates one target and deactivates the other through NGUITools when TriggerSwap is called.
 */
using UnityEngine;

public class SwapObject : MonoBehaviour {

	public GameObject TargetActivate;
	public GameObject TargetDeactivate;


	public void TriggerSwap()
	{
		NGUITools.SetActive(TargetActivate, true);
		NGUITools.SetActive(TargetDeactivate, false);
	}

}
