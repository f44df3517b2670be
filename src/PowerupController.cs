/*
 * Runs a pickup that stands for one randomly chosen instrument. When the Player touches it, it
 * fires that instrument's change event, plays an FMOD one-shot and hides itself. A coroutine
 * brings it back after WaitTimeTillRespawn with a new random instrument and face sprite, then
 * Update scales it up from zero along ScaleCurve. The box collider stays off while hidden, so it
 * cannot be collected twice.
 */
using UnityEngine;
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
public class PowerupController : MonoBehaviour {
    public Sprite HatS;
    public Sprite KickS;
    public Sprite SnareS;
    public Sprite SynthS;
    public Sprite BassS;
    public Sprite FxS;
    public Sprite PercS;
    [EventRef]
    public string PowerupEventName;
    public List<SpriteRenderer> PowerupFaces = new List<SpriteRenderer>();
    public List<GameObject> MyChildren = new List<GameObject>();
    /// <summary>
    /// Seconds the pickup stays hidden before it respawns.
    /// </summary>
    public float WaitTimeTillRespawn = 8;
    private BoxCollider BC;
    public GameObject RespawnParticle;
    private bool ScaleUp;
    private float TimeRef;
    private Vector3 StartScale = new Vector3(0,0,0);
    public Vector3 EndScale = new Vector3(1,1,1);
    private float TimeScale = 0.3f;
    public AnimationCurve ScaleCurve;

    public void Start () {
        RespawnParticle.SetActive(false);
        BC = GetComponent<BoxCollider>();
        // Every direct child is recorded so the pickup can hide and show them all together.
        foreach (Transform child in transform)
        {
            MyChildren.Add(child.gameObject);
        }
        ChangeFaces();
    }
    public enum InstrumentSet
    {
        Hats, 
        Kicks,
        Snares,
        Synths,
        Bass,
        Fx,
        Perc
    }
    public InstrumentSet MyInstrument;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            ChangeMySet();
            print("Changed");
            // new Vector3() is the zero vector, so the sound plays at the world origin.
            RuntimeManager.PlayOneShot(PowerupEventName, new Vector3());
            RestartThePowerup();
        }
    }
    void RestartThePowerup()
    {
        foreach (GameObject child in MyChildren)
        {
            child.SetActive(false);
        }
        BC.enabled = false;
        RespawnParticle.SetActive(false); 
        StartCoroutine(RestartTimer());
    }
    IEnumerator RestartTimer()
    {
        // Respawn order: after the wait the particle shows and a new face is picked, and the
        // pickup shrinks to zero. Children reappear 0.1 s later, and 0.3 s after that scaling
        // starts and the collider is enabled again.
        yield return new WaitForSeconds(WaitTimeTillRespawn);
        RespawnParticle.SetActive(true);
        ChangeFaces();
        transform.localScale = new Vector3(0,0,0);
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject child in MyChildren)
        {
            child.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        ScaleUp = true;
        BC.enabled = true;
    }
    void ChangeFaces()
    {
        // Integer Random.Range excludes its upper bound, so 0 to 6 each pick one of the seven
        // instruments with equal chance.
        int random = Random.Range(0,7);
        if(random == 0)
            {
                MyInstrument = InstrumentSet.Hats;
            }
            else if(random == 1)
            {
                MyInstrument = InstrumentSet.Kicks;
            }
            else if(random == 2)
            {
                MyInstrument = InstrumentSet.Snares;
            }
            else if(random == 3)
            {
                MyInstrument = InstrumentSet.Synths;
            }
            else if(random == 4)
            {
                MyInstrument = InstrumentSet.Bass;
            }
            else if(random == 5)
            {
                MyInstrument = InstrumentSet.Fx;
            }
            else if(random == 6)
            {
                MyInstrument = InstrumentSet.Perc;
            }
        // Every face gets the same sprite for the chosen instrument.
        foreach(SpriteRenderer renderer in PowerupFaces)
        {
            if(MyInstrument == InstrumentSet.Bass)
            {
                renderer.sprite = BassS;
            }
            else if(MyInstrument == InstrumentSet.Hats)
            {
                renderer.sprite = HatS;
            }
            else if(MyInstrument == InstrumentSet.Kicks)
            {
                renderer.sprite = KickS;
            }
            else if(MyInstrument == InstrumentSet.Snares)
            {
                renderer.sprite = SnareS;
            }
            else if(MyInstrument == InstrumentSet.Synths)
            {
                renderer.sprite = SynthS;
            }
            else if(MyInstrument == InstrumentSet.Perc)
            {
                renderer.sprite = PercS;
            }
            else if(MyInstrument == InstrumentSet.Fx)
            {
                renderer.sprite = FxS;
            }
        }
    }
    /// <summary>
    /// Each branch invokes one shared event; PostProcessCrossfade listens to all seven, so any
    /// collected pickup also starts a post-process crossfade.
    /// </summary>
    public void ChangeMySet()
    {
        if(MyInstrument == InstrumentSet.Bass)
        {
            Events.ChangeBass.Invoke();
        }
        else if(MyInstrument == InstrumentSet.Hats)
        {
            Events.ChangeHats.Invoke();
        }
        else if(MyInstrument == InstrumentSet.Kicks)
        {
            Events.ChangeKicks.Invoke();
        }
        else if(MyInstrument == InstrumentSet.Snares)
        {
            Events.ChangeSnare.Invoke();
        }
        else if(MyInstrument == InstrumentSet.Synths)
        {
            Events.ChangeSynth.Invoke();
        }
        else if(MyInstrument == InstrumentSet.Perc)
        {
            Events.ChangePerc.Invoke();
        }
        else if(MyInstrument == InstrumentSet.Fx)
        {
            Events.ChangeFx.Invoke();
        }
    }
    void Update () {
        if(ScaleUp)
        {
            // TimeRef grows 0.3 per second, so the scale-up takes about 3.3 seconds; the curve
            // maps progress to a blend between zero and EndScale, and TimeRef resets for the next
            // respawn.
            transform.localScale = Vector3.Lerp(StartScale, EndScale, ScaleCurve.Evaluate(TimeRef));
            TimeRef += Time.deltaTime * TimeScale;
            if(TimeRef >= 1)
            {
                TimeRef = 0;
                ScaleUp = false;
            }
        }
	}
}
