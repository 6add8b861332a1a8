// Stand-in for iTween (the tweening library): MoveTo, ScaleTo, ColorTo, ShakePosition, Stop, Pause,
// PathLength and PutOnPath. A tween is an iTween component on the object it changes, played by its
// Update over the frames; paths are followed as straight lines between their points.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Every tween here advances linearly, while real iTween eases with easeOutExpo unless told
    /// otherwise and offers many more ease types.
    /// </summary>
    public enum EaseType { linear }

    public enum LoopType { none, pingPong }

    private string kind;
    private Vector3[] path;
    private Vector3 from, to;
    private Color fromColor, toColor;
    private float time, elapsed;
    private bool isLocal, backwards;
    private LoopType loopType;
    private string onComplete;
    private GameObject onCompleteTarget;

    /// <summary>
    /// An odd trailing argument is silently dropped here, where real iTween logs an error and
    /// returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>
    /// Reads only the islocal, path, movetopath, position, speed, time, looptype, oncomplete and
    /// oncompletetarget keys, so other keys such as easetype or delay, which real iTween honours,
    /// have no effect.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = args.Contains("islocal") && (bool)args["islocal"];
        Transform t = target.transform;
        Vector3 start = isLocal ? t.localPosition : t.position;
        Vector3[] path;
        if (args.Contains("path"))
        {
            Transform[] nodes = (Transform[])args["path"];
            bool moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
            int first = moveToPath ? 1 : 0;
            path = new Vector3[nodes.Length + first];
            path[0] = start;
            for (int i = 0; i < nodes.Length; i++)
            {
                path[i + first] = isLocal ? nodes[i].localPosition : nodes[i].position;
            }
        }
        else
        {
            object end = args["position"];
            Transform endTransform = end as Transform;
            path = new Vector3[] { start, endTransform == null ? (Vector3)end : isLocal ? endTransform.localPosition : endTransform.position };
        }
        iTween tween = Launch(target, "move", args.Contains("speed") ? PathLength(path) / ToFloat(args["speed"]) : TimeOf(args));
        tween.path = path;
        tween.isLocal = isLocal;
        if (args.Contains("looptype"))
        {
            tween.loopType = (LoopType)args["looptype"];
        }
        tween.onComplete = (string)args["oncomplete"];
        tween.onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "shake", TimeOf(args));
        tween.from = target.transform.localPosition;
        tween.to = (Vector3)args["amount"];
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        iTween tween = Launch(target, "color", time);
        Renderer renderer = target.GetComponent<Renderer>();
        tween.fromColor = renderer != null ? renderer.material.color : color;
        tween.toColor = color;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = Launch(target, "scale", time);
        tween.from = target.transform.localScale;
        tween.to = scale;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
        }
    }

    public static float PathLength(Vector3[] path)
    {
        float length = 0f;
        for (int i = 1; i < path.Length; i++)
        {
            length += Vector3.Distance(path[i - 1], path[i]);
        }
        return length;
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    // A new tween replaces the one of the same kind already playing on the object.
    private static iTween Launch(GameObject target, string kind, float time)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.kind == kind)
            {
                old.enabled = false;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = time;
        return tween;
    }

    private static float TimeOf(Hashtable args)
    {
        return args.Contains("time") ? ToFloat(args["time"]) : 1f;
    }

    private static float ToFloat(object value)
    {
        return System.Convert.ToSingle(value);
    }

    private static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        float left = Mathf.Clamp01(percent) * PathLength(path);
        for (int i = 1; i < path.Length; i++)
        {
            float length = Vector3.Distance(path[i - 1], path[i]);
            if (length > 0f && left <= length)
            {
                return Vector3.Lerp(path[i - 1], path[i], left / length);
            }
            left -= length;
        }
        return path[path.Length - 1];
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float done = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(backwards ? 1f - done : done);
        if (done < 1f)
        {
            return;
        }
        if (loopType == LoopType.pingPong)
        {
            elapsed = 0f;
            backwards = !backwards;
            return;
        }
        enabled = false;
        Destroy(this);
        if (onComplete != null && onCompleteTarget != null)
        {
            onCompleteTarget.SendMessage(onComplete);
        }
    }

    private void Apply(float percent)
    {
        switch (kind)
        {
            case "move":
                Vector3 point = PointOnPath(path, percent);
                if (isLocal)
                {
                    transform.localPosition = point;
                }
                else
                {
                    transform.position = point;
                }
                break;
            case "scale":
                transform.localScale = Vector3.Lerp(from, to, percent);
                break;
            case "color":
                Renderer renderer = GetComponent<Renderer>();
                if (renderer != null)
                {
                    renderer.material.color = Color.Lerp(fromColor, toColor, percent);
                }
                break;
            case "shake":
                float left = 1f - percent;
                transform.localPosition = from + new Vector3(Random.Range(-to.x, to.x) * left, Random.Range(-to.y, to.y) * left, Random.Range(-to.z, to.z) * left);
                break;
        }
    }
}
