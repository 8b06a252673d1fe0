using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// Social sign-in (Facebook, linking a device account, Google Play), friends and gifts, mail, and visiting a friend.
public class SocialTests : EngineTest
{
	static SaveSystem Save { get { return DatabaseController.Instance.GetSaveSystem; } }
	static GameObject Find(string name) { return GameObject.Find(name); }

	// A run of the game signed in with the Facebook account id (the first time through the Facebook button).
	void FacebookRun(string id, string name, Dictionary<string, string> friends = null)
	{
		Relaunch();
		FB.Friends = friends;
		FB.GrantLogIn = true;
		FB.LogInUserId = id;
		FB.LogInName = name;
		Program.Launch("Button_Facebook");
	}

	[Fact]
	public void FacebookSignIn_CancelGoesBackToTheChoice_FriendsAreListed()
	{
		EngineHost.LoadScene(0);
		SceneKit.RunUntil(() => Find("SocialButton") != null, "the sign-in buttons");
		SceneKit.Click(Find("Button_Facebook"));
		SceneKit.RunUntil(() => Find("SocialButton") != null, "the sign-in buttons again");
		Assert.Null(Find("LaunchButton"));

		FacebookRun("200", "Bea Stone");
		string bea = Save.PlayerID;
		Assert.Equal("200", Save.FacebookID);
		Assert.Equal(0, FacebookConnection.Instance.FriendGrid.childCount);

		// The next run signs in with Facebook by itself; a friend on the server is listed.
		FacebookRun("100", "Al Reed");
		Assert.NotEqual(bea, Save.PlayerID);
		Transform row = FacebookConnection.Instance.FriendGrid.GetChild(0);
		Assert.Equal("200", row.name);
		Assert.True(row.gameObject.activeInHierarchy);
		Assert.Equal("Bea", row.GetComponent<FriendProfile>().fname.text);
		FacebookRun("200", "Bea Stone");
		Assert.Equal(bea, Save.PlayerID);
	}

	// On the island: signs in to Facebook with the account id, then presses the link button.
	static void LinkFacebook(string id)
	{
		FB.GrantLogIn = true;
		FB.LogInUserId = id;
		SceneKit.Click(Find("Button_Facebook"));
		SceneKit.RunUntil(() => DatabaseController.Instance.FacebookisAuthenthicated && !FacebookConnection.Instance.isDownloading, "the Facebook sign-in");
		SceneKit.Click(Find("Button_LinkFacebook"));
	}

	[Fact]
	public void DeviceAccountLinksFacebook_OrTakesTheAccountThatHasIt()
	{
		Program.Launch();
		string device = Save.PlayerID;
		LinkFacebook("300");
		SceneKit.RunUntil(() => !DatabaseController.FullyLoaded, "the island reloading");
		SceneKit.RunUntil(() => DatabaseController.FullyLoaded, "the island");
		// The next run signs in with Facebook into the same account.
		FacebookRun("300", "Dee");
		Assert.Equal(device, Save.PlayerID);

		// Another device account links a Facebook account that already has a player: the pop-up shows it, accepting takes it.
		PlayerPrefs.DeleteAll();
		Relaunch();
		Program.Launch();
		Assert.NotEqual(device, Save.PlayerID);
		LinkFacebook("300");
		SceneKit.RunUntil(() => Find("Popup_SocialAccount") != null, "the existing account pop-up");
		Assert.Equal("1", Find("Label_Level").GetComponent<UILabel>().text);
		EngineHost.Run(0.6f);
		SceneKit.Click(Find("Button_Accept"));
		SceneKit.RunUntil(() => Save.PlayerID == device && DatabaseController.FullyLoaded, "the Facebook account's island");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GooglePlaySignIn_AnAchievementPaysItsDiamondsOnce()
	{
		GooglePlayConnection.GrantSignIn = true;
		Program.Launch("Button_Google");
		string player = Save.PlayerID;
		Assert.True(DatabaseController.Instance.CommunityCenter);
		int diamonds = Save.DiamondAmount;
		GooglePlayManager.Instance.UnlockAchievementById("CgkIlISkiNEZEAIQDQ");
		EngineHost.Run(0.1f);
		Assert.Equal(diamonds + 5, (int)Save.DiamondAmount);
		Assert.Contains("The Crafter", Save.EarnedAchievement);
		Assert.Equal("The Crafter", Find("Label_Achievement").GetComponent<UILabel>().text);
		GooglePlayManager.Instance.UnlockAchievementById("CgkIlISkiNEZEAIQDQ"); // reported again, paid once
		EngineHost.Run(0.1f);
		Assert.Equal(diamonds + 5, (int)Save.DiamondAmount);

		// Next run Google Play refuses at first: the launch goes on to the sign-in choice; signing in again finds the same player.
		Relaunch();
		EngineHost.LoadScene(0);
		SceneKit.RunUntil(() => Find("SocialButton") != null, "the sign-in buttons");
		GooglePlayConnection.GrantSignIn = true;
		SceneKit.Click(Find("Button_Google"));
		SceneKit.RunUntil(() => Find("LaunchButton") != null, "the Launch button");
		SceneKit.Click(Find("LaunchButton"));
		SceneKit.RunUntil(() => DatabaseController.FullyLoaded && Application.loadedLevel == 1, "scene 1");
		Assert.Equal(player, Save.PlayerID);
		diamonds = Save.DiamondAmount;
		GooglePlayManager.Instance.UnlockAchievementById("CgkIlISkiNEZEAIQEw");
		EngineHost.Run(0.1f);
		Assert.Equal(diamonds + 5, (int)Save.DiamondAmount);
	}

	static Transform Row(string id) { return FacebookConnection.Instance.FriendGrid.Find(id); }
	static bool GiftOpen(string id) { return Row(id).Find("GiftButton").GetComponent<BoxCollider>().enabled; }

	// Selects the friend and presses send.
	static void Gift(string id)
	{
		SceneKit.Click(Row(id).Find("GiftButton").gameObject);
		SceneKit.Click(Find("Button_SendAllGift"));
		SceneKit.RunUntil(() => Save.TodayGift.Contains(id), "the gift sent");
		Assert.False(GiftOpen(id));
	}

	static void NextDay()
	{
		Save.ServerTimeStamp = Save.ServerTimeStamp.AddHours(24);
		EngineHost.Run(1.1f);
		Assert.Empty(Save.TodayGift);
		Assert.Equal(string.Empty, Save.GiftTimer);
	}

	[Fact]
	public void GiftToAFriend_ReachesTheirMailbox_PaysOnce_AndTheDayEndsAfter24Hours()
	{
		FacebookRun("200", "Bea Stone");
		int beaDiamonds = Save.DiamondAmount;
		FacebookRun("100", "Al Reed");
		Assert.Equal("Al", Find("Label_PlayerName").GetComponent<UILabel>().text);
		Assert.Equal(5, (int)Save.GiftAmount);
		Gift("200");
		Assert.Equal(4, (int)Save.GiftAmount);
		Assert.Equal("(4)", Find("Label_GiftAmount").GetComponent<UILabel>().text);
		EngineHost.Run(0.5f);

		// The next run keeps the friend greyed until the gift timer's 24 hours are over; so does a gift of that run.
		FacebookRun("100", "Al Reed");
		Assert.Equal(4, (int)Save.GiftAmount);
		Assert.False(GiftOpen("200"));
		NextDay();
		Gift("200");
		NextDay();
		SceneKit.Click(Row("200").Find("GiftButton").gameObject);
		Assert.Equal(2, (int)Save.GiftAmount);

		// The friend's mailbox lists both gifts; opening each pays its diamond once, and the mail is gone from the server.
		FacebookRun("200", "Bea Stone");
		SceneKit.Click(Find("Button_Social"));
		SceneKit.RunUntil(() => Object.FindObjectsOfType<Messenger>().Length == 2, "the gifts in the mailbox");
		EngineHost.Run(0.1f);
		Assert.Equal("This should help. Please return the favor!", Find("Label_Subject").GetComponent<UILabel>().text);
		Assert.Equal("Al", Find("Label_From").GetComponent<UILabel>().text);
		foreach (Messenger mail in Object.FindObjectsOfType<Messenger>()) SceneKit.Click(mail.OpenMessageButton);
		EngineHost.Run(1f);
		Assert.Equal(beaDiamonds + 2, (int)Save.DiamondAmount);
		SceneKit.Click(Find("Button_Social"));
		EngineHost.Run(1f);
		Assert.Empty(Object.FindObjectsOfType<Messenger>());
		FacebookRun("200", "Bea Stone");
		Assert.Equal(beaDiamonds + 2, (int)Save.DiamondAmount);
	}

	[Fact]
	public void GiftQuota_AtZeroRefusesASelection_DeselectingGivesItBack()
	{
		FacebookRun("200", "Bea Stone");
		FacebookRun("100", "Al Reed", new Dictionary<string, string> { { "200", "Bea Stone" }, { "201", "Cy Hart" } });
		Save.GiftAmount = 1;
		SceneKit.Click(Row("200").Find("GiftButton").gameObject);
		Assert.Equal(0, (int)Save.GiftAmount);
		SceneKit.Click(Row("201").Find("GiftButton").gameObject);
		Assert.Equal(0, (int)Save.GiftAmount);
		Assert.Equal(new[] { "200" }, FacebookConnection.Instance.GiftSelectedFriends.Keys);
		Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.text == "[FF0000] 0 Gift");

		SceneKit.Click(Row("200").Find("GiftButton").gameObject);
		Assert.Equal(1, (int)Save.GiftAmount);
		Assert.Empty(FacebookConnection.Instance.GiftSelectedFriends);
		Assert.False(Find("Button_SendAllGift").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void VisitingAFriend_SavesTheRecord_ShowsTheirIslandUnchanged_AndGoesHome()
	{
		FacebookRun("200", "Bea Stone");
		Save.PlaceBlock.Add("Brick Red|(4.0, 0.0, 4.0)");
		Save.SaveAll();
		EngineHost.Run(0.5f);
		FacebookRun("100", "Al Reed");
		Save.GoldAmount = 999;
		SceneKit.Click(Row("200").Find("VisitButton").gameObject);
		SceneKit.RunUntil(() => Application.loadedLevel == 2 && DatabaseController.FullyLoaded, "the friend's island");
		Transform blocks = GamePlayLogic.Instance.PlayerOWNBlocks;
		Assert.Equal(1, blocks.childCount);
		Vector3 block = blocks.GetChild(0).position;
		Assert.Equal(new Vector3(4, 0, 4), block);
		// A double tap, which takes a block back on one's own island, leaves it; the visitor's record does not take it.
		EasyTouch.RaiseDoubleTap(GamePlayLogic.Instance.GameCamera.WorldToScreenPoint(block + Vector3.up));
		EngineHost.Run(0.5f);
		Assert.Equal(1, blocks.childCount);
		Assert.Empty(Save.PlaceBlock);

		SceneKit.Click(Find("Button_Home"));
		SceneKit.RunUntil(() => Application.loadedLevel == 1 && DatabaseController.FullyLoaded, "the player's island");
		Assert.Equal(0, GamePlayLogic.Instance.PlayerOWNBlocks.childCount);
		Assert.True(Row("200").Find("VisitButton").GetComponent<BoxCollider>().enabled);
		FacebookRun("100", "Al Reed");
		Assert.Equal(999, (int)Save.GoldAmount);
		FacebookRun("200", "Bea Stone");
		Assert.Equal(new List<string> { "Brick Red|(4.0, 0.0, 4.0)" }, Save.PlaceBlock);
	}
}
