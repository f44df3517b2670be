/*
 * Keeps its game object alive across scene loads once Start runs.
 */
using UnityEngine;

public class DontDestroyThis : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
