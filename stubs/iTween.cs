// Stand-in for the iTween animation library: RotateBy, ScaleBy and ScaleTo as a component on the
// target that moves its transform a little every frame, linear, once, looping or ping-ponging.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    string type;
    Vector3 from, to;
    float time, elapsed;
    LoopType loopType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Turns by the given amounts times 360 degrees over time.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localRotation.euler, by = Amount(args, new Vector3());
        Launch(target, "RotateBy", args, start, start + new Vector3(by.x * 360, by.y * 360, by.z * 360));
    }

    /// <summary>Multiplies the scale by the given amounts over time.</summary>
    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localScale, by = Amount(args, new Vector3(1, 1, 1));
        Launch(target, "ScaleBy", args, start, new Vector3(start.x * by.x, start.y * by.y, start.z * by.z));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.localScale;
        Launch(target, "ScaleTo", args, start, Amount(args, start));
    }

    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToList())
            if (tween.type == type)
                Destroy(tween);
    }

    static Vector3 Amount(Hashtable args, Vector3 unset) =>
        new Vector3(Value(args, "x", unset.x), Value(args, "y", unset.y), Value(args, "z", unset.z));

    static float Value(Hashtable args, string key, float unset) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : unset;

    static void Launch(GameObject target, string type, Hashtable args, Vector3 from, Vector3 to)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.from = from;
        tween.to = to;
        tween.time = Value(args, "time", 1);
        // Any "easetype" or "delay" key is ignored here, so motion is always linear and starts at
        // once, whereas iTween eases with easeOutExpo by default and honours a delay.
        tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            if (loopType == LoopType.none)
            {
                Apply(to);
                Destroy(this);
                return;
            }
            elapsed -= time;
            if (loopType == LoopType.pingPong)
                (from, to) = (to, from);
        }
        Apply(Vector3.Lerp(from, to, elapsed / time));
    }

    void Apply(Vector3 value)
    {
        if (type == "RotateBy")
            transform.localRotation = Quaternion.Euler(value.x, value.y, value.z);
        else
            transform.localScale = value;
    }
}
