// Replacement for the iTween plug-in (tweens driven by a hashtable of arguments), with the members
// the scripts call: ValueTo sends each step's value to "onupdate", MoveTo moves an object to
// "position" over "time" or at "speed", after "delay", then sends "oncomplete" to
// "oncompletetarget"; once started it replaces a move running on the object. Steps follow the game
// clock; the ease is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private enum Kind { Value, Move }

    private Kind kind;
    private Hashtable args;
    private float delay;
    private float duration;
    private float elapsed;
    private float fromValue;
    private float toValue;
    private Vector3 fromPosition;
    private Vector3 toPosition;
    private bool isLocal;
    private bool started;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Value);
        tween.fromValue = Convert.ToSingle(args["from"]);
        tween.toValue = Convert.ToSingle(args["to"]);
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args, Kind.Move);
        tween.toPosition = (Vector3)args["position"];
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    private static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        return tween;
    }

    private void Update()
    {
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (!started)
        {
            started = true;
            if (kind == Kind.Move)
            {
                // As iTween does, a move that starts replaces a move running on the object.
                foreach (iTween other in GetComponents<iTween>())
                {
                    if (other != this && other.started && other.kind == Kind.Move)
                    {
                        Destroy(other);
                    }
                }
                fromPosition = isLocal ? transform.localPosition : transform.position;
                duration = args.ContainsKey("speed")
                    ? Vector3.Distance(fromPosition, toPosition) / Convert.ToSingle(args["speed"])
                    : (args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f);
            }
        }
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        if (kind == Kind.Value)
        {
            if (args.ContainsKey("onupdate"))
            {
                gameObject.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * t);
            }
        }
        else if (isLocal)
        {
            transform.localPosition = Vector3.Lerp(fromPosition, toPosition, t);
        }
        else
        {
            transform.position = Vector3.Lerp(fromPosition, toPosition, t);
        }
        if (t >= 1f)
        {
            Destroy(this);
            if (args.ContainsKey("oncomplete"))
            {
                GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
                target.SendMessage((string)args["oncomplete"]);
            }
        }
    }
}
