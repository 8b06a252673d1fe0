/*
 * Wires this object to Google Play Games sign-in, achievement, leaderboard and score events.
 * GameCenterConnect drops any earlier subscriptions, subscribes again, then either treats an
 * existing connection as signed in or asks to connect. A connected player leads to a token load.
 * The token handler updates the scene-1 GUI and profile, loads achievements (which then load
 * leaderboards) and sets OkToProceed so the launch can continue. Each succeeded achievement update
 * is mapped to a sprite name and a diamond reward.
 */
using UnityEngine;
using System.Collections.Generic;


public class CommunityConnection : MonoBehaviour
{
	/// <summary>
	/// These two fields are set by the last succeeded achievement update and passed to
	/// AchievementManager.
	/// </summary>
	string IconSpriteName;
	int  DiamondAmount;
	
	public void GameCenterConnect ()
	{
		// A second connect (the launch's, then the Google button's) must not add the handlers twice.
		OnDestroy ();

		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;

		GooglePlayManager.ActionScoreSubmited += ActionScoreSubmit;
		GooglePlayManager.ActionLeaderboardsLoaded += ActionLeaderboardLoaded;
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
		

		// When already connected, OnPlayerConnected is called directly. Otherwise the connection
		// result and player events carry the flow on.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) 
		{
			OnPlayerConnected ();
		} 
		else 
		{
			GooglePlayConnection.Instance.Connect ();
		}
	}
	
	void OnDestroy ()
	{
		// Each block unsubscribes only while its singleton is not destroyed.
		if (!GooglePlayConnection.IsDestroyed) 
		{
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		}
			
		if (!GooglePlayManager.IsDestroyed) 
		{
			GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
			GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
			GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
			GooglePlayManager.ActionScoreSubmited-= ActionScoreSubmit;
			GooglePlayManager.ActionLeaderboardsLoaded -= ActionLeaderboardLoaded;
			GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		}
	}

	public void OnPlayerConnected ()
	{
		
		// Records in PlayerPrefs that Play sign-in is on; the token load then continues in
		// ActionOAuthTokenLoaded.
		PlayerPrefs.SetInt ("PlayCenter",   1);
		GooglePlayManager.Instance.LoadToken();
	
	}
	
	public void OnPlayerDisconnected ()
	{
	}
	
	
	public void ActionConnectionResultReceived (GooglePlayConnectionResult result)
	{
		// On success nothing is released here; OkToProceed waits for ActionOAuthTokenLoaded.
		if (result.IsSuccess) {
			Debug.Log ("Connected!");
		} else {
			Debug.Log ("Cnnection failed with code: " + result.code.ToString ());
			// The launch waits for this sign-in; without it the player goes on with the others.
			DatabaseController.Instance.OkToProceed = true;
		}
	}
	
	public void ActionAvailableDeviceAccountsLoaded (List<string> accounts)
	{
		string accountsString = "Device contains following google accounts:\n";
		foreach (string acc in GooglePlayManager.Instance.deviceGoogleAccountList) {
			accountsString += acc + "\n";
		}
		
		// The dialog lists each device account; the answer goes to SighDialogComplete.
		AndroidDialog d = AndroidDialog.Create ("Accounts Loaded", accountsString, "Sign With first one", "Do Nothing");
		d.ActionComplete += SighDialogComplete;
	}
	
	

	public void SighDialogComplete (AndroidDialogResult res)
	{
		// DECLINED stores PlayCenter 0, CLOSED tells the payment handler the player cancelled, and
		// YES stores 1 and connects with GooglePlayManager's current account. The other results
		// change nothing.
		switch (res) {
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt ("PlayCenter",   0);
			break;
		case AndroidDialogResult.RATED:
			break;
		case AndroidDialogResult.REMIND:
			break;

		case AndroidDialogResult.NO:
			break;
		case AndroidDialogResult.CLOSED:
			DatabaseController.Instance.GetPayment.PlayerCancelConnection ();
			break;
		case AndroidDialogResult.YES:
			PlayerPrefs.SetInt ("PlayCenter",   1);
			GooglePlayConnection.Instance.Connect (GooglePlayManager.Instance.currentAccount);
			break;
		}
	}
	
	public void ActionOAuthTokenLoaded (string token)
	{
		// Removing both handlers makes this run once per GameCenterConnect; a later connect
		// subscribes them again.
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
		
		PlayerPrefs.SetInt ("PlayCenter",   1);
		DatabaseController.Instance.CommunityCenter = true;
		
		
			// GUI updates run only while scene index 1 is loaded. There the blocker is hidden, and
			// the achievement and leaderboard buttons are enabled and tinted white.
			if (Application.loadedLevel == 1)
			{
				NGUITools.SetActive(GUILogics.Instance.GUIBlocker, false);
				GuiLabels.Instance.TopAchievementButton.GetComponent<BoxCollider>().enabled = true;
				GuiLabels.Instance.TopAchievementButton.GetComponent<UISprite>().color = Color.white;
				GuiLabels.Instance.TopLeaderBoardButton.GetComponent<BoxCollider>().enabled = true;
				GuiLabels.Instance.TopLeaderBoardButton.GetComponent<UISprite>().color = Color.white;
				
				// A purchase flagged with CommitToBuy is cleared and sent again once sign-in
				// completes.
				if (DatabaseController.Instance.GetPayment.CommitToBuy)
				{
					DatabaseController.Instance.GetPayment.CommitToBuy = false;
					DatabaseController.Instance.GetPayment.ResendBuy ();
				}
				
				// The Play picture and name are used only when Facebook is not authenticated, so a
				// Facebook profile takes precedence.
				if (!DatabaseController.Instance.FacebookisAuthenthicated)
				{
					DatabaseController.Instance.GetSaveSystem.MyProfilePic = GooglePlayManager.Instance.player.icon;
					DatabaseController.Instance.GetSaveSystem.PlayerName = GooglePlayManager.Instance.player.name;
					if (Application.loadedLevel == 1)
					{
						GuiLabels.Instance.ProfilePic.mainTexture = 
							DatabaseController.Instance.GetSaveSystem.MyProfilePic;
						GuiLabels.Instance.PlayerName.text = DatabaseController.Instance.GetSaveSystem.PlayerName;
					}
				}
			}
		
			// Starts the load chain: OnAchievementsLoaded then loads the leaderboards.
			GooglePlayManager.Instance.LoadAchievements();
			// A sign-in the player asked for (DatabaseController.SendGoogleConnect) goes on to the
			// game server with the token.
			if (DatabaseController.Instance.UseGooglePlay)
			{
				DatabaseController.Instance.GSSendGoogleConnect();
			}
			// This is set on every token load, whether or not the server call above is made.
			DatabaseController.Instance.OkToProceed = true;
	}
	
	
	private void OnAchievementUpdated (GP_AchievementResult result)
	{
		string changedAchievementID = result.achievementId;
		if (result.IsSucceeded)
		{
			// Each known ID maps to an icon sprite name, and every case gives 5 diamonds.
			switch(changedAchievementID)
			{
				case "CgkIlISkiNEZEAIQAg":
					IconSpriteName = "Dark Lord";
					DiamondAmount = 5;
					break;

				case "CgkIlISkiNEZEAIQAw":
					IconSpriteName = "Earth Destroyer";
					DiamondAmount = 5;
					break;

			case "CgkIlISkiNEZEAIQBA":
					IconSpriteName = "Fire Fighter";
					DiamondAmount = 5;
					break;

				case "CgkIlISkiNEZEAIQBg": 
					IconSpriteName = "Giant Slayer";
					DiamondAmount = 5;
					break;

				case "CgkIlISkiNEZEAIQBQ":
					IconSpriteName = "First Wave";
					DiamondAmount = 5;
					break;

				case "CgkIlISkiNEZEAIQBw":
					IconSpriteName = "Gold Miner";
					DiamondAmount = 5;
					break;
				case "CgkIlISkiNEZEAIQCA":
					IconSpriteName = "Hardcore Defender";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQCQ":
					IconSpriteName = "Mechanical Beast";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQCg":
					IconSpriteName = "Overachiever";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQCw":
					IconSpriteName = "Sorcerer's Soul";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQDA":
					IconSpriteName = "The Collector";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQDQ":
					IconSpriteName = "The Crafter";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQDg":
					IconSpriteName = "The Mechanic";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQDw":
					IconSpriteName = "The Merchant";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQEA":
					IconSpriteName = "The Rookie";
					DiamondAmount = 5;
					break;
				
				case "CgkIlISkiNEZEAIQEQ":
					IconSpriteName = "The Sorcerer";
					DiamondAmount = 5;
					break;
				case "CgkIlISkiNEZEAIQEg":
					IconSpriteName = "The Wonderer";
					DiamondAmount = 5;
					break;
				case "CgkIlISkiNEZEAIQEw":
					IconSpriteName = "Zombie Killer";
					DiamondAmount = 5;
					break;
			}

			// An ID outside the switch keeps the fields from the previous update (null and 0 the
			// first time), and those values are awarded.
			AchievementManager.Instance.AwardAchievement(IconSpriteName,DiamondAmount);
		}
	}
	
	public void OnAchievementsLoaded (GooglePlayResult result)
	{
		// Unsubscribes itself, so only the first achievements load triggers a leaderboard load,
		// whether or not that load succeeded.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		GooglePlayManager.Instance.LoadLeaderBoards();
	}
	
	public void ActionScoreSubmit (GooglePlayResult result)
	{
		// A popup with the result message is shown for every submit, whether it succeeded or
		// failed.
		if (result.IsSucceeded) {
				AN_PoupsProxy.showMessage ("Score submit Success! ", result.Message);
			} else {
				AN_PoupsProxy.showMessage ("Score submit Failed! ", result.Message);
			}
		
	}
	
	
	
	public void ActionLeaderboardLoaded (GooglePlayResult result)
	{
		// Unsubscribes on its first call, so later leaderboard loads show no popup until
		// GameCenterConnect subscribes again.
		GooglePlayManager.ActionLeaderboardsLoaded -= ActionLeaderboardLoaded;
		
		if (result.IsSucceeded) {
				AN_PoupsProxy.showMessage ("Leaderboard Loaded: ", result.Message);
			} else {
				AN_PoupsProxy.showMessage ("Leaderboard Failed: ", result.Message);
			}
		
	}
	

	
}
