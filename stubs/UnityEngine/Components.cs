// Stand-in for Unity's components that draw, sound or animate: they keep the values set on them and do nothing else.
using System;

namespace UnityEngine
{
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Shader shader;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; name = source.name; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetColor(string propertyName, Color value) { color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials = new Material[0];
		public Material material
		{
			get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1, range = 10;
		public LightType type = LightType.Point;
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetFloat(string name, float value) { }
		public void SetInteger(string name, int value) { }
		public void Play(string stateName) { }
		public void Play(string stateName, int layer) { }
	}
	public class RuntimeAnimatorController : Object { }
	public class Animation : Behaviour
	{
		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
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
		public static Object Load(string path, Type type) { Object a = Load(path); return a != null && type.IsInstanceOfType(a) ? a : null; }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public class GUIStyle { }
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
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
