/*
 * Tracks contact with Ground-tagged colliders: TouchingGround fires on enter and on every stay
 * callback, NotTouchingGround on exit.
 */
using UnityEngine;

public class TouchingTheGround : MonoBehaviour
{
    public bool Touching;
    void OnCollisionEnter(Collision other) {
        if (!other.gameObject.CompareTag("Ground")) return;
        Events.TouchingGround.Invoke();
        Touching = true;
        print(Touching);
    }

    /// <summary>
    /// Leaving one Ground collider while touching another sets Touching false until the next stay
    /// callback.
    /// </summary>
    void OnCollisionExit(Collision other) {
        if (other.gameObject.CompareTag("Ground")){
            Events.NotTouchingGround.Invoke();
            Touching = false;
            print(Touching);
        }
    }

    void OnCollisionStay(Collision other) {
        if (!other.gameObject.CompareTag("Ground")) return;
        Events.TouchingGround.Invoke();
        Touching = true;
        print(Touching);
    }
}
