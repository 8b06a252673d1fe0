using UnityEngine;

// Scene 0: what the launch scene holds for DatabaseController.
public static class LaunchScene
{
	public static void Build()
	{
	}
}
