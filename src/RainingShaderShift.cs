/*
 * Cross-fades a set of materials to a new random texture whenever any of seven shared music-change
 * events fires. The handler puts a random texture into each material's transition slot and sets
 * ChangeTexture. Update raises the transition value by deltaTime times TimeScale until it reaches
 * 1. It then copies each transition texture into the base property named by BaseTextureRef and
 * returns the value to 0. Start zeroes the value before any event arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class RainingShaderShift : MonoBehaviour
{
    [Header("Only Put ImRaining Materials here")]
    public List<Material> RainingShaderList = new List<Material>();
    public List<Texture> TextureList = new List<Texture>();
    public string TransitionTextureRef = "_NewTexture";
    public string TransitionValueRef = "_TransitionValue";
    public string BaseTextureRef = "Texture2D_11F2D43B";
    public int ShaderRef;
    Texture TextureRef;
    public List<Texture> NewTextureRef = new List<Texture>();
    public float TimeRef;
    public float TimeScale = 0.5f;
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
        foreach (Material cRef in RainingShaderList)
        {
            cRef.SetFloat(TransitionValueRef, 0.0f);
        }
    }
   private void ChangeBackupTexture()
    {
        foreach (Material cRef in RainingShaderList)
        {
            // Each material draws its own index, so textures can differ between materials; the int
            // Random.Range never returns Count, so the index stays in range.
            int RandTextureIndex = UnityEngine.Random.Range(0, TextureList.Count);
            cRef.SetTexture(TransitionTextureRef, TextureList[RandTextureIndex]);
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
            foreach (Material cRef in RainingShaderList)
            {
                cRef.SetFloat(TransitionValueRef, TimeRef);
            }
            // At TimeScale 0.5 this triggers after about 2 seconds. An event during a fade changes
            // the targets without resetting TimeRef.
            if (TimeRef >= 1.0f)
            {
                foreach (Material cRef in RainingShaderList)
                {
                    // The TextureRef field is reused to carry each transition texture across,
                    // overwriting the random pick made at the top of Update.
                    TextureRef = cRef.GetTexture(TransitionTextureRef);
                    cRef.SetTexture(BaseTextureRef, TextureRef);
                    cRef.SetFloat(TransitionValueRef, 0.0f);
                }
                ChangeTexture = false;
                TimeRef = 0.0f;
            }
        }
   
    }
}
