// Stand-in for the iTween tweening add-on: a small working replacement with only the calls and keys
// the game's scripts use. A tween is a component on its target that moves or rotates it from where
// it is to the target over `time` seconds, read every frame; pingPong goes back and forth for ever;
// otherwise it removes itself at the end and sends oncomplete to its object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad }
    public enum LoopType { none, pingPong }

    public float time;
    string kind, oncomplete;
    bool islocal, pingPong, easeInOut;
    Vector3 from, to;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "move", args);
        tween.from = tween.islocal ? target.transform.localPosition : target.transform.position;
        tween.to = (Vector3)args["position"];
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("rotation", rotation, "time", time));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "rotate", args);
        tween.from = (tween.islocal ? target.transform.localRotation : target.transform.rotation).eulerAngles;
        tween.to = args.ContainsKey("rotation") ? (Vector3)args["rotation"]
            : new Vector3(tween.from.x, tween.from.y, System.Convert.ToSingle(args["z"]));
    }

    /// <summary>A new tween of the same kind on an object ends the older one.</summary>
    static iTween Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind) { old.enabled = false; Destroy(old); }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = System.Convert.ToSingle(args["time"]);
        tween.islocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.pingPong = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
        tween.easeInOut = args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeInOutQuad;
        tween.oncomplete = args["oncomplete"] as string;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? System.Math.Min(elapsed / time, 1) : 1;
        float e = !easeInOut ? t : t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
        Vector3 value = from + (to - from) * e;
        if (kind == "move" && islocal) transform.localPosition = value;
        else if (kind == "move") transform.position = value;
        else if (islocal) transform.localRotation = Quaternion.Euler(value);
        else transform.rotation = Quaternion.Euler(value);
        if (t < 1) return;
        if (pingPong)
        {
            Vector3 back = from;
            from = to;
            to = back;
            elapsed -= time;
            return;
        }
        enabled = false;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
