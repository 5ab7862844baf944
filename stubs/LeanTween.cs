// Stand-in for the LeanTween tweening library, which no registry serves: the tweens and chained
// settings the game's scripts use, advanced each frame by the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject Target;
    internal float From, To, Duration, Delay, Elapsed;
    internal Action<float> Apply;
    internal Func<float, float> Ease = t => t;
    Action _onComplete;
    Action<float> _onUpdate;

    public LTDescr setEaseOutSine() { Ease = t => (float)Math.Sin(t * Math.PI / 2); return this; }
    public LTDescr setEaseInCubic() { Ease = t => t * t * t; return this; }
    public LTDescr setEaseInBack() { Ease = t => t * t * (2.70158f * t - 1.70158f); return this; }
    public LTDescr setEaseOutBack() { Ease = t => 1f + (t - 1f) * (t - 1f) * (2.70158f * (t - 1f) + 1.70158f); return this; }
    public LTDescr setDelay(float delay) { Delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { _onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { _onUpdate = onUpdate; return this; }

    /// <summary>Moves the tween on; true once it has finished.</summary>
    internal bool Advance(float deltaTime)
    {
        if (Target == null) return true;
        Elapsed += deltaTime;
        if (Elapsed < Delay) return false;
        float t = Duration <= 0f ? 1f : Math.Min(1f, (Elapsed - Delay) / Duration);
        float value = From + (To - From) * Ease(t);
        Apply?.Invoke(value);
        _onUpdate?.Invoke(value);
        if (t < 1f) return false;
        _onComplete?.Invoke();
        return true;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> _tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float from, float to, float time, Action<float> apply)
    {
        var tween = new LTDescr { Target = target, From = from, To = to, Duration = time, Apply = apply };
        _tweens.Add(tween);
        return tween;
    }

    public static LTDescr moveLocalX(GameObject go, float to, float time)
    {
        var t = go.transform;
        return Add(go, t.localPosition.x, to, time, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        var t = go.transform;
        return Add(go, t.localPosition.y, to, time, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z));
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        var t = go.transform;
        var from = t.position;
        return Add(go, 0f, 1f, time, k => t.position = from + (to - from) * k);
    }

    public static LTDescr value(GameObject go, float from, float to, float time) { return Add(go, from, to, time, null); }

    /// <summary>Tweens the color of the object's sprite renderer, or else of its UI graphic.</summary>
    public static LTDescr color(GameObject go, Color to, float time)
    {
        var sprite = go.GetComponent<SpriteRenderer>();
        var graphic = go.GetComponent<UnityEngine.UI.Graphic>();
        var from = sprite != null ? sprite.color : graphic.color;
        return Add(go, 0f, 1f, time, k =>
        {
            var c = new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k);
            if (sprite != null) sprite.color = c; else graphic.color = c;
        });
    }

    internal static void Advance(float deltaTime)
    {
        foreach (var tween in _tweens.ToArray())
            if (tween.Advance(deltaTime)) _tweens.Remove(tween);
    }

    internal static void Reset() { _tweens.Clear(); }
}
