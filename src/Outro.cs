/*
 * Fades a post-processing volume in after the WeLeavin event. The weight starts at 0, and each
 * frame a counter rises by deltaTime times TimeScale and is mapped through AC.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Outro : MonoBehaviour
{
    public PostProcessVolume PPV;
    public bool CountDown;
    public AnimationCurve AC;
    public float ReferenceThing;
    public float TimeScale = 0.7f;
    void Start()
    {
        PPV.weight = 0.0f;
        Events.WeLeavin.AddListener(WeOut);
    }
    public void WeOut()
    {
        CountDown = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (CountDown)
        {
            if (ReferenceThing < 1.0f)
            {
                ReferenceThing = ReferenceThing + Time.deltaTime * TimeScale;
                PPV.weight = AC.Evaluate(ReferenceThing);
            }

        }
        // Clearing CountDown before invoking Leave keeps the next frame from raising it again.
        if (CountDown && PPV.weight >= 0.95f)
        {
            CountDown = false;
            Events.Leave.Invoke();
        }
    }
}
