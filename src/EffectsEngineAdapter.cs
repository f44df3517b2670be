/*
 * Drives FMOD event parameters on one emitter to fade in music stems and apply timed random
 * effects. Awake keeps a single instance, and Start launches a staggered boot coroutine that
 * raises each stem's flag. Update then ramps each flagged stem's level through a curve until it
 * reaches the player's preference volume. A self-restarting coroutine picks one of five effect
 * parameters every 30 to 34 seconds, and TriggerEffect sets the shared random-effect fields that
 * Update then animates.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EffectsEngineAdapter : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later duplicates destroy their own game object in Awake.
    /// </summary>
    private static EffectsEngineAdapter _instance;
    public static EffectsEngineAdapter Instance { get { return _instance; } }

    public EffectsCurves VolumeCurve;
    public EffectsCurves SynthBassCurve;

    // Variables for Curve Params
    #region
    public const string ReverbParamID = "Reverb_FX"; 
    public const string DelayParamID = "Delay_FX";
    public const string PitchParamID = "Pitch_FX";
    public const string TremoloParamID = "Tremolo_FX";
    public const string FlangerParamID = "Flanger_FX";
    #endregion

    public const string BassVolumeParamID = "BassVolume";
    public const string FxVolumeParamID = "FxVolume";
    public const string HatVolumeParamID = "HatVolume";
    public const string KickVolumeParamID = "KickVolume";
    public const string PercVolumeParamID = "PercVolume";
    public const string SnareVolumeParamID = "SnareVolume";
    public const string SynthVolumeParamID = "SynthVolume";

    // Variables for Curve Bool
    #region
    public float BassV;
    public float FxV;
    public float HatV;
    public float KickV;
    public float PercV;
    public float SnareV;
    public float SynthV;

    /// <summary>
    /// Each flag starts a stem's ramp and clears itself once the ramp reaches VolumeClamp.
    /// </summary>
    public bool BassB;
    public bool FxB;
    public bool HatB;
    public bool KickB;
    public bool PercB;
    public bool SnareB;
    public bool SynthB;

    public float WaitTime;
    public float SynthBassIntroTime;
    #endregion

    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        } else
        {
            _instance = this;
        }
    }

    public StudioEventEmitter EffectsEngineEmitter;

    public float Volume;
    /// <summary>
    /// Reads the preference volume from the scene's PreferencesManager on every access, which
    /// Update does up to seven times a frame.
    /// </summary>
    public float VolumeClamp 
    {
        get
        {
            return Object.FindObjectOfType<PreferencesManager>().volume;
        }
    }


    public bool VolumeBool;

    public bool RandomEffectBool;
    public string RandomEffectString;
    public float RandomEffectFloat;
    public AnimationCurve RandomEffectCurve;
    private int RandomTimeScale;
    public List<EffectsCurves> CurveList = new List<EffectsCurves>();

    #region
    /// <summary>
    /// Raises the stem flags in the order hat, fx, kick, snare, bass with synth, then perc, each
    /// WaitTime apart; with WaitTime 2, perc starts 10 seconds after hat, after five waits.
    /// </summary>
    private IEnumerator BootUpTheMusic()
    {
        HatB = true;
        yield return new WaitForSeconds(WaitTime);
        FxB = true;
        yield return new WaitForSeconds(WaitTime);
        KickB = true;
        yield return new WaitForSeconds(WaitTime);
        SnareB = true;
        yield return new WaitForSeconds(WaitTime);
        BassB = true;
        SynthB = true;
        yield return new WaitForSeconds(WaitTime);
        PercB = true;
    }
    #endregion

    private void Start()
    {
        VolumeBool = true;

        StartCoroutine(TriggerWaitForRandomEffect());
        StartCoroutine(BootUpTheMusic());
        
        // Sent once at startup from the current preference volume.
        EffectsEngineEmitter.SetParameter("PickupVolume", VolumeClamp);

        // Destroyed in the scene named !Menu, which also stops the two coroutines just started on
        // it.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "!Menu")
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Editor test hook that always animates the pitch parameter with a random curve.
    /// </summary>
    [ContextMenu("Do the random")]

    public void TriggerEffect()
    {
        RandomEffectFloat = 0;
        RandomEffectString = PitchParamID;
        // Integer Range excludes the upper bound, so the time scale is 10 or 11 and a ramp to 1
        // takes 10 or 11 seconds.
        RandomTimeScale = UnityEngine.Random.Range(10, 12);
        RandomEffectCurve = CurveList[UnityEngine.Random.Range(0, CurveList.Count - 1)].EffectCurve;
        RandomEffectBool = true;
    }

    /// <summary>
    /// Resets the random-effect ramp to zero and aims it at the given parameter; Update then
    /// advances it while RandomEffectBool is true.
    /// </summary>
    public void TriggerEffect(string EffectID)
    {
        RandomEffectFloat = 0;
        RandomEffectString = EffectID;
        RandomTimeScale = UnityEngine.Random.Range(10, 12);
        RandomEffectCurve = CurveList[UnityEngine.Random.Range(0, CurveList.Count - 1)].EffectCurve;
        RandomEffectBool = true;
    }

    public int RandCall;
    /// <summary>
    /// Waits 30 to 34 whole seconds (integer Range), fires the effect chosen by RandCall 0 to 4,
    /// then starts a fresh copy of itself, so effects repeat for the object's lifetime.
    /// </summary>
    IEnumerator TriggerWaitForRandomEffect()
    {
        float randomWaitTime = UnityEngine.Random.Range(30, 35);
        RandCall = UnityEngine.Random.Range(0, 5);
        yield return new WaitForSeconds(randomWaitTime);
        if (RandCall == 0)
        {
            TriggerEffect(ReverbParamID);
        }
        if (RandCall == 1)
        {
            TriggerEffect(DelayParamID);
        }
        if (RandCall == 2)
        {
            TriggerEffect(PitchParamID);
        }
        if (RandCall == 3)
        {
            TriggerEffect(TremoloParamID);
        }
        if (RandCall == 4)
        {
            TriggerEffect(FlangerParamID);
        }
        StartCoroutine(TriggerWaitForRandomEffect());
    }

    private void Update()
    {
        if (HatB)
        {
            // Dividing by 6 makes the ramp climb one unit per six seconds; with VolumeClamp 0.5
            // the hat stops after about three seconds.
            HatV += Time.deltaTime / 6;
            EffectsEngineEmitter.SetParameter(HatVolumeParamID, VolumeCurve.EffectCurve.Evaluate(HatV));

            if (HatV >= VolumeClamp)
            {
                HatB = false;
            }
        }

        if (FxB)
        {
            FxV += Time.deltaTime / 6;
            EffectsEngineEmitter.SetParameter(FxVolumeParamID, VolumeCurve.EffectCurve.Evaluate(FxV));

            if (FxV >= VolumeClamp)
            {
                FxB = false;
            }
        }

        if (PercB)
        {
            PercV += Time.deltaTime / 6;
            EffectsEngineEmitter.SetParameter(PercVolumeParamID, VolumeCurve.EffectCurve.Evaluate(PercV));

            if (PercV >= VolumeClamp)
            {
                PercB = false;
            }
        }

        if (KickB)
        {
            KickV += Time.deltaTime / 6;
            EffectsEngineEmitter.SetParameter(KickVolumeParamID, VolumeCurve.EffectCurve.Evaluate(KickV));

            if (KickV >= VolumeClamp)
            {
                KickB = false;
            }
        }

        if (SnareB)
        {
            SnareV += Time.deltaTime / 6;
            EffectsEngineEmitter.SetParameter(SnareVolumeParamID, VolumeCurve.EffectCurve.Evaluate(SnareV));

            if (SnareV >= VolumeClamp)
            {
                SnareB = false;
            }
        }

        if (BassB)
        {
            // Bass and synth climb more slowly, one unit per 15 and 30 seconds, and read
            // SynthBassCurve instead of VolumeCurve.
            BassV += Time.deltaTime / 15;
            EffectsEngineEmitter.SetParameter(BassVolumeParamID, SynthBassCurve.EffectCurve.Evaluate(BassV));

            if (BassV >= VolumeClamp)
            {
                BassB = false;
            }
        }

        if (SynthB)
        {
            SynthV += Time.deltaTime / 30;
            EffectsEngineEmitter.SetParameter(SynthVolumeParamID, SynthBassCurve.EffectCurve.Evaluate(SynthV));

            if (SynthV >= VolumeClamp)
            {
                SynthB = false;
            }
        }

        if (RandomEffectBool)
        {
            // With time scale 10 the curve is sampled from 0 toward 1 over ten seconds; this ramp
            // ends at Volume, not VolumeClamp.
            RandomEffectFloat += Time.deltaTime / RandomTimeScale;
            EffectsEngineEmitter.SetParameter(RandomEffectString, RandomEffectCurve.Evaluate(RandomEffectFloat));

            if (RandomEffectFloat >= Volume)
            {
                RandomEffectBool = false;
            }
        }
    }
}
