using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook sign-in and the friend list: one FriendProfile row per friend under FriendGrid, then
/// hands on to DatabaseController.SetLaunchButton, which signs in to GameSparks with the token.
/// </summary>
public class FacebookConnection : MonoBehaviour {
	public static FacebookConnection Instance;
	public static bool LoggedIn;

	public GameObject FriendPrefab;
	public Transform FriendGrid;
	public bool isDownloading;
	public int FriendCount;
	public int FriendCountTotal;
	public Dictionary<string,GameObject> GiftSelectedFriends = new Dictionary<string,GameObject>();
	// What each gift mail carries
	public string GiftSprite = "Diamond";
	public int GiftDiamonds = 1;

	void Awake(){
		Instance = this;
	}

	public void StartMobileFacebook(){
		if (!FB.IsInitialized) {
			FB.Init(StartMobileFacebook);
			return;
		}
		FB.LogInWithReadPermissions(new List<string>(){"public_profile","user_friends"}, (result) => {
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) {
				DatabaseController.Instance.PermissionDenied();
			} else {
				StartConnection();
			}
		});
	}

	public void StartConnection(){
		if (!FB.IsInitialized || !FB.IsLoggedIn) {
			StartMobileFacebook();
			return;
		}
		isDownloading = true;
		FB.API("me?fields=id,first_name,friends{id,first_name,picture}", HttpMethod.GET, (result) => {
			if (!string.IsNullOrEmpty(result.Error)) {
				isDownloading = false;
				DatabaseController.Instance.appendLog("FacebookConnection: Unable to load friends. Message: " + result.Error);
				return;
			}
			DatabaseController.Instance.GetSaveSystem.FriendsList = new Dictionary<string,object>(result.ResultDictionary);
			DatabaseController.Instance.GetSaveSystem.PlayerName = (string)result.ResultDictionary["first_name"];
			// Set before the rows are made: each row's Start reads its name only when signed in.
			DatabaseController.Instance.FacebookisAuthenthicated = true;
			StartCoroutine(LoadFriendNameAndPic());
		});
	}

	// Each row's PlayerID is set before its Start, which reads the name from SaveSystem.FriendsList.
	IEnumerator LoadFriendNameAndPic(){
		Dictionary<string,object> friends = (Dictionary<string,object>)DatabaseController.Instance.GetSaveSystem.FriendsList["friends"];
		List<object> data = (List<object>)friends["data"];
		FriendCount = 0;
		FriendCountTotal = data.Count;
		foreach (object obj in data) {
			string fid = (string)((Dictionary<string,object>)obj)["id"];
			GameObject row = Instantiate(FriendPrefab);
			row.name = fid;
			row.transform.parent = FriendGrid;
			row.transform.localScale = Vector3.one;
			row.SetActive(true);
			FriendProfile profile = row.GetComponent<FriendProfile>();
			profile.PlayerID = fid;
			bool loaded = false;
			FB.API(fid + "/picture?type=square", HttpMethod.GET, (picture) => {
				profile.fpic.mainTexture = picture.Texture;
				loaded = true;
			});
			while (!loaded) {
				yield return null;
			}
			FriendCount++;
		}
		FriendGrid.GetComponent<UIGrid>().repositionNow = true;
		isDownloading = false;
		LoggedIn = true;
		PlayerPrefs.SetInt("SocialConnect", 1);
		// The Launch button shows once the game server has loaded the record (VitalData).
		DatabaseController.Instance.SetLaunchButton(false);
	}

	/// <summary>
	/// The send-all button: one gift mail to each selected friend not yet gifted today.
	/// </summary>
	public void SendAllGift(){
		foreach (string fid in new List<string>(GiftSelectedFriends.Keys)) {
			if (!DatabaseController.Instance.GetSaveSystem.TodayGift.Contains(fid)) {
				DatabaseController.Instance.SendGiftMail(fid, GiftSprite, GiftDiamonds);
			}
		}
	}

	/// <summary>
	/// On the island's load and at the gift timer's end: every friend can be visited again, the rows
	/// of the friends gifted today (TodayGift holds row names) are greyed and the others can be
	/// selected again; a selection not yet sent keeps its look.
	/// </summary>
	public void ResetRows(){
		foreach (Transform row in FriendGrid) {
			FriendProfile profile = row.GetComponent<FriendProfile>();
			profile.VisitButton.GetComponent<BoxCollider>().enabled = true;
			profile.VisitButton.GetComponent<UISprite>().color = Color.white;
			if (GiftSelectedFriends.ContainsKey(row.name)) {
				continue;
			}
			profile.ResetGUI();
			profile.SetToActive(!DatabaseController.Instance.GetSaveSystem.TodayGift.Contains(row.name));
		}
	}
}
