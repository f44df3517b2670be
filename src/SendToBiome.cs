/*
 * Loads the scene at build index BiomeRef when the shared Leave event fires, but only if the
 * player has entered this trigger first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SendToBiome : MonoBehaviour
{
    [FMODUnity.EventRef]
    public string PowerupEventName;
    public bool WeLeavin;
    public int BiomeRef;

    private void Start()
    {
        Events.Leave.AddListener(TimeToLeave);

    }
    public void TimeToLeave()
    {
        if (WeLeavin)
        {
            SceneManager.LoadScene(BiomeRef);
        }
    }
    /// <summary>
    /// Entering plays a one-shot FMOD event at the origin and broadcasts WeLeavin, which starts the
    /// Outro fade that later raises Leave.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            FMODUnity.RuntimeManager.PlayOneShot(PowerupEventName, Vector3.zero);
            print("Leave This Place");
            WeLeavin = true;
            Events.WeLeavin.Invoke();
        }
    }
}
