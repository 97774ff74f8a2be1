/*
 * Shows a popup asking whether to befriend a player in the current room, then on confirm sends a
 * friend invite for that player's id, or closes and shows a centered tip when no more invites may
 * be sent.
 */
using UnityEngine;
using zillionaire.uicommon;
using zillionaire.module.friends;

public class RoomAddFriendScript : MonoBehaviour {

    public UILabel infoLabel;

    private string colorText = "[51698C]";
    private string colorName = "[EB6C56]";

    private string addFriendId = string.Empty;
    public void Show(string id)
    {
        // Kept so the later confirm click invites the same player this popup was opened for.
        addFriendId = id;
		string name = config.Config.GetTranslateDescription("6010001");
		name = name.Replace("#" , RoomModule.Instance().GetPlayerDTO(id).NickName);
        infoLabel.text = name;
        this.gameObject.SetActive(true);
    }

    public void AddFriendClick()
    {
        if (FriendsModule.Instance().CanInviteFriend())
        {
            FriendsModule.Instance().InviteFriendReq(addFriendId);
        }
        else
        {
            OnCloseClick();
			WindowCommonUI.Instance().TipsScreenCenter(this.transform , config.Config.GetTranslateDescription("1020011"), false);
        }
    }
    public void OnCloseClick()
    {
        this.gameObject.SetActive(false);
    }
}
