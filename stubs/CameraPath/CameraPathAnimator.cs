// Stand-in for Camera Path's CameraPathAnimator: Play and Stop switch the camera's path animation, which is not drawn here.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
	bool m_Playing;

	public bool isPlaying { get { return m_Playing; } }

	public void Play()
	{
		m_Playing = true;
	}

	public void Stop()
	{
		m_Playing = false;
	}
}
