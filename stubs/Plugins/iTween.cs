// Stand-in for the iTween plug-in (not iTween itself): MoveTo, ScaleTo and ShakePosition tween a transform
// frame by frame over the given seconds and end exactly on the target.
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Shake }
    Kind kind;
    Vector3 from, to, offset;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, Kind.Move, position, time);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Begin(target, Kind.Scale, scale, time);
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Begin(target, Kind.Shake, amount, time);

    static void Begin(GameObject target, Kind kind, Vector3 value, float time)
    {
        // A new move or scale takes over from one of the same kind still running on that object.
        foreach (var t in target.GetComponents<iTween>())
            if (t.kind == kind && kind != Kind.Shake && t.enabled) t.Finish(false);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = value;
        tween.duration = time;
        tween.from = kind == Kind.Scale ? target.transform.localScale : target.transform.position;
        if (time <= 0) tween.Finish(true);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration) { Finish(true); return; }
        float t = elapsed / duration;
        switch (kind)
        {
            case Kind.Move: transform.position = Vector3.Lerp(from, to, t); break;
            case Kind.Scale: transform.localScale = Vector3.Lerp(from, to, t); break;
            case Kind.Shake:
                var next = new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z));
                transform.position = transform.position - offset + next;
                offset = next;
                break;
        }
    }

    void Finish(bool land)
    {
        if (land && kind == Kind.Move) transform.position = to;
        if (land && kind == Kind.Scale) transform.localScale = to;
        if (kind == Kind.Shake) { transform.position = transform.position - offset; offset = Vector3.zero; }
        enabled = false;
        Destroy(this);
    }
}
