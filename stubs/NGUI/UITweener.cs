// Stands in for NGUI's tweens: UITweener and TweenPosition, TweenScale, TweenAlpha, TweenColor.
using UnityEngine;

/// <summary>
/// While enabled, runs from `from` to `to` over `duration` seconds of the host clock; on the last
/// frame it sets `to` exactly and disables itself. Like NGUI, an enabled tween plays as soon as
/// its object is active, so a view whose tween must wait for the code sets "enabled": false.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float factor;

    void Update()
    {
        factor = duration > 0f ? System.Math.Min(1f, factor + Time.deltaTime / duration) : 1f;
        Sample(factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }

    public void PlayForward()
    {
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(0f);
    }

    /// <summary>
    /// Starts from the beginning at once.
    /// </summary>
    protected void Play(float seconds)
    {
        duration = seconds;
        ResetToBeginning();
        enabled = true;
    }

    /// <summary>
    /// Sets the value at t (0 gives from, 1 gives to, both exactly).
    /// </summary>
    protected abstract void Sample(float t);

    protected static float Lerp(float a, float b, float t)
    {
        return a * (1f - t) + b * t;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
    }
}

/// <summary>
/// Moves its object's local position.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public void Begin(Vector3 from, Vector3 to, float duration)
    {
        this.from = from;
        this.to = to;
        Play(duration);
    }

    protected override void Sample(float t)
    {
        transform.localPosition = Lerp(from, to, t);
    }
}

/// <summary>
/// Scales its object.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public void Begin(Vector3 from, Vector3 to, float duration)
    {
        this.from = from;
        this.to = to;
        Play(duration);
    }

    protected override void Sample(float t)
    {
        transform.localScale = Lerp(from, to, t);
    }
}

/// <summary>
/// Fades the widget on its object, if it has one.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public void Begin(float from, float to, float duration)
    {
        this.from = from;
        this.to = to;
        Play(duration);
    }

    protected override void Sample(float t)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Lerp(from, to, t);
        }
    }
}

/// <summary>
/// Tints the widget on its object, if it has one.
/// </summary>
public class TweenColor : UITweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(1f, 1f, 1f, 1f);

    protected override void Sample(float t)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t));
        }
    }
}
