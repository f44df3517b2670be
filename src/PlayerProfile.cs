using UnityEngine;

/// <summary>
/// A shared asset. PreferencesManager writes fov into it at runtime.
/// </summary>
[CreateAssetMenu]
public class PlayerProfile : ScriptableObject {


    [Header("Default Options")]
    //Star
    public float walkSpeed;
    public float maxSlopeDot;
    public LayerMask groundLayers;
    public bool maintainMomentum;
        
    public PhysicMaterial normalPhyMat;
    //End
    [Header("Looking Options")]
    //Start
    public float xSensitivity;
    public float ySensitivity;
    public Vector2 lookClampInDegrees;

    public bool invertAxis;
    public bool smoothLook;
    public float smoothTime;
    //End

    public float fov;

    [Header("Run Options")]
    //Start
    public bool allowRun;
    /// <summary>
    /// When toggled, running switches off as soon as movement input stops.
    /// </summary>
    public bool toggleRun;
    //Add the key in script this is just default
    public KeyCode runKey;
    public float runModifier;
    //End

    [Header("Crouch Options")]
    //Start
    public bool allowCrouch;
    public bool toggleCrouch;
    //Add the key in script this is just default
    public KeyCode crouchKey;
    public float crouchModifier;
    public LeanTweenType crouchTweenType;
    //End

    [Header("Slide Options")]
    //Start
    public bool allowSlide;
    public bool onlySlideWhenRunning;
    //Add the key in script this is just default
    public KeyCode slideKey;
    public float slideModifier;
    public PhysicMaterial slidePhyMat;
    public LeanTweenType slideTweenType;
    //End

    [Header("Jump Options")]
    //Start
    public bool allowJump;
    //Add the key in script this is just default
    public KeyCode jumpKey;
    public float jumpForce;
    public float groundCheckDistance;
    public PhysicMaterial jumpPhyMat;
    public int jumpGraceFrames;

    [Header("Head Bob Options")]
    public bool useHeadBob;
    //Dont know how to change this but used to evaluate the height/camera position and  //add to the final height
    public AnimationCurve headbobCurve;
    /// <summary>
    /// Compared against the Rigidbody speed before head bob runs.
    /// </summary>
    public float minVelToDoHeadBob;
    [Help("Lower = more noticeable", MessageType.Info)]
    public float headbobForce;
    /// <summary>
    /// Curve cycles per second. For example, 2 gives one bob every 0.5 s.
    /// </summary>
    public float headBobSpeed;
    //End


    //Star
    public float runSpeed {
        // Derived from walkSpeed. For example, walk 5 with runModifier 1.5 gives 7.5.
        get {
            return walkSpeed * runModifier;
        }
    }

    public float slideSpeed {
        get {
            return walkSpeed * slideModifier;
        }
    }

    public float crouchSpeed {
        get {
            return walkSpeed * crouchModifier;
        }
    }



    [Header("DMT Specifics")]
    //Start
    public int freeLookMouseButton;
    public int moveMouseButton;
    public float smoothSpeed;
    //End


}
