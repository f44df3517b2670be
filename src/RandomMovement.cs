/*
 * Moves a rigidbody creature on random timers and pushes it away from the player. In BigHop mode a
 * looping coroutine gives it a random impulse every 5 to 9 seconds, and a player entering the
 * detection sphere shoves it away at once. In OnlySlide mode a coroutine switches MoveIt on so
 * Update pushes it each frame, and the player starts a timed flee instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class RandomMovement : MonoBehaviour
{
    SphereCollider PlayerDetector;
    public float PlayerDetectionRadius;
    public CanYouHop HopMuch;
    public enum CanYouHop
    {
        BigHop,
        OnlySlide
    }

    Rigidbody RB;
    /// <summary>
    /// Used by the slide push in Update; these have zero y, so the push runs along positive x only.
    /// </summary>
    Vector2 dir1 = new Vector2(1,0);
    Vector2 dir2 = new Vector2(2,0);
    Vector2 dir3 = new Vector2(3,0);
    Vector2 dir4 = new Vector2(4,0);
    int randomDir;
    float randomLeapStrength;
    public int maxpow = 4;
    public int minpow = 1;
    bool MoveIt;
    bool Flee;
    Vector3 FleeDir;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            Vector3 Diff = other.gameObject.transform.position - transform.position;
            // minpow and maxpow are ints, so Random.Range excludes maxpow: with 1 and 4 the
            // strength is 1, 2 or 3.
            randomLeapStrength = Random.Range(minpow, maxpow);
            if(HopMuch == CanYouHop.BigHop)
            {
                // Diff is not normalized, so the shove away grows with the player's distance.
                RB.AddForce(Diff * -randomLeapStrength);
            }
            else 
            {
                FleeDir = Diff.normalized;
                StartCoroutine(FleeFromThePlayer());
            }
        }
    }
    IEnumerator FleeFromThePlayer()
    {
        randomLeapStrength = Random.Range(minpow, maxpow);
        int randomWaitTime = Random.Range(5,10);
        Flee = true;
        // Flee lasts a third of a 5 to 9 second draw, about 1.7 to 3 seconds.
        yield return new WaitForSeconds(randomWaitTime/3f);
        Flee = false;
    }
    void Start()
    {
        RB = GetComponent<Rigidbody>();
        if(HopMuch == CanYouHop.BigHop)
        {
            StartCoroutine(MoveNowRandomlyPleaseChooseADirectionThatYouWouldLikeToLeapIn());
        }
        else
        {
            StartCoroutine(MoveNowRandomlyPleaseChooseADirectionThatYouWouldLikeToSlideIn());
        }
        PlayerDetector = gameObject.AddComponent<SphereCollider>();
        PlayerDetector.isTrigger = true;
        PlayerDetector.radius = PlayerDetectionRadius;
    }
    IEnumerator MoveNowRandomlyPleaseChooseADirectionThatYouWouldLikeToSlideIn()
    {
        int randomWaitTime = Random.Range(5,10);
        // Values 0 and 1 both choose dir1, so dir1 is twice as likely as each of the others.
        randomDir = Random.Range(0,5);
        randomLeapStrength = Random.Range(minpow, maxpow);
        yield return new WaitForSeconds(randomWaitTime);
        MoveIt = true;
        // MoveIt stays on for 2 to 3.6 seconds. Then the coroutine starts a fresh copy of itself,
        // so the cycle repeats for as long as the object runs.
        yield return new WaitForSeconds(randomWaitTime/2.5f);
        MoveIt = false;
        StartCoroutine(MoveNowRandomlyPleaseChooseADirectionThatYouWouldLikeToSlideIn());
    }
    IEnumerator MoveNowRandomlyPleaseChooseADirectionThatYouWouldLikeToLeapIn()
    {
        int randomWaitTime = Random.Range(5,10);
        randomDir = Random.Range(0,5);
        randomLeapStrength = Random.Range(minpow, maxpow);
        // These locals hide the fields and add a y of 3, so leaps push upward as well as along x.
        Vector2 dir1 = new Vector2(1,3);
        Vector2 dir2 = new Vector2(2,3);
        Vector2 dir3 = new Vector2(3,3);
        Vector2 dir4 = new Vector2(4,3);
        yield return new WaitForSeconds(randomWaitTime);
        if(randomDir <= 1)
        {
            RB.AddForce(dir1 * randomLeapStrength, ForceMode.Impulse);
        }
        else if(randomDir <= 2)
        {
            RB.AddForce(dir2 * randomLeapStrength, ForceMode.Impulse);
        }
        else if(randomDir <= 3)
        {
            RB.AddForce(dir3 * randomLeapStrength, ForceMode.Impulse);
        }
        else if(randomDir <= 4)
        {
            RB.AddForce(dir4 * randomLeapStrength, ForceMode.Impulse);
        }
        StartCoroutine(MoveNowRandomlyPleaseChooseADirectionThatYouWouldLikeToLeapIn());
    }
    void Update()
    {
        if(MoveIt == true)
        {
            if(randomDir <= 1)
            {
                RB.AddForce(dir1 * randomLeapStrength);
            }
            else if(randomDir <= 2)
            {
                RB.AddForce(dir2 * randomLeapStrength);
            }
            else if(randomDir <= 3)
            {
                RB.AddForce(dir3 * randomLeapStrength);
            }
            else if(randomDir <= 4)
            {
                RB.AddForce(dir4 * randomLeapStrength);
            }
        }
    
        if(Flee == true)
        {
            RB.AddForce(FleeDir * -randomLeapStrength);
        }
    }
}
