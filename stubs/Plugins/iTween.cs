// Stand-in for the iTween plug-in: MoveTo, MoveBy, RotateBy and ColorTo tween over the player
// loop's time (a component on the tweened object), with easing, ping-pong loops, delays and the
// oncomplete message. Written from the scripts' calls.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind, ease = "easeOutExpo", oncomplete;
    Hashtable args;
    float time = 1, delay, elapsed;
    bool pingPong, running;
    Vector3 from, to;
    Color fromColor, toColor;
    GameObject completeTarget;
    object completeParams;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, "moveby", args);
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, "rotate", args);
    public static void ColorTo(GameObject target, Color color, float time) => ColorTo(target, Hash("color", color, "time", time));
    public static void ColorTo(GameObject target, Hashtable args) => Launch(target, "color", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        if (args["time"] != null) t.time = Convert.ToSingle(args["time"]);
        if (args["delay"] != null) t.delay = Convert.ToSingle(args["delay"]);
        if (args["easeType"] != null) t.ease = (string)args["easeType"];
        // Any loopType other than pingPong runs once here, while iTween's "loop" restarts the
        // tween.
        t.pingPong = (args["loopType"] as string) == "pingPong";
        t.oncomplete = args["oncomplete"] as string;
        t.completeTarget = args["oncompletetarget"] as GameObject ?? target;
        t.completeParams = args["oncompleteparams"];
    }

    // Values are taken when the tween begins, after its delay; a tween of the same kind already
    // running on the object stops.
    void Begin()
    {
        running = true;
        foreach (var other in gameObject.GetComponents<iTween>().Where(o => o != this && o.kind == kind && o.running)) Destroy(other);
        if (kind == "color") { fromColor = GetComponent<Renderer>().material.color; toColor = (Color)args["color"]; return; }
        from = kind == "rotate" ? transform.rotation.eulerAngles : transform.position;
        // Only "x" is read, with y and z left at 0. iTween itself also moves or rotates by y, z
        // and amount.
        var by = new Vector3(Convert.ToSingle(args["x"] ?? 0), 0, 0);
        if (kind == "move") to = args["position"] is Transform p ? p.position : (Vector3)args["position"];
        else to = from + (kind == "rotate" ? by * 360 : by);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running) Begin();
        float t = time <= 0 ? 1 : Math.Min((elapsed - delay) / time, 1);
        Apply(Ease(t));
        if (t < 1) return;
        if (pingPong)
        {
            (from, to, fromColor, toColor) = (to, from, toColor, fromColor);
            elapsed = delay = 0;
            return;
        }
        Destroy(this);
        if (oncomplete != null) completeTarget.SendMessage(oncomplete, completeParams);
    }

    void Apply(float e)
    {
        if (kind == "color") GetComponent<Renderer>().material.color = Color.Lerp(fromColor, toColor, e);
        else if (kind == "rotate") transform.rotation = Quaternion.Euler(Vector3.Lerp(from, to, e));
        else transform.position = Vector3.Lerp(from, to, e);
    }

    float Ease(float t)
    {
        const float s = 1.70158f * 1.525f;
        // Any ease name other than these two falls back to easeOutExpo here, whereas iTween
        // supports many more curves.
        switch (ease)
        {
            case "easeInOutExpo":
                if (t == 0 || t == 1) return t;
                return t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, -20 * t + 10)) / 2;
            case "easeInOutBack":
                return t < 0.5f ? MathF.Pow(2 * t, 2) * ((s + 1) * 2 * t - s) / 2
                    : (MathF.Pow(2 * t - 2, 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
            default: return t == 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
        }
    }
}
