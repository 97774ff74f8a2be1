// Stands in for the platform sign-in SDK: Login signs in at once as this machine's user, and the game logs in with that name.
using System;
using UnityEngine;

public class SDKManager
{
    /// <summary>
    /// Signs in as this machine's user; the game then logs in to its server with that name.
    /// </summary>
    public static void Login()
    {
        Debug.Log("SDKManager.Login: signed in as " + Environment.UserName);
        DataModule.Instance().MySelfDAO.UserName = Environment.UserName;
        GameBeh.Instance().StartConnection();
    }

    public static void SetUserInfo()
    {
        Debug.Log("SDKManager.SetUserInfo: no platform SDK");
    }
}
