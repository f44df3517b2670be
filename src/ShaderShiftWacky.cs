/*
 * When any of seven music-change events fires, this ramps a shader parameter on five materials up
 * to 1. At the same time it raises the weight of a global post-processing volume more slowly,
 * capped at PPVLimit. Start zeroes the parameter, and a coroutine zeroes the weight shortly
 * afterwards. ShaderRef is never reset, so after the first ramp each later event runs the ramp for
 * only one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class ShaderShiftWacky : MonoBehaviour
{
    public Material LandShader;
    public Material ForestShader;
    public Material ForestShader1;
    public Material ForestShader2;
    public Material ForestShader3;
    public PostProcessVolume GlobalPPV;
    public bool ShiftItRealGood = false;
    public float TimeScale;
    public float ShaderRef;
    public float PPVLimit;
    // Start is called before the first frame update
    void Start()
    {

        LandShader.SetFloat("Vector1_626088B9", 0.0f);
        ForestShader.SetFloat("Vector1_8F01E1AB", 0.0f);
        ForestShader1.SetFloat("Vector1_8F01E1AB", 0.0f);
        ForestShader2.SetFloat("Vector1_8F01E1AB", 0.0f);
        ForestShader3.SetFloat("Vector1_8F01E1AB", 0.0f);
        Events.ChangeBass.AddListener(ShiftIt);
        Events.ChangeFx.AddListener(ShiftIt);
        Events.ChangeHats.AddListener(ShiftIt);
        Events.ChangeKicks.AddListener(ShiftIt);
        Events.ChangePerc.AddListener(ShiftIt);
        Events.ChangeSnare.AddListener(ShiftIt);
        Events.ChangeSynth.AddListener(ShiftIt);

        StartCoroutine(WeightBugfix());
    }
    void ShiftIt()
    {
        ShiftItRealGood = true;
    }

    /// <summary>
    /// Waits 0.1 seconds before setting the weight to 0, instead of setting it directly in Start.
    /// </summary>
    IEnumerator WeightBugfix()
    {
        yield return new WaitForSeconds(0.1f);
        GlobalPPV.weight = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(ShiftItRealGood == true)
        {
           
            ShaderRef = ShaderRef + Time.deltaTime*TimeScale;
            // The weight rises at TimeScale/2.2 per second; with TimeScale 1 the shader ramp lasts
            // 1 second while the weight gains about 0.45.
            GlobalPPV.weight= GlobalPPV.weight + Time.deltaTime*TimeScale/2.2f;

            LandShader.SetFloat("Vector1_626088B9", ShaderRef);
            ForestShader.SetFloat("Vector1_8F01E1AB", ShaderRef);
            ForestShader1.SetFloat("Vector1_8F01E1AB", ShaderRef);
            ForestShader2.SetFloat("Vector1_8F01E1AB", ShaderRef);
            ForestShader3.SetFloat("Vector1_8F01E1AB", ShaderRef);

            // The clamp comes after the SetFloat calls, so on the last frame the materials can get
            // a value slightly above 1.
            ShaderRef = Mathf.Clamp(ShaderRef,0.0f,1.0f);
            GlobalPPV.weight = Mathf.Clamp(GlobalPPV.weight, 0.0f, PPVLimit);

            // Only the shader ramp ends the shift; the weight simply stays wherever the clamp left
            // it.
            if(ShaderRef >= 1.0f)
            {
                ShiftItRealGood = false;
            }
           

        }
    }
     
}
