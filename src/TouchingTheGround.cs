using UnityEngine;

public class TouchingTheGround : MonoBehaviour
{
    public bool Touching;
    void OnCollisionEnter(Collision other) {
        Events.TouchingGround.Invoke();
        Touching = true;
        print(Touching);
    }

    void OnCollisionExit(Collision other) {
        if (other.gameObject.CompareTag("Ground")){
            Events.NotTouchingGround.Invoke();
            Touching = false;
            print(Touching);
        }
    }

    void OnCollisionStay(Collision other) {
        Events.NotTouchingGround.Invoke();
        Touching = true;
        print(Touching);
    }
}
