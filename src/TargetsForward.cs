/*
 * Holds one public EnemiesAI reference that can be set from the Inspector.
 */
using UnityEngine;

using Pathfinding;

public class TargetsForward : MonoBehaviour
{
    public EnemiesAI GetAI;
}
