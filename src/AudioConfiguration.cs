/*
 * Serializable record of one saved track: a name plus indices for each instrument, sprite and
 * colour.
 */
using UnityEngine;

[System.Serializable]
public class AudioConfiguration
{
    public string name;
    public int hatIndex;
    public int kickIndex;
    public int snareIndex;
    public int synthIndex;
    public int bassIndex;
    public int fxIndex;
    public int percIndex;
    public int spriteIndex;
    public int spriteColour;
}
