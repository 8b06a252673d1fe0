using System.Linq;
using GameSparks.Core;
using UnityEngine;
using Xunit;

// The island camera, the island's sounds and the small interface behaviours, in scene 1 as the program opens it.
public class CameraSoundUITests : EngineTest
{
	static void Tap(GameObject go)
	{
		Vector3 p = GamePlayLogic.Instance.GameCamera.WorldToScreenPoint(go.transform.position);
		EasyTouch.RaiseSimpleTap(new Vector2(p.x, p.y));
	}

	[Fact]
	public void DragAndZoomMoveTheCameraWithinItsLimits()
	{
		Program.Launch();
		SmoothCameraOrbit orbit = SmoothCameraOrbit.Instance;
		CameraLimits rig = CameraLimits.Instance;

		// A mouse drag tilts the orbit to its pitch limit, the wheel zooms it in to its nearest distance.
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse Y", -5);
		Input.SetAxis("Mouse ScrollWheel", 1);
		EngineHost.Run(3f);
		Assert.Equal(orbit.yMaxLimit, orbit.transform.eulerAngles.x, 2);
		Assert.Equal(orbit.minDistance, Vector3.Distance(orbit.transform.position, orbit.target.position), 2);
		Input.SetMouseButton(0, false);
		Input.SetAxis("Mouse ScrollWheel", 0);

		// A touch drag pans the rig sideways at its height, no further than MaxX; the zoom slider lifts it no higher than MaxY.
		float height = rig.transform.position.y;
		EasyTouch.RaiseDrag(new Vector2(400, 300), new Vector2(5000, 0));
		Assert.Equal(rig.MaxX, rig.transform.position.x, 3);
		Assert.Equal(height, rig.transform.position.y, 3);
		for (float v = 0.6f; v < 1.05f; v += 0.1f)
		{
			rig.ZoomSlider.value = v;
			EngineHost.Run(1.1f);
		}
		Assert.Equal(rig.MaxY, rig.transform.position.y, 3);
	}

	[Fact]
	public void CameraStillsUnderPopUp_IdleTourReturns_MountedLookTurnsTurret()
	{
		Program.Launch();
		SaveSystem save = DatabaseController.Instance.GetSaveSystem;
		save.TurretString.Add("0|TurretGun|Turret|0|0|4|1|4");
		save.SaveAll();
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		CameraLimits rig = CameraLimits.Instance;
		EngineHost.Run(1f); // the zoom slider's first change raises the camera

		// The keys move the rig, but not while a block's pop-up is open.
		Vector3 start = rig.transform.position;
		Tap(GameObject.Find("Raw Dirt 1"));
		Input.SetAxis("Horizontal", 1);
		EngineHost.Run(1f);
		Assert.True(GUILogics.Instance.GUIOpen);
		Assert.Equal(start, rig.transform.position);
		SceneKit.RunUntil(() => !GUILogics.Instance.GUIOpen, "the pop-up to close");
		EngineHost.Run(3f);
		Assert.Equal(rig.MaxX, rig.transform.position.x, 3);
		Input.SetAxis("Horizontal", 0);

		// Left alone for IdleTime seconds the camera tours; a press stops the tour and the rig comes back where it was.
		Vector3 before = rig.transform.position;
		EngineHost.Run(rig.IdleTime + 0.1f);
		Assert.True(rig.GetIdleCamAnim.isPlaying);
		Input.SetMouseButton(0, true);
		EngineHost.Frame();
		Input.SetMouseButton(0, false);
		EngineHost.Run(1f);
		Assert.False(rig.GetIdleCamAnim.isPlaying);
		Assert.True((rig.transform.position - before).magnitude < 0.01f);

		// Mounted on a turret in battle, a drag turns the turret's head: yaw by the mouse, pitch up to its limit.
		SceneKit.Click(GameObject.Find("Button_Battle"));
		Transform head = DatabaseController.Instance.GetSaveSystem.HoldTurret[0].transform.Find("Head");
		Tap(head.parent.gameObject);
		EngineHost.Run(0.6f);
		SceneKit.Click(Object.FindObjectOfType<MountSender>().gameObject);
		EngineHost.Run(2f);
		Assert.Equal(GUILogics._GameMode.InMountTurret, GUILogics.Instance.GameMode);
		float yaw = head.localEulerAngles.y;
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 2);
		for (int i = 0; i < 3; i++) EasyTouch.RaiseDrag(new Vector2(400, 300), new Vector2(10, 10));
		Assert.Equal((yaw + 45f) % 360f, head.localEulerAngles.y, 2);
		Assert.Equal(300f, head.localEulerAngles.x, 2);
	}

	[Fact]
	public void IslandSoundsLoadTheirClipsAndJoinTheAudioMaster()
	{
		Program.Launch();
		myAudioMaster master = myAudioMaster.Instance;
		Assert.Same(Resources.Load("Sounds/IslandTheme"), master.CurrentMusic.clip);
		Assert.True(master.CurrentMusic.isPlaying);
		Assert.Equal(new[] { "Click", "Wind" }, master.SoundFX.Select(s => s.clip.name));

		// Back on the island (as after a visit) the kept engine still serves the new sounds, and only one engine stays.
		Application.LoadLevel(1);
		EngineHost.Run(0.1f);
		Assert.Single(Object.FindObjectsOfType<Tellaren.ResourceEngine>());
		Assert.NotSame(master, myAudioMaster.Instance);
		Assert.True(myAudioMaster.Instance.CurrentMusic.isPlaying);
		Assert.Equal(2, myAudioMaster.Instance.SoundFX.Count(s => s.clip != null));
	}

	[Fact]
	public void InterfaceHelpersActOnTheirSceneObjects()
	{
		Program.Launch();
		// NguiStartActive (flag false) hid the account pop-up; PlatformSpecificObject kept the Android-only button.
		Assert.Null(GameObject.Find("Popup_SocialAccount"));
		Assert.NotNull(GameObject.Find("Button_GooglePlay"));

		// TutControl lights a key's hint while it is held; the finger's frames flip.
		TutControl tutorial = Object.FindObjectOfType<TutControl>();
		Input.SetKey(KeyCode.D, true);
		EngineHost.Frame();
		Assert.True(tutorial.ControlKey[2].gameObject.activeSelf);
		Input.SetKey(KeyCode.D, false);
		EngineHost.Frame();
		Assert.False(tutorial.ControlKey[2].gameObject.activeSelf);
		UISprite finger = tutorial.MouseMove.GetComponent<UISprite>();
		string frame = finger.spriteName;
		EngineHost.Run(0.1f);
		Assert.NotEqual(frame, finger.spriteName);

		// The achievements button opens its panel (SwapObject; ActiveWithFade stays, as the panel has a UIPanel) and
		// flashes the point light over itself (UILights), which dims out and goes back home (LightsAI).
		GameObject button = GameObject.Find("Button_Achievements");
		Light light = Object.FindObjectOfType<UILights>().UIPoint;
		SceneKit.Click(button);
		Assert.NotNull(GameObject.Find("Panel_Achievement").GetComponent<ActiveWithFade>());
		Assert.Same(button.transform, light.transform.parent);
		Assert.True(light.intensity > 0);
		EngineHost.Run(0.5f);
		Assert.False(light.gameObject.activeSelf);
		Assert.Same(Object.FindObjectOfType<UILights>().transform, light.transform.parent);

		// The loading overlay (GUIBlockerContainer) shows its content while the server is away and hides it when back.
		GameObject cover = GUILogics.Instance.GUIBlocker.transform.GetChild(0).gameObject;
		Assert.False(cover.activeSelf);
		Assert.StartsWith("Pro Tip #", GUILogics.Instance.GUIBlocker.GetComponent<GUIBlockerContainer>().TipText.text);
		GSServer.Reachable = false;
		EngineHost.Run(1.5f);
		Assert.True(cover.activeSelf);
		GSServer.Reachable = true;
		EngineHost.Run(1.5f);
		Assert.False(cover.activeSelf);

		// A heart shown played the heal effect (HeartRender); the first monster hit hides one and plays the damage effect.
		HeartRender heart = Object.FindObjectOfType<CastleScript>().MeshRend[10].GetComponent<HeartRender>();
		Assert.True(heart.Heal.isPlaying);
		Assert.False(heart.Damage.gameObject.activeSelf);
		SceneKit.Click(GameObject.Find("Button_Battle"));
		SceneKit.RunUntil(() => !heart.gameObject.activeSelf, "a monster's hit on the castle");
		Assert.True(heart.Damage.gameObject.activeSelf && heart.Damage.isPlaying);
	}
}
