// Stand-in for LeanTween: moveLocalY moves an object's local y to its target over the time given,
// one step a frame; cancel stops it; setEase keeps the ease (the move itself stays linear).
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, easeOutQuad }

public class LTDescr
{
    public int id;
    public LeanTweenType tweenType;
    internal GameObject target;
    internal float from, to, time, passed;

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }
}

public static class LeanTween
{
    static int lastId;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        LTDescr tween = new LTDescr { id = ++lastId, target = gameObject, from = gameObject.transform.localPosition.y, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(int uniqueId) { tweens.RemoveAll(t => t.id == uniqueId); }

    internal static void Step()
    {
        foreach (LTDescr t in tweens.ToArray())
        {
            t.passed += Time.deltaTime;
            float done = t.time > 0 ? Mathf.Clamp(t.passed / t.time, 0, 1) : 1;
            if (t.target)
            {
                Vector3 p = t.target.transform.localPosition;
                t.target.transform.localPosition = new Vector3(p.x, Mathf.Lerp(t.from, t.to, done), p.z);
            }
            if (done >= 1 || !t.target) tweens.Remove(t);
        }
    }
}
