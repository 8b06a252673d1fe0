// Stand-in for the Facebook SDK's FB, AccessToken and results: a sign-in service whose log-in is cancelled unless the host grants it; answers come on later frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	/// <summary>
	/// This stub's HttpMethod has only GET, unlike the Facebook SDK's, which also has POST and
	/// DELETE.
	/// </summary>
	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	class FBResult : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public bool Cancelled { get; set; }
		public Texture2D Texture { get; set; }

		public static FBResult Of(Dictionary<string, object> answer)
		{
			return new FBResult { ResultDictionary = answer };
		}
		public static FBResult Failed(string error)
		{
			return new FBResult { Error = error };
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public DateTime ExpirationTime { get; private set; }

		internal AccessToken(string tokenString, string userId, DateTime expirationTime)
		{
			TokenString = tokenString; UserId = userId; ExpirationTime = expirationTime;
		}
	}

	public static class FB
	{
		// ---- the host's side: what the person at the device would do ----
		/// <summary>False (the default): every log-in is cancelled, as when no one signs in.</summary>
		public static bool GrantLogIn;
		/// <summary>The Facebook account a granted log-in signs in with.</summary>
		public static string LogInUserId = "100000000000001";
		public static string LogInName = "Player";
		/// <summary>The friends (id, first name) the friend list answers; null: the game server's players linked to Facebook.</summary>
		public static Dictionary<string, string> Friends;

		static List<KeyValuePair<int, Action>> s_Queue = new List<KeyValuePair<int, Action>>();
		static Dictionary<string, AccessToken> s_Granted = new Dictionary<string, AccessToken>();
		static Dictionary<string, string> s_GrantedNames = new Dictionary<string, string>();

		static FB()
		{
			EngineHost.Tick += dt =>
			{
				foreach (var item in s_Queue.Where(i => i.Key < Time.frameCount).ToList())
				{
					s_Queue.Remove(item);
					try { item.Value(); }
					catch (Exception e) { Debug.LogException(e); }
				}
			};
			EngineHost.Resetting += () =>
			{
				s_Queue.Clear(); s_Granted.Clear(); s_GrantedNames.Clear();
				IsInitialized = false; AccessToken.CurrentAccessToken = null;
				GrantLogIn = false; LogInUserId = "100000000000001"; LogInName = "Player"; Friends = null;
			};
		}

		static void Later(Action action) { s_Queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action)); }

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null)
		{
			Later(() =>
			{
				IsInitialized = true;
				if (onInitComplete != null) onInitComplete();
			});
		}

		/// <summary>
		/// The permissions are ignored in this stub, unlike the Facebook SDK, which asks the person
		/// to grant them.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Later(() =>
			{
				FBResult result;
				if (!IsInitialized) result = FBResult.Failed("FB.Init() has not been called.");
				else if (!GrantLogIn) result = new FBResult { Cancelled = true, ResultDictionary = new Dictionary<string, object> { { "cancelled", true } } };
				else
				{
					// The token here is a random string that lasts 60 days from now; the SDK's
					// comes from Facebook with the lifetime Facebook gives it.
					var token = new AccessToken(Guid.NewGuid().ToString("N"), LogInUserId, DateTime.Now.AddDays(60));
					s_Granted[token.TokenString] = token;
					s_GrantedNames[token.TokenString] = LogInName;
					AccessToken.CurrentAccessToken = token;
					result = FBResult.Of(new Dictionary<string, object> {
						{ "access_token", token.TokenString }, { "user_id", token.UserId }, { "expiration_timestamp", token.ExpirationTime.ToString("s") } });
				}
				if (callback != null) callback(result);
			});
		}

		/// <summary>Graph queries on "me" (id, first_name, name, friends, picture), "me/friends" and ".../picture".</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
		{
			Later(() =>
			{
				FBResult result = Graph(query ?? "");
				if (callback != null) callback(result);
			});
		}

		static FBResult Graph(string query)
		{
			if (!IsInitialized) return FBResult.Failed("FB.Init() has not been called.");
			AccessToken token = AccessToken.CurrentAccessToken;
			if (token == null) return FBResult.Failed("An active access token must be used to query information about the current user.");
			string path = query.Split('?')[0].Trim('/');
			string fields = query.Contains("?") ? query.Substring(query.IndexOf('?') + 1) : "";
			// Any picture query answers a blank 128 by 128 texture in this stub, where the SDK
			// gives the downloaded image.
			if (path.EndsWith("picture")) return new FBResult { Texture = new Texture2D(128, 128), ResultDictionary = new Dictionary<string, object>() };
			if (path == "me/friends") return FBResult.Of(FriendList(token.UserId));
			if (path != "me" && path != token.UserId) return FBResult.Failed("Unsupported get request: " + path);
			string name = s_GrantedNames.GetValueOrDefault(token.TokenString, "");
			var me = new Dictionary<string, object> { { "id", token.UserId }, { "first_name", FirstName(name) }, { "name", name } };
			if (fields.Contains("picture")) me["picture"] = Picture(token.UserId);
			if (fields.Contains("friends")) me["friends"] = FriendList(token.UserId);
			return FBResult.Of(me);
		}

		static Dictionary<string, object> FriendList(string me)
		{
			// With no Friends set, every other player linked to Facebook on the game server counts
			// as a friend, where Facebook lists only friends who also use the app.
			IEnumerable<KeyValuePair<string, string>> friends = Friends != null ? Friends.ToList() : GameSparks.Core.GSServer.LinkedPlayers("FB");
			var data = new List<object>();
			foreach (var f in friends.Where(f => f.Key != me))
				data.Add(new Dictionary<string, object> { { "id", f.Key }, { "first_name", FirstName(f.Value) }, { "picture", Picture(f.Key) } });
			return new Dictionary<string, object> { { "data", data }, { "summary", new Dictionary<string, object> { { "total_count", data.Count } } } };
		}

		// No picture is fetched from anywhere: the address only names the friend.
		static Dictionary<string, object> Picture(string id)
		{
			return new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "fb-standin://picture/" + id }, { "is_silhouette", true } } } };
		}

		static string FirstName(string name) { return string.IsNullOrEmpty(name) ? "" : name.Split(' ')[0]; }

		/// <summary>For the game server: whether this sign-in service granted the token, and to whom.</summary>
		internal static bool CheckToken(string token, out string userId, out string name)
		{
			AccessToken granted;
			userId = name = null;
			if (string.IsNullOrEmpty(token) || !s_Granted.TryGetValue(token, out granted) || granted.ExpirationTime < DateTime.Now) return false;
			userId = granted.UserId;
			name = s_GrantedNames[token];
			return true;
		}
	}
}
