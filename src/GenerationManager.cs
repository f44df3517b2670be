/*
 * Scatters PieceCount pieces under this object, each with a random palette mesh, at random local x
 * and z in [-WorldRadius, WorldRadius] with y = 0. It then gives each piece a random palette
 * material and the world volume a random palette profile. InitializeWorld destroys the pieces it
 * made before, so it can run again, while ModifyWorldAtRuntime only reshuffles the materials and
 * the profile.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class GenerationManager : MonoBehaviour
{
    public AssetPalette Palette;
    public PostProcessVolume WorldVolume;
    public int PieceCount = 20;
    public float WorldRadius = 40;

    private List<MeshRenderer> pieces = new List<MeshRenderer>();

    private void Start()
    {
        InitializeWorld();
    }

    public void InitializeWorld()
    {
        foreach (MeshRenderer piece in pieces)
        {
            Destroy(piece.gameObject);
        }
        pieces.Clear();

        for (int i = 0; i < PieceCount; i++)
        {
            GameObject piece = new GameObject("Piece " + i);
            // Each palette array needs at least one entry, because with an empty array the index 0
            // falls outside it.
            piece.AddComponent<MeshFilter>().sharedMesh = Palette.meshes[Random.Range(0, Palette.meshes.Length)].sharedMesh;
            piece.transform.SetParent(transform, false);
            piece.transform.localPosition = new Vector3(Random.Range(-WorldRadius, WorldRadius), 0, Random.Range(-WorldRadius, WorldRadius));
            pieces.Add(piece.AddComponent<MeshRenderer>());
        }
        ModifyWorldAtRuntime();
    }

    public void ModifyWorldAtRuntime()
    {
        foreach (MeshRenderer piece in pieces)
        {
            piece.material = Palette.materials[Random.Range(0, Palette.materials.Length)];
        }
        WorldVolume.profile = Palette.profiles[Random.Range(0, Palette.profiles.Length)];
    }
}
