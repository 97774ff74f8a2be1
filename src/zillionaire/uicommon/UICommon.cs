using UnityEngine;

namespace zillionaire.uicommon
{
    /// <summary>
    /// The kinds of tween a view object may carry.
    /// </summary>
    public enum TweenType
    {
        Scale,
        Colour,
        Alpha,
        Position
    }

    /// <summary>
    /// How GetCdTime writes a time.
    /// </summary>
    public enum FormatTimeType
    {
        Minute
    }

    /// <summary>
    /// Where a sprite goes beside a label.
    /// </summary>
    public enum AlignmentType
    {
        Left
    }

    /// <summary>
    /// Helpers shared by the windows.
    /// </summary>
    public class UICommon
    {
        /// <summary>
        /// Width given to one character of a label, which has no font here.
        /// </summary>
        private const float charWidth = 20f;

        /// <summary>
        /// Makes a copy of the prefab under the parent, keeping the prefab's own position and scale.
        /// </summary>
        public static GameObject CreatePrefabOri(Transform parent, GameObject prefab, string name)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
            go.name = name;
            go.transform.parent = parent;
            return go;
        }

        /// <summary>
        /// Puts the child under the parent at its origin, at scale one, on the parent's layer.
        /// </summary>
        public static void AddParent(GameObject parent, GameObject child)
        {
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;
            child.layer = parent.layer;
        }

        /// <summary>
        /// Plays the object's tween of that type from its start.
        /// </summary>
        public static void SetTween(GameObject go, TweenType type)
        {
            UITweener tween = GetTween(go, type);
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        /// <summary>
        /// Stops the object's tween of that type.
        /// </summary>
        public static void DisableTween(GameObject go, TweenType type)
        {
            GetTween(go, type).enabled = false;
        }

        private static UITweener GetTween(GameObject go, TweenType type)
        {
            switch (type)
            {
                case TweenType.Scale:
                    return go.GetComponent<TweenScale>();
                case TweenType.Colour:
                    return go.GetComponent<TweenColor>();
                case TweenType.Alpha:
                    return go.GetComponent<TweenAlpha>();
                default:
                    return go.GetComponent<TweenPosition>();
            }
        }

        /// <summary>
        /// Writes a time in seconds; Minute gives "mm:ss", for example 125 gives "02:05".
        /// </summary>
        public static string GetCdTime(long time, FormatTimeType type)
        {
            return string.Format("{0:00}:{1:00}", time / 60, time % 60);
        }

        /// <summary>
        /// The position that puts the sprite just after the label's text, on the label's line.
        /// </summary>
        public static Vector3 CalculateSpritePosAfterLabel(AlignmentType alignment, UILabel label, UISprite sprite)
        {
            Vector3 pos = label.transform.localPosition;
            return new Vector3(pos.x + label.text.Length * charWidth, pos.y, sprite.transform.localPosition.z);
        }
    }
}
