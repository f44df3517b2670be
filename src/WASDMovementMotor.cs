/*
 * Moves a Rigidbody player by writing its horizontal velocity directly, choosing run, slide,
 * crouch or walk speed from the profile. Update refreshes grounded state each frame with a sphere
 * cast and counts frames since ground, which Jump uses for a grace window. Ground state also swaps
 * the collider's physics material between the profile's normal and jump materials.
 */
using UnityEngine;

[RequireComponent(typeof(CapsuleCollider))]
[DefaultExecutionOrder(-10)]
public class WASDMovementMotor : MonoBehaviour
{
    PlayerProfile profile;

    public GameObject head;

    [Header("Sliding Stuff")]
    [Help("Maximum slide time", MessageType.Info)]
    public float slideTimerMax = 2.5f;
    public float skinWidth = 0.5f;

    [Header("Jump Stuff")]
    CapsuleCollider capCollider;
    [SerializeField] bool isGrounded;
    bool canJump;
    bool isSliding;
    float slideTimer;

    [Header("Fine Tune Stuff")]
    int framesSinceGrounded;

    Rigidbody rb;
    WASDHeadBob headBob;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        capCollider = GetComponent<CapsuleCollider>();
        headBob = head.GetComponent<WASDHeadBob>();
        profile = GetComponent<WASDPlayerController>() ? GetComponent<WASDPlayerController>().profile : GetComponent<PlayerController>().profile;
    }

    private void Update()
    {
        if (CheckGrounded())
        {
            framesSinceGrounded = 0;
        } else
        {
            framesSinceGrounded++;
        }
    }

    public void Move(Vector3 moveDir, bool running, bool slide, bool doHeadBob, bool crouch)
    {
        // A slide can only start while the timer is under slideTimerMax; once the timer passes the
        // max, sliding ends and the timer resets, so a held key starts a new slide on the next
        // call.
        if (slide)
        {
            if (slideTimer < slideTimerMax)
            {
                isSliding = true;
            }
        }

        if (slideTimer > slideTimerMax)
        {
            isSliding = false;
            slideTimer = 0;
        }

        // With maintainMomentum and no input, the existing velocity is left untouched and the
        // slide timer does not advance.
        if (moveDir == Vector3.zero)
        {
            if (profile.maintainMomentum)
            {
                return;
            }
        }

        Vector3 tarVel = rb.velocity;
        tarVel.y = 0;

        Vector3 velocityChange;
        // Priority is run, then slide, then crouch, then walk; moveDir is unit length, so
        // walkSpeed 5 gives a horizontal speed of 5.
        if (running)
        {
            tarVel = moveDir * profile.runSpeed;
        }
        else if (isSliding)
        {
            slideTimer += Time.deltaTime;
            tarVel = moveDir * profile.slideSpeed;
        }
        else if (crouch)
        {
            tarVel = moveDir * profile.crouchSpeed;
        }
        else
        {
            tarVel = moveDir * profile.walkSpeed;
        }

        tarVel.y = rb.velocity.y;
        // Adding tarVel minus the current velocity sets velocity to tarVel, keeping gravity's
        // vertical component.
        velocityChange = tarVel - rb.velocity;
        rb.velocity += velocityChange;
    }

    public void Jump()
    {
        if (framesSinceGrounded <= profile.jumpGraceFrames && !isSliding && canJump)
        {
            ChangePhysicsMaterial(profile.jumpPhyMat);
            // Vertical speed is replaced by jumpForce, not added to.
            rb.velocity = new Vector3(rb.velocity.x, profile.jumpForce, rb.velocity.z);
        }
    }

    bool CheckGrounded()
    {
        // Casts from the centre down to the bottom hemisphere's centre plus groundCheckDistance:
        // height 2 and radius 0.5 give 0.5 plus that margin.
        if (Physics.SphereCast(transform.position, capCollider.radius - skinWidth, Vector3.down, out RaycastHit hit, GetComponent<CapsuleCollider>().height / 2 - GetComponent<CapsuleCollider>().radius + profile.groundCheckDistance, profile.groundLayers, QueryTriggerInteraction.Ignore))
        {
            Debug.DrawRay(hit.point, hit.normal, Color.red);
            // With downward gravity, flat ground gives a dot of -1 and a wall gives 0, so ground
            // counts only below maxSlopeDot.
            if (Vector3.Dot(hit.normal, Physics.gravity.normalized) < profile.maxSlopeDot)
            {
                if (!isGrounded)
                {
                    ChangePhysicsMaterial(profile.normalPhyMat);
                }
                isGrounded = true;
                canJump = true;
            }
            else
            {
                ChangePhysicsMaterial(profile.normalPhyMat);
                isGrounded = false;
                canJump = false;
            }
        }
        else
        {
            if (isGrounded)
            {
                ChangePhysicsMaterial(profile.jumpPhyMat);
                isGrounded = false;
                canJump = false;
            }
        }

        return isGrounded;
    }

    void ChangePhysicsMaterial(PhysicMaterial mat)
    {
        gameObject.GetComponent<Collider>().material = mat;
    }
}
