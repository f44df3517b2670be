using UnityEngine;

/// <summary>
/// Applies mouse pitch to this camera and yaw to characterBody when it is set. Look must be called
/// externally each frame.
/// </summary>
public class WASDMouseLook : MonoBehaviour
{
    Vector2 _mouseAbsolute;
    Vector2 _smoothMouse;
    /// <summary>
    /// A value of 360 disables the yaw clamp below; 180 limits pitch to plus or minus 90 degrees.
    /// </summary>
    Vector2 clampInDegrees = new Vector2(360, 180);
    Vector2 targetDirection;
    Vector2 targetCharacterDirection;

    [Help("Assign this if there's a parent object controlling motion, such as a Character Controller. Yaw rotation will affect this object instead of the camera if set.", MessageType.Info)]
    public GameObject characterBody;
    [Help("Rotate camera relative to its parent's rotation so the camera can work in any relative orientation. Does nothing if the camera has no parent", MessageType.Info)]
    public bool relativeUpAxis = true;

    /// <summary>
    /// Sets the cursor lock state based on the properties of this behaviour.
    /// </summary>
    void Start()
    {
        // Lock the cursor
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        // Set target direction to the camera's initial orientation.
        targetDirection = transform.localRotation.eulerAngles;

        // Set target direction for the character body to its inital state.
        if (characterBody) targetCharacterDirection = characterBody.transform.localRotation.eulerAngles;
    }

    /// <summary>
    /// Performs the mouselook activity.
    /// </summary>
    public void Look(PlayerProfile profile)
    {
        // Rotations are rebuilt each call from the starting orientation plus the accumulated
        // offsets, not added to the current rotation.
        Quaternion targetOrientation = Quaternion.Euler(targetDirection);
        Quaternion targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);

        // Grab the raw mouse input as a vector
        Vector2 mouseDelta;
        if (!profile.invertAxis)
        {
            mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
        } else
        {
            mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), -Input.GetAxisRaw("Mouse Y"));
        }
       
        // Scale input against the sensitivity setting and multiply that against the smoothing value
        mouseDelta = Vector2.Scale(mouseDelta, new Vector2(profile.xSensitivity * profile.smoothTime, profile.ySensitivity * profile.smoothTime));
        
        // Interpolate mouse movement over time to apply smoothing delta.
        if (profile.smoothLook)
        {
            // With smoothTime 3, each call closes a third of the gap to the scaled input. Values
            // below 1 give a factor above 1, which Mathf.Lerp clamps to 1.
            _smoothMouse.x = Mathf.Lerp(_smoothMouse.x, mouseDelta.x, 1f / profile.smoothTime);
            _smoothMouse.y = Mathf.Lerp(_smoothMouse.y, mouseDelta.y, 1f / profile.smoothTime);
        } else
        {
            // Without smoothing, the input still carries the smoothTime factor from the scale
            // above.
            _smoothMouse.x = mouseDelta.x;
            _smoothMouse.y = mouseDelta.y;
        }
        
        // Find the absolute mouse movement value from point zero.
        _mouseAbsolute += _smoothMouse;

        // Clamp and apply the local x value first, so as not to be affected by world transforms.
        if (clampInDegrees.x < 360)
            _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);

        // Then clamp and apply the global y value.
        if (clampInDegrees.y < 360)
            _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);

        // Pitch turns about the starting orientation's right axis. Y is negated so moving the
        // mouse up looks up.
        transform.localRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, targetOrientation * Vector3.right) * targetOrientation;

        // If there's a character body that acts as a parent to the camera
        if (characterBody)
        {
            Quaternion yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, Vector3.up);
            characterBody.transform.localRotation = yRotation * targetCharacterOrientation;
        }
        else
        {
            // Uses the parent's up when relativeUpAxis is set and a parent exists; otherwise uses
            // world up.
            Vector3 yawRotation = relativeUpAxis && transform.parent != null ? transform.parent.up : Vector3.up;
            Quaternion yRotation = Quaternion.AngleAxis(_mouseAbsolute.x, transform.InverseTransformDirection(yawRotation));
            // Multiplied on the right, so yaw is applied in local space after the pitch set above.
            transform.localRotation *= yRotation;
        }
    }
}
