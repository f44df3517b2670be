/*
 * Bobs the camera head while moving; PlayerController calls DoBob or ResetHead every frame, using
 * its own profile.
 */
using UnityEngine;

public class HeadBob : MonoBehaviour
{
    [Help("How high is the camera compared to the body", MessageType.Info)]
    public float cameraOffset ;
    float timer;
    PlayerProfile profile;
    // Start is called before the first frame update
    void Start()
    {
        profile = GetComponentInParent<PlayerController>().profile;
        timer = 0;
    }

    public void DoBob()
    {
        timer += profile.headBobSpeed * Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0;
        }
        // Height is parent y plus cameraOffset plus the curve value divided by headbobForce, so a
        // curve value of 0.5 with force 10 adds 0.05.
        transform.position = new Vector3(transform.position.x, transform.parent.position.y + cameraOffset + profile.headbobCurve.Evaluate(timer) / profile.headbobForce, transform.position.z);
    }

    public void ResetHead()
    {
        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.parent.position.y + cameraOffset, transform.position.z), 5 * Time.deltaTime);
        timer = 0;
    }
}
