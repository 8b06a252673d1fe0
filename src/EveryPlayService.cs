using UnityEngine;

/// <summary>
/// The game-recording service's holder. DatabaseController only keeps a reference to it (GetRecord).
/// </summary>
public class EveryPlayService : MonoBehaviour {
}
