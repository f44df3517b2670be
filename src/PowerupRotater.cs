/*
 * Spins the object every frame by one random per-object amount, the same on all three axes.
 */
using UnityEngine;

public class PowerupRotater : MonoBehaviour {
    float X,Y,Z;
    void Start()
    {
        float randomSpeed = Random.Range(-0.35f,0.55f);
        X = randomSpeed * 1.9f;
        Y = randomSpeed * 1.9f;
        Z = randomSpeed * 1.9f;
    }
    void Update () {
        transform.Rotate(X,Y,Z, Space.Self);
	}
}
