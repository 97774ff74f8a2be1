using UnityEngine;

/// <summary>
/// The idle-quit clock of a room: the seconds left before the player is taken out.
/// </summary>
public class ClockStatus : MonoBehaviour
{
    public UILabel clockLabel;

    public void ShowClockNum(long seconds)
    {
        clockLabel.text = (seconds > 0 ? seconds : 0).ToString();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
