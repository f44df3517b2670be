/*
 * Maps keys to sound and world changes. Z, X, C, V and B each randomize one instrument on the
 * sound adapter and then modify the generated world. Space re-randomizes everything and rebuilds
 * the world from scratch.
 */
using UnityEngine;

public class SimplePowerupManager : MonoBehaviour
{
    private SoundEngineAdapter adapter;
    private GenerationManager genManager;
    void Start()
    {
        // Both objects are looked up once here; Update calls them without checking that they were
        // found.
        adapter = FindObjectOfType<SoundEngineAdapter>();
        genManager = FindObjectOfType<GenerationManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The keys are checked separately, so several pressed in one frame each apply their change
        // and each modify the world.
        if(Input.GetKeyDown(KeyCode.Z))
        {
            adapter.RandomHats();
            genManager.ModifyWorldAtRuntime();
        }
        if(Input.GetKeyDown(KeyCode.X))
        {
            adapter.RandomKick();
            genManager.ModifyWorldAtRuntime();
        }
        if(Input.GetKeyDown(KeyCode.C))
        {
            adapter.RandomSnare();
            genManager.ModifyWorldAtRuntime();
        }
        if(Input.GetKeyDown(KeyCode.V))
        {
            adapter.RandomSynth();
            genManager.ModifyWorldAtRuntime();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            adapter.RandomBass();
            genManager.ModifyWorldAtRuntime();
        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            adapter.ProcAll();
            genManager.InitializeWorld();
        }

    }
}
