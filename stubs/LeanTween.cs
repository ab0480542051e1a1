// Stand-in for LeanTween, a Unity tween library that no registry serves: move and scale move and
// scale the object over their time, a step each engine frame on scaled time. setEase keeps the ease
// named (the steps stay linear); setLoopCount(-1) repeats the tween for ever, from its start.
using System;
using System.Collections;
using UnityEngine;

public enum LeanTweenType { linear, easeSpring, easeInOutBack, easeInOutElastic }

public class LTDescr
{
    public LeanTweenType ease = LeanTweenType.linear;
    public int loopCount;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setLoopCount(int loops)
    {
        loopCount = loops;
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
        => Start(gameObject, gameObject.transform.position, to, time, value => gameObject.transform.position = value);

    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
        => Start(rectTransform.gameObject, rectTransform.localPosition, to, time, value => rectTransform.localPosition = value);

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
        => Start(rectTransform.gameObject, rectTransform.localScale, to, time, value => rectTransform.localScale = value);

    static LTDescr Start(GameObject owner, Vector3 from, Vector3 to, float time, Action<Vector3> set)
    {
        var descr = new LTDescr();
        Engine.StartRoutine(owner, Tween(descr, from, to, time, set));
        return descr;
    }

    static IEnumerator Tween(LTDescr descr, Vector3 from, Vector3 to, float time, Action<Vector3> set)
    {
        for (int loop = 1; ; loop++)
        {
            for (float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
            {
                set(Vector3.LerpUnclamped(from, to, elapsed / time));
                yield return null;
            }
            set(to);
            if (descr.loopCount >= 0 && loop >= descr.loopCount)
            {
                yield break;
            }
            yield return null;
        }
    }
}
