using UnityEngine;

// Scene 1, the player's island, and scene 2, a friend's island: what they and their prefabs hold for the scripts.
public static class IslandScene
{
	public static void Build()
	{
	}

	public static void BuildVisit()
	{
	}
}
