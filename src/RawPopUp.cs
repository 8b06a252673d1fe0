/*
 * Popup shown over a harvestable object. On spawn it moves its whole hierarchy to layer 5, flashes
 * the Harvest button, plays a notification sound from the audio pool and registers with the UI
 * manager; on despawn it unregisters. Pressing collect hands SelectedGameObject to the object
 * interaction logic and fades the popup out.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class RawPopUp : MonoBehaviour {
	public UISprite Icon;
	public UISprite HammerIcon;
	public UISprite VisibleArrow;

	public UILabel ItemName;

	public UILabel HammerRequired;
	public UILabel TotalTime;

	public UILabel DiamonAmount;
	public UILabel GoldAmount;
	public UILabel ExpAmount;
	public GameObject SelectedGameObject;

	public GameObject Harvest;
	public GameObject Cancel;



	void OnSpawned ()
	{
		SetLayerRecursively (gameObject, 5);
		StartCoroutine (Blink ());
		PoolManager.Pools ["ProjectileAudio"].Spawn ("ButtonNotified", GamePlayLogic.Instance.GameCamera.transform.localPosition, Quaternion.identity).GetComponent<AudioSource> ().Play ();
		GUILogics.Instance.UIManager.Add (gameObject);	

	}

	/// <summary>
	/// The whole child hierarchy is walked depth-first, so every nested widget ends up on the same
	/// layer.
	/// </summary>
	void SetLayerRecursively (GameObject obj, int newLayer)
	{
		if (null == obj) {
			return;
		}

		obj.layer = newLayer;

		foreach (Transform child in obj.transform) {
			if (null == child) {
				continue;
			}
			SetLayerRecursively (child.gameObject, newLayer);
		}
	}


	void OnDespawned ()
	{
		GUILogics.Instance.UIManager.Remove (gameObject);
	}

	/// <summary>
	/// Disabling the Harvest collider after the fade stops a second press while the popup is still
	/// fading.
	/// </summary>
	public void CollectRaw ()
	{
		ObjectInteraction.Instance.CheckObjectInfo (SelectedGameObject);
		TweenAlpha.Begin (gameObject, 0.2f, 0);
		CheckVisibility ();
		Harvest.GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Ten cycles of 0.1 seconds per colour make the flash last two seconds, ending on
	/// "Block_Orange".
	/// </summary>
	IEnumerator Blink ()
	{
        UISprite HarvestButton = Harvest.GetComponent<UISprite> ();

        for (int i = 0; i < 10; i++) {
            HarvestButton.spriteName = "Block_Blue";                    
			yield return new WaitForSeconds (0.1f);
            HarvestButton.spriteName = "Block_Orange";
			yield return new WaitForSeconds (0.1f);
		}
        HarvestButton.spriteName = "Block_Orange";
	}

	void CheckVisibility ()
	{
		if (VisibleArrow.isVisible) {
			Debug.Log ("Visible Arrow in good View");
		} else {
			Debug.Log ("Visible Arrow in Bad View");	

		}
	}
	
}
