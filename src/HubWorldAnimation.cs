using UnityEngine;

public class HubWorldAnimation : MonoBehaviour
{
    public Animator AN;
    // Start is called before the first frame update
    void Start()
    {
        // Forces normal playback speed on start and logs it to the console.
        AN.speed = 1;
        print(AN.speed);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
