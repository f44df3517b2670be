/*
 * Keeps one variation number for each of seven music tracks and writes each to the FMOD music
 * emitter as the parameter named after that track. Start subscribes each Random method to its
 * matching static Change event, so raising an event moves that track to another variation and sets
 * the parameter at once. ProcAll moves all seven tracks, then writes them all through
 * UpdateAllParams, which can also rewrite the current numbers on its own.
 */
using FMODUnity;
using UnityEngine;

public class SoundEngineAdapter : MonoBehaviour
{
    public const string HatsParamID = "Hats";
    public const string KickParamID = "Kick";
    public const string SnareParamID = "Snare";
    public const string SynthParamID = "Synth";
    public const string BassParamID = "Bass";
    public const string FxParamID = "Fx";
    public const string PercParamID = "Perc";

    public StudioEventEmitter MusicEmitter;
    public int Variations = 4;

    /// <summary>
    /// These start at 0, and Play's status line prints them.
    /// </summary>
    public int hats, kick, snare, synth, bass, fx, perc;

    private void Start()
    {
        Events.ChangeHats.AddListener(RandomHats);
        Events.ChangeKicks.AddListener(RandomKick);
        Events.ChangeSnare.AddListener(RandomSnare);
        Events.ChangeSynth.AddListener(RandomSynth);
        Events.ChangeBass.AddListener(RandomBass);
        Events.ChangeFx.AddListener(RandomFx);
        Events.ChangePerc.AddListener(RandomPerc);
    }

    // Another variation than the one playing
    private int NewVariation(int current)
    {
        // For a current value in [0, Variations), adding a step of 1 to Variations - 1 and
        // wrapping never lands back on current. With 4 variations and current 2, a step of 1, 2 or
        // 3 gives 3, 0 or 1. With Variations at 1, Range(1, 1) gives 1 and the result is always 0.
        return (current + Random.Range(1, Variations)) % Variations;
    }

    public void RandomHats()
    {
        hats = NewVariation(hats);
        MusicEmitter.SetParameter(HatsParamID, hats);
    }

    public void RandomKick()
    {
        kick = NewVariation(kick);
        MusicEmitter.SetParameter(KickParamID, kick);
    }

    public void RandomSnare()
    {
        snare = NewVariation(snare);
        MusicEmitter.SetParameter(SnareParamID, snare);
    }

    public void RandomSynth()
    {
        synth = NewVariation(synth);
        MusicEmitter.SetParameter(SynthParamID, synth);
    }

    public void RandomBass()
    {
        bass = NewVariation(bass);
        MusicEmitter.SetParameter(BassParamID, bass);
    }

    public void RandomFx()
    {
        fx = NewVariation(fx);
        MusicEmitter.SetParameter(FxParamID, fx);
    }

    public void RandomPerc()
    {
        perc = NewVariation(perc);
        MusicEmitter.SetParameter(PercParamID, perc);
    }

    public void ProcAll()
    {
        hats = NewVariation(hats);
        kick = NewVariation(kick);
        snare = NewVariation(snare);
        synth = NewVariation(synth);
        bass = NewVariation(bass);
        fx = NewVariation(fx);
        perc = NewVariation(perc);
        UpdateAllParams();
    }

    public void UpdateAllParams()
    {
        MusicEmitter.SetParameter(HatsParamID, hats);
        MusicEmitter.SetParameter(KickParamID, kick);
        MusicEmitter.SetParameter(SnareParamID, snare);
        MusicEmitter.SetParameter(SynthParamID, synth);
        MusicEmitter.SetParameter(BassParamID, bass);
        MusicEmitter.SetParameter(FxParamID, fx);
        MusicEmitter.SetParameter(PercParamID, perc);
    }
}
