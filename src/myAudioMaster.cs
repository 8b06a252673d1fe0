using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene's sound effect sources as one group (AddSFXToAudio registers them) and the
/// music source, by default the one on this object.
/// </summary>
public class myAudioMaster : MonoBehaviour {

	public static myAudioMaster Instance;

	public List<AudioSource> SoundFX = new List<AudioSource>();
	public AudioSource CurrentMusic;

	void Awake(){
		Instance = this;
		if(CurrentMusic == null){
			CurrentMusic = GetComponent<AudioSource>();
		}
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}
}
