using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LightsAI : MonoBehaviour
{
	private Light GetLight;
	public float DimmerTime;
	public float StartIntensity;
	public LightsAI._State State = LightsAI._State.OnEnable;

	public enum _State
	{
		OnClick,
		OnEnable,
		OnDisable,
		OnHoverOn,
		OnHoverOff,
	}

	void Awake()
	{
		GetLight = GetComponent<Light> ();
	}

	void Start ()
	{
		// Starts hidden, so the fade only plays when something later enables the object.
		gameObject.SetActive(false);
	}

	void OnEnable ()
	{
		// Each enable restarts the fade from StartIntensity.
		StartCoroutine (Dimmer (DimmerTime, StartIntensity));
	}

	IEnumerator Dimmer(float DimTime, float Intensity)
	{
		Transform OldParent = transform.parent;
		GetLight.intensity = Intensity;
		while (GetLight.intensity > 0)
		{
			// Drops 0.1 per physics step, so an intensity of 1 fades out in about 10 fixed
			// updates; a start of zero or less skips the loop.
			GetLight.intensity -= 0.1f;
			yield return new WaitForFixedUpdate();
		}
		transform.parent = OldParent;
		// Hiding the object after the fade leaves it ready for the next enable.
		gameObject.SetActive(false);
	}

}
