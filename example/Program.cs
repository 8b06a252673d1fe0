using UnityEngine;

// The engine's part: registers the scenes, loads scene 0 and runs frames.
public static class Program
{
	public static void Main(string[] args)
	{
		EngineHost.LoadScene(0);
		EngineHost.Run(1f);
	}
}
