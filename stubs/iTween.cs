// Stand-in for the iTween tweening asset: a small working replacement for the two tweens the game
// uses. MoveBy moves an object by "x" / "y" / "z" along its own axes over "time" ("linear" or
// "easeOutElastic" easing), then sends its "oncomplete" message to the object. PunchScale swings
// the scale by "amount" and back over "time" after "delay", again and again when "looptype" asks.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    bool punch;
    Vector3 amount;
    float time = 1f;
    float delay;
    string easeType;
    string onComplete;
    LoopType loopType;
    float elapsed;
    Vector3 moved;
    Vector3 baseScale;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        tween.amount = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        tween.punch = true;
        tween.amount = args["amount"] is Vector3 v ? v : Vector3.zero;
        tween.baseScale = target.transform.localScale;
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        if (args.ContainsKey("time")) tween.time = Number(args, "time");
        tween.delay = Number(args, "delay");
        tween.easeType = args["easetype"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.loopType = args["looptype"] is LoopType l ? l : LoopType.none;
        return tween;
    }

    static float Number(Hashtable args, string key)
    {
        return args[key] == null ? 0f : Convert.ToSingle(args[key]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        if (punch)
        {
            // A swing that dies away: out, back past the start, and home at t = 1.
            transform.localScale = baseScale + amount * (Mathf.Sin(t * 4f * Mathf.PI) * (1f - t));
        }
        else
        {
            Vector3 offset = amount * Ease(t);
            transform.Translate(offset - moved);
            moved = offset;
        }
        if (t < 1f) return;
        if (loopType != LoopType.none)
        {
            elapsed = delay;
            return;
        }
        Destroy(this);
        if (onComplete != null) gameObject.SendMessage(onComplete);
    }

    float Ease(float t)
    {
        if (easeType != "easeOutElastic" || t <= 0f || t >= 1f) return t;
        return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
    }
}
