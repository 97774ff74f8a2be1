using UnityEngine;

/// <summary>
/// The interface root of the fight scene, which the fight panels reach through Instance.
/// </summary>
public class UIFightSceneBeh : MonoBehaviour
{
    private static UIFightSceneBeh instance;

    public static UIFightSceneBeh Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }
}
