using UnityEngine;
using DG.Tweening;

/// <summary>
/// Camera effects of the game scene: a short shake of the game camera when the island heart is
/// hit.
/// </summary>
public class CameraEffectsAI : MonoBehaviour {

	public static CameraEffectsAI Instance;

	public float ShakeDuration = 0.3f;
	public float ShakeStrength = 0.5f;
	public int ShakeVibrato = 20;
	public float ShakeRandomness = 20f;

	float ShakeEnd;

	void Awake(){
		Instance = this;
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}

	/// <summary>
	/// Shakes the game camera. A shake already running is left to finish, so shakes don't stack
	/// and the camera settles where it was.
	/// </summary>
	public void ShakeCam(){
		if(Time.time < ShakeEnd){
			return;
		}
		ShakeEnd = Time.time + ShakeDuration;

		Transform cam = GamePlayLogic.Instance != null ? GamePlayLogic.Instance.GameCamera.transform : transform;
		cam.DOShakePosition(ShakeDuration, ShakeStrength, ShakeVibrato, ShakeRandomness, false);
	}
}
