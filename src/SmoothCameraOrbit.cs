/*
 * Orbit camera that keeps a fixed offset from a target transform. Init stores the singleton,
 * creates a target in front of the camera if none is set, and seeds the angles and distance.
 * Gesture handlers and keys change the yaw and pitch in degrees, the wanted zoom distance or the
 * target's position. LateUpdate then eases the rotation and distance toward those values each
 * frame, adds a slow automatic spin while the left mouse button is idle, and places the camera
 * behind the target. Setting FullLock or LockMove freezes every part of that update; On_TouchEnd
 * clears LockMove.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Mouse Orbit - Unluck Software")]
public class SmoothCameraOrbit : MonoBehaviour
{
	/// <summary>
	/// Init assigns this, so the component that initialised last is the one returned.
	/// </summary>
	public static SmoothCameraOrbit Instance;
	public Transform target;
	public Vector3 targetOffset;
	public float distance = 5.0f;
	public float maxDistance = 20;
	public float minDistance = .6f;
	public float xSpeed = 200.0f;
	public float ySpeed = 200.0f;
	public int yMinLimit = -80;
	public int yMaxLimit = 80;
	public int zoomRate = 40;
	public float panSpeed = 0.3f;
	public float zoomDampening = 5.0f;
	public float autoRotate = 1f;


	private float xDeg = 0.0f;
	private float yDeg = 0.0f;
	private float currentDistance;
	private float desiredDistance;
	private Quaternion currentRotation;
	private Quaternion desiredRotation;
	private Quaternion rotation;
	private Vector3 position;
	private float idleTimer = 0.0f;
	private float idleSmooth = 0.0f;
	private bool insideTouchArea = false;
	private bool TwoFingerDrag;
	private bool MoveLef;
	private bool MoveRight;
	private bool MoveForward;
	private bool MoveBack;

	public bool LockMove;
	public bool FullLock;

	void Start ()
	{
		Init ();
	}

	public void Init ()
	{

		Instance = this;
		if (!target) {
			GameObject go = new GameObject ("Cam Target");
			go.transform.position = transform.position + (transform.forward * distance);
			target = go.transform;
		}

		currentDistance = distance;
		desiredDistance = distance;
		position = transform.position;
		rotation = transform.rotation;
		currentRotation = transform.rotation;
		desiredRotation = transform.rotation;

		// Vector3.Angle is unsigned, so both starting angles land between 0 and 180 whichever way
		// the camera is turned.
		xDeg = Vector3.Angle (Vector3.right, transform.right);
		yDeg = Vector3.Angle (Vector3.up, transform.up);

		// This position is only stored here; it is written to the transform in LateUpdate.
		position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
	}

	/*
	 *	Camera logic on LateUpdate to only update after all character movement logic has been handled. 
	 */

	//Set to true when a touch starts on the right side of the screen
	public void InsideTouchArea ()
	{
		insideTouchArea = true;
	}

	//Set to false when the touch ends or moves to the left side of the screen.
	public void OutsideTouchArea ()
	{
		insideTouchArea = false;
	}

	//Reset the idleTimer whenever touch input is received or the mouse is clicked.
	public void ResetIdleTimer ()
	{
		idleTimer = 0f;
		idleSmooth = 0f;
	}

	public void OnTouchStart (Gesture gesture)
	{
		ResetIdleTimer ();
	}
	
	/// <summary>
	/// With a swipe of 100 on x and xSpeed 200, yaw grows by 100 × 200 × 0.002 = 40 degrees; a
	/// swipe up lowers the pitch.
	/// </summary>
	public void DragTwoFinger (Gesture gesture)
	{
		TwoFingerDrag = true;
		Vector2 swipe = gesture.swipeVector;
		float swipeX = swipe.x;
		float swipeY = swipe.y;
		
		xDeg += swipeX * xSpeed * 0.002f;
		yDeg -= swipeY * ySpeed * 0.002f;
	}

	public void DragOneFinger (Gesture gesture)
	{
		Vector2 swipe = gesture.swipeVector;
		// The swipe is turned into a world direction through the game camera and moves the target,
		// which the orbit then follows.
		target.Translate (GamePlayLogic.Instance.GameCamera.transform.TransformDirection (swipe) * 1.2f * Time.deltaTime);
	}

	public void DragTwoFingerStop (Gesture gesture)
	{
		TwoFingerDrag = false;
	}

	void On_TouchDown (Gesture gesture)
	{
	}

	public void On_TouchEnd (Gesture gesture)
	{
		LockMove = false;
	}

	public void PinchIn (Gesture gesture)
	{
		float increment = gesture.deltaPinch * 0.003f;
		// The step scales with the current distance: deltaPinch 50, zoomRate 40 and distance 5
		// give 0.15 × 0.02 × 40 × 5 = 0.6, so the distance becomes 5.6 before LateUpdate clamps it
		// to between minDistance and maxDistance.
		desiredDistance += increment * 0.02f * zoomRate * Mathf.Abs (desiredDistance);
	}
	
	public void PinchOut (Gesture gesture)
	{
		float increment = gesture.deltaPinch * 0.003f;
		desiredDistance -= increment * 0.02f * zoomRate * Mathf.Abs (desiredDistance);
	}

	void LateUpdate ()
	{
		if(FullLock){
			return;
		}

		if (LockMove) {
			return;
		}

		// The arrow keys set flags on press and clear them on release, so the target keeps moving
		// while a key is held.
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			MoveLef = true;
		}
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			MoveRight = true;
		
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			MoveForward = true;
		
		}
		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			MoveBack = true;
		
		}

		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			MoveLef = false;
		}
		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			MoveRight = false;
		
		}
		if (Input.GetKeyUp (KeyCode.UpArrow)) {
			MoveForward = false;
		
		}
		if (Input.GetKeyUp (KeyCode.DownArrow)) {
			MoveBack = false;
		
		}

		if (MoveLef) {
            // Steps are scaled by the fixed timestep rather than the frame time, so each frame
            // moves the same amount, 5 × 0.02 = 0.1 units with a 0.02 timestep, in the target's
            // local axes.
            target.Translate(Vector3.left * 5f * Time.fixedDeltaTime);

		}
		if (MoveRight)
			target.Translate(Vector3.right * 5f * Time.fixedDeltaTime);
		if (MoveForward)
			target.Translate(Vector3.forward * 5f * Time.fixedDeltaTime);
		if (MoveBack)
			target.Translate(-Vector3.forward * 5f * Time.fixedDeltaTime);

		if (Input.GetMouseButton (0))
		{
			// One unit of mouse axis turns the camera by 200 × 0.02 = 4 degrees at the default
			// speeds.
			xDeg += Input.GetAxis ("Mouse X") * xSpeed * 0.02f;
			yDeg -= Input.GetAxis ("Mouse Y") * ySpeed * 0.02f;
			
			////////OrbitAngle

			//Clamp the vertical axis for the orbit
			yDeg = ClampAngle (yDeg, yMinLimit, yMaxLimit);
			// set camera rotation 
			desiredRotation = Quaternion.Euler (yDeg, xDeg, 0);
			currentRotation = transform.rotation;
			
			// The camera covers 0.02 × 5 = 0.1 of the remaining turn each frame, which gives the
			// easing.
			rotation = Quaternion.Lerp (currentRotation, desiredRotation, 0.02f * zoomDampening);
			transform.rotation = rotation;
			ResetIdleTimer ();
			
		} else {
			// The idle timer advances by 0.02 per frame, not by real time, so with autoRotate 1
			// the automatic spin starts after 51 frames without the left button; autoRotate 0
			// turns the spin off.
			idleTimer += 0.02f;


			if (idleTimer > autoRotate && autoRotate > 0f) {
				// The spin ramps up slowly: the first step adds (0.02 + 0) × 0.005 = 0.0001, each
				// later step grows with idleSmooth, and the cap of 1 limits the spin to 200 ×
				// 0.001 = 0.2 degrees of yaw per frame.
				idleSmooth += (0.02f + idleSmooth) * 0.005f;
				idleSmooth = Mathf.Clamp (idleSmooth, 0f, 1f);

                xDeg += xSpeed * 0.001f * idleSmooth;
            }
            //Clamp the vertical axis for the orbit
            yDeg = ClampAngle (yDeg, yMinLimit, yMaxLimit);
			// set camera rotation 
			desiredRotation = Quaternion.Euler (yDeg, xDeg, 0);
			currentRotation = transform.rotation;
			
			// While idle, the ease factor is doubled to 0.2 per frame.
			rotation = Quaternion.Lerp (currentRotation, desiredRotation, 0.02f * zoomDampening * 2f);
			transform.rotation = rotation;
		}


		// affect the desired Zoom distance if we roll the scrollwheel
		desiredDistance -= Input.GetAxis ("Mouse ScrollWheel") * 0.02f * zoomRate * Mathf.Abs (desiredDistance);
		// Clamping after the scroll also bounds any change made by PinchIn or PinchOut since the
		// last frame.
		desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance);
		// For smoothing of the zoom, lerp distance
		currentDistance = Mathf.Lerp (currentDistance, desiredDistance, 0.02f * zoomDampening);
		
		// calculate position based on the new currentDistance 
		position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
		// The camera sits currentDistance back along its own forward direction from the target,
		// shifted by targetOffset.
		transform.position = position;
	}

	/// <summary>
	/// The angle is wrapped once by 360 and then clamped, so -370 becomes -10 and stays inside the
	/// default ±80 limits.
	/// </summary>
	static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
