/*
 * Crossfades post-processing profiles: any of seven instrument-change events loads the next listed
 * profile into CrossfadePPV, and Update shifts weight from MainPPV to it until the main weight
 * reaches zero, then moves that profile into MainPPV.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using System.Collections.Generic;
public class PostProcessCrossfade : MonoBehaviour {
    public List<PostProcessProfile> postProcessProfiles = new List<PostProcessProfile>();
    public float WeightLimit;
    public int profilestartref;
    public PostProcessVolume MainPPV;
    public PostProcessVolume CrossfadePPV;
    public bool Changing;
    void Start()
    {
        Events.ChangeBass.AddListener(AssignCrossfade);
        Events.ChangeFx.AddListener(AssignCrossfade);
        Events.ChangeHats.AddListener(AssignCrossfade);
        Events.ChangeKicks.AddListener(AssignCrossfade);
        Events.ChangePerc.AddListener(AssignCrossfade);
        Events.ChangeSnare.AddListener(AssignCrossfade);
        Events.ChangeSynth.AddListener(AssignCrossfade);
    }
    void AssignCrossfade()
    {
        Changing = true;
        CrossfadePPV.profile = postProcessProfiles[profilestartref];
        // Cycles through the list, wrapping to 0 after the last entry.
        profilestartref ++;
        if(profilestartref >= postProcessProfiles.Count)
        {
            profilestartref = 0;
        }
    }
    void Update () {
        if(Changing == true)
        {
            if(MainPPV.weight <= 0)
            {
                MainPPV.profile = CrossfadePPV.profile;
                MainPPV.weight = WeightLimit;
                CrossfadePPV.weight = 0;
                Changing = false;
            }
            // Half a weight unit per second, so a main weight of 1 fades out in about 2 seconds.
            MainPPV.weight -= Time.deltaTime/2;
            CrossfadePPV.weight += Time.deltaTime/2;
        }
	}
}
