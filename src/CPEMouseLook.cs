/*
 * Turns the object's transform from mouse axis input, but only when a touch swipe or drag event
 * fires. Touch events are subscribed in OnEnable and removed on disable and destroy. Both events
 * lead into KeyBoardMouse, which checks the GUI state and the camera lock before it applies any
 * rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class CPEMouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	/// <summary>
	/// Pitch is accumulated across calls and clamped to minimumY..maximumY. Yaw is read again from
	/// the transform on each call.
	/// </summary>
	float rotationY = 0F;
	float rotationX = 0F;
	float VerticalAxis;
	float HorizontalAxis;
	
	bool OverrideMouse;
	
	public Vector3 HoldPos;
	public Vector3 HoldRot;
	
	public Transform thisTran;
	/// <summary>
	/// Rotation is applied only while this is true; this class sets it in KeyBoardMouse in turret
	/// mode and never clears it.
	/// </summary>
	public bool SetLook;

	void OnEnable ()
	{
		EasyTouch.On_Swipe += OnSwipe;
		EasyTouch.On_Drag += On_TwoDrag;
	}
	
	
	void OnDisable ()
	{
		UnRegisteredTouchEvent ();
	}
	
	//My UnRegistered Event
	public void UnRegisteredTouchEvent ()
	{
		EasyTouch.On_Swipe -= OnSwipe;
		EasyTouch.On_Drag -= On_TwoDrag;
	}

	//My Registered Event
	public void RegisteredTouchEvent ()
	{
		EasyTouch.On_Swipe += OnSwipe;
		EasyTouch.On_Drag += On_TwoDrag;
	}
	
	void OnSwipe (Gesture gesture)
	{
		// Swipes and drags share one handler, so either gesture runs the same rotation update.
		On_TwoDrag (gesture);
	}
	
	void KeyBoardMouse ()
	{
		if (GUILogics.Instance != null)
		if (GUILogics.Instance.GUIOpen)
			return;
		
		// Turret mode turns on the camera lock and the look flag, so the checks below let rotation
		// proceed.
		if (GUILogics.Instance != null && GUILogics.Instance.GameMode == GUILogics._GameMode.InMountTurret)
		{
			CameraLimits.Instance.LockCommand = true;
			SetLook = true;
		}
		if (!SetLook) 
			return;
		
		if (!CameraLimits.Instance.LockCommand) 
			return;
			
		
		HorizontalAxis = Input.GetAxis ("Mouse X");
		VerticalAxis = Input.GetAxis ("Mouse Y");

		if (axes == RotationAxes.MouseXAndY) {
			// Yaw adds to the current local Y angle. Example: y at 90, axis 0.2, sensitivity 15
			// gives 93.
			rotationX = thisTran.localEulerAngles.y + HorizontalAxis * sensitivityX;
			
			rotationY += VerticalAxis * sensitivityY;
			// Example: rotationY 55, axis 1, sensitivity 15 gives 70, which is clamped to 60.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
			// Pitch is negated, so a positive mouse Y tilts the view upward; roll stays at 0.
			thisTran.localEulerAngles = new Vector3 (-rotationY, rotationX, 0);
		}

		else if (axes == RotationAxes.MouseX) {
			thisTran.Rotate (0, HorizontalAxis * sensitivityX, 0);
		} else {
			rotationY += VerticalAxis * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			thisTran.localEulerAngles = new Vector3 (-rotationY, thisTran.localEulerAngles.y, 0);
		}
	}
	
	void Start ()
	{
		// KeyBoardMouse rotates thisTran, which is assigned here.
		thisTran = transform;
		// Make the rigid body not change rotation
		if (thisTran.GetComponent<Rigidbody>())
			thisTran.GetComponent<Rigidbody>().freezeRotation = true;
	}
	
	void On_TwoDrag (Gesture gesture)
	{
		KeyBoardMouse ();
		
	}
	
	void OnDestroy ()
	{
		EasyTouch.On_Swipe -= OnSwipe;
		
		EasyTouch.On_Drag -= On_TwoDrag;
		Destroy(this);
	}
}
