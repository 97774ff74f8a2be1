using UnityEngine;

public class Utility
{
    /// <summary>
    /// The current time in whole seconds on the host clock.
    /// </summary>
    public static long GetCurSystemTime()
    {
        return (long)Time.time;
    }
}
