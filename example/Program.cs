using UnityEngine;

// The engine's part: registers the scenes, loads scene 0 and runs frames.
public static class Program
{
	public static void RegisterScenes()
	{
		EngineHost.RegisterScene(0, LaunchScene.Build);
		EngineHost.RegisterScene(1, IslandScene.Build);
		EngineHost.RegisterScene(2, IslandScene.BuildVisit);
	}

	public static void Main(string[] args)
	{
		RegisterScenes();
		Launch();
		EngineHost.Run(20f);
		EngineHost.Quit();
	}

	/// <summary>Scene 0 as the player goes through it: signs in (a new device account the first time; later the kept
	/// PlayerPrefs sign in by themselves), presses Launch and waits for scene 1. signIn names the sign-in button pressed when asked.</summary>
	public static void Launch(string signIn = "Button_Device")
	{
		EngineHost.LoadScene(0);
		EngineHost.Frame(); // DatabaseController's Start hides the Launch button
		SceneKit.RunUntil(() => GameObject.Find("SocialButton") != null || GameObject.Find("LaunchButton") != null, "the sign-in buttons or the Launch button");
		if (GameObject.Find("SocialButton") != null) SceneKit.Click(GameObject.Find(signIn));
		SceneKit.RunUntil(() => GameObject.Find("LaunchButton") != null, "the Launch button");
		SceneKit.Click(GameObject.Find("LaunchButton"));
		SceneKit.RunUntil(() => DatabaseController.FullyLoaded && Application.loadedLevel == 1, "scene 1");
	}
}
