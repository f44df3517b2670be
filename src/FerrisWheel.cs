using UnityEngine;

public class FerrisWheel : MonoBehaviour
{
    public Vector3 PreRotation;
    public Rigidbody RB;
    // Start is called before the first frame update
    void Start()
    {
        // Stores the raw quaternion x, y and z components, not Euler angles in degrees.
        PreRotation.x = transform.rotation.x;
        PreRotation.y = transform.rotation.y;
        PreRotation.z = transform.rotation.z;
    }

    // Update is called once per frame
    void Update()
    {
        PreRotation.x = transform.rotation.x;
        PreRotation.y = transform.rotation.y;
        PreRotation.z = transform.rotation.z;
    }
}
