// Stands in for NGUI's containers: UIRoot, UIPanel and UIGrid.
using UnityEngine;

/// <summary>
/// The root of an NGUI interface.
/// </summary>
public class UIRoot : MonoBehaviour
{
}

/// <summary>
/// A panel grouping widgets; shown and hidden through its game object.
/// </summary>
public class UIPanel : MonoBehaviour
{
}

/// <summary>
/// Lays out its active children in cells, left to right and then downwards, maxPerLine to a line
/// (0 keeps them on one line). Setting repositionNow lays them out on the next Update.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, child.localPosition.z);
            i++;
        }
    }
}
