// Small working replacement for the iTween add-on (not the add-on): MoveTo and ScaleTo tween the object's
// transform over time with the named easing, after an optional delay. Keys: x, z, position, scale, time,
// delay, easetype, islocal. A new tween of the same kind on an object takes over from the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private bool scale, local, begun;
    private float time = 1, delay, elapsed;
    private string easetype = "easeOutExpo";
    private Vector3 from;
    private float?[] to = new float?[3];

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, args, false);
    public static void ScaleTo(GameObject target, Hashtable args) => Begin(target, args, true);

    /// <summary>
    /// This stub ignores keys not read below, such as iTween's oncomplete callbacks.
    /// </summary>
    private static void Begin(GameObject target, Hashtable args, bool scale)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.scale == scale) DestroyImmediate(running);
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.local = args["islocal"] is bool local && local;
        if (args["time"] != null) tween.time = Convert.ToSingle(args["time"]);
        if (args["delay"] != null) tween.delay = Convert.ToSingle(args["delay"]);
        // This stub takes only a string easetype; iTween also accepts its EaseType enum, which
        // this cast rejects.
        if (args["easetype"] != null) tween.easetype = (string)args["easetype"];
        if (args[scale ? "scale" : "position"] is Vector3 v) tween.to = new float?[] { v.x, v.y, v.z };
        // Only x and z set single axes here, and a y key is ignored, unlike iTween, which reads it
        // too.
        if (args["x"] != null) tween.to[0] = Convert.ToSingle(args["x"]);
        if (args["z"] != null) tween.to[2] = Convert.ToSingle(args["z"]);
    }

    private Vector3 Value
    {
        get => scale ? transform.localScale : local ? transform.localPosition : transform.position;
        set
        {
            if (scale) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = Value;
        }
        float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
        Value = from + (new Vector3(to[0] ?? from.x, to[1] ?? from.y, to[2] ?? from.z) - from) * Ease(easetype.ToLowerInvariant(), t);
        if (t >= 1) Destroy(this);
    }

    private static float Ease(string type, float t)
    {
        const float back = 1.70158f, inOutBack = back * 1.525f;
        switch (type)
        {
            case "linear": return t;
            case "easeoutcubic": return 1 - MathF.Pow(1 - t, 3);
            case "easeoutquart": return 1 - MathF.Pow(1 - t, 4);
            case "easeinoutcirc": return t < 0.5f ? (1 - MathF.Sqrt(1 - 4 * t * t)) / 2 : (MathF.Sqrt(1 - MathF.Pow(-2 * t + 2, 2)) + 1) / 2;
            case "easeoutback": return 1 + (back + 1) * MathF.Pow(t - 1, 3) + back * MathF.Pow(t - 1, 2);
            case "easeinoutback": return t < 0.5f
                ? MathF.Pow(2 * t, 2) * ((inOutBack + 1) * 2 * t - inOutBack) / 2
                : (MathF.Pow(2 * t - 2, 2) * ((inOutBack + 1) * (t * 2 - 2) + inOutBack) + 2) / 2;
            default: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
        }
    }
}
