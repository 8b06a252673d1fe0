using UnityEngine;

/// <summary>
/// Promotions the server switches on for the player (read in DatabaseController.VitalData): free
/// building, upgrading, crafting and harvesting.
/// </summary>
public class PromoScript : MonoBehaviour {

	public static PromoScript Instance;

	public bool FreeBuild;
	public bool FreeUpgrade;
	public bool FreeCraft;
	public bool FreeHarvest;

	void Awake(){
		Instance = this;
	}
}
