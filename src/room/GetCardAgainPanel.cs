using UnityEngine;

/// <summary>
/// The panel to draw a chance card again, with its not-enough-gold part.
/// </summary>
public class GetCardAgainPanel : MonoBehaviour
{
    public UIPanel lessGoldPanel;
}
