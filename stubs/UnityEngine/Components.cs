// Stand-in for Unity's components that draw, sound or animate: they keep the values set on them and do nothing else.
using System;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public Material material
		{
			get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public enum LightType { Directional, Point }
	public class Light : Behaviour
	{
		public float intensity = 1;
		public LightType type = LightType.Point;
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void Play(string stateName) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public static class Resources
	{
		static readonly System.Collections.Generic.Dictionary<string, Object> s_Assets = new System.Collections.Generic.Dictionary<string, Object>();
		/// <summary>The host's side: registers an asset under its path in a Resources folder.</summary>
		public static void Register(string path, Object asset) { s_Assets[path] = asset; }
		internal static void Clear() { s_Assets.Clear(); }
		public static Object Load(string path) { Object a; return s_Assets.TryGetValue(path, out a) ? a : null; }
	}
}

namespace UnityEngine
{
	/// <summary>The engine's web download; this host has no network, so every download ends at once with an error.</summary>
	public class WWW : CustomYieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return "Cannot connect to destination host"; } }
		public override bool keepWaiting { get { return false; } }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(); }
	}
}
