// Stand-in for the Android Native plugin's Google Play services: sign-in (disconnected unless the host grants it), the OAuth token, achievements.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public enum GP_ConnectionResultCode { SUCCESS = 0, SIGN_IN_REQUIRED = 4 }

public enum GP_GamesStatusCodes { STATUS_OK = 0, STATUS_CLIENT_RECONNECT_REQUIRED = 2 }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
	public GooglePlayConnectionResult(GP_ConnectionResultCode code) { this.code = code; }
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayResult
{
	GP_GamesStatusCodes m_Response;
	string m_Message;

	public GooglePlayResult(GP_GamesStatusCodes response, string message)
	{
		m_Response = response;
		m_Message = message;
	}

	public GP_GamesStatusCodes Response { get { return m_Response; } }
	public string Message { get { return m_Message; } }
	public bool IsSucceeded { get { return m_Response == GP_GamesStatusCodes.STATUS_OK; } }
}

public class GP_AchievementResult : GooglePlayResult
{
	public string achievementId;
	public GP_AchievementResult(GP_GamesStatusCodes response, string message, string achievementId) : base(response, message)
	{
		this.achievementId = achievementId;
	}
}

/// <summary>The signed-in Google Play player.</summary>
public class GooglePlayerTemplate
{
	public string playerId, name;
	public Texture2D icon;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	// ---- the host's side: what the person at the device would do ----
	/// <summary>False (the default): every sign-in fails and the state stays disconnected.</summary>
	public static bool GrantSignIn;
	/// <summary>The Google accounts on the device; Connect() signs in with the first.</summary>
	public static List<string> DeviceAccounts = new List<string> { "player@device.invalid" };
	public static string PlayerName = "Player";

	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	static GPConnectionState s_State = GPConnectionState.STATE_DISCONNECTED;
	public static GPConnectionState State { get { return s_State; } }

	static GooglePlayConnection()
	{
		EngineHost.Resetting += () =>
		{
			s_State = GPConnectionState.STATE_DISCONNECTED;
			ActionPlayerConnected = null; ActionPlayerDisconnected = null; ActionConnectionResultReceived = null;
			GrantSignIn = false;
			DeviceAccounts = new List<string> { "player@device.invalid" };
			PlayerName = "Player";
		};
	}

	public void Connect() { Connect(null); }

	public void Connect(string accountName)
	{
		if (s_State == GPConnectionState.STATE_CONNECTED || s_State == GPConnectionState.STATE_CONNECTING) return;
		s_State = GPConnectionState.STATE_CONNECTING;
		string account = accountName ?? (DeviceAccounts.Count > 0 ? DeviceAccounts[0] : null);
		AN_Frames.Later(() =>
		{
			if (s_State != GPConnectionState.STATE_CONNECTING) return;
			// Sign-in here depends only on GrantSignIn and on the account being in DeviceAccounts,
			// answered a frame later; the real plugin asks Google Play services on the device.
			if (!GrantSignIn || account == null || !DeviceAccounts.Contains(account))
			{
				s_State = GPConnectionState.STATE_DISCONNECTED;
				if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult(GP_ConnectionResultCode.SIGN_IN_REQUIRED));
				return;
			}
			GooglePlayManager manager = GooglePlayManager.Instance;
			manager.currentAccount = account;
			manager.player = new GooglePlayerTemplate { playerId = PlayerId(account), name = PlayerName, icon = new Texture2D(96, 96) };
			s_State = GPConnectionState.STATE_CONNECTED;
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult(GP_ConnectionResultCode.SUCCESS));
			if (ActionPlayerConnected != null) ActionPlayerConnected();
		});
	}

	static string PlayerId(string account)
	{
		// The ID here is a SHA-1 hash of the account name; the real plugin uses the player ID that
		// Google Play returns.
		return "g" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(account))).Substring(0, 20).ToLowerInvariant();
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_AchievementResult> ActionAchievementUpdated;
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;
	public static event Action<GooglePlayResult> ActionScoreSubmited;
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;

	public string loadedAuthToken;
	public string currentAccount;
	public GooglePlayerTemplate player;
	public List<string> deviceGoogleAccountList = new List<string>();

	static Dictionary<string, GooglePlayerTemplate> s_Tokens = new Dictionary<string, GooglePlayerTemplate>();

	static GooglePlayManager()
	{
		EngineHost.Resetting += () =>
		{
			ActionAchievementUpdated = null; ActionOAuthTokenLoaded = null; ActionAvailableDeviceAccountsLoaded = null;
			ActionScoreSubmited = null; ActionLeaderboardsLoaded = null; ActionAchievementsLoaded = null;
			s_Tokens.Clear();
		};
	}

	static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

	/// <summary>Loads an OAuth token for the signed-in player; nothing comes while not connected.</summary>
	public void LoadToken()
	{
		AN_Frames.Later(() =>
		{
			if (!Connected || player == null) { Debug.LogWarning("GooglePlayManager: LoadToken: not connected."); return; }
			// The token is a random GUID kept for CheckToken, not an OAuth token issued by Google
			// as in the real plugin.
			loadedAuthToken = Guid.NewGuid().ToString("N");
			s_Tokens[loadedAuthToken] = player;
			if (ActionOAuthTokenLoaded != null) ActionOAuthTokenLoaded(loadedAuthToken);
		});
	}

	public void LoadAchievements()
	{
		// No achievements are loaded in this stub, only a result from the connection state; the
		// real plugin fetches them from Google Play.
		AN_Frames.Later(() => { if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(Result("Achievements loaded")); });
	}

	public void LoadLeaderBoards()
	{
		AN_Frames.Later(() => { if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(Result("Leaderboards loaded")); });
	}

	/// <summary>Unlocks the achievement when signed in, and reports the outcome.</summary>
	public void UnlockAchievementById(string achievementId)
	{
		AN_Frames.Later(() =>
		{
			GooglePlayResult r = Result("Achievement unlocked");
			// Nothing is unlocked or stored in this stub; the real plugin sends the unlock to
			// Google Play.
			if (ActionAchievementUpdated != null) ActionAchievementUpdated(new GP_AchievementResult(r.Response, r.Message, achievementId));
		});
	}

	static GooglePlayResult Result(string success)
	{
		return Connected
			? new GooglePlayResult(GP_GamesStatusCodes.STATUS_OK, success)
			: new GooglePlayResult(GP_GamesStatusCodes.STATUS_CLIENT_RECONNECT_REQUIRED, "Not connected to Google Play");
	}

	/// <summary>For the game server: whether this device granted the token, and to which player.</summary>
	internal static bool CheckToken(string token, out string playerId, out string name)
	{
		GooglePlayerTemplate p;
		playerId = name = null;
		if (string.IsNullOrEmpty(token) || !s_Tokens.TryGetValue(token, out p)) return false;
		playerId = p.playerId;
		name = p.name;
		return true;
	}
}
