// Stands in for NGUI's input controls: UIButton, UIInput, UIPopupList, UISlider.
using UnityEngine;

/// <summary>
/// A button; its click is wired by name in the view, so here it only holds whether it is enabled.
/// </summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public Color defaultColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Tints the button for its enabled state; the placeholder art has no tint to change.
    /// </summary>
    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
    }
}

/// <summary>
/// A text field: setting the value also shows it on its label, or the default text while empty.
/// On waking it shows the default text only where no one has set the label's text yet.
/// </summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public string defaultText = "";
    private string mValue = "";

    void Awake()
    {
        if (string.IsNullOrEmpty(label.text)) label.text = defaultText;
    }

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            label.text = string.IsNullOrEmpty(value) ? defaultText : value;
        }
    }
}

/// <summary>
/// A drop-down list; value is the chosen item.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public string value = "";
}

/// <summary>
/// A progress slider; value runs from 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour
{
    public float value;
}
