// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and its UIAtlas.
using UnityEngine;

/// <summary>
/// Base of the drawn widgets: holds the colour (its alpha is the widget's alpha) and the depth.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

/// <summary>
/// A text label; the text may carry NGUI colour tags such as "[ff0000]".
/// </summary>
public class UILabel : UIWidget
{
    public string text = "";
}

/// <summary>
/// A sprite from an atlas; the art is not drawn, so it only remembers which sprite it shows.
/// </summary>
public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;

    /// <summary>
    /// Sizes the widget to its sprite's pixels; the placeholder art has no size, so nothing changes.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

/// <summary>
/// A widget drawing a texture; uvRect is the part of the texture shown.
/// </summary>
public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>
/// A sprite atlas; only its identity matters here.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}
