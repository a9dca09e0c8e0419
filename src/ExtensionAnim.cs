/*
 * Drives property tweens from Update: TweenRoot moves Progress between 0 and 1 at a rate set by
 * Duration, and subclasses turn it into a value through Apply. TweenLerp eases the progress,
 * interpolates from Origin to Destination and hands the result to its Set delegate, which the
 * ExtensionAnim factories bind to an alpha, color, scale, position, size, font size or volume. The
 * factories reuse a tween of the same type already on the object, so a second call reconfigures
 * it. StreamScale splits one run into ordered scale steps with holds. The start helpers look the
 * tween up by type, so the matching Create call must come first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A tween runs over Duration with its Curve, forward to the destination or back to the origin.
/// Its object is active while it runs, and at each end as OriginActive and DestinationActive say.
/// </summary>
public class TweenRoot : MonoBehaviour
{
    /// <summary>
    /// Seconds for a whole run between 0 and 1; a run that starts midway takes only the remaining
    /// share.
    /// </summary>
    public float Duration;
    public Curve Curve;
    /// <summary>
    /// When set, reaching either end starts a run back the other way, unless a finish callback
    /// already started one.
    /// </summary>
    public bool PingPong;
    /// <summary>
    /// While true, Update skips, so Progress holds its value.
    /// </summary>
    public bool InPause;
    /// <summary>
    /// Active state given to the object when a run ends at, or a jump lands on, the origin;
    /// DestinationActive does the same for the destination.
    /// </summary>
    public bool OriginActive;
    public bool DestinationActive;
    public UnityAction OnForwardStart;
    public UnityAction OnForwardFinish;
    public UnityAction OnBackwardStart;
    public UnityAction OnBackwardFinish;
    /// <summary>
    /// Linear position from 0 at the origin to 1 at the destination; easing is applied only when
    /// Apply maps it to a value.
    /// </summary>
    protected float Progress;
    /// <summary>
    /// +1 runs forward, -1 backward, 0 is idle and makes Update return at once.
    /// </summary>
    private int direction;
    /// <summary>
    /// Actions that fire on the next matching finish and are then dropped.
    /// </summary>
    private List<KeyValuePair<EventType, UnityAction>> onetimeList = new List<KeyValuePair<EventType, UnityAction>>();

    /// <summary>
    /// Write-only: setting true snaps to the origin and stops any run; setting false does nothing.
    /// </summary>
    public bool InOrigin
    {
        set { if (value) Jump(0, OriginActive); }
    }

    public bool InDestination
    {
        set { if (value) Jump(1, DestinationActive); }
    }

    /// <summary>
    /// Stops the run and sets Progress, the applied value and the active state at once, with no
    /// callbacks.
    /// </summary>
    private void Jump(float progress, bool active)
    {
        direction = 0;
        Progress = progress;
        Apply(progress);
        gameObject.SetActive(active);
    }

    public void StartForward()
    {
        Begin(1, OnForwardStart);
    }

    public void StartBackward()
    {
        Begin(-1, OnBackwardStart);
    }

    /// <summary>
    /// Activates the object so its Update runs; Progress is kept, so a reversed run goes back from
    /// where it is.
    /// </summary>
    private void Begin(int dir, UnityAction action)
    {
        direction = dir;
        gameObject.SetActive(true);
        if (action != null) action();
    }

    public void Pause()
    {
        InPause = true;
    }

    public void Resume()
    {
        InPause = false;
    }

    /// <summary>
    /// Several actions may wait on the same event; each fires once.
    /// </summary>
    public void AddEventOnetime(EventType type, UnityAction action)
    {
        onetimeList.Add(new KeyValuePair<EventType, UnityAction>(type, action));
    }

    public void Update()
    {
        if (direction == 0 || InPause) return;
        // Example: Duration 0.5 and a 0.1 s frame going forward from 0.9 give 0.9 + 0.2 = 1.1,
        // clamped to 1, which ends the run this frame.
        Progress = Math.Min(1, Math.Max(0, Progress + direction * Time.deltaTime / Duration));
        Apply(Progress);
        // Only the frame that reaches 0 or 1 gets past here.
        if (Progress > 0 && Progress < 1) return;

        bool forward = direction > 0;
        // Cleared before the callbacks so that one of them can start a new run, which the PingPong
        // check then leaves alone.
        direction = 0;
        gameObject.SetActive(forward ? DestinationActive : OriginActive);
        UnityAction action = forward ? OnForwardFinish : OnBackwardFinish;
        if (action != null) action();
        EventType type = forward ? EventType.ForwardFinish : EventType.BackwardFinish;
        // FindAll returns a copy, so removing from the list inside the loop is allowed; an action
        // added during the loop waits for the next finish.
        foreach (var pair in onetimeList.FindAll(pair => pair.Key == type))
        {
            // Removed before it runs, so it is gone even if it starts another run.
            onetimeList.Remove(pair);
            pair.Value();
        }
        // direction is still 0 only when no finish callback started a run.
        if (PingPong && direction == 0)
        {
            if (forward) StartBackward();
            else StartForward();
        }
    }

    protected float Ease(float t)
    {
        // EaseOutQuad starts fast and slows down; any other Curve stays linear.
        return Curve == Curve.EaseOutQuad ? t * (2 - t) : t;
    }

    /// <summary>
    /// Empty here; subclasses map progress onto their property.
    /// </summary>
    protected virtual void Apply(float progress)
    {
    }
}

/// <summary>
/// Sets a value between Origin and Destination as the tween runs.
/// </summary>
public abstract class TweenLerp<T> : TweenRoot
{
    public T Origin;
    public T Destination;
    /// <summary>
    /// Must be set before any Apply, including one from setting InOrigin or InDestination.
    /// </summary>
    public UnityAction<T> Set;

    protected override void Apply(float progress)
    {
        // Eases first, then interpolates: progress 0.5 with EaseOutQuad between 0 and 10 gives
        // 7.5.
        Set(Lerp(Ease(progress)));
    }

    protected abstract T Lerp(float t);
}

public class TweenFloat : TweenLerp<float>
{
    protected override float Lerp(float t)
    {
        // Origin 2, Destination 6 and t 0.25 give 2 + 4 * 0.25 = 3.
        return Origin + (Destination - Origin) * t;
    }
}

public class TweenVector : TweenLerp<Vector3>
{
    protected override Vector3 Lerp(float t)
    {
        // Both curves keep t within 0..1, so the unclamped lerp stays between the two ends.
        return Vector3.LerpUnclamped(Origin, Destination, t);
    }
}

public class TweenCG : TweenFloat
{
    /// <summary>
    /// Set by CreateTweenCG to the group whose alpha the Set delegate drives.
    /// </summary>
    public CanvasGroup CanvasGroup;
}

public class TweenOutline : TweenFloat
{
    public Outline Target;
}

public class TweenFont : TweenFloat
{
}

public class TweenSr : TweenFloat
{
}

public class TweenAudio : TweenFloat
{
}

/// <summary>
/// TweenScale, TweenVec and TweenRect share TweenVector but are separate types, so one object can
/// hold a scale, a position and a size tween and GetComponent finds each apart.
/// </summary>
public class TweenScale : TweenVector
{
}

public class TweenVec : TweenVector
{
}

public class TweenRect : TweenVector
{
}

public class TweenGra : TweenLerp<Color>
{
    protected override Color Lerp(float t)
    {
        return Color.LerpUnclamped(Origin, Destination, t);
    }
}

/// <summary>
/// Start and end scale of one StreamScale step.
/// </summary>
public class VecPair
{
    public Vector3 Origin;
    public Vector3 Destination;

    public VecPair(float x1, float y1, float z1, float x2, float y2, float z2)
    {
        Origin = new Vector3(x1, y1, z1);
        Destination = new Vector3(x2, y2, z2);
    }
}

/// <summary>
/// Steps of scale in order: step i runs Durations[i] from Pairs[i].Origin to its Destination,
/// holds for Pauses[i], and fires Actions[i] as it begins.
/// </summary>
public class StreamScale : TweenRoot
{
    /// <summary>
    /// Hold after step i; the list may be shorter than Durations, and a missing entry counts as
    /// zero.
    /// </summary>
    public List<float> Pauses;
    public List<float> Durations;
    public List<VecPair> Pairs;
    /// <summary>
    /// One action per step; needs at least as many entries as Durations.
    /// </summary>
    public List<UnityAction> Actions;
    /// <summary>
    /// Number of steps whose action has already fired in this run.
    /// </summary>
    public int Step;

    /// <summary>
    /// Resets Progress and Step before running, unlike StartForward, which resumes from the current
    /// Progress.
    /// </summary>
    public void Restart()
    {
        Progress = 0;
        Step = 0;
        StartForward();
    }

    protected override void Apply(float progress)
    {
        // Elapsed seconds into the whole sequence, since Duration is the sum of every step and
        // hold.
        float time = progress * Duration;
        for (int i = 0; i < Durations.Count; i++)
        {
            // Fires the action of each step reached, including steps passed over in one long
            // frame, once per run.
            if (Step <= i)
            {
                Step = i + 1;
                Actions[i]();
            }
            // A step's slot is its run plus its hold.
            float span = Durations[i] + (i < Pauses.Count ? Pauses[i] : 0);
            // Example: Durations 0.2 and 0.3 with Pauses 0.1; at 0.5 s step 0 spans 0.3, leaving
            // 0.2 for step 1, which is 0.2/0.3 of its way. The last step takes any time left over.
            if (time <= span || i == Durations.Count - 1)
            {
                // Math.Min holds the destination scale through the step's pause.
                transform.localScale = Vector3.LerpUnclamped(Pairs[i].Origin, Pairs[i].Destination, Ease(Math.Min(1, time / Durations[i])));
                return;
            }
            time -= span;
        }
    }
}

public static class ExtensionAnim
{
    /// <summary>
    /// Uses a tween of type T already on the object if there is one; its Progress, callbacks and
    /// pending one-time actions are left as they are.
    /// </summary>
    private static T Create<T>(Component target, float duration, bool originActive, bool destinationActive, Curve curve) where T : TweenRoot
    {
        T tween = target.GetComponent<T>() ?? target.gameObject.AddComponent<T>();
        tween.Duration = duration;
        tween.OriginActive = originActive;
        tween.DestinationActive = destinationActive;
        tween.Curve = curve;
        return tween;
    }

    private static T CreateLerp<T, V>(Component target, V origin, V destination, float duration, bool originActive, bool destinationActive, Curve curve, UnityAction<V> set) where T : TweenLerp<V>
    {
        T tween = Create<T>(target, duration, originActive, destinationActive, curve);
        tween.Origin = origin;
        tween.Destination = destination;
        tween.Set = set;
        return tween;
    }

    public static TweenCG CreateTweenCG(this Component target, float origin, float destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        // The lambda captures the object's CanvasGroup, added here when the object has none.
        CanvasGroup group = target.GetComponent<CanvasGroup>() ?? target.gameObject.AddComponent<CanvasGroup>();
        TweenCG tween = CreateLerp<TweenCG, float>(target, origin, destination, duration, originActive, destinationActive, curve, value => { group.alpha = value; });
        tween.CanvasGroup = group;
        return tween;
    }

    public static TweenRoot CreateTweenGra(this Component target, float origin, float destination, float duration, bool originActive, bool destinationActive, Curve curve, bool children = false)
    {
        // Keeps the graphic's current RGB and tweens only its alpha between origin and
        // destination.
        Color color = target.GetComponent<Graphic>().color;
        return CreateTweenGra(target, new Color(color.r, color.g, color.b, origin), new Color(color.r, color.g, color.b, destination), duration, originActive, destinationActive, curve);
    }

    public static TweenRoot CreateTweenGra(this Component target, Color destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        // Origin is the graphic's color at the time of this call.
        return CreateTweenGra(target, target.GetComponent<Graphic>().color, destination, duration, originActive, destinationActive, curve);
    }

    public static TweenRoot CreateTweenGra(this Component target, Color origin, Color destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        Graphic graphic = target.GetComponent<Graphic>();
        return CreateLerp<TweenGra, Color>(target, origin, destination, duration, originActive, destinationActive, curve, value => { graphic.color = value; });
    }

    public static TweenRoot CreateTweenScale(this Component target, Vector3 origin, Vector3 destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        Transform tra = target.transform;
        return CreateLerp<TweenScale, Vector3>(target, origin, destination, duration, originActive, destinationActive, curve, value => { tra.localScale = value; });
    }

    public static TweenRoot CreateTweenVec2D(this Component target, Vector3 destination, float duration, bool world, bool originActive, bool destinationActive, Curve curve)
    {
        // Starts from the transform's current position.
        return CreateTweenVec2D(target, target.transform.position, destination, duration, world, originActive, destinationActive, curve);
    }

    public static TweenRoot CreateTweenVec2D(this Component target, Vector3 origin, Vector3 destination, float duration, bool world, bool originActive, bool destinationActive, Curve curve)
    {
        Transform tra = target.transform;
        // Writes transform.position, the world-space position.
        return CreateLerp<TweenVec, Vector3>(target, origin, destination, duration, originActive, destinationActive, curve, value => { tra.position = value; });
    }

    public static TweenRoot CreateTweenRect(this Component target, Vector3 origin, Vector3 destination, float duration, bool originActive, bool destinationActive, Curve curve, bool children)
    {
        RectTransform rect = target.GetComponent<RectTransform>();
        // Drives the RectTransform's sizeDelta.
        return CreateLerp<TweenRect, Vector3>(target, origin, destination, duration, originActive, destinationActive, curve, value => { rect.sizeDelta = value; });
    }

    public static TweenRoot CreateTweenOutline(this Component target, float origin, float destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        Outline outline = target.GetComponent<Outline>();
        TweenOutline tween = CreateLerp<TweenOutline, float>(target, origin, destination, duration, originActive, destinationActive, curve, value =>
        {
            Color color = outline.effectColor;
            // Keeps the outline's RGB and replaces only its alpha.
            outline.effectColor = new Color(color.r, color.g, color.b, value);
        });
        tween.Target = outline;
        return tween;
    }

    public static TweenRoot CreateTweenFont(this Component target, float origin, float destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        Text text = target.GetComponent<Text>();
        // The cast truncates, so 13.9 becomes size 13.
        return CreateLerp<TweenFont, float>(target, origin, destination, duration, originActive, destinationActive, curve, value => { text.fontSize = (int)value; });
    }

    public static TweenRoot CreateTweenSr(this Component target, float origin, float destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
        return CreateLerp<TweenSr, float>(target, origin, destination, duration, originActive, destinationActive, curve, value =>
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, value);
        });
    }

    public static TweenRoot CreateTweenAudio(this Component target, float origin, float destination, float duration, bool originActive, bool destinationActive, Curve curve)
    {
        AudioSource source = target.GetComponent<AudioSource>();
        return CreateLerp<TweenAudio, float>(target, origin, destination, duration, originActive, destinationActive, curve, value =>
        {
            // Starts playback on the first applied value, so a fade-in also begins the sound.
            source.volume = value;
            if (!source.isPlaying) source.Play();
        });
    }

    public static TweenRoot CreateStreamScale(this Component target, List<float> pauses, List<float> durations, List<VecPair> pairs, bool pingPong, bool reverse, Curve curve, bool resume, List<UnityAction> actions)
    {
        // Duration starts at 0 as the base for the sum below, also on a reused component, and both
        // end states are active.
        StreamScale stream = Create<StreamScale>(target, 0, true, true, curve);
        stream.Pauses = pauses;
        stream.Durations = durations;
        stream.Pairs = pairs;
        stream.Actions = actions;
        // Example: Durations 0.2 and 0.3 with Pauses 0.1 give a total Duration of 0.6.
        for (int i = 0; i < durations.Count; i++)
        {
            stream.Duration += durations[i] + (i < pauses.Count ? pauses[i] : 0);
        }
        return stream;
    }

    public static TweenRoot StreamReForScale(this Component target)
    {
        // Needs a StreamScale that CreateStreamScale added to the same object.
        StreamScale stream = target.GetComponent<StreamScale>();
        stream.Restart();
        return stream;
    }

    public static TweenCG GetTweenCG(this Component target)
    {
        return target.GetComponent<TweenCG>();
    }

    public static TweenRoot GetTweenScale(this Component target)
    {
        return target.GetComponent<TweenScale>();
    }

    public static TweenRoot GetTweenSr(this Component target)
    {
        return target.GetComponent<TweenSr>();
    }

    public static TweenOutline GetTweenOutline(this Component target)
    {
        return target.GetComponent<TweenOutline>();
    }

    /// <summary>
    /// Each helper below starts or reverses the tween of its type on the object, which a matching
    /// Create call must have added.
    /// </summary>
    public static void TweenForCG(this Component target)
    {
        target.GetComponent<TweenCG>().StartForward();
    }

    public static void TweenBacCG(this Component target)
    {
        target.GetComponent<TweenCG>().StartBackward();
    }

    public static void TweenForGra(this Component target)
    {
        target.GetComponent<TweenGra>().StartForward();
    }

    public static void TweenBacGra(this Component target)
    {
        target.GetComponent<TweenGra>().StartBackward();
    }

    public static void TweenForScale(this Component target)
    {
        target.GetComponent<TweenScale>().StartForward();
    }

    public static void TweenBacScale(this Component target)
    {
        target.GetComponent<TweenScale>().StartBackward();
    }

    public static void TweenForVec(this Component target)
    {
        target.GetComponent<TweenVec>().StartForward();
    }

    public static void TweenBacVec(this Component target)
    {
        target.GetComponent<TweenVec>().StartBackward();
    }

    public static void TweenForSr(this Component target)
    {
        target.GetComponent<TweenSr>().StartForward();
    }

    public static void TweenBacSr(this Component target)
    {
        target.GetComponent<TweenSr>().StartBackward();
    }

    public static void TweenForAudio(this Component target)
    {
        target.GetComponent<TweenAudio>().StartForward();
    }

    public static void TweenBacAudio(this Component target)
    {
        target.GetComponent<TweenAudio>().StartBackward();
    }
}
