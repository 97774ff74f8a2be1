// Stands in for the platform sign-in SDK (no platform here: calls are only logged).
using UnityEngine;

public class SDKManager
{
    public static void Login()
    {
        Debug.Log("SDKManager.Login: no platform SDK");
    }

    public static void SetUserInfo()
    {
        Debug.Log("SDKManager.SetUserInfo: no platform SDK");
    }
}
