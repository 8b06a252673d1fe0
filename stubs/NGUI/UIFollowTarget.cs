// Stand-in for NGUI HUD Text's UIFollowTarget: each frame it places its transform where the target shows on the UI camera.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	/// <summary>Hides the children while the target is off screen.</summary>
	public bool disableIfInvisible = true;

	bool mVisible = true;

	void Start()
	{
		if (target != null)
		{
			if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
			if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
	}

	void Update()
	{
		if (target == null) return;
		if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (gameCamera == null || uiCamera == null) return;

		Vector3 vp = gameCamera.WorldToViewportPoint(target.position);
		bool visible = (gameCamera.orthographic || vp.z > 0f) && vp.x > 0f && vp.x < 1f && vp.y > 0f && vp.y < 1f;
		if (disableIfInvisible && visible != mVisible)
		{
			mVisible = visible;
			for (int i = 0; i < transform.childCount; i++) NGUITools.SetActive(transform.GetChild(i).gameObject, visible);
		}
		// An off-screen target is never followed in this stub, even with disableIfInvisible off,
		// whereas NGUI's UIFollowTarget keeps moving to it then.
		if (!visible) return;

		Vector3 world = uiCamera.ViewportToWorldPoint(new Vector3(vp.x, vp.y, 0f));
		if (transform.parent != null)
		{
			Vector3 local = transform.parent.InverseTransformPoint(world);
			local.z = 0f;
			transform.localPosition = local;
		}
		else transform.position = new Vector3(world.x, world.y, transform.position.z);
	}
}
