/*
 * ResourceEngine resolves a group key and resource key through its ResourceStorage to a Resources
 * path, and AddSFXToAudio uses it to fill an AudioSource's clip when the scene loads.
 */
using System.Collections.Generic;
using Tellaren;
using UnityEngine;
using Xunit;

public class ResourceEngineTests : EngineTest
{
	AudioSource LoadSceneWithSound(string bundleId)
	{
		AudioSource source = null;
		EngineHost.RegisterScene(9, () =>
		{
			var storage = ScriptableObject.CreateInstance<ResourceStorage>();
			storage.groups.Add(new ResourceGroup { key = "Audio", resources = new List<Resource> { new Resource { key = "Click", path = "Sounds/Click" } } });
			// The storage goes into a private field, so the engine reads it as if set in the
			// editor.
			SceneKit.Set(SceneKit.Make<ResourceEngine>("ResourceEngine", null), "_storage", storage);
			source = SceneKit.Make<AudioSource>("ClickSound", null);
			source.gameObject.AddComponent<AddSFXToAudio>().BundleID = bundleId;
		});
		EngineHost.LoadScene(9);
		return source;
	}

	[Fact]
	public void SoundLoadsItsClipThroughTheEngine()
	{
		var clip = new AudioClip();
		// The asset must be registered before the scene loads, because the clip is fetched during
		// loading.
		Resources.Register("Sounds/Click", clip);
		Assert.Same(clip, LoadSceneWithSound("Click").clip);
	}

	[Fact]
	public void UnknownKeyOrMissingAssetThrows()
	{
		LoadSceneWithSound("Click");
		var notFound = Assert.Throws<ResourceNotFoundException>(() => ResourceEngine.Load("Audio", "Boom", typeof(AudioClip)));
		Assert.Equal("Boom", notFound.ResourceKey);
		// An unknown resource or group key throws ResourceNotFoundException.
		Assert.Throws<ResourceNotFoundException>(() => ResourceEngine.Load("Music", "Click", typeof(AudioClip)));
		// A known key whose path has no registered asset throws ResourceMissingException instead.
		Assert.Throws<ResourceMissingException>(() => ResourceEngine.Load("Audio", "Click", typeof(AudioClip)));
	}
}
