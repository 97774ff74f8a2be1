using System;
using UnityEngine;

/// <summary>
/// The platform sign-in side. No SDK switch ever arrives here, so the game's own login is used.
/// </summary>
public class PlatformLoginModule
{
    private static PlatformLoginModule instance;

    public static PlatformLoginModule Instance()
    {
        if (instance == null)
        {
            instance = new PlatformLoginModule();
        }
        return instance;
    }

    public bool HasReceiveSDKSwitcher()
    {
        return false;
    }

    public bool HasEnableSDKLogin()
    {
        return false;
    }

    public string GetName()
    {
        return DataModule.Instance().MySelfDAO.UserName;
    }

    public string GetUUID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// Where tracking records are posted: env ZILLIONAIRE_SAMPLE_URL, else this machine.
    /// </summary>
    public string GetSampleURL()
    {
        return Environment.GetEnvironmentVariable("ZILLIONAIRE_SAMPLE_URL") ?? "http://127.0.0.1:8090/sample";
    }
}
