/*
 * Fills the attached AudioSource with a clip loaded by bundle ID, then, depending on the sound
 * type, hands it to the shared audio master.
 */
using UnityEngine;

public class AddSFXToAudio : MonoBehaviour {
	public string BundleID;
	
	public enum _SoundType{SFX,BGM,Environment,UI};
	public _SoundType SoundType;
	
	
	void Awake() {
		GetComponent<AudioSource>().clip = Tellaren.ResourceEngine.Load("Audio",BundleID, typeof(AudioClip)) as AudioClip;
	}
	
	void Start () {
		switch(SoundType){
			case _SoundType.SFX:
				// The Contains check keeps a source from being listed twice; with no audio master
				// the SFX source is not registered.
				if (myAudioMaster.Instance!=null && !myAudioMaster.Instance.SoundFX.Contains(gameObject.GetComponent<AudioSource>())){					
					myAudioMaster.Instance.SoundFX.Add(gameObject.GetComponent<AudioSource>());
				}
				break;
			case _SoundType.BGM:
				myAudioMaster.Instance.CurrentMusic.Play();
				break;
			case _SoundType.Environment:
				break;
			case _SoundType.UI:
				break;
		}
	}
}
