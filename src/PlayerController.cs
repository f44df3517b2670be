/*
 * Reads first-person input each frame and drives the player. Look, run, jump, slide, crouch and
 * head bob are resolved in a fixed order, then WASDMovementMotor.Move receives the direction and
 * every state flag. Sliding and crouching both go through ChangeHeight, which resizes the capsule,
 * shifts the body and tweens the head with LeanTween. A crouch is left only when an upward raycast
 * finds room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(WASDMovementMotor))]
public class PlayerController : MonoBehaviour {

    public PlayerProfile profile;
    [Tooltip("The players camera to be able to access the looking scripts")]
    public Camera playerCamera;

    public Vector3 slideCameraOffset;
    public float slideHeight;

    public Vector3 crouchCameraOffset;
    public float crouchHeight;

    public GameObject head;

    [Space]
    [Help("LeanTween stuff for crouching/sliding", MessageType.Info)]
    public GameObject _head;
    [HideInInspector]
    public Vector3 newPos;

    public LeanTweenType tweenType;

    public float maxTweenTime;
    [Tooltip("The distance to use the max tween time")]
    public float maxTweenDistance;

    [Space]
    Vector3 originalCameraPos;
    WASDMovementMotor movementMotor;
    WASDMouseLook mouseLook;
    HeadBob headBob;
    Rigidbody rb;
    Vector3 moveHorizontal, moveVertical;
    Vector3 moveDir;

    bool running = false;
    bool sliding = false;
    bool crouching = false;
    bool doHeadBob = false;
    bool safeToUnCrouch = false;

    CapsuleCollider capsuleCollider;
    float capsuleHeight;

    LTDescr prevCrouchTween;

    void Start() {
        movementMotor = GetComponent<WASDMovementMotor>();
        mouseLook = playerCamera.GetComponent<WASDMouseLook>();
        headBob = head.GetComponent<HeadBob>();
        originalCameraPos = playerCamera.transform.localPosition;
        capsuleCollider = GetComponent<CapsuleCollider>();
        capsuleHeight = capsuleCollider.height;
        rb = GetComponent<Rigidbody>();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.F2))
            SceneManager.LoadScene(0);

        if (Input.GetKeyDown(KeyCode.Escape)) {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
         

        mouseLook.Look(profile);

        moveHorizontal = transform.forward * Input.GetAxisRaw("Vertical");
        moveVertical = transform.right * Input.GetAxisRaw("Horizontal");

        // Normalizing keeps diagonal input at length 1 instead of about 1.41; no input stays the
        // zero vector, which CheckRun and CheckHeadBob test for.
        moveDir = (moveHorizontal + moveVertical).normalized;

        // CheckSlide reads the crouch state left from the previous frame, since CheckCrouch runs
        // after it.
        CheckRun();
        CheckJump();
        CheckSlide();
        CheckCrouch();
        CheckHeadBob();
        if (doHeadBob)
            headBob.DoBob();
        else
            headBob.ResetHead();

        movementMotor.Move(moveDir, running, sliding, doHeadBob, crouching);
    }


    void CheckRun() {
        // In toggle mode running flips on each key press and is cleared whenever there is no
        // movement input.
        if (profile.toggleRun) {
            if (moveDir == Vector3.zero)
                running = false;
            else if (Input.GetKeyDown(profile.runKey))
                running = !running;
        }
        else {
            running = Input.GetKey(profile.runKey);

        }
    }

    void CheckJump() {
        if (profile.allowJump && Input.GetKeyDown(profile.jumpKey) && movementMotor != null)
            movementMotor.Jump();
    }

    void CheckSlide() {
        // While not crouching, every frame asks for either the slide height or the original
        // height; ChangeHeight returns at once when the collider is already that height.
        if (Input.GetKey(profile.slideKey) && (!profile.onlySlideWhenRunning || running) && !crouching) {
            sliding = true;
            ChangeHeight(slideCameraOffset, slideHeight);
        }
        else if (!crouching) {
            sliding = false;
            ChangeHeight(originalCameraPos, capsuleHeight);
        }
    }

    void CheckCrouch() {
        if (Input.GetKey(profile.crouchKey)) {
            if (!running && !crouching) {
                crouching = true;
                ChangeHeight(crouchCameraOffset, crouchHeight);

                return;
            }
        }
        else if (crouching) {
            safeToUnCrouch = false;
            RaycastHit hit;
            // Stands up only with headroom: a ceiling hit farther away than the standing height
            // plus 0.1, or no hit within 4 units. Otherwise crouching stays true and the check
            // repeats next frame.
            if (Physics.Raycast(transform.position, Vector3.up, out hit, 4f)) {
                if (hit.distance > capsuleHeight + .1f) {
                    safeToUnCrouch = true;
                    Debug.Log("Un-crouching");
                }
                else {
                    safeToUnCrouch = false;
                    Debug.Log("Cant un-crouch");
                }


            }
            else
                safeToUnCrouch = true;

            if (safeToUnCrouch) {
                crouching = false;
                ChangeHeight(originalCameraPos, capsuleHeight);
            }
        }
    }

    void CheckHeadBob() {
        doHeadBob = moveDir != Vector3.zero && rb.velocity.magnitude > profile.minVelToDoHeadBob && profile.useHeadBob;
    }

    void ChangeHeight(Vector3 camHeight, float colliderHeight) {
        if (colliderHeight == capsuleCollider.height)
            return;

        // Half the height change: going from 2 to 1 gives yDelta -0.5, and the body moves down
        // 0.5.
        float yDelta = colliderHeight - capsuleCollider.height;

        yDelta /= 2;

        Vector3 cameraDelta = camHeight - originalCameraPos;
        cameraDelta /= 2;





        newPos = cameraDelta;
        // The head's world position is saved and restored so moving the body does not carry the
        // head with it; the tween moves it instead.
        Vector3 pos = _head.transform.position;

        transform.position = new Vector3(transform.position.x, transform.position.y + yDelta, transform.position.z);
        _head.transform.position = pos;
        capsuleCollider.height = colliderHeight;
        // Fixed speed of maxTweenDistance/maxTweenTime: with 1 unit in 0.5 s, a 0.4 move takes 0.2
        // s.
        float timeCalc = Mathf.Abs(cameraDelta.y) / (maxTweenDistance / maxTweenTime);
        // Cancelling the running tween keeps an old crouch or slide tween from fighting the new
        // one over the head's local Y.
        if (prevCrouchTween != null)
            LeanTween.cancel(prevCrouchTween.id);


        prevCrouchTween = LeanTween.moveLocalY(_head.gameObject, cameraDelta.y, timeCalc).setEase(tweenType);


    }
}
