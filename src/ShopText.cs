/*
 * Sets up one shop entry when it starts. The Type chooses a check that reads the save data to set
 * the diamond price label, the ProductID and whether the entry is locked. Refills are priced by
 * the missing amount; upgrades are priced by a switch on the current level. A locked entry has its
 * BoxCollider disabled and the Max marker shown.
 */
using UnityEngine;

public class ShopText : MonoBehaviour {
	public UISprite ItemArt;
	public UILabel DiamondLabel;
	public string TitleName;
	public string Description;
	public string ProductID; 
	/// <summary>
	/// Type picks which check Start runs; None runs no check.
	/// </summary>
	public _Type Type = _Type.None;
	public enum _Type{
		Hammer,
		Worker,
		Inventory,
		Craft,
		None,
		Life,
		Energy,
	}

    public GameObject Max;
    public GameObject[] Hammer;

	void Start () {
		switch (Type) {
		case _Type.None :
			break;
		case _Type.Craft:
			CheckCraft ();
			break;
		case _Type.Hammer:
			CheckHammer ();
			break;
		case _Type.Inventory:
			InventoryCheck ();
			break;
		case _Type.Worker:
			CheckWorker ();
			break;
		case _Type.Energy:
			CheckEnergy ();
			break;
		case _Type.Life:
			CheckLife ();
			break;
		default :
			break;
				
		}

	}

	/// <summary>
	/// The price is half the missing health, using integer division: with MaxHealth 10 and
	/// DyMaxHealth 4, 6 are missing and 3 is shown in blue. A single missing point shows 0, and
	/// nothing missing shows "MAX" in red.
	/// </summary>
	public void CheckLife(){
		int MissingHP = DatabaseController.Instance.GetSaveSystem.MaxHealth - DatabaseController.Instance.GetSaveSystem.DyMaxHealth;
		if(MissingHP<=0){
			DiamondLabel.text = "MAX";
			DiamondLabel.color = Color.red;
		}else{
			int Diamond = MissingHP / 2;
			DiamondLabel.text = Diamond.ToString ();
			DiamondLabel.color = Color.blue;
		}
	}

	/// <summary>
	/// Priced like CheckLife: with MaxEnergy 20 and DyMaxEnergy 15, 5 are missing, so 2 is shown.
	/// </summary>
	public void CheckEnergy(){
		int MissingEnergy = DatabaseController.Instance.GetSaveSystem.MaxEnergy - DatabaseController.Instance.GetSaveSystem.DyMaxEnergy;
		if(MissingEnergy<=0){
			DiamondLabel.text = "MAX";
			DiamondLabel.color = Color.red;
		}else{
			int Diamond = MissingEnergy / 2;
			DiamondLabel.text = Diamond.ToString ();
			DiamondLabel.color = Color.blue;
		}
	}


	/// <summary>
	/// Worker counts from 1 to 4 set the price for the next worker, and 5 locks the entry; any
	/// other count leaves the label and ProductID unchanged.
	/// </summary>
	public void CheckWorker(){
		switch(DatabaseController.Instance.GetSaveSystem.MaxWorker){
		case 1:
			ProductID = "IS50";
			DiamondLabel.text = "50";
			break;
		case 2:
			ProductID = "IS100";
			DiamondLabel.text = "100";
			break;
		case 3:
			ProductID = "IS150";
			DiamondLabel.text = "150";
			break;
		case 4:
			ProductID = "IS250";
			DiamondLabel.text = "250";
			break;
		case 5:
			GetComponent<BoxCollider> ().enabled = false;
			NGUITools.SetActive (Max, true);
			break;
		}

	}

	/// <summary>
	/// At level 3 the price is still written, but the entry is also locked; level 4 locks it
	/// without setting a price.
	/// </summary>
	public void CheckCraft(){
		switch(DatabaseController.Instance.GetSaveSystem.CraftLevel){
		case 0:
			ProductID = "CRONE";
			DiamondLabel.text = "250";
			break;
		case 1:
			ProductID = "CRTWO";
			DiamondLabel.text = "500";
			break;
		case 2:
			ProductID = "CRTHREE";
			DiamondLabel.text = "750";
			break;
		case 3:
			ProductID = "CRFOUR";
			DiamondLabel.text = "900";
			GetComponent<BoxCollider> ().enabled = false;
			NGUITools.SetActive (Max, true);
			break;
		case 4:
			GetComponent<BoxCollider> ().enabled = false;
			NGUITools.SetActive (Max, true);
			break;
		
		}
		
	}

	/// <summary>
	/// Level 0 keeps the preset values, levels 2 to 4 also show the inventory's next-page button,
	/// levels 3 and 4 lock the entry, and any higher level only logs.
	/// </summary>
	public void InventoryCheck(){
		switch(DatabaseController.Instance.GetSaveSystem.InventoryLevel){
		case 0:
			break;
		case 1:
			ProductID = "INVONE";
			DiamondLabel.text = "500";
			break;
		case 2:
			ProductID = "INVTWO";
			DiamondLabel.text = "1000";
			NGUITools.SetActive (Inventory.Instance.InvNextButton, true);
			break;
		case 3:
			ProductID = "INVTHREE";
			DiamondLabel.text = "1500";
			GetComponent<BoxCollider> ().enabled = false;
			NGUITools.SetActive (Inventory.Instance.InvNextButton, true);
			NGUITools.SetActive (Max, true);
			break;
		case 4:
			GetComponent<BoxCollider> ().enabled = false;
			NGUITools.SetActive (Inventory.Instance.InvNextButton, true);
			NGUITools.SetActive (Max, true);
			break;
		default :
			Debug.Log ("Max Inventory Reach!");
			break;
		}

	}

	/// <summary>
	/// For levels 0 to 2, every HammerGUI entry is hidden and then the one indexed by the level is
	/// shown, so HammerGUI must have more entries than the level. Level 2 also disables the
	/// collider of Hammer[1] and shows Max.
	/// </summary>
	public void CheckHammer(){
		switch(DatabaseController.Instance.GetSaveSystem.HammerLevel){
		case 0:
			for (int i = 0; i < Inventory.Instance.HammerGUI.Length; i++) {
				NGUITools.SetActive (Inventory.Instance.HammerGUI [i], false);
			}
			NGUITools.SetActive (Inventory.Instance.HammerGUI [DatabaseController.Instance.GetSaveSystem.HammerLevel], true);
			break;
		case 1:
			for (int i = 0; i < Inventory.Instance.HammerGUI.Length; i++) {
				NGUITools.SetActive (Inventory.Instance.HammerGUI [i], false);
			}
			NGUITools.SetActive (Inventory.Instance.HammerGUI [DatabaseController.Instance.GetSaveSystem.HammerLevel], true);
			break;
		case 2:
			for (int i = 0; i < Inventory.Instance.HammerGUI.Length; i++) {
				NGUITools.SetActive (Inventory.Instance.HammerGUI [i], false);
			}
			NGUITools.SetActive (Inventory.Instance.HammerGUI [DatabaseController.Instance.GetSaveSystem.HammerLevel], true);
			Hammer [1].GetComponent<BoxCollider> ().enabled = false;
			NGUITools.SetActive (Max, true);

			break;
		default :
			break;
		}

	}




}
