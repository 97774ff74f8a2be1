using UnityEngine;

/// <summary>
/// The fight board's tile layer; touches on the board count only while IsAllowedTouch is set.
/// </summary>
public class TileLayerBeh : MonoBehaviour
{
    private static TileLayerBeh instance;

    public static TileLayerBeh Instance()
    {
        return instance;
    }

    public bool IsAllowedTouch { get; set; }

    void Awake()
    {
        instance = this;
        IsAllowedTouch = true;
    }
}
