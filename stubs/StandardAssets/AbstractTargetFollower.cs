// Stand-in for Standard Assets' Cameras namespace, which src/ only imports: its base camera follower, following nothing here.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public abstract class AbstractTargetFollower : MonoBehaviour
	{
	}
}
