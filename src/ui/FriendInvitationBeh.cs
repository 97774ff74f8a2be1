using UnityEngine;
using protocol;

/// <summary>
/// The dialog of a friend's invitation to a game: shows the friend and what is lacking, and
/// answers through the callback.
/// </summary>
public class FriendInvitationBeh : MonoBehaviour
{
    public delegate void ReceiveInvitationDelegate(bool isReceived);

    public UILabel nameLabel;
    public UILabel lackLabel;

    private ReceiveInvitationDelegate callback;

    public void Show(FriendUserInfoDTO friend, EnterRoomLack lack, ReceiveInvitationDelegate callback)
    {
        this.callback = callback;
        nameLabel.text = friend.NickName;
        lackLabel.text = lack.ToString();
        gameObject.SetActive(true);
    }

    public void OnAcceptClick()
    {
        gameObject.SetActive(false);
        callback(true);
    }

    public void OnRefuseClick()
    {
        gameObject.SetActive(false);
        callback(false);
    }
}
