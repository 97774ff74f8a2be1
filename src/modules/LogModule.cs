using System;
using UnityEngine;

/// <summary>
/// The game's log: everything goes to the engine's Debug log.
/// </summary>
public class LogModule
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message, string extra)
    {
        Debug.LogWarning(message + extra);
    }

    public static void LogException(string message, Exception exception)
    {
        Debug.LogError(exception == null ? message : message + "\n" + exception);
    }

    /// <summary>
    /// Logs the message as an error when the condition is false; the caller goes on either way.
    /// </summary>
    public static void LogAssert(bool condition, string message)
    {
        if (!condition)
        {
            Debug.LogError("Assert failed: " + message);
        }
    }
}
