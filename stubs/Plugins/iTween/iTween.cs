// Stand-in for iTween: a component that moves or scales its object over game time (linear), after a delay, and sends onstart/oncomplete to it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        spring
    }

    bool isMove;
    float? toX, toY, toZ;
    float time, delay, elapsed;
    string onStart, onComplete;
    bool started, done;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, true, position.x, position.y, position.z, time, 0f, null, null);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        // Keys other than x, y, z, time, delay, onstart and oncomplete (easetype, looptype,
        // targets, islocal and the like) are ignored, so motion is always linear in world space,
        // unlike iTween, which eases by default.
        Launch(target, true, Get(args, "x"), Get(args, "y"), Get(args, "z"), Get(args, "time") ?? 1f,
            Get(args, "delay") ?? 0f, args["onstart"] as string, args["oncomplete"] as string);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 scale = (Vector3)args["scale"];
        Launch(target, false, scale.x, scale.y, scale.z, Get(args, "time") ?? 1f,
            Get(args, "delay") ?? 0f, args["onstart"] as string, args["oncomplete"] as string);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Finish();
        }
    }

    static float? Get(Hashtable args, string key)
    {
        if (!args.ContainsKey(key))
        {
            return null;
        }
        return Convert.ToSingle(args[key]);
    }

    static void Launch(GameObject target, bool isMove, float? x, float? y, float? z, float time, float delay,
        string onStart, string onComplete)
    {
        if (isMove)
        {
            foreach (iTween running in target.GetComponents<iTween>())
            {
                if (running.isMove)
                {
                    running.Finish();
                }
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.isMove = isMove;
        tween.toX = x;
        tween.toY = y;
        tween.toZ = z;
        tween.time = time;
        tween.delay = delay;
        tween.onStart = onStart;
        tween.onComplete = onComplete;
    }

    void Finish()
    {
        done = true;
        Destroy(this);
    }

    Vector3 Current
    {
        get { return isMove ? transform.position : transform.localScale; }
        set
        {
            if (isMove)
            {
                transform.position = value;
            }
            else
            {
                transform.localScale = value;
            }
        }
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        if (!started)
        {
            delay -= Time.deltaTime;
            if (delay > 0.0001f)
            {
                return;
            }
            started = true;
            from = Current;
            to = new Vector3(toX ?? from.x, toY ?? from.y, toZ ?? from.z);
            if (onStart != null)
            {
                gameObject.SendMessage(onStart);
                if (done)
                {
                    return;
                }
            }
        }
        elapsed += Time.deltaTime;
        // Small tolerances (here and for the delay) so that n frames' worth of time ends on the n-th frame despite float sums.
        float t = time > 0f ? Math.Min(1f, elapsed / time + 0.0001f) : 1f;
        Current = from + (to - from) * t;
        if (t >= 1f)
        {
            Current = to;
            done = true;
            if (onComplete != null)
            {
                gameObject.SendMessage(onComplete);
            }
            Destroy(this);
        }
    }
}
