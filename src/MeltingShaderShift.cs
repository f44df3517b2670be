/*
 * Cross-fades a set of materials to a new random texture whenever any of seven shared music-change
 * events fires. The handler puts a random texture into each material's transition slot and sets
 * ChangeTexture. Update then raises the transition value by deltaTime times TimeScale until it
 * reaches 1. At that point the transition texture is copied into the base slot and the value drops
 * back to 0. Start zeroes the value first.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeltingShaderShift : MonoBehaviour
{
    [Header("Only Put ImMelting Materials here")]
    public List<Material> MeltingShaderList = new List<Material>();
    public List<Texture> TextureList = new List<Texture>();
    public string TransitionTextureRef = "_NewTexture";
    public string TransitionValueRef = "_TransitionValue";
    public string BaseTextureRef = "_BaseTexture";
    Texture TextureRef;
    public float TimeScale = 0.5f;
    public float TimeRef;
    public bool ChangeTexture;
    private void Start()
    {
        Events.ChangeBass.AddListener(ChangeBackupTexture);
        Events.ChangeFx.AddListener(ChangeBackupTexture);
        Events.ChangeHats.AddListener(ChangeBackupTexture);
        Events.ChangeKicks.AddListener(ChangeBackupTexture);
        Events.ChangePerc.AddListener(ChangeBackupTexture);
        Events.ChangeSnare.AddListener(ChangeBackupTexture);
        Events.ChangeSynth.AddListener(ChangeBackupTexture);
        foreach (Material MRef in MeltingShaderList)
        {
            MRef.SetFloat(TransitionValueRef, 0.0f);
        }
    }
    private void ChangeBackupTexture()
    {
        foreach (Material MRef in MeltingShaderList)
        {
            // Each material draws its own index, so materials can get different textures; the int
            // overload of Random.Range excludes its upper bound, so any index in the list can come
            // up.
            int RandTextureIndex = UnityEngine.Random.Range(0, TextureList.Count);
            MRef.SetTexture(TransitionTextureRef, TextureList[RandTextureIndex]);
        }
        ChangeTexture = true;
    }
    void Update()

    {
        int RandTextureIndex = UnityEngine.Random.Range(0, TextureList.Count);
        TextureRef = TextureList[RandTextureIndex];
      
        if (ChangeTexture)
        {
            TimeRef += Time.deltaTime * TimeScale;
            foreach (Material MRef in MeltingShaderList)
            {
                MRef.SetFloat(TransitionValueRef, TimeRef);
            }

                // At TimeScale 0.5 a fade takes about 2 seconds. An event during a fade swaps the
                // transition textures without resetting TimeRef, so the fade carries on from its
                // current value.
                if (TimeRef >= 1.0f)
                {
                foreach (Material MRef in MeltingShaderList)
                {
                    Texture TextureRef = MRef.GetTexture(TransitionTextureRef);
                    MRef.SetTexture(BaseTextureRef, TextureRef);
                    MRef.SetFloat(TransitionValueRef, 0.0f);
                }
                    ChangeTexture = false;
                    TimeRef = 0.0f;
             }
        }


    }
}
