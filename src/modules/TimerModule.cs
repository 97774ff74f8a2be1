using System.Collections.Generic;

public delegate void TimerCallback();

/// <summary>
/// Calls each registered callback once when Utility.GetCurSystemTime reaches its time. GameBeh.Update
/// drives it.
/// </summary>
public class TimerModule
{
    private static TimerModule instance;

    private List<KeyValuePair<long, TimerCallback>> timers = new List<KeyValuePair<long, TimerCallback>>();

    public static TimerModule Instance()
    {
        if (instance == null)
        {
            instance = new TimerModule();
        }
        return instance;
    }

    public void RegisterTimer(long time, TimerCallback callback)
    {
        timers.Add(new KeyValuePair<long, TimerCallback>(time, callback));
    }

    /// <summary>
    /// Removes every timer of an equal callback (same object and method).
    /// </summary>
    public void UnRegisterTimer(TimerCallback callback)
    {
        timers.RemoveAll(t => t.Value == callback);
    }

    public void Update()
    {
        long now = Utility.GetCurSystemTime();
        List<KeyValuePair<long, TimerCallback>> due = timers.FindAll(t => t.Key <= now);
        timers.RemoveAll(t => t.Key <= now);
        foreach (KeyValuePair<long, TimerCallback> timer in due)
        {
            timer.Value();
        }
    }
}
