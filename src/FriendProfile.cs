/*
 * Drives one friend's row in the social panel. Start fills in the friend's first name from the
 * saved Facebook friends data by PlayerID. isSelected toggles a gift choice, trading one
 * GiftAmount for one GiftReward and keeping FacebookConnection's GiftSelectedFriends and the
 * send-all button in step. isSelectedInvite does the same for SelectedInvite without a limit, and
 * Visit closes the panel and loads the friend's world.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using System;

public class FriendProfile : MonoBehaviour {
	
	public UILabel fname;
	public UITexture fpic;
	public UISprite SelectedSprite;
	public GameObject GiftButton;
	public GameObject VisitButton;
	public string PlayerID;
	bool selected;
	
	void Start() {
		
		// Expects friends.data to be a list of entries with id, first_name and picture.data.url; a
		// missing key or wrong type throws.
		if (DatabaseController.Instance.FacebookisAuthenthicated) {
			Dictionary<string,object> dict = DatabaseController.Instance.GetSaveSystem.FriendsList;
			Dictionary<string,object> FriendsDatas = (Dictionary<string,object>) dict["friends"];
			List<object> dataFriends = ( List<object>) FriendsDatas["data"];
			
			foreach(object obj in dataFriends) {
				var dictFriend = (Dictionary<string,object>)obj;
				string fid = (string)dictFriend["id"];
				string fName = (string)dictFriend["first_name"];
				Dictionary<string,object> picture = (Dictionary<string,object>)dictFriend["picture"];
				Dictionary<string,object> pictureData = (Dictionary<string,object>)picture["data"];
				string fpicUrl = (string)pictureData["url"];
				
				// Stops at the first match; with none, the label keeps its old text.
				if (fid == PlayerID) {
					fname.text = fName;
					break;
				}
			}
		}
	}
	
	public void isSelected() {

		// A selection is refused once GiftAmount hits 0; deselecting gives the gift back.
		if (selected || DatabaseController.Instance.GetSaveSystem.GiftAmount > 0) {
			selected = !selected;

			// Deselect, e.g. GiftAmount 2 and GiftReward 3 become 3 and 2.
			if (selected == false) {
				SelectedSprite.color = Color.white;
				DatabaseController.Instance.GetSaveSystem.GiftAmount ++;
				DatabaseController.Instance.GetSaveSystem.GiftReward --;

				GuiLabels.Instance.GiftAmount.text = "("+DatabaseController.Instance.GetSaveSystem.GiftAmount+")";
				GuiLabels.Instance.DiamondEarn.text = "("+DatabaseController.Instance.GetSaveSystem.GiftReward+")";
				
				if (FacebookConnection.Instance.GiftSelectedFriends.ContainsKey(PlayerID)) {
					FacebookConnection.Instance.GiftSelectedFriends.Remove(PlayerID);
				}
				
				// The send-all button is greyed and disabled once no friend is selected.
				if (FacebookConnection.Instance.GiftSelectedFriends.Count <= 0) {
					GuiLabels.Instance.SendAllGiftButton.GetComponent<BoxCollider>().enabled = false;
					GuiLabels.Instance.SendAllGiftButton.GetComponent<UISprite>().color = Color.grey;
				}
				
			} else if (selected == true)  {
				SelectedSprite.color = Color.cyan;
				DatabaseController.Instance.GetSaveSystem.GiftAmount --;
				DatabaseController.Instance.GetSaveSystem.GiftReward ++;

				GuiLabels.Instance.GiftAmount.text = "("+DatabaseController.Instance.GetSaveSystem.GiftAmount+")";
				GuiLabels.Instance.DiamondEarn.text = "("+DatabaseController.Instance.GetSaveSystem.GiftReward+")";

				// The key check avoids the exception Dictionary.Add throws on a duplicate key.
				if (!FacebookConnection.Instance.GiftSelectedFriends.ContainsKey(PlayerID)) {
					FacebookConnection.Instance.GiftSelectedFriends.Add(PlayerID, gameObject);
				}
				
				GuiLabels.Instance.SendAllGiftButton.GetComponent<BoxCollider>().enabled = true;
				GuiLabels.Instance.SendAllGiftButton.GetComponent<UISprite>().color = Color.white;
			}
		} else {
			PoolManager.Pools["ProjectileAudio"].Spawn("UIError",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
			GUILogics.Instance.DisplayErrorPopText("Gift","[FF0000] 0 Gift");
		}
	}
	
	public void isSelectedInvite() {
		// Invites have no budget, so the toggle always goes through.
		selected = !selected;
		
		if (selected == false) {
			SelectedSprite.color = Color.white;
			
			if (DatabaseController.Instance.GetSaveSystem.SelectedInvite.ContainsKey(PlayerID)) {
				DatabaseController.Instance.GetSaveSystem.SelectedInvite.Remove(PlayerID);
				// The send-all button is only disabled when this removal empties the list.
				if (DatabaseController.Instance.GetSaveSystem.SelectedInvite.Count <= 0) {
					GuiLabels.Instance.SendAllInviteButton.GetComponent<BoxCollider>().enabled = false;
					GuiLabels.Instance.SendAllInviteButton.GetComponent<UISprite>().color = Color.grey;
				}
			}
		} else if (selected == true)  {
			SelectedSprite.color = Color.cyan;
			
			if (!DatabaseController.Instance.GetSaveSystem.SelectedInvite.ContainsKey(PlayerID)) {
				DatabaseController.Instance.GetSaveSystem.SelectedInvite.Add(PlayerID, gameObject);
				GuiLabels.Instance.SendAllInviteButton.GetComponent<BoxCollider>().enabled = true;
				GuiLabels.Instance.SendAllInviteButton.GetComponent<UISprite>().color = Color.white;
			}
		}
	}
	
	public void Visit() {
		// Sends OnClick to the exit button to close the social panel the same way a tap would.
		GuiLabels.Instance.SocialButtonExit.SendMessage("OnClick");
		GUILogics.Instance.LastButton = VisitButton;
		// Disabled and greyed here; nothing in this class turns it back on.
		VisitButton.GetComponent<BoxCollider>().enabled = false; VisitButton.GetComponent<UISprite>().color = Color.grey;
		// The friend's picture is stored before the visit starts.
		DatabaseController.Instance.VisitPlayerProfileImage = fpic.mainTexture;
		
		DatabaseController.Instance.VisitPlayerWorld(PlayerID);
	}
	
	/// <summary>
	/// Resets only this row's look and flag; gift counts and the selected lists are left as they
	/// are.
	/// </summary>
	public void ResetGUI() {
		selected = false;
		SelectedSprite.color = Color.white;
	}
	
	public void SetToActive(bool state) {
		if (!state) {
			// Turning off the gift button also greys the row's sprite.
			GiftButton.GetComponent<BoxCollider>().enabled = false; SelectedSprite.color = Color.grey;
		} else {
			GiftButton.GetComponent<BoxCollider>().enabled = true; SelectedSprite.color = Color.white;
		}
	}
}
