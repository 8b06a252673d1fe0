// Stand-in for the game's GameSparks server and its cloud scripts: accounts, player records and mail in a JSON file, answered in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace GameSparks.Core
{
	/// <summary>
	/// The server one client talks to. Its file holds {"Players": {userId: player}, "Mail": [...], "Analytics": [...]};
	/// a player is {UserId, UserName, Password (hashed), DisplayName, ExternalIDs {FB, GP}, PushIds, Record}, and
	/// Record is what the event Save_Data stores.
	/// </summary>
	public static class GSServer
	{
		/// <summary>The host takes the server down with false: GS.Available turns false and requests wait or time out.</summary>
		public static bool Reachable = true;
		/// <summary>Answered as "Online" with the account: false is the game's maintenance switch.</summary>
		public static bool GameOnline = true;

		/// <summary>
		/// One session is kept for the whole server, so it serves a single signed-in player at a
		/// time, where GameSparks keeps a session for each connection.
		/// </summary>
		internal static string Session;
		static Dictionary<string, object> s_Db;
		static string s_DbPath;
		static Dictionary<string, object> s_Settings;
		// The host's clock, shared with the engine as a real server's is: the machine's time when the server is first
		// asked, in the program's first run, moved on by the engine time run since, across EngineHost.Reset (the next run).
		static DateTime s_Clock = DateTime.Now;

		static string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, "GameSparksServer.json"); } }

		static GSServer()
		{
			EngineHost.Tick += seconds => s_Clock = s_Clock.AddSeconds(seconds);
			EngineHost.Resetting += () =>
			{
				s_Db = null;
				Session = null;
				Reachable = true;
				GameOnline = true;
			};
		}

		static Dictionary<string, object> Settings
		{
			get
			{
				if (s_Settings == null) s_Settings = (Dictionary<string, object>)GSJson.From(GSServerData.Json);
				return s_Settings;
			}
		}

		static Dictionary<string, object> Db
		{
			get
			{
				if (s_Db == null || s_DbPath != Path)
				{
					s_DbPath = Path;
					// Accounts, records and mail are read from a JSON file on this machine, where
					// GameSparks keeps them on its own servers.
					s_Db = File.Exists(s_DbPath) ? (Dictionary<string, object>)GSJson.From(File.ReadAllText(s_DbPath)) : new Dictionary<string, object>();
					if (!s_Db.ContainsKey("Players")) s_Db["Players"] = new Dictionary<string, object>();
					if (!s_Db.ContainsKey("Mail")) s_Db["Mail"] = new List<object>();
					if (!s_Db.ContainsKey("Analytics")) s_Db["Analytics"] = new List<object>();
				}
				return s_Db;
			}
		}

		static void Save()
		{
			string dir = System.IO.Path.GetDirectoryName(s_DbPath);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(s_DbPath, JsonSerializer.Serialize(s_Db, new JsonSerializerOptions { WriteIndented = true }));
		}

		static Dictionary<string, object> Players { get { return (Dictionary<string, object>)Db["Players"]; } }
		static List<object> Mail { get { return (List<object>)Db["Mail"]; } }

		// ---- requests ----

		internal static Dictionary<string, object> Handle(Dictionary<string, object> request)
		{
			var r = new GSData(request);
			string kind = r.GetString("@class");
			switch (kind)
			{
			case ".RegistrationRequest": return Register(r);
			case ".AuthenticationRequest": return Authenticate(r);
			case ".FacebookConnectRequest":
			{
				string userId, name;
				// The token counts only if this program's FB class granted it, where GameSparks
				// checks it with Facebook.
				if (!Facebook.Unity.FB.CheckToken(r.GetString("accessToken"), out userId, out name)) return Error("accessToken", "NOTAUTHENTICATED");
				return Connect("FB", userId, name, r);
			}
			case ".GooglePlusConnectRequest":
			{
				string playerId, name;
				// The token is checked by GooglePlayManager.CheckToken here, where GameSparks
				// checks it with Google.
				if (!GooglePlayManager.CheckToken(r.GetString("accessToken"), out playerId, out name)) return Error("accessToken", "NOTAUTHENTICATED");
				return Connect("GP", playerId, name, r);
			}
			}
			Dictionary<string, object> player = Current;
			if (player == null) return Error("authentication", "NOTAUTHORIZED");
			switch (kind)
			{
			case ".AccountDetailsRequest":
				// This answer holds only userId, displayName and script data, unlike GameSparks,
				// whose account details also carry currencies, virtual goods, external ids and
				// location.
				return Answer(new Dictionary<string, object> { { "userId", player["UserId"] }, { "displayName", player["DisplayName"] } }, AccountData(player));
			case ".EndSessionRequest":
				Session = null;
				return Answer(null, null);
			case ".GetPropertyRequest":
			{
				var properties = (Dictionary<string, object>)Settings["Properties"];
				object property;
				if (!properties.TryGetValue(r.GetString("propertyShortCode") ?? "", out property)) return Error("propertyShortCode", "INVALID");
				return Answer(new Dictionary<string, object> { { "property", Copy(property) } }, null);
			}
			// Only the key is stored in this stub; the data, start and end that GameSparks'
			// AnalyticsRequest also takes are dropped.
			case ".AnalyticsRequest":
				((List<object>)Db["Analytics"]).Add(new Dictionary<string, object> { { "PlayerID", player["UserId"] }, { "Key", r.GetString("key") }, { "Time", Now() } });
				Save();
				return Answer(null, null);
			case ".PushRegistrationRequest":
			{
				// The request's deviceOS is ignored here, though GameSparks uses it to choose the
				// push service for the id.
				string pushId = r.GetString("pushId");
				if (string.IsNullOrEmpty(pushId)) return Error("pushId", "REQUIRED");
				var ids = (List<object>)(player.ContainsKey("PushIds") ? player["PushIds"] : player["PushIds"] = new List<object>());
				if (!ids.Contains(pushId)) ids.Add(pushId);
				Save();
				return Answer(null, null);
			}
			case ".GooglePlayBuyGoodsRequest":
				// A billing stand-in answers unpaid: no receipt is ever accepted.
				return Error("verificationError", "RECEIPT_REFUSED");
			case ".LogEventRequest":
				return LogEvent(player, r);
			}
			// Every other request class is refused in this stub, while GameSparks also serves
			// requests such as leaderboards, currencies and virtual goods.
			return Error("@class", "UNKNOWN");
		}

		static Dictionary<string, object> Register(GSData r)
		{
			string userName = r.GetString("userName");
			if (string.IsNullOrEmpty(userName)) return Error("USERNAME", "REQUIRED");
			if (string.IsNullOrEmpty(r.GetString("password"))) return Error("PASSWORD", "REQUIRED");
			if (Players.Values.Cast<Dictionary<string, object>>().Any(p => (p["UserName"] as string) == userName)) return Error("USERNAME", "TAKEN");
			Dictionary<string, object> player = NewPlayer(r.GetString("displayName") ?? userName, userName, r.GetString("password"));
			Session = (string)player["UserId"];
			Save();
			return SignedIn(player);
		}

		static Dictionary<string, object> Authenticate(GSData r)
		{
			string userName = r.GetString("userName"), hash = Hash(r.GetString("password"));
			Dictionary<string, object> player = Players.Values.Cast<Dictionary<string, object>>()
				.FirstOrDefault(p => !string.IsNullOrEmpty(userName) && (p["UserName"] as string) == userName && (p["Password"] as string) == hash);
			if (player == null) return Error("DETAILS", "UNRECOGNISED");
			Session = (string)player["UserId"];
			return SignedIn(player);
		}

		/// <summary>Signs in with an outside account (FB or GP), making a new player or linking it to the signed-in one.</summary>
		static Dictionary<string, object> Connect(string kind, string externalId, string name, GSData r)
		{
			bool doNotLink = r.GetBoolean("doNotLinkToCurrentPlayer") ?? false;
			bool switchIfPossible = r.GetBoolean("switchIfPossible") ?? false;
			Dictionary<string, object> current = Current, owner = FindByExternal(kind, externalId);
			if (owner == null)
			{
				if (!doNotLink && current != null) owner = current;
				else owner = NewPlayer(name, null, null);
				((Dictionary<string, object>)owner["ExternalIDs"])[kind] = externalId;
			}
			else if (current != null && owner != current && !doNotLink && !switchIfPossible)
				return Error("accessToken", "ACCOUNT_ALREADY_LINKED");
			if ((r.GetBoolean("syncDisplayName") ?? false) && !string.IsNullOrEmpty(name)) owner["DisplayName"] = name;
			Session = (string)owner["UserId"];
			Save();
			return SignedIn(owner);
		}

		static Dictionary<string, object> LogEvent(Dictionary<string, object> player, GSData r)
		{
			var record = (Dictionary<string, object>)player["Record"];
			switch (r.GetString("eventKey"))
			{
			case "Save_Data":
			{
				GSData save = r.GetGSData("SAVEDATA");
				if (save == null) return Error("SAVEDATA", "REQUIRED");
				foreach (var pair in save.BaseData) record[pair.Key] = pair.Value;
				record["PlayerID"] = player["UserId"];
				Save();
				return Answer(null, new Dictionary<string, object> { { "ServerTime", Now() } });
			}
			case "WORLD_DATA":
			{
				Dictionary<string, object> other = FindById(r.GetString("PlayerID"));
				var world = new Dictionary<string, object>();
				if (other != null && !IsNew(other))
				{
					world = GameData(other);
					world["HasIsland"] = true;
				}
				else world["HasIsland"] = false;
				return Answer(null, world);
			}
			case "SEND_GIFT":
			{
				Dictionary<string, object> to = FindById(r.GetString("ID"));
				GSData gift = r.GetGSData("GIFT");
				if (to == null) return Error("ID", "NOT_FOUND");
				if (gift == null) return Error("GIFT", "REQUIRED");
				// The mail itself is the third value of its document, where GET_MAIL's readers look for it.
				Mail.Add(new Dictionary<string, object> { { "_id", NewId() }, { "PlayerID", to["UserId"] }, { "Mail", gift.BaseData } });
				Save();
				return Answer(null, new Dictionary<string, object>());
			}
			case "GET_MAIL":
			{
				List<object> mine = Mail.Cast<Dictionary<string, object>>().Where(m => (m["PlayerID"] as string) == Session).Select(Copy).ToList();
				return Answer(null, new Dictionary<string, object> { { "MailList", mine } });
			}
			case "DELETE_MAIL":
			{
				string id = r.GetString("ID");
				Dictionary<string, object> mail = Mail.Cast<Dictionary<string, object>>().FirstOrDefault(m =>
					(m["PlayerID"] as string) == Session && m["Mail"] is Dictionary<string, object> && (((Dictionary<string, object>)m["Mail"]).GetValueOrDefault("MailID") as string) == id);
				if (mail == null) return Error("ID", "NOT_FOUND");
				Mail.Remove(mail);
				Save();
				return Answer(null, new Dictionary<string, object>());
			}
			case "SOCIALCONNECT":
			{
				GSData sid = r.GetGSData("SID");
				string fid = sid == null ? null : sid.GetString("FID");
				if (string.IsNullOrEmpty(fid)) return Error("SID", "REQUIRED");
				if (sid.GetBoolean("CheckIfExist") ?? false)
				{
					Dictionary<string, object> other = FindByExternal("FB", fid);
					if (other != null && other != player)
					{
						var otherRecord = (Dictionary<string, object>)other["Record"];
						return Answer(null, new Dictionary<string, object> {
							{ "AccountExist", true }, { "Level", otherRecord.GetValueOrDefault("Level") }, { "CurrentWave", otherRecord.GetValueOrDefault("CurrentWave") } });
					}
					// No other account has this Facebook id: it is linked to the signed-in player.
					((Dictionary<string, object>)player["ExternalIDs"])["FB"] = fid;
					Save();
					return Answer(null, new Dictionary<string, object> { { "AccountExist", false } });
				}
				// The player gives up this account for the one that holds the Facebook id; nothing on the server is lost.
				return Answer(null, new Dictionary<string, object> { { "CleanAccount", "Success" } });
			}
			case "SERVER_TIME":
				return Answer(null, new Dictionary<string, object> { { "ServerTime", Now() } });
			}
			return Error("eventKey", "INVALID");
		}

		// ---- players ----

		static Dictionary<string, object> Current
		{
			get
			{
				object p;
				return Session != null && Players.TryGetValue(Session, out p) ? (Dictionary<string, object>)p : null;
			}
		}

		static Dictionary<string, object> NewPlayer(string displayName, string userName, string password)
		{
			string id = NewId();
			var record = (Dictionary<string, object>)Copy(Settings["NewPlayer"]);
			record["PlayerID"] = id;
			record["PlayerName"] = displayName ?? "";
			var player = new Dictionary<string, object> {
				{ "UserId", id }, { "UserName", userName }, { "Password", password == null ? null : Hash(password) },
				{ "DisplayName", displayName }, { "ExternalIDs", new Dictionary<string, object>() }, { "Record", record } };
			Players[id] = player;
			return player;
		}

		static Dictionary<string, object> FindByExternal(string kind, string id)
		{
			if (string.IsNullOrEmpty(id)) return null;
			return Players.Values.Cast<Dictionary<string, object>>()
				.FirstOrDefault(p => (((Dictionary<string, object>)p["ExternalIDs"]).GetValueOrDefault(kind) as string) == id);
		}

		/// <summary>The players linked to an outside account of this kind ("FB", "GP"): outside id and display name.</summary>
		internal static List<KeyValuePair<string, string>> LinkedPlayers(string kind)
		{
			return Players.Values.Cast<Dictionary<string, object>>()
				.Where(p => ((Dictionary<string, object>)p["ExternalIDs"]).GetValueOrDefault(kind) is string)
				.Select(p => new KeyValuePair<string, string>((string)((Dictionary<string, object>)p["ExternalIDs"])[kind], p["DisplayName"] as string))
				.ToList();
		}

		/// <summary>A player named by Facebook id, Google id or user id.</summary>
		static Dictionary<string, object> FindById(string id)
		{
			if (string.IsNullOrEmpty(id)) return null;
			object p;
			return FindByExternal("FB", id) ?? FindByExternal("GP", id) ?? (Players.TryGetValue(id, out p) ? (Dictionary<string, object>)p : null);
		}

		static bool IsNew(Dictionary<string, object> player)
		{
			object v = ((Dictionary<string, object>)player["Record"]).GetValueOrDefault("isNewPlayer");
			return !(v is bool) || (bool)v;
		}

		/// <summary>The record as the game reads it back, with the player's name.</summary>
		static Dictionary<string, object> GameData(Dictionary<string, object> player)
		{
			var data = (Dictionary<string, object>)Copy(player["Record"]);
			if (string.IsNullOrEmpty(data.GetValueOrDefault("PlayerName") as string)) data["PlayerName"] = player["DisplayName"];
			return data;
		}

		/// <summary>AccountDetails' script data: the record, whether it is new, linked ids, version, time and the online switch.</summary>
		static Dictionary<string, object> AccountData(Dictionary<string, object> player)
		{
			Dictionary<string, object> data = GameData(player);
			data["AccountResult"] = IsNew(player);
			var external = (Dictionary<string, object>)player["ExternalIDs"];
			if (external.Count > 0) data["ExternalIDs"] = Copy(external);
			data["Version"] = Settings["Version"];
			data["ServerTime"] = Now();
			data["Online"] = GameOnline;
			return data;
		}

		/// <summary>
		/// Sign-in answers here carry no authToken or newPlayer field, both of which GameSparks'
		/// authentication and registration answers include.
		/// </summary>
		static Dictionary<string, object> SignedIn(Dictionary<string, object> player)
		{
			return Answer(new Dictionary<string, object> {
				{ "userId", player["UserId"] }, { "displayName", player["DisplayName"] } }, AccountData(player));
		}

		// ---- helpers ----

		static Dictionary<string, object> Answer(Dictionary<string, object> fields, Dictionary<string, object> scriptData)
		{
			var answer = fields ?? new Dictionary<string, object>();
			if (scriptData != null) answer["scriptData"] = scriptData;
			return answer;
		}

		static Dictionary<string, object> Error(string key, string value)
		{
			return new Dictionary<string, object> { { "error", new Dictionary<string, object> { { key, value } } } };
		}

		static object Copy(object value) { return GSJson.From(GSJson.To(value)); }
		static string NewId() { return Guid.NewGuid().ToString("N").Substring(0, 24); }
		static string Now() { return s_Clock.ToString("s", CultureInfo.InvariantCulture); }
		static string Hash(string password)
		{
			return password == null ? null : Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
		}
	}
}
