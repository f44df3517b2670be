/*
 * Switches a post-processing volume between a list of profiles in response to the scroll wheel or
 * the Z and X keys, wrapping around at both ends. Start needs currProfile to be a valid index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class ScrollThroughShaders : MonoBehaviour
{
    public PostProcessVolume PPV;
    public List<PostProcessProfile> profiles = new List<PostProcessProfile>();

    public int currProfile = 0;
     void Start()
    {
        PPV.profile = profiles[currProfile];
    }

    void UpIt()
    {
        // Wraps forward: with 3 profiles, index 2 goes to 0.
        if(currProfile < profiles.Count-1)
        {
            currProfile++;
        }
        else
        {
            currProfile = 0;
        }
        PPV.profile = profiles[currProfile];
    }
    void DownIt()
    {
        if(currProfile > 0)
        {
            currProfile--;
        }
        else
        {
            // Wraps backward: with 3 profiles, index 0 goes to 2.
            currProfile = profiles.Count-1;
        }

        PPV.profile = profiles[currProfile];
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolling up or X steps back and scrolling down or Z steps forward; the else if lets
        // only one step happen per frame.
        if(Input.GetAxis("Mouse ScrollWheel") > 0f || Input.GetKeyDown(KeyCode.X))
        {
            DownIt();
        }
        else if(Input.GetAxis("Mouse ScrollWheel") < 0f || Input.GetKeyDown(KeyCode.Z))
        {
            UpIt();
        }
    }
}
