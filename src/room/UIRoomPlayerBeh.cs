using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

/// <summary>
/// The seats of a room window, in player order, and the invite-friend list that a free seat opens.
/// </summary>
public class UIRoomPlayerBeh : MonoBehaviour
{
    private const string inviteItemPath = "Prefabs/EnterRoom/InviteFriendItem";

    public List<UIRoomPlayerItem> lists;
    public UIPanel inviteFriendPanel;
    public UIGrid inviteGrid;
    /// <summary>
    /// The seat the invite list was opened for.
    /// </summary>
    public int position;

    private Dictionary<PlayerEnum, int> playerIntroPosDic;
    private List<GameObject> inviteItems = new List<GameObject>();

    /// <summary>
    /// Player index to seat: the players in their enum order take seats 0 to 3.
    /// </summary>
    public Dictionary<PlayerEnum, int> PlayerIntroPosDic
    {
        get
        {
            if (null == playerIntroPosDic)
            {
                playerIntroPosDic = new Dictionary<PlayerEnum, int>();
                foreach (PlayerEnum player in Enum.GetValues(typeof(PlayerEnum)))
                {
                    if (PlayerEnum.None != player)
                    {
                        playerIntroPosDic.Add(player, playerIntroPosDic.Count);
                    }
                }
            }
            return playerIntroPosDic;
        }
    }

    /// <summary>
    /// Friends invited and not answered yet, with the seconds left of each invitation.
    /// </summary>
    public Dictionary<FriendUserInfoDTO, int> InvitingDic { get; } = new Dictionary<FriendUserInfoDTO, int>();

    /// <summary>
    /// The window closes: its seats are freed, to be filled again from the room when it opens.
    /// </summary>
    void OnDisable()
    {
        foreach (UIRoomPlayerItem item in lists)
        {
            item.Leave();
        }
    }

    public void ShowInvitePanel(UIRoomPlayerItem seat)
    {
        position = lists.IndexOf(seat);
        inviteFriendPanel.gameObject.SetActive(true);
        ShowInviteList();
        RoomModule.Instance().GetOnlineFriends();
    }

    public void CloseInviteClick()
    {
        inviteFriendPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the rows, one per friend; a row of a friend still invited resumes its count.
    /// </summary>
    public void ShowInviteList()
    {
        foreach (GameObject go in inviteItems)
        {
            Destroy(go);
        }
        inviteItems.Clear();
        foreach (FriendUserInfoDTO friend in DataModule.Instance().MyFriendDAO.FriendList)
        {
            GameObject item = Instantiate(Resources.Load(inviteItemPath)) as GameObject;
            zillionaire.uicommon.UICommon.AddParent(inviteGrid.gameObject, item);
            item.GetComponent<UIInviteFriendItem>().Show(friend);
            inviteItems.Add(item);
        }
        inviteGrid.repositionNow = true;
    }

    /// <summary>
    /// The line shows on the speaker's seat, unless this player refuses chat.
    /// </summary>
    public void ShowChat(PlayerEnum playerIndex, string content)
    {
        if (!RoomModule.Instance().receiveDialogue) return;
        lists[PlayerIntroPosDic[playerIndex]].ShowChat(content);
    }

    /// <summary>
    /// The friend request to inviteId is sent: that seat's add-friend button goes.
    /// </summary>
    public void AddFriendRsp(string inviteId)
    {
        foreach (UIRoomPlayerItem item in lists)
        {
            if (null != item.PlayerDTO && item.PlayerDTO.UserId == inviteId)
            {
                item.HideAddFriend();
            }
        }
    }
}
