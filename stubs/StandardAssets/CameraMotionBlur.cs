// Stand-in for Standard Assets' CameraMotionBlur image effect: a camera component switched on and off; there is no renderer to blur.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class CameraMotionBlur : MonoBehaviour
	{
	}
}
