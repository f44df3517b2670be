/*
 * Fades a post-processing volume out at scene start. The weight begins at 1, then a counter falls
 * from 1 by deltaTime times TimeScale each frame and is mapped through the curve AC to give the
 * weight.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class IntroPost : MonoBehaviour
{
    public PostProcessVolume PPV;
    float ReferenceThing = 1.0f;
    public float TimeScale = 0.7f;
    bool CountDown;
    public AnimationCurve AC;
    void Start()
    {
        PPV.weight = 1.0f;
        CountDown = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(CountDown)
        {
            if(ReferenceThing > 0.0f)
            {
                // At TimeScale 0.7 the counter reaches 0 after about 1.43 seconds and then stops
                // changing.
                ReferenceThing = ReferenceThing - Time.deltaTime * TimeScale;
                PPV.weight = AC.Evaluate(ReferenceThing);
            }

        }
    }
}
