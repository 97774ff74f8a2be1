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
/// Lays out its active children on one line, 200 apart. Setting repositionNow lays them out on the
/// next Update.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow)
        {
            return;
        }
        repositionNow = false;
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            child.localPosition = new Vector3(i * 200f, 0f, child.localPosition.z);
            i++;
        }
    }
}
