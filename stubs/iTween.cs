// Replacement for iTween: tweens of position, scale, rotation, colour, audio volume and plain
// values. Not iTween: written from what the project's code calls. A tween is a component on
// its target that runs over frames along a plain curve and ends on its target value; a
// pingPong one runs back and forth until Stop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Ease types are accepted but never read, so every tween runs linearly. iTween instead shapes
    /// the curve by easetype.
    /// </summary>
    public enum EaseType { linear, easeOutQuad, easeOutCubic, easeOutCirc, easeOutBack, easeInOutSine, easeInOutCubic, easeInOutBounce }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Color, Value, Audio }

    private Kind m_kind;
    private Hashtable m_args;
    private float m_time;
    private float m_delay;
    private bool m_realTime;
    private LoopType m_loopType;
    private bool m_begun = false;
    private bool m_reverse = false;
    private float m_elapsed = 0.0f;
    private float m_lastRealTime;
    private Vector3 m_fromVector;
    private Vector3 m_toVector;
    private Color m_fromColor;
    private Color m_toColor;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Vector3 amount = (Vector3)args["amount"];
        args["scale"] = Vector3.Scale(target.transform.localScale, amount);
        Launch(target, Kind.Scale, args);
    }

    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        Launch(target, Kind.Audio, Hash("volume", volume, "pitch", pitch, "time", time));
    }

    // Stops every tween on the target
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponentsInChildren<iTween>())
        {
            if (tween.gameObject == target)
            {
                Destroy(tween);
            }
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (kind != Kind.Value)
        {
            // A new tween of a kind replaces the one running on the same target
            foreach (iTween running in target.GetComponentsInChildren<iTween>())
            {
                if (running.gameObject == target && running.m_kind == kind)
                {
                    Destroy(running);
                }
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = (Hashtable)args.Clone();
        // A "speed" argument is ignored and the duration comes from "time" alone, unlike iTween,
        // where speed can set it.
        tween.m_time = Number(args, "time", 1.0f);
        tween.m_delay = Number(args, "delay", 0.0f);
        tween.m_realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        tween.m_loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        tween.m_lastRealTime = Time.realtimeSinceStartup;
    }

    static float Number(Hashtable args, string key, float defaultValue)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    bool IsLocal
    {
        get { return m_args.ContainsKey("islocal") && (bool)m_args["islocal"]; }
    }

    Vector3 WithAxes(Vector3 v)
    {
        v.x = Number(m_args, "x", v.x);
        v.y = Number(m_args, "y", v.y);
        v.z = Number(m_args, "z", v.z);
        return v;
    }

    void Begin()
    {
        switch (m_kind)
        {
        case Kind.Move:
            m_fromVector = IsLocal ? transform.localPosition : transform.position;
            // Only the x, y and z keys set the end point, so a "position" argument (or "rotation"
            // for Rotate) is ignored here. iTween accepts a whole Vector3 for these.
            m_toVector = WithAxes(m_fromVector);
            break;
        case Kind.Scale:
            m_fromVector = transform.localScale;
            m_toVector = m_args.ContainsKey("scale") ? (Vector3)m_args["scale"] : WithAxes(m_fromVector);
            break;
        case Kind.Rotate:
            m_fromVector = transform.localEulerAngles;
            m_toVector = WithAxes(m_fromVector);
            break;
        case Kind.Color:
            m_fromColor = guiTexture != null ? guiTexture.color : renderer.material.color;
            m_toColor = m_args.ContainsKey("color") ? (Color)m_args["color"] : m_fromColor;
            m_toColor.a = Number(m_args, "a", m_toColor.a);
            break;
        case Kind.Value:
            m_fromVector.x = Number(m_args, "from", 0.0f);
            m_toVector.x = Number(m_args, "to", 0.0f);
            break;
        case Kind.Audio:
            m_fromVector = new Vector3(audio.volume, audio.pitch, 0.0f);
            m_toVector = new Vector3(Number(m_args, "volume", audio.volume), Number(m_args, "pitch", audio.pitch), 0.0f);
            break;
        }
    }

    void Apply(float t)
    {
        Vector3 v = Vector3.Lerp(m_fromVector, m_toVector, t);

        switch (m_kind)
        {
        case Kind.Move:
            if (IsLocal)
            {
                transform.localPosition = v;
            }
            else
            {
                transform.position = v;
            }
            break;
        case Kind.Scale:
            transform.localScale = v;
            break;
        case Kind.Rotate:
            transform.localEulerAngles = v;
            break;
        case Kind.Color:
            if (guiTexture != null)
            {
                guiTexture.color = Color.Lerp(m_fromColor, m_toColor, t);
            }
            else
            {
                renderer.material.color = Color.Lerp(m_fromColor, m_toColor, t);
            }
            break;
        case Kind.Value:
            Target("onupdatetarget").SendMessage((string)m_args["onupdate"], v.x, SendMessageOptions.DontRequireReceiver);
            break;
        case Kind.Audio:
            audio.volume = v.x;
            audio.pitch = v.y;
            break;
        }
    }

    GameObject Target(string key)
    {
        return m_args.ContainsKey(key) ? (GameObject)m_args[key] : gameObject;
    }

    void Update()
    {
        float dt = m_realTime ? Time.realtimeSinceStartup - m_lastRealTime : Time.deltaTime;
        m_lastRealTime = Time.realtimeSinceStartup;

        if (m_delay > 0.0f)
        {
            m_delay -= dt;
            if (m_delay > 0.0f)
            {
                return;
            }
            dt = -m_delay;
        }

        if (!m_begun)
        {
            m_begun = true;
            Begin();
        }

        m_elapsed += dt;
        float t = m_time > 0.0f ? Mathf.Clamp01(m_elapsed / m_time) : 1.0f;

        // The onupdate callback is sent only for value tweens here, while iTween sends it each
        // frame for every kind of tween.
        if (m_kind != Kind.Value || m_args.ContainsKey("onupdate"))
        {
            Apply(m_reverse ? 1.0f - t : t);
        }

        if (t >= 1.0f)
        {
            if (m_loopType == LoopType.none)
            {
                Destroy(this);
                if (m_args.ContainsKey("oncomplete"))
                {
                    Target("oncompletetarget").SendMessage((string)m_args["oncomplete"], m_args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                m_reverse = m_loopType == LoopType.pingPong ? !m_reverse : false;
                m_elapsed = 0.0f;
            }
        }
    }
}
