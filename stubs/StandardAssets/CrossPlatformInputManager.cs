// Stand-in for Standard Assets' CrossPlatformInputManager: virtual axes read from the engine's Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name)
		{
			return Input.GetAxis(name);
		}
	}
}
