// Stand-in for GameSparks' GS: the client's connection to the game server, here to the in-process GSServer; answers come on later frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameSparks.Core
{
	/// <summary>The platform the SDK runs on.</summary>
	public interface IGSPlatform { }

	class GSStandInPlatform : IGSPlatform { }

	public static class GS
	{
		class Pending
		{
			public Dictionary<string, object> Request;
			public bool Durable;
			public float QueuedAt, MaxQueueSeconds;
			public int Frame;
			public Action<GSData> Deliver;
		}

		static List<Pending> s_Pending = new List<Pending>();
		static bool s_Connected = true;
		static bool s_WasAvailable = true;
		static IGSPlatform s_Platform = new GSStandInPlatform();

		public static event Action<bool> GameSparksAvailable;

		static GS()
		{
			EngineHost.Tick += Update;
			EngineHost.Resetting += () =>
			{
				s_Pending.Clear();
				s_Connected = true;
				s_WasAvailable = true;
				s_Platform = new GSStandInPlatform();
				GameSparksAvailable = null;
			};
		}

		/// <summary>Connected, and the server is up (the host takes it down with GSServer.Reachable = false).</summary>
		public static bool Available { get { return s_Connected && GSServer.Reachable; } }
		/// <summary>A player is signed in on this client.</summary>
		public static bool Authenticated { get { return Available && GSServer.Session != null; } }
		public static IGSPlatform GSPlatform { get { return s_Platform; } }

		public static void Initialise(IGSPlatform platform)
		{
			if (platform != null) s_Platform = platform;
			s_Connected = true;
		}

		/// <summary>Closes the connection: not available until Initialise; the sign-in is kept by the server's session.</summary>
		public static void Disconnect() { s_Connected = false; }

		internal static void Send(Dictionary<string, object> request, bool durable, float maxQueueSeconds, Action<GSData> deliver)
		{
			s_Pending.Add(new Pending
			{
				Request = GSJson.Copy(request),
				Durable = durable,
				QueuedAt = Time.realtimeSinceStartup,
				MaxQueueSeconds = maxQueueSeconds,
				Frame = Time.frameCount,
				Deliver = deliver
			});
		}

		static void Update(float deltaTime)
		{
			bool available = Available;
			if (available != s_WasAvailable)
			{
				s_WasAvailable = available;
				if (GameSparksAvailable != null) GameSparksAvailable(available);
			}
			foreach (Pending p in s_Pending.ToArray())
			{
				if (p.Frame >= Time.frameCount || !s_Pending.Contains(p)) continue;
				GSData answer;
				if (Available)
					answer = new GSData(GSServer.Handle(p.Request));
				else if (!p.Durable && Time.realtimeSinceStartup - p.QueuedAt >= p.MaxQueueSeconds)
				{
					var error = new Dictionary<string, object>();
					error["error"] = new Dictionary<string, object> { { "error", "timeout" } };
					answer = new GSData(error);
				}
				else continue;
				s_Pending.Remove(p);
				try { p.Deliver(answer); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
