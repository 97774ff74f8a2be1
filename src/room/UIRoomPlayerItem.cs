using UnityEngine;
using protocol;

/// <summary>
/// One seat of a room: the player sitting there (name, host and ready marks, chat bubble, add
/// friend button) or a free seat with its invite button.
/// </summary>
public class UIRoomPlayerItem : MonoBehaviour
{
    private const float chatShowTime = 3F;

    public GameObject playerObj;
    public GameObject freeObj;
    public UILabel nameLabel;
    public GameObject hostMark;
    public GameObject readyMark;
    public GameObject addFriendBtn;
    public GameObject chatBubble;
    public UILabel chatLabel;

    public PlayerIntroDTO PlayerDTO { get; private set; }

    public void Show(PlayerIntroDTO dto)
    {
        PlayerDTO = dto;
        freeObj.SetActive(false);
        playerObj.SetActive(true);
        nameLabel.text = dto.NickName;
        hostMark.SetActive(dto.PlayerIndex == RoomModule.Instance().HostPlayerIndex);
        readyMark.SetActive(dto.Status == PlayerStatus.Ready);
        addFriendBtn.SetActive(dto.PlayerIndex != RoomModule.Instance().MyPlayerIndex
                               && null == DataModule.Instance().MyFriendDAO.GetFriend(dto.UserId));
    }

    /// <summary>
    /// The host has no ready state.
    /// </summary>
    public void ShowHostUI()
    {
        hostMark.SetActive(true);
        readyMark.SetActive(false);
    }

    public void Leave()
    {
        PlayerDTO = null;
        CancelInvoke("HideChat");
        chatBubble.SetActive(false);
        hostMark.SetActive(false);
        readyMark.SetActive(false);
        addFriendBtn.SetActive(false);
        playerObj.SetActive(false);
        freeObj.SetActive(true);
    }

    public void PrepareFight(bool isPrepared)
    {
        readyMark.SetActive(isPrepared);
    }

    public void ShowChat(string content)
    {
        chatLabel.text = content;
        chatBubble.SetActive(true);
        CancelInvoke("HideChat");
        Invoke("HideChat", chatShowTime);
    }

    private void HideChat()
    {
        chatBubble.SetActive(false);
    }

    /// <summary>
    /// The free seat's invite button: opens the invite list for this seat.
    /// </summary>
    public void FreeSeatClick()
    {
        WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>().playerBeh.ShowInvitePanel(this);
    }

    public void AddFriendSeatClick()
    {
        WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>().addFriendPanel.Show(PlayerDTO.UserId);
    }

    /// <summary>
    /// The friend request to this seat's player is sent, so the button goes.
    /// </summary>
    public void HideAddFriend()
    {
        addFriendBtn.SetActive(false);
    }
}
