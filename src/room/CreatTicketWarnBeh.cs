using UnityEngine;

/// <summary>
/// The help panel about create-room tickets in a created room.
/// </summary>
public class CreatTicketWarnBeh : MonoBehaviour
{
    public void OnCloseClick()
    {
        gameObject.SetActive(false);
    }
}
