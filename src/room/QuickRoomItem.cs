using UnityEngine;

/// <summary>
/// A seat of the quick-match rooms, which can also be locked when the room is smaller than four.
/// </summary>
public class QuickRoomItem : UIRoomPlayerItem
{
    public GameObject lockObj;

    /// <summary>
    /// Unlocks the seat; the window may have shown its player already.
    /// </summary>
    public void Init()
    {
        lockObj.SetActive(false);
        freeObj.SetActive(null == PlayerDTO);
    }

    public void ShowLockUI()
    {
        freeObj.SetActive(false);
        lockObj.SetActive(true);
    }

    public void UnLockRsp()
    {
        lockObj.SetActive(false);
        freeObj.SetActive(true);
    }
}
