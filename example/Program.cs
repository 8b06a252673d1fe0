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
		EngineHost.LoadScene(0);
		EngineHost.Run(1f);
	}
}
