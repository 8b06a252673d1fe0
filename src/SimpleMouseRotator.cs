using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Rotates only while the left mouse button is held. Each frame the rotation is rebuilt as the
/// original rotation times the smoothed offset.
/// </summary>
public class SimpleMouseRotator : MonoBehaviour
{
    // A mouselook behaviour with constraints. Does not allow camera to do a full 360 loop.
    public Vector2 rotationRange = new Vector3( 70, 70 );
    public float rotationSpeed = 10;
    public float dampingTime = 0.2f;
    public bool autoZeroVerticalOnMobile = true;
    public bool autoZeroHorizontalOnMobile = false;
    public bool relative = true;

    private Vector3 m_TargetAngles;
    private Vector3 m_FollowAngles;
    private Vector3 m_FollowVelocity;
    private Quaternion m_OriginalRotation;
    private bool SetLook;

    private void Start()
    {
        m_OriginalRotation = transform.localRotation;
    }


    private void Update()
    {
        SetLook = Input.GetMouseButton(0);
        if(!SetLook)
        return;

        transform.localRotation = m_OriginalRotation;            
        // SendMessage requires a receiver by default, so this object needs a StopIdlePath method
        // or Unity logs an error.
        gameObject.SendMessage("StopIdlePath");
        
        // we make initial calculations from the original local rotation
        // read input from mouse or mobile controls
        float inputH, inputV;
        if (relative)
        {
            inputH = CrossPlatformInputManager.GetAxis("Mouse X");  
            inputV = CrossPlatformInputManager.GetAxis("Mouse Y");

            // wrap values to avoid springing quickly the wrong way from positive to negative
            if (m_TargetAngles.y > 180) { m_TargetAngles.y -= 360; m_FollowAngles.y -= 360; }
            if (m_TargetAngles.x > 180) { m_TargetAngles.x -= 360; m_FollowAngles.x -= 360; }
            if (m_TargetAngles.y < -180) { m_TargetAngles.y += 360; m_FollowAngles.y += 360; }
            if (m_TargetAngles.x < -180) { m_TargetAngles.x += 360; m_FollowAngles.x += 360; }

            // with mouse input, we have direct control with no springback required.
            m_TargetAngles.y += inputH*rotationSpeed;
            m_TargetAngles.x += inputV*rotationSpeed;

            // clamp values to allowed range
            m_TargetAngles.y = Mathf.Clamp(m_TargetAngles.y, -rotationRange.y*0.5f, rotationRange.y*0.5f);
            m_TargetAngles.x = Mathf.Clamp(m_TargetAngles.x, -rotationRange.x*0.5f, rotationRange.x*0.5f);
        }
        else
        {
            inputH = Input.mousePosition.x;
            inputV = Input.mousePosition.y;

            // set values according to the view rect
            m_TargetAngles.y = Mathf.Lerp(-rotationRange.y * 0.5f, rotationRange.y * 0.5f, inputH / Screen.width);
            m_TargetAngles.x = Mathf.Lerp(-rotationRange.x * 0.5f, rotationRange.x * 0.5f, inputV / Screen.height);
        }
            

        // smoothly interpolate current values to target angles
        m_FollowAngles = Vector3.SmoothDamp(m_FollowAngles, m_TargetAngles, ref m_FollowVelocity, dampingTime);

        // update the actual gameobject's rotation
        transform.localRotation = m_OriginalRotation*Quaternion.Euler(-m_FollowAngles.x, m_FollowAngles.y, 0);
    }
}
