/*
 * Fires the animator's "Golem" trigger when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class PullMyPortalTrigger : MonoBehaviour
{
    public Animator Anim;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            Anim.SetTrigger("Golem");
        }
    }
}
