/*
 * Wraps one animation curve in an asset created from the Assets menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class EffectsCurves : ScriptableObject
{
    public AnimationCurve EffectCurve;
}
