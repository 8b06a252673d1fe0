/*
 * A serializable UnityEvent that passes a GameObject, and two delegate types that each take one
 * GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Tellaren
{
    [Serializable]
    public class PoolEvent : UnityEvent<GameObject>
    {
    }

    public delegate void OnPoolPop(GameObject gameobject);

    public delegate void OnPoolPushBack(GameObject gameobject);
}
