using UnityEngine;

// Scene 0: what the launch scene holds for DatabaseController.
public static class LaunchScene
{
	public static void Build()
	{
		// Made first, so its Awake finds SocialButton before SocialButton's NguiStartActive hides it.
		GameObject root = SceneKit.Make("DatabaseController", null);
		DatabaseController db = root.AddComponent<DatabaseController>();
		db.useGameSpark = true;

		// Kept with it by its DontDestroyOnLoad: the record, the store, promotions, Google and Facebook sign-in.
		db.GetSaveSystem = SceneKit.Make<SaveSystem>("SaveSystem", root.transform);
		db.GetSaveSystem.BuildIndex = "1.0";
		db.GetPayment = SceneKit.Make<GlobalPayment>("GlobalPayment", root.transform);
		db.GetPromo = SceneKit.Make<PromoScript>("PromoScript", root.transform);
		db.GameCommunityCenter = SceneKit.Make<CommunityConnection>("CommunityConnection", root.transform);
		FacebookConnection facebook = SceneKit.Make<FacebookConnection>("FacebookConnection", root.transform);
		facebook.gameObject.layer = SceneKit.UILayer;
		facebook.FriendGrid = SceneKit.Make<UIGrid>("FriendGrid", facebook.transform).transform;
		facebook.FriendGrid.position = new Vector3(0, 5000, 0);
		facebook.FriendPrefab = FriendRow(facebook.transform);

		Transform ui = SceneKit.UIRoot("UI Root").transform;
		SceneKit.Button("LaunchButton", ui, db, "LaunchGame");
		GameObject social = SceneKit.Make("SocialButton", ui);
		social.AddComponent<NguiStartActive>().DisableOnStart = false;
		SceneKit.Button("Button_Device", social.transform, db, "SendGameSparkConnect");
		SceneKit.Button("Button_Facebook", social.transform, db, "SendFacebookConnect");
		SceneKit.Button("Button_Google", social.transform, db, "SendGoogleConnect");
		SceneKit.Make<UILabel>("Label_Note", ui);
		SceneKit.Make<UILabel>("Label_BuildVersion", ui);
		UIProgressBar progress = SceneKit.Make<UIProgressBar>("Sprite_ProgressBar", ui);
		progress.foregroundWidget = progress.gameObject.AddComponent<UISprite>();
		// Hidden until the server says it is offline, which scales it to one.
		SceneKit.Make<UIPanel>("Panel_Offline", ui).transform.localScale = Vector3.zero;

		GUIBlockerContainer blocker = SceneKit.Make<GUIBlockerContainer>("GUIBlocker", ui);
		blocker.gameObject.AddComponent<UIPanel>();
		SceneKit.Make<UISprite>("Sprite_Blocker", blocker.transform);
		blocker.LoadingText = SceneKit.Make<UILabel>("Label_Loading", blocker.transform);
		blocker.TipText = SceneKit.Make<UILabel>("Label_Tip", blocker.transform);
		db.GUIBlocker = blocker.gameObject;
	}

	// The friend list's row template: name, picture, the gift button (selects the friend for a gift) and the visit button.
	static GameObject FriendRow(Transform parent)
	{
		GameObject row = SceneKit.Prefab("FriendPrefab", parent);
		FriendProfile profile = row.AddComponent<FriendProfile>();
		profile.fname = SceneKit.Make<UILabel>("Label_Name", row.transform);
		profile.fpic = SceneKit.Make<UITexture>("Texture_Picture", row.transform);
		UIButton gift = SceneKit.Button("GiftButton", row.transform, profile, "isSelected");
		UIButton visit = SceneKit.Button("VisitButton", row.transform, profile, "Visit");
		gift.transform.localPosition = new Vector3(-40, 0, 0);
		visit.transform.localPosition = new Vector3(40, 0, 0);
		profile.GiftButton = gift.gameObject;
		profile.SelectedSprite = gift.GetComponent<UISprite>();
		profile.VisitButton = visit.gameObject;
		return row;
	}
}
