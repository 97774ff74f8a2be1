/*
 * Base room window shared by the quick and team room screens. It fills seat items from player
 * DTOs, keeps the start/ready button in step with each player's preparation state, and runs an
 * idle-quit timer. The timer is registered with TimerModule at playerLeftTime plus the current
 * time, and that deadline is cached in preRegistTime. A one-second HandleLeftQuitTime tick turns
 * the deadline into the on-screen clock, and RoomUnRegistTime turns it back into remaining time.
 * When the timer expires, RoomTimeQuit requests leaving the room.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using protocol;
using zillionaire.uicommon;

public class UIRoomScene : AbsUIWindow
{
    /// <summary>
    /// Resource path of the animation instantiated on the start button label when the fight begins.
    /// </summary>
    private const string cloverAnimaPath = "Prefabs/EnterRoom/CloverAnima";

    public UIRoomPlayerBeh playerBeh;
    public UIButton startGameBtn;
    public UILabel startGameLabel;
    public UIBottomAddScript bottomAdd;
    public UISprite fightLevelSprite;
    public UILabel fightCostLabel;
    public UILabel fightLevelLabel;
    public UILabel mapLabel;
    public UILabel hostQuitTime;
    public GameObject quitTimeObj;
    public GameObject quitTimeAnima;
    public UISprite maskPropSprite;
    public RoomPropScript roomPropScript;
    public UIDialoguePanel dialoguePanel;
    public RoomGetChanceCardScript chanceCardScript;
    public RoomAddFriendScript addFriendPanel;
    public ClockStatus clockStatus;
    public UIButton randomBtn;
    public UILabel randomBtnLabel;
    public CreatTicketWarnBeh creatTicketHelpPanel;
    public UIRoot mainEffectRoot;
    public UIPanel mainTopPanel;
    public UIPanel maskPanel;

    /// <summary>
    /// Translated labels loaded in OnAwake. UpdateStartGameBtn compares its text against startText
    /// to swap in the host's start wording.
    /// </summary>
    protected string readyText = string.Empty;
    protected string prepareText = string.Empty;
    protected string startText = string.Empty;
    protected string freeKillText = string.Empty;
    protected string teamKillText = string.Empty;
    protected string hostQuitWarnText = string.Empty;
    
    /// <summary>
    /// Absolute deadline of the current quit timer, in Utility.GetCurSystemTime units; only
    /// RoomRegistTime sets it.
    /// </summary>
    private long preRegistTime;

    public override void OnAwake() {
        readyText = Config.GetTranslateDescription("6000021");
        prepareText = Config.GetTranslateDescription("6000020");
        startText = Config.GetTranslateDescription("6000019");
        freeKillText = Config.GetTranslateDescription("6000022");
        teamKillText = Config.GetTranslateDescription("6000023");
        hostQuitWarnText = Config.GetTranslateDescription("6010014");
    }
    
    public virtual void OnRoomEnable() {

    }
    
    public override void OnMonoEnable () {
        
        // If the room data was already cleared, the window pops itself and skips all setup.
        if(RoomModule.Instance().DataHasClear()) {
            WindowManagerBeh.Instance().PopWindow();
            return;
        }
        
        quitTimeObj.SetActive(false);
        maskPropSprite.gameObject.SetActive(false);
        mainTopPanel.gameObject.SetActive(false);
        
        
        string fightBattleId = RoomModule.Instance().battleID;
        FightingBattleConfig battleConfig = Config.Instance().GetFightingBattleConfig(fightBattleId);
        fightLevelSprite.spriteName = battleConfig.TitlePic;
        fightCostLabel.text = battleConfig.BattleType;
        
        if (RoomModule.Instance().RoomType == RoomType.Team) {
            fightLevelLabel.text = teamKillText;
        }
        else {
            fightLevelLabel.text = freeKillText;
        }
        
        InitUI();
        Logic.Instance().SendMessage(new RoomSceneLoadDoneMessage());
        LogModule.Log("Enter room scene!");
      
        // Every sub-panel is hidden each time the window is shown. OnRoomEnable runs after this
        // shared setup so subclasses can lock or reset seats on top of it.
        dialoguePanel.dialoguePanel.gameObject.SetActive(false);
        dialoguePanel.editorCharPanel.gameObject.SetActive(false);
        addFriendPanel.gameObject.SetActive(false);
        chanceCardScript.getCardPanel.gameObject.SetActive(false);
        chanceCardScript.getCardAgainPanel.gameObject.SetActive(false);
        mainEffectRoot.gameObject.SetActive(false);
        bottomAdd.UpdateBottom();
        bottomAdd.gameObject.SetActive(true);
        bottomAdd.UpgradeEffectHandle();
        bottomAdd.CheckLevelOpenFunc(false);
        OnRoomEnable();
        WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);
        playerBeh.inviteFriendPanel.gameObject.SetActive(false);
        maskPanel.gameObject.SetActive(false);
        chanceCardScript.getCardAgainPanel.lessGoldPanel.gameObject.SetActive(false);
    }
    
    private void InitUI() {
        // An unknown map type leaves mapLabel unchanged and logs an exception.
        switch (RoomModule.Instance ().GetMapType ()) {
        case MapType.Star:
            mapLabel.text = Config.GetTranslateDescription ("6010025");
            break;
        case MapType.World:
            mapLabel.text = Config.GetTranslateDescription ("6010024");
            break;
        default:
            LogModule.LogException ("getMapDes has er:" + RoomModule.Instance ().GetMapType ().ToString (), null);
            break;
        }
    }
    
    /// <summary>
    /// Runs every second once StartRoom has started it. For the host, when everyone is prepared and
    /// the newbie flow is done, it shows the clock and schedules one host warning 5 seconds later,
    /// with canWarnHostQuit preventing a reschedule. Otherwise the warning is re-armed and the
    /// clock hidden. A guest still Preparing sees the clock, and everyone else has it hidden.
    /// </summary>
    private void HandleLeftQuitTime() {
        
        if(RoomModule.Instance ().AmIHost () && !RoomModule.Instance().DataHasClear()) {
            if(RoomModule.Instance().IsAllPrepared () && DataModule.Instance().MySelfDAO.NewBieFinished) {
                // For example, a preRegistTime of 1000 at current time 970 shows 30.
                clockStatus.ShowClockNum(preRegistTime - Utility.GetCurSystemTime());
                if(RoomModule.Instance().canWarnHostQuit) {
                    Invoke("HostQuitWarn", 5F);
                    RoomModule.Instance().canWarnHostQuit = false;
                }
            }
            else {
                RoomModule.Instance().canWarnHostQuit = true;
                clockStatus.Close();
            }
        }
        else if(RoomModule.Instance().GetMyself().Status == PlayerStatus.Preparing && !RoomModule.Instance().AmIHost() && !RoomModule.Instance().DataHasClear()) {
                clockStatus.ShowClockNum(preRegistTime - Utility.GetCurSystemTime());
        }
        else {
            clockStatus.Close();
        }
    }
    
    private void HostQuitWarn() {
        WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform, hostQuitWarnText, false);
    }
    
    public void StartRoom (Dictionary<PlayerEnum, PlayerIntroDTO> playerIntroDic) {
        // PlayerIntroPosDic maps a player enum to a seat index in playerBeh.lists.
        foreach (KeyValuePair<PlayerEnum, PlayerIntroDTO> pair in playerIntroDic) {
            playerBeh.lists[playerBeh.PlayerIntroPosDic[pair.Key]].Show(pair.Value);
        }
        
        // The host's button is enabled only when all players are prepared. The quit timer also
        // starts in that case, but only once the newbie flow is finished.
        if(RoomModule.Instance().AmIHost ()) {
            bool allPrepared = RoomModule.Instance().IsAllPrepared();
            UpdateStartGameBtn(allPrepared, startText);
            if(allPrepared && DataModule.Instance().MySelfDAO.NewBieFinished){
                RoomRegistTime();
            }
        }
        else {
            // A guest in Preparing gets an enabled prepare button and a running timer. A Ready
            // guest gets the ready button and the prop mask, and no timer.
            PlayerStatus status = RoomModule.Instance().GetMyself().Status;
            if(status == PlayerStatus.Preparing) {
                UpdateStartGameBtn(true, prepareText);
                RoomRegistTime();
            }
            else if(status == PlayerStatus.Ready) {
                UpdateStartGameBtn(true, readyText);
                maskPropSprite.gameObject.SetActive(true);
            }
            
        }
        
        InvokeRepeating("HandleLeftQuitTime", 0.01F, 1F);
    }
    
    public void OnOKButtonClick() {
        // A host click starts the fight and shows both masks. A guest click sends PrepareFight
        // while Preparing and CancelPrepareFight while Ready.
        if(RoomModule.Instance().AmIHost()) {
            LogModule.LogAssert(RoomModule.Instance().IsAllPrepared(), "everyone is not all ready,but host click the startGame!");
            RoomModule.Instance().PrepareFight();
            maskPropSprite.gameObject.SetActive(true);
            maskPanel.gameObject.SetActive(true);
            UpdateStartGameBtn(false, startText);
            
        }
        else {
            LogModule.LogAssert(RoomModule.Instance().GetMyself() != null, "im click the readyBtn,my playerIntroDTO is null");
            PlayerStatus status = RoomModule.Instance().GetMyself().Status;
            if(status == PlayerStatus.Preparing) {
                RoomModule.Instance().PrepareFight();
            }
            else if(status == PlayerStatus.Ready) {
                RoomModule.Instance().CancelPrepareFight();
            }
            else {
                LogModule.LogException("playerStatus has ex!" + status.ToString(), null);
            }
        }
    }

    public void NewPlayerEnteredRoom (PlayerIntroDTO playerIntroDTO) {
        int posIdx = playerBeh.PlayerIntroPosDic[playerIntroDTO.PlayerIndex];
        // The seat must be empty before the newcomer is shown there; afterwards the random button
        // is refreshed through the subclass hook.
        LogModule.LogAssert(playerBeh.lists[posIdx].PlayerDTO == null, "new player enter room error: this position has player:" + playerIntroDTO.PlayerIndex);
        playerBeh.lists[posIdx].Show(playerIntroDTO);
        
        SetRandomBtnStatus();
    }
    
    public void QuitedHostPlayer (PlayerEnum playerIndex, PlayerEnum hostIndex) {
        LogModule.LogAssert(playerIndex != hostIndex, "quitHost error: the quit player is not host " + playerIndex + "-" + hostIndex);
        QuitedPlayer(playerIndex);
        // After the leaving player's seat is cleared, the new host's seat gets the host UI.
        int posIdx = playerBeh.PlayerIntroPosDic[hostIndex];
        playerBeh.lists[posIdx].ShowHostUI();
    }

    public void QuitedPlayer (PlayerEnum playerIndex) {
        int posIdx = playerBeh.PlayerIntroPosDic[playerIndex];
        playerBeh.lists[posIdx].Leave();
        
        // After any departure, the host's start button is disabled, the prop mask hidden, and a
        // pending host warning cancelled.
        if(RoomModule.Instance().AmIHost()) {
            UpdateStartGameBtn(false, startText);
            maskPropSprite.gameObject.SetActive(false);
            
            CancelInvoke("HostQuitWarn");
        }
        
        SetRandomBtnStatus();
    }
    
    public void CancelPreparePlayer(PlayerEnum playerIndex) {
        int posIdx = playerBeh.PlayerIntroPosDic[playerIndex];
        playerBeh.lists[posIdx].PrepareFight(false);
        
        // If the local player cancelled, they are back on the clock, so the timer is registered
        // again from the stored playerLeftTime. If another player cancelled, the host rechecks
        // readiness and drops the pending warning.
        if(playerIndex == RoomModule.Instance().MyPlayerIndex) {
            maskPropSprite.gameObject.SetActive(false);
            UpdateStartGameBtn(true, prepareText);
            RoomRegistTime();
        }
        else if(RoomModule.Instance().AmIHost()) {
            bool allPrepared = RoomModule.Instance().IsAllPrepared();
            UpdateStartGameBtn(allPrepared, startText);
            
            CancelInvoke("HostQuitWarn");
        }
    }
    
    public void ReadyPlayer(PlayerEnum playerIndex) {
        int posIdx = playerBeh.PlayerIntroPosDic[playerIndex];
        playerBeh.lists[posIdx].PrepareFight(true);
        // Becoming ready stops the local player's timer and stores the time left. For the host,
        // another player's readiness that completes the room starts the host's timer.
        if(playerIndex == RoomModule.Instance().MyPlayerIndex) {
            UpdateStartGameBtn(true, readyText);
            maskPropSprite.gameObject.SetActive(true);
            RoomUnRegistTime();
        }
        else if(RoomModule.Instance().AmIHost() &&
                DataModule.Instance().MySelfDAO.NewBieFinished &&
                RoomModule.Instance().IsAllPrepared() &&
                WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>() != null) {
            UpdateStartGameBtn(true, startText);
            RoomRegistTime();
        }
    }
    
    public void ShowChat(PlayerEnum playerIdx, string content) {
        playerBeh.ShowChat(playerIdx, content);
        // The nickname comes from CurPlayerIntroDTODict, so the speaker has to be present in that
        // dictionary.
        dialoguePanel.ShowChat(playerIdx, RoomModule.Instance().CurPlayerIntroDTODict[playerIdx].NickName, content);
    }
    
    public void EnterFightScene() {
        int cloverNum = DataModule.Instance().MySelfDAO.Clover;
        // The shown clover count is capped at the CloverRecoverLimit config value; for example, 12
        // with a limit of 10 shows 10.
        bottomAdd.SetCloverNum(cloverNum > Config.Instance().GetConfigIntValue("CloverRecoverLimit") ? Config.Instance().GetConfigIntValue("CloverRecoverLimit") : cloverNum);
        GameObject cloverAnima = Instantiate(Resources.Load(cloverAnimaPath)) as GameObject;
        UICommon.AddParent (startGameLabel.gameObject, cloverAnima);
        maskPanel.gameObject.SetActive (true);
        // EnterFight loads the fight loading scene one second later.
        Invoke("EnterFight", 1F);
        
        // playerLeftTime is reset to the full quit duration for this player's role. The host also
        // stops its timer, clock and one-second tick.
        if(RoomModule.Instance().AmIHost()) {
            RoomUnRegistTime();
            RoomModule.Instance().playerLeftTime = RoomModule.Instance().HostQuitRoomDuration;
            clockStatus.Close();
            CancelInvoke("HandleLeftQuitTime");
        }
        else {
            RoomModule.Instance().playerLeftTime = RoomModule.Instance().PlayerQuitRoomDuration;
        }
    }
    
    private void EnterFight() {
        GameBeh.Instance().LoadLevel("FightLoadingScene");
    }
    
    public void AddFriendRsp (string inviteId) {
        addFriendPanel.OnCloseClick();
        playerBeh.AddFriendRsp(inviteId);
        WindowCommonUI.Instance().TipsScreenCenter(transform, Config.GetTranslateDescription("6010002"), false);
    }
    
    /// <summary>
    /// Passing startText acts as a marker: the label is then replaced by one of two translated
    /// strings chosen by enable.
    /// </summary>
    public void UpdateStartGameBtn(bool enable, string labelText) {
        startGameLabel.text = labelText;
        startGameBtn.isEnabled = enable;
        if(labelText == startText) {
            startGameLabel.text = enable ? Config.GetTranslateDescription("6010035") : Config.GetTranslateDescription("6010037");
        }
    }
    
    public void OnCloseRoomClick() {
        RoomModule.Instance().QuitRoomReq();
    }
    
    /// <summary>
    /// These hooks have empty bodies here; QuickRoomScene overrides UnLockPosition.
    /// </summary>
    public virtual void UnLockPosition() {
    }

    public virtual void ShowRandomRsp()
    {
    }

    public virtual void SetRandomBtnStatus()
    {
    }
    
    public void RoomUnRegistTime() {
        TimerModule.Instance().UnRegisterTimer(new TimerCallback(RoomTimeQuit));
        // The time left is saved into playerLeftTime with a floor of 1. For example, a deadline of
        // 1000 at time 1003 stores 1.
        RoomModule.Instance().playerLeftTime = Math.Max(preRegistTime - Utility.GetCurSystemTime(), 1L);
    }
    
    public void RoomRegistTime() {
        // Deadline = playerLeftTime + now, and the same sum is cached in preRegistTime for the
        // clock and for RoomUnRegistTime. For example, 60 left at time 1000 registers 1060.
        TimerModule.Instance().RegisterTimer(RoomModule.Instance().playerLeftTime + Utility.GetCurSystemTime(), new TimerCallback(RoomTimeQuit));
        Debug.Log("registTime:" + RoomModule.Instance().playerLeftTime.ToString() + "time:" + (RoomModule.Instance().playerLeftTime + Utility.GetCurSystemTime()).ToString());
        preRegistTime = RoomModule.Instance().playerLeftTime + Utility.GetCurSystemTime();
    }
    
    private void RoomTimeQuit() {
        RoomModule.Instance().QuitRoomReq();
        // Marks the quit request as automatic through isAutoQuit.
        RoomModule.Instance().isAutoQuit = true;
    }
    
    public void ManualQuitUnregistTime() {
        // Unregisters only in the states where a timer was registered: a host with everyone
        // prepared, or a guest still Preparing. The one-second tick and the host warning are
        // cancelled in every case.
        if(RoomModule.Instance().AmIHost()) {
            if(RoomModule.Instance().IsAllPrepared()) {
                RoomUnRegistTime();
            }
        }
        else {
            if(RoomModule.Instance().GetMyself().Status == PlayerStatus.Preparing) {
                RoomUnRegistTime();
            }
        }
        
        CancelGetQuitTime();
    }

    public void CreatTicketHelpClick() 
    {
        creatTicketHelpPanel.gameObject.SetActive(true);
    }

    public void CancelGetQuitTime() 
    {
        this.CancelInvoke("HandleLeftQuitTime");
        this.CancelInvoke("HostQuitWarn");
    }
    
    public void UpdateRandomBtnStatus(bool isEnable)
    {
        randomBtn.isEnabled = isEnable;
        randomBtnLabel.text = isEnable ? Config.GetTranslateDescription("6010034") : Config.GetTranslateDescription("6010036");

        // A disabled random button also gets an immediate colour update.
        if (!isEnable)
        {
            randomBtn.UpdateColor(false, true);
        }
    }
}
