// Stand-in for the Android Native plugin's SA_Singleton<T>: one kept-alive instance of a plugin component, made on first use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_Instance;
	static bool s_Destroyed;

	static SA_Singleton()
	{
		EngineHost.Resetting += () => { s_Instance = null; s_Destroyed = false; };
	}

	public static T Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<T>();
				if (s_Instance == null)
				{
					var go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					s_Instance = go.AddComponent<T>();
				}
				s_Destroyed = false;
			}
			return s_Instance;
		}
	}

	/// <summary>True once the instance has been destroyed (on quit).</summary>
	public static bool IsDestroyed { get { return s_Destroyed; } }

	protected virtual void OnDestroy()
	{
		if (s_Instance == (object)this) s_Instance = null;
		s_Destroyed = true;
	}
}

/// <summary>Runs the plugin's answers on a later frame, as the device's would come.</summary>
static class AN_Frames
{
	static List<KeyValuePair<int, Action>> s_Queue = new List<KeyValuePair<int, Action>>();

	static AN_Frames()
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
		EngineHost.Resetting += () => s_Queue.Clear();
	}

	public static void Later(Action action) { s_Queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action)); }
}
