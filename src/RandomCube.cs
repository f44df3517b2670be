/*
 * Chooses the cube's material: in the !Menu scene it picks a random one and saves preferences,
 * elsewhere it loads preferences and applies the material at cubeShaderIndex.
 */
using UnityEngine;

public class RandomCube : MonoBehaviour
{
    public Material[] shaders;
    public int cubeShaderIndex;

    // Start is called before the first frame update
    void Start()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "!Menu")
        {
            // Integer Range excludes Length, so any index it returns is valid.
            cubeShaderIndex = Random.Range(0, shaders.Length);
            GetComponent<MeshRenderer>().material = shaders[cubeShaderIndex];
            Object.FindObjectOfType<SerializationManager>().Save(Object.FindObjectOfType<PreferencesManager>());
        } else
        {
            Object.FindObjectOfType<SerializationManager>().Load(Object.FindObjectOfType<PreferencesManager>());
            GetComponent<MeshRenderer>().material = shaders[cubeShaderIndex];
        }
    }
}
