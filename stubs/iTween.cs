// Stand-in for iTween: MoveTo, RotateTo and ScaleTo as a component on the tweened object, moving it
// over frame time with its ease, delay and loop, sending its oncomplete message at the end of each cycle and
// waiting its delay again before the next. Not iTween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutSine }

    public enum LoopType { none, loop, pingPong }

    Hashtable args;
    Func<Transform, Vector3> get;
    Action<Transform, Vector3> set;
    Vector3 from, to;
    float time, delay, elapsed;
    bool begun, back;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args["islocal"] is bool b && b;
        Launch(target, args, t => local ? t.localPosition : t.position, (t, v) => { if (local) t.localPosition = v; else t.position = v; });
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, t => t.eulerAngles, (t, v) => t.eulerAngles = v);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static void Stop(GameObject target)
    {
        for (iTween tween = target.GetComponent<iTween>(); tween != null; tween = target.GetComponent<iTween>()) Destroy(tween);
    }

    static void Launch(GameObject target, Hashtable args, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.get = get;
        tween.set = set;
        tween.delay = Number(args, "delay", 0);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    // Takes the start value once the delay is over: "position", or "x", "y", "z" over the current value.
    void Begin()
    {
        begun = true;
        from = get(transform);
        to = args["position"] is Vector3 p ? p : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
        time = args.ContainsKey("speed") ? (to - from).magnitude / Number(args, "speed", 1) : Number(args, "time", 1);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun) Begin();
        float t = time > 0 ? Math.Min((elapsed - delay) / time, 1) : 1;
        float eased = args["easetype"] is EaseType e && e == EaseType.easeOutSine ? (float)Math.Sin(t * Math.PI / 2) : t;
        set(transform, back ? to + (from - to) * eased : from + (to - from) * eased);
        if (t < 1) return;
        LoopType loop = args["looptype"] is LoopType l ? l : LoopType.none;
        elapsed = 0;
        if (loop == LoopType.pingPong) back = !back;
        if (loop == LoopType.none) Destroy(this);
        if (args["oncomplete"] is string message)
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
    }
}
