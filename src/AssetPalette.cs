/*
 * Groups mesh filters, materials and post-processing profiles into one asset created from the
 * Assets menu.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[CreateAssetMenu]
public class AssetPalette : ScriptableObject
{
    public MeshFilter[] meshes;
    public Material[] materials;
    public PostProcessProfile[] profiles;
}
