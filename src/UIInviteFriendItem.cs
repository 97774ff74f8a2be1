/*
 * One row in the invite-friend list. It shows a friend's name, hero icon, VIP mark and online
 * state, and runs a per-row invite countdown. The remaining seconds are stored in the room player
 * behaviour's InvitingDic, keyed by the friend DTO. A row shown again for the same DTO object
 * therefore resumes the countdown instead of offering the button. InviteClick starts a one-second
 * TimeUpdate tick plus a CancelInvite after inviteTime seconds, and CancelInvite removes the entry
 * and brings the button back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using config;
using zillionaire.uicommon;

public class UIInviteFriendItem : MonoBehaviour 
{
    public UILabel name;
    public UISprite icon;
    public UISprite inviteStatus;
    public GameObject inviting;
    public UIButton inviteBtn;
    public UILabel timeLabel;
    
    public UIAtlas iconAtlas;
    public UIAtlas iconGrayAtlas;
    
    public UIAtlas inviteBtnAtlas;
    public UIAtlas inviteBtnGrayAtlas;
    
    public UIAtlas iconBGAtlas;
    public UIAtlas iconBGGrayAtlas;
    
    public UISprite iconBGSprite;
    public UISprite inviteBtnBGSprite;
    public UILabel inviteBtnLabel;
    
    private FriendUserInfoDTO dto;
    private UIRoomPlayerBeh roomPlayerBeh;
    /// <summary>
    /// Seconds left in the invite countdown; it is reset to 10 after each cancel.
    /// </summary>
    private int inviteTime = 10;
    public UISprite vSprite;
    
    public void Show(FriendUserInfoDTO dto) {
        this.dto = dto;
        name.text = dto.NickName;
        
        icon.spriteName = Config.Instance().GetBaseHeroConfig(dto.UserHeroConfig).Icon;
        
        SetVSprite(dto.IsVip);
        
        SetInviteStatus();
    }
    
    public void InviteClick() {
        // Sends the invite along with the seat position from the current room window, and records
        // the friend as invited in RoomModule.
        RoomModule.Instance().InviteFriendForGame(dto.UserId, WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>().playerBeh.position);
        RoomModule.Instance().AddInvitedFriend(dto.UserId);
        inviting.SetActive(true);
        inviteBtn.gameObject.SetActive(false);
        InvokeRepeating("TimeUpdate", 0.01F, 1F);
        Invoke("CancelInvite", inviteTime);
        if(roomPlayerBeh.InvitingDic.ContainsKey(dto) == false) {
            roomPlayerBeh.InvitingDic.Add(dto, inviteTime);
        }
    }
    
    private void SetInviteStatus() {
        // The room player behaviour is looked up from the current room window on first use and
        // cached for later calls.
        if(roomPlayerBeh == null) {
            UIRoomScene roomScene = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
            if(roomScene != null) {
                roomPlayerBeh = roomScene.playerBeh;
            }
        }
        
        if(dto != null) {
            SetStatus(DataModule.Instance().MyFriendDAO.OnlineFriendList.Contains(dto.UserId));
            inviteBtn.gameObject.SetActive(!roomPlayerBeh.InvitingDic.ContainsKey(dto));
            inviting.SetActive(roomPlayerBeh.InvitingDic.ContainsKey(dto));
            // Resuming an invite: for example, a stored value of 6 shows 6, ticks down once per
            // second, and cancels after 6 seconds.
            if(roomPlayerBeh.InvitingDic.ContainsKey(dto)) {
                inviteTime = roomPlayerBeh.InvitingDic[dto];
                timeLabel.text = inviteTime.ToString();
                InvokeRepeating("TimeUpdate", 0.01F, 1F);
                Invoke("CancelInvite", inviteTime);
            }
        }
    }
    
    /// <summary>
    /// The entry is removed before SetInviteStatus, so the row shows the invite button again
    /// rather than resuming the countdown.
    /// </summary>
    private void CancelInvite() {
        RoomModule.Instance().RemoveInvitedFriend(dto.UserId);
        roomPlayerBeh.InvitingDic.Remove(dto);

        SetInviteStatus();
        
        inviteTime = 10;
        CancelInvoke("TimeUpdate");
    }
    
    private void TimeUpdate() {
        // Starting from 10, ticks at 0.01s, 1.01s … 9.01s bring the value to 0 just before
        // CancelInvite fires at 10s. Each value is written back so a recreated row resumes from
        // it, and the label never shows a negative number.
        inviteTime--;
        timeLabel.text = inviteTime > 0 ? inviteTime.ToString() : "0";
        roomPlayerBeh.InvitingDic[dto] = inviteTime;
    }
    
    public void SetStatus(bool isOnline) {
        // An offline friend gets grey atlases for the icon, frame and button, a different button
        // label, and a disabled invite button.
        inviteStatus.spriteName = isOnline ? "BattleRoom_Word_ON" : "BattleRoom_Word_OFF";
        inviteStatus.MakePixelPerfect();
        
        icon.atlas = isOnline ? iconAtlas : iconGrayAtlas;
        iconBGSprite.atlas = isOnline ? iconBGAtlas : iconBGGrayAtlas;
        
        inviteBtnBGSprite.atlas = isOnline ? inviteBtnAtlas : inviteBtnGrayAtlas;
        inviteBtnLabel.text = isOnline ? Config.GetTranslateDescription("6010032") : Config.GetTranslateDescription("6010033");
        inviteBtn.isEnabled = isOnline;
    }
    
    public void SetVSprite(bool isShow)
    {
        if (isShow)
        {
            // The VIP mark is placed right after the name label's text, so Show sets the name
            // before it calls this.
            vSprite.transform.localPosition = UICommon.CalculateSpritePosAfterLabel(AlignmentType.Left, name, vSprite);
        }
        vSprite.gameObject.SetActive(isShow);
    }
}
