// Stand-in for iTween: Hash, MoveBy, ScaleBy, ShakePosition, PunchScale and Stop, each tween a
// component on its target that moves it every frame, linearly, once, in a loop or ping-pong.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear }

    enum Kind { move, scale, shake, punch }
    Kind kind;
    float x, y, time, elapsed;
    LoopType loopType;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, Kind.move);
    public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, args, Kind.scale);
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, Kind.shake);
    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, Kind.punch);
    public static void Stop(GameObject target) => target.components.RemoveAll(c => c is iTween);

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        // Only x, y, time and loopType are read here, while z, easetype, delay and other keys are
        // ignored, so each tween runs linearly in the plane; iTween honours those keys.
        tween.x = Convert.ToSingle(args["x"] ?? 0f);
        tween.y = Convert.ToSingle(args["y"] ?? 0f);
        tween.time = Convert.ToSingle(args["time"] ?? 1f);
        tween.loopType = args["loopType"] is string name ? Enum.Parse<LoopType>(name) : (LoopType)(args["loopType"] ?? LoopType.none);
        tween.from = kind == Kind.move || kind == Kind.shake ? target.transform.localPosition : target.transform.localScale;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float turns = elapsed / time;
        bool done = loopType == LoopType.none && turns >= 1;
        float p = done ? 1 : turns % 1;
        if (loopType == LoopType.pingPong && (int)turns % 2 == 1) p = 1 - p;
        var t = transform;
        if (kind == Kind.move) t.localPosition = from + new Vector3(x * p, y * p, 0);
        else if (kind == Kind.scale) t.localScale = new Vector3(from.x * (1 + (x - 1) * p), from.y * (1 + (y - 1) * p), from.z);
        else if (kind == Kind.shake) t.localPosition = from + new Vector3(x * UnityEngine.Random.Range(-1f, 1f), y * UnityEngine.Random.Range(-1f, 1f), 0) * (1 - p);
        else t.localScale = from + new Vector3(x, y, 0) * MathF.Sin(p * MathF.PI);
        if (done) gameObject.components.Remove(this);
    }
}
