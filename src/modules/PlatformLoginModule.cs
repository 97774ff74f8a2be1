using System;
using UnityEngine;

/// <summary>
/// The platform sign-in side. The SDK switch is the setting ZILLIONAIRE_SDK_LOGIN: unset, no switch
/// has arrived and the game's own login is used; "on" turns SDK login on.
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
        return Environment.GetEnvironmentVariable("ZILLIONAIRE_SDK_LOGIN") != null;
    }

    public bool HasEnableSDKLogin()
    {
        return Environment.GetEnvironmentVariable("ZILLIONAIRE_SDK_LOGIN") == "on";
    }

    /// <summary>
    /// The account's name; empty when none was given.
    /// </summary>
    public string GetName()
    {
        return DataModule.Instance().MySelfDAO.UserName ?? string.Empty;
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
