// Stands in for the iTween plug-in: MoveTo/ScaleTo/FadeTo/ValueTo/Shake* as components on the target, run on the frame clock.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack, easeOutBack, easeOutSine, easeInElastic, easeOutCubic, easeInOutCubic, easeInOutQuad }

    /// <summary>
    /// iTween also has a pingPong loop type; this stub has only none and loop.
    /// </summary>
    public enum LoopType { none, loop }

    Hashtable args;
    Func<Action<float>> setup;
    Action<float> apply;
    float time, delay, elapsed;
    bool done;
    string type;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        // An odd trailing argument is silently dropped here; iTween instead logs an error and
        // returns null when the count is odd.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i]] = args[i + 1];
        }
        return h;
    }

    static iTween Launch(GameObject target, Hashtable args, Func<iTween, Func<Action<float>>> setup, [CallerMemberName] string type = null)
    {
        var h = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            h[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }
        iTween it = target.AddComponent<iTween>();
        it.args = h;
        it.type = type.ToLowerInvariant();
        it.time = it.Num("time", 1f);
        it.delay = it.Num("delay", 0f);
        it.setup = setup(it);
        return it;
    }

    float Num(string key, float def) { return args[key] != null ? Convert.ToSingle(args[key]) : def; }

    bool Local { get { return args["islocal"] is bool b && b; } }

    Vector3 Point(Vector3 cur, string vectorKey)
    {
        Vector3 v = args[vectorKey] is Vector3 p ? p : cur;
        return new Vector3(Num("x", v.x), Num("y", v.y), Num("z", v.z));
    }

    void Speed(float distance)
    {
        if (args["speed"] != null)
        {
            time = distance / Num("speed", 1f);
        }
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, it => () =>
        {
            Transform t = it.transform;
            bool local = it.Local;
            Vector3 s = local ? t.localPosition : t.position;
            Vector3[] pts = it.args["path"] as Vector3[];
            Vector3 e = it.Point(s, "position");
            var path = new Path(s, pts ?? new[] { e });
            it.Speed(path.Length);
            return f =>
            {
                Vector3 p = pts != null ? path.At(f) : s + (e - s) * f;
                if (local) t.localPosition = p; else t.position = p;
            };
        });
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, it => () =>
        {
            Transform t = it.transform;
            Vector3 s = t.localScale, e = it.Point(s, "scale");
            return f => t.localScale = s + (e - s) * f;
        });
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        Launch(target, args, it => () =>
        {
            // Children's renderers are always included here; iTween reads an includechildren
            // argument that defaults to true.
            Renderer[] rs = it.GetComponentsInChildren<Renderer>();
            float[] s = Array.ConvertAll(rs, r => r.material.GetColor("_Color").a);
            float e = it.Num("alpha", 0f);
            return f =>
            {
                for (int i = 0; i < rs.Length; i++)
                {
                    Color c = rs[i].material.GetColor("_Color");
                    c.a = s[i] + (e - s[i]) * f;
                    rs[i].material.SetColor("_Color", c);
                }
            };
        });
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, it => () =>
        {
            // Only float from and to values are read here, each defaulting to 0, and a missing
            // onupdate gives no error; iTween also tweens Vector3, Color and other value types and
            // logs an error when onupdate, from or to is missing.
            float s = it.Num("from", 0f), e = it.Num("to", 0f);
            var to = it.args["onupdatetarget"] as GameObject ?? it.gameObject;
            string name = it.args["onupdate"] as string;
            return f =>
            {
                if (name != null)
                {
                    to.SendMessage(name, s + (e - s) * f, SendMessageOptions.DontRequireReceiver);
                }
            };
        });
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, it => () =>
        {
            Transform t = it.transform;
            bool local = it.Local;
            Vector3 s = local ? t.localPosition : t.position, a = it.Point(Vector3.zero, "amount");
            return f =>
            {
                Vector3 p = s + Shake(a, f);
                if (local) t.localPosition = p; else t.position = p;
            };
        });
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), it => () =>
        {
            Transform t = it.transform;
            Vector3 s = t.localEulerAngles;
            return f => t.localEulerAngles = s + Shake(amount, f);
        });
    }

    static Vector3 Shake(Vector3 a, float f)
    {
        float k = f >= 1f ? 0f : 1f - f;
        return new Vector3(a.x * UnityEngine.Random.Range(-1f, 1f), a.y * UnityEngine.Random.Range(-1f, 1f), a.z * UnityEngine.Random.Range(-1f, 1f)) * k;
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween it in target.GetComponents<iTween>())
        {
            it.enabled = false;
        }
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween it in target.GetComponents<iTween>())
        {
            it.enabled = true;
        }
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween it in target.GetComponents<iTween>())
        {
            it.Finish();
        }
    }

    // type is the tween's kind as iTween names it ("value", "move", "scale", "fade", "shake").
    public static void Stop(GameObject target, string type)
    {
        foreach (iTween it in target.GetComponents<iTween>())
        {
            if (it.type.StartsWith(type.ToLowerInvariant()))
            {
                it.Finish();
            }
        }
    }

    public static void Stop()
    {
        foreach (iTween it in FindObjectsOfType<iTween>())
        {
            it.Finish();
        }
    }

    void Finish()
    {
        done = true;
        Destroy(this);
    }

    void Update()
    {
        if (done || setup == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (apply == null)
        {
            apply = setup();
        }
        float e = elapsed - delay;
        bool end = time <= 0f || e >= time;
        if (end && args["looptype"] is LoopType lt && lt == LoopType.loop && time > 0f)
        {
            e %= time;
            end = false;
        }
        // With no easetype this stub eases linearly, whereas iTween's default ease is easeOutExpo.
        apply(Easing.Evaluate(args["easetype"]?.ToString() ?? "linear", end ? 1f : e / time));
        if (end)
        {
            Finish();
            if (args["oncomplete"] is string m)
            {
                var to = args["oncompletetarget"] as GameObject ?? gameObject;
                if (args["oncompleteparams"] != null)
                {
                    to.SendMessage(m, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    to.SendMessage(m, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
