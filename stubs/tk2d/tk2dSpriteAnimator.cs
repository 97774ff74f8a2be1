// Stands in for 2D Toolkit's sprite animation: tk2dSpriteAnimationClip and tk2dSpriteAnimator.
using UnityEngine;

/// <summary>
/// An animation clip; the frames are not drawn, only its length in seconds and whether it loops count.
/// </summary>
public class tk2dSpriteAnimationClip
{
    public float length = 1f;
    public bool loop;
}

/// <summary>
/// Plays its DefaultClip over the host clock. When a clip that does not loop has run its length,
/// playing stops and AnimationCompleted is called; a looping clip plays until stopped.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    private bool playing;
    private float clipTime;

    /// <summary>
    /// The sprite this animator animates, on the same object (added when the view has none).
    /// </summary>
    public tk2dSprite Sprite
    {
        get { return GetComponent<tk2dSprite>() ?? gameObject.AddComponent<tk2dSprite>(); }
    }

    public void Play()
    {
        playing = true;
        clipTime = 0f;
    }

    void Update()
    {
        if (!playing || DefaultClip.loop)
        {
            return;
        }
        clipTime += Time.deltaTime;
        if (clipTime >= DefaultClip.length)
        {
            playing = false;
            if (AnimationCompleted != null)
            {
                AnimationCompleted(this, DefaultClip);
            }
        }
    }
}
