/*
 * Moves the game camera over the map using keyboard axes, a zoom slider and touch drags or swipes,
 * and keeps x and z within MinX..MaxX and MinZ..MaxZ. Update polls input every frame, but skips it
 * while the window is unfocused, a GUI is open or a turret is mounted. After IdleTime seconds with
 * no keyboard input, it stores the current pose and plays an idle camera path. The next keyboard
 * movement stops the path and tweens back to that pose with motion blur on. A static Instance
 * gives other classes access.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using PathologicalGames;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class CameraLimits : MonoBehaviour {

	public static CameraLimits Instance;

	public CPEMouseLook GetMouseLook;
	public CameraPathAnimator GetIdleCamAnim, GetLossCamAnim;
	public UISlider ZoomSlider;

	public float MinX;
	public float MaxX;
	public float MinY;
	public float MaxY;
	public float MinZ;
	public float MaxZ;
	public bool FromTurret, TurretMounted;

	private Transform cam;
	public Transform CamCamera;
	private Vector3 DefaultCamPos = new Vector3(53,20,0);
	private Vector3 CachePosition;
	private Vector3 CacheRotation;
	public float speed;
	public float ZoomRate;
	/// <summary>
	/// Counts down while keyboard input is idle. CacheIdleTime keeps the starting value so
	/// StopIdlePath can reset it.
	/// </summary>
	public float IdleTime = 15;
	private float CacheIdleTime;
	
	private bool isIdle;
	private Vector3 LastPos;
	private Vector3 LastRot;
	public CameraMotionBlur GetMotionBlur;
	
	/// <summary>
	/// The target height for the wheel and slider tweens, kept within MinY..MaxY.
	/// </summary>
	private float RiseFall;
	private float LeftRight;
	private float ForwardBack;
	private float HorizontalFloat;
	private float VerticalFloat;
	private float MouseWheel;

	/// <summary>
	/// LockIdle pauses the idle countdown. LockCommand blocks touch movement and pinches, and the
	/// lock methods set the mouse look along with it.
	/// </summary>
	public bool LockIdle;
	public bool LockCommand;
	
	void Awake(){
		Instance = this;
		GetMotionBlur = GetComponent<CameraMotionBlur>();
		CacheIdleTime = IdleTime;
	}
	// Use this for initialization
	void Start () {
		cam = transform;
	}
	
	void MouseKeyboard(){
		if(DatabaseController.Instance != null){
			if(DatabaseController.Instance.GetSaveSystem.isFocus == false){
				return;
			}
		}
		
		if(GUILogics.Instance != null){
			if(GUILogics.Instance.GUIOpen){
				return;
			}
			
		}

		if (TurretMounted) {
			return;
		}
		
		if(!LockIdle){
			IdleTime -= Time.deltaTime;
		}
		
		VerticalFloat = Input.GetAxis("Vertical");
		HorizontalFloat = Input.GetAxis("Horizontal");
		
		RiseFall += MouseWheel * ZoomRate;
		RiseFall = Mathf.Clamp(RiseFall, MinY,MaxY);
		
		if(HorizontalFloat!= 0 || VerticalFloat != 0 || MouseWheel != 0){
			StopIdlePath();
			if(MouseWheel != 0){
				cam.DOLocalMoveY(RiseFall,1);
			}
			
			// Height is read before translating and restored afterwards. Translate moves along the
			// camera's own tilted axes, so restoring y keeps movement across the ground.
			float TempRise = cam.position.y;
			
			if(HorizontalFloat != 0f){
				cam.Translate(Vector3.right * HorizontalFloat* speed * Time.deltaTime);
				LeftRight = Mathf.Clamp (cam.position.x, MinX,MaxX);
				ForwardBack = Mathf.Clamp (cam.position.z, MinZ, MaxZ);
				cam.position = new Vector3(LeftRight,TempRise,ForwardBack);
			}
			
			if(VerticalFloat != 0f){
				cam.Translate(Vector3.forward * VerticalFloat * speed * Time.deltaTime);
				LeftRight = Mathf.Clamp (cam.position.x, MinX,MaxX);
				ForwardBack = Mathf.Clamp (cam.position.z, MinZ, MaxZ);
				cam.position = new Vector3(LeftRight,TempRise,ForwardBack);
				
			}
			

		}
		
		// The path starts only once per idle spell, because isIdle stays true until EnumStop
		// finishes.
		if(!isIdle){
			if(IdleTime <= 0){
				PlayIdlePath();
			}
		}
	}
	
	private bool OverrideHorizontal,OverrideVertical;
	// Update is called once per frame
	void Update () {
		MouseKeyboard();
	}

	/// <summary>
	/// Moves by ten times the slider value, up when the value is at least 0.5 and down otherwise,
	/// then clamps. For example, at height 15 a value of 0.7 targets 22 and a value of 0.3 targets
	/// 12.
	/// </summary>
	public void ZoomCalc(){
		float TempRise;
		if(ZoomSlider.value >= 0.5f){
			TempRise = cam.position.y + (ZoomSlider.value * 10);
			RiseFall = Mathf.Clamp(TempRise, MinY,MaxY);
		}else{
			TempRise = cam.position.y - (ZoomSlider.value * 10);
			RiseFall = Mathf.Clamp(TempRise, MinY,MaxY);
		}
		
		cam.DOMoveY(RiseFall,1);
	}
	
	/// <summary>
	/// Touch handlers are attached only while the camera is enabled, and OnDestroy detaches them
	/// again.
	/// </summary>
	void OnEnable(){
		RegisteredTouchEvent();
	}
	
	void OnDisable(){
		UnRegisteredTouchEvent();
	}
	
	public void UnRegisteredTouchEvent(){
		EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(On_Swipe);
		EasyTouch.On_Drag -= new EasyTouch.DragHandler(On_Drag);
	}
	
	public void RegisteredTouchEvent(){
		EasyTouch.On_Swipe += new EasyTouch.SwipeHandler(On_Swipe);
		EasyTouch.On_Drag += new EasyTouch.DragHandler(On_Drag);
	}
	
	/// <summary>
	/// The pinches jump to fixed heights of 20 and 10 over two seconds, without the MinY..MaxY
	/// clamp.
	/// </summary>
	void On_PinchIN(Gesture gesture){
		if(!LockCommand){
			transform.DOMoveY(20,2);
		}
	}
	
	void On_PinchOut(Gesture gesture){
		if(!LockCommand){
			transform.DOMoveY(10,2);
		}
	}
	
	void On_Drag(Gesture gesture){
		On_Swipe(gesture);
	}
	
	/// <summary>
	/// Drags also arrive here. Each axis is applied and clamped in turn with height held, scaled by
	/// speed and frame time. Touch movement does not stop the idle path.
	/// </summary>
	void On_Swipe(Gesture gesture){
		
		if(LockCommand){
			return;
		}

		float CacheMouseWheelRise;
		
		CacheMouseWheelRise = cam.position.y;
		
		cam.Translate(Vector3.right * gesture.deltaPosition.x * speed * Time.deltaTime);
		LeftRight = Mathf.Clamp (cam.position.x, MinX,MaxX);
		ForwardBack = Mathf.Clamp (cam.position.z, MinZ, MaxZ);
		cam.position = new Vector3(LeftRight,CacheMouseWheelRise,ForwardBack);
		
		cam.Translate(Vector3.forward * gesture.deltaPosition.y * speed * Time.deltaTime);
		LeftRight = Mathf.Clamp (cam.position.x, MinX,MaxX);
		ForwardBack = Mathf.Clamp (cam.position.z, MinZ, MaxZ);
		cam.position = new Vector3(LeftRight,CacheMouseWheelRise,ForwardBack);
		
	}

	/// <summary>
	/// Stores the local position and rotation that EnumStop tweens back to.
	/// </summary>
	void PlayIdlePath(){
		isIdle = true;
		LastPos = this.transform.localPosition;
		LastRot = this.transform.eulerAngles;
		GetIdleCamAnim.Play();
	}

	/// <summary>
	/// Always resets the countdown, but the return tween runs only while the path is playing.
	/// </summary>
	public void StopIdlePath(){
		IdleTime = CacheIdleTime;

		if(GetIdleCamAnim.isPlaying){
			GetIdleCamAnim.Stop();
			GetMotionBlur.enabled = true;
			StartCoroutine(EnumStop());
		}
	}

	public void SetCommandLock(){
		LockCommand = true;
		GetMouseLook.SetLook = true;
	}

	public void SetCommandUnlock(){
		LockCommand = false;
		GetMouseLook.SetLook = false;
	}
	
	private	IEnumerator SmoothTransition(float Value, float StepTime){
		for (int i = 0; i < 10; i ++){
			if(Value > 0){
				Value += 0.1f;
			}else{
				Value -= 0.1f;
			}
			yield return new WaitForSeconds(StepTime);
		}
	}

	/// <summary>
	/// Blur stays on for the half-second return. Then isIdle is cleared so idling can start again.
	/// </summary>
	private IEnumerator EnumStop(){
		PoolManager.Pools["ProjectileAudio"].Spawn("MotionBlur",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
		this.transform.DOLocalMove(LastPos,0.5f);
		this.transform.DORotate(LastRot,0.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		isIdle = false;
		GetMotionBlur.enabled = false;
	}
	
	/// <summary>
	/// Wraps by one turn before clamping, so -400 becomes -40.
	/// </summary>
	static float ClampAngle (float angle , float min , float max){
		if(angle < -360)
			angle += 360;
		if(angle > 360 )
			angle -= 360;
		return Mathf.Clamp (angle , min , max);
	}

	/// <summary>
	/// Clears the singleton and detaches the EasyTouch handlers.
	/// </summary>
	void OnDestroy(){
		Instance = null;
		EasyTouch.On_Swipe -= new EasyTouch.SwipeHandler(On_Swipe);
		EasyTouch.On_Drag -= new EasyTouch.DragHandler(On_Drag);
		Destroy(this);
	}

	void OnApplicationQuit(){
		Instance = null;
		Destroy(this);
	}

}
