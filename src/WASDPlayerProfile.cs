/*
 * Holds tunable walk, look, run, crouch, slide, jump and head bob settings in an asset created
 * from the Assets menu; the run, crouch and slide speeds are derived rather than stored.
 */
using UnityEngine;

[CreateAssetMenu]
public class WASDPlayerProfile : ScriptableObject
{
    [Header("Default Options")]
    public float walkSpeed;
    /// <summary>
    /// A dot-product limit: where flat ground scores -1 against gravity's direction, values nearer
    /// -1 allow only gentler slopes.
    /// </summary>
    public float maxSlopeDot;
    public LayerMask groundLayers;
    public bool maintainMomentum;
    public PhysicMaterial normalPhyMat;


    [Header("Looking Options")]
    public float xSensitivity;
    public float ySensitivity;
    public Vector2 lookClampInDegrees;
    public bool invertAxis;
    public bool smoothLook;
    public float smoothTime;
    
    [Header("Run Options")]
    public bool allowRun;
    public bool toggleRun;
    public KeyCode runKey;
    public float runModifier;
    /// <summary>
    /// Derived from walkSpeed, so walkSpeed 4 with runModifier 1.5 gives 6.
    /// </summary>
    public float runSpeed { get { return walkSpeed * runModifier; } }

    [Header("Crouch Options")]
    public bool allowCrouch;
    public bool toggleCrouch;
    public KeyCode crouchKey;
    public float crouchModifier;
    public float crouchSpeed { get { return walkSpeed * crouchModifier; } }
    public LeanTweenType crouchTweenType;

    [Header("Slide Options")]
    public bool allowSlide;
    public bool onlySlideWhenRunning;
    public KeyCode slideKey;
    public float slideModifier;
    public float slideSpeed { get { return walkSpeed * slideModifier; } }
    public PhysicMaterial slidePhyMat;
    public LeanTweenType slideTweenType;


    [Header("Jump Options")]
    public bool allowJump;
    public KeyCode jumpKey;
    public float jumpForce;
    public float groundCheckDistance;
    public PhysicMaterial jumpPhyMat;
    /// <summary>
    /// Frames after leaving ground that still accept a jump under a grace check like
    /// WASDMovementMotor's.
    /// </summary>
    public int jumpGraceFrames;

    [Header("Head Bob Options")]
    public bool useHeadBob;
    public AnimationCurve headbobCurve;
    public float minVelToDoHeadBob;
    [Help("Lower = more noticeable", MessageType.Info)] 
    public float headbobForce;
    public float headBobSpeed;
}
