/*
 * Level-select window for the primary, middle and advanced zones, with AI and rookie entries. Each
 * zone click builds a fight condition for its entry cost and checks what is lacking. On success it
 * stores the condition and battle id on RoomModule and pushes the room-mode window; otherwise it
 * shows the clover or ticket dialog. A ticket purchase triggers a callback that retries the same
 * click and refreshes the bottom bar. On enable the window fills in the ticket counts and resets
 * the shared top, effect and bottom UI.
 */
using UnityEngine;
using zillionaire.module.enterRoom;

namespace zillionaire.module.enterRoom
{
    /// <summary>
    /// 关卡选择界面
    /// </summary>
    public class UIFightLevelSelectScene : AbsUIWindow
    {
        private const string primaryBattleId = "3";
        private const string middleBattleId = "4";
        private const string advancedBattleId = "5";
        public UIBottomAddScript bottomAddScript;
        public UILabel middleTicketCount;
        public UILabel advancedTicketCount;
        public UIButton aiBtn;

        public UIPanel mainTop;

        public UIRoot mainEffectRoot;

        public UILabel primaryLimitLabel;

        public UILabel middleLimitLabel;
        public UILabel advancedLimitLabel;

        public UILabel newPlayerLabel;
        public UILabel newPlayerTitleLabel;

        public UIPanel rookieFightPanel;

        public override void OnAwake()
        {
            // The AI button's visibility is set once at awake from the player's data, not on each
            // enable.
            aiBtn.gameObject.SetActive(DataModule.Instance().MySelfDAO.AiIsOpen);

            primaryLimitLabel.text = config.Config.GetTranslateDescription("6000024");
            // The middle and advanced limit labels share one translated text.
            middleLimitLabel.text = advancedLimitLabel.text = config.Config.GetTranslateDescription("6000025");
            newPlayerLabel.text = config.Config.GetTranslateDescription("8010008");
            newPlayerTitleLabel.text = config.Config.GetTranslateDescription("8010001");
        }

        public override void OnMonoEnable()
        {
            // The ticket counts replace the '#' in translated templates. They are refreshed on
            // every enable, so counts changed elsewhere show up when the window returns.
            middleTicketCount.text = config.Config.GetTranslateDescription("6000014").Replace("#", DataModule.Instance().MySelfDAO.BlueTicketNum + "");
            advancedTicketCount.text = config.Config.GetTranslateDescription("6000015").Replace("#", DataModule.Instance().MySelfDAO.RedTickeyNum + "");

            mainTop.gameObject.SetActive(false);
            mainEffectRoot.gameObject.SetActive(false);

            bottomAddScript.UpdateBottom();
            bottomAddScript.gameObject.SetActive(true);
            bottomAddScript.UpgradeEffectHandle();
            bottomAddScript.CheckLevelOpenFunc(false);
        }

        /// <summary>
        /// 初级区
        /// </summary>
        public void OnPrimaryLevelClick()
        {
            // Primary zone expects only NoLack or LackClover. Any other result asserts and falls
            // through to the clover dialog.
            BaseFightCondition fightCondition = new BaseFightCondition();
            EnterRoomLack lack = fightCondition.GetLackResult();
            LogModule.LogAssert(lack == EnterRoomLack.NoLack || lack == EnterRoomLack.LackClover, "enter the primary lack error:" + lack);
            if (lack == EnterRoomLack.NoLack)
            {
                RoomModule.Instance().FightConditions = fightCondition;
                RoomModule.Instance().battleID = primaryBattleId;
                WindowManagerBeh.Instance().PushWindow(Window.RoomModel);
            }
            else
            {
                WindowCommonUI.Instance().lessClover.Show();
            }

            // Runs after either branch, so the tutorial tracking point is sent whenever the
            // tutorial is open and unfinished, even if clovers were lacking.
            if (!DataModule.Instance().MySelfDAO.NewBieFinished && DataModule.Instance().MySelfDAO.NewbieIsOpen)
            {
                TrackerSender.TutorialTracker(config.Config.Instance().GetConfigStringValue("NewbiePoint8"));
            }
        }
        /// <summary>
        /// 中级区
        /// </summary>
        public void OnMiddleLevelClick()
        {
            // Middle zone uses the blue-ticket condition. A lacking ticket opens the blue ticket
            // dialog and lacking clovers the clover dialog. Any other result only asserts and
            // shows nothing.
            BaseFightCondition fightCondition = new EnterBlueFightCondition();
            EnterRoomLack lack = fightCondition.GetLackResult();
            LogModule.LogAssert(lack == EnterRoomLack.NoLack || lack == EnterRoomLack.LackBlueTicket || lack == EnterRoomLack.LackClover, "enter the middleRoom lack error:" + lack);
            if (lack == EnterRoomLack.NoLack)
            {
                RoomModule.Instance().FightConditions = fightCondition;
                RoomModule.Instance().battleID = middleBattleId;
                WindowManagerBeh.Instance().PushWindow(Window.RoomModel);
            }
            else if (lack == EnterRoomLack.LackBlueTicket)
            {
                WindowCommonUI.Instance().lessTicket.ShowLessTicketType(protocol.TicketType.BLUE_TICKET);
                LackOfConsume.buyTicketOKDele = BuyMiddleTicketOK;
            }
            else if (lack == EnterRoomLack.LackClover)
            {
                WindowCommonUI.Instance().lessClover.Show();
            }
        }
        /// <summary>
        /// 高级区
        /// </summary>
        public void OnAdvancedLevelClick()
        {
            // Mirrors the middle zone with the red-ticket condition, dialog and purchase callback.
            BaseFightCondition fightCondition = new EnterRedFightCondition();
            EnterRoomLack lack = fightCondition.GetLackResult();
            LogModule.LogAssert(lack == EnterRoomLack.NoLack || lack == EnterRoomLack.LackRedTicket || lack == EnterRoomLack.LackClover, "enter the advancedRoom lack error:" + lack);
            if (lack == EnterRoomLack.NoLack)
            {
                RoomModule.Instance().FightConditions = fightCondition;
                RoomModule.Instance().battleID = advancedBattleId;
                WindowManagerBeh.Instance().PushWindow(Window.RoomModel);
            }
            else if (lack == EnterRoomLack.LackRedTicket)
            {
                WindowCommonUI.Instance().lessTicket.ShowLessTicketType(protocol.TicketType.RED_TICKET);
                LackOfConsume.buyTicketOKDele = BuyAdvancedTicketOK;
            }
            else if (lack == EnterRoomLack.LackClover)
            {
                WindowCommonUI.Instance().lessClover.Show();
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        public void OnBackClick()
        {
            WindowManagerBeh.Instance().PopWindow();
        }

        /// <summary>
        /// 主页
        /// </summary>
        public void OnHomeClick()
        {
            WindowManagerBeh.Instance().PushWindow(Window.MAIN);
        }

        /// <summary>
        /// ai点击
        /// </summary>
        public void OnAIClick()
        {
            WindowManagerBeh.Instance().PushWindow(Window.AI);
        }

        /// <summary>
        /// After a blue ticket purchase, re-runs the click so the condition is checked again, then
        /// refreshes the bottom bar to show the new counts.
        /// </summary>
        private void BuyMiddleTicketOK()
        {
            OnMiddleLevelClick();
            bottomAddScript.UpdateBottom();
        }

        private void BuyAdvancedTicketOK()
        {
            OnAdvancedLevelClick();
            bottomAddScript.UpdateBottom();
        }

        public void RookieFightClick()
        {
            rookieFightPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Closes the prompt, flags RoomModule for a rookie fight and starts the teaching flow
        /// before loading the rookie loading scene.
        /// </summary>
        public void RookieFightOKClick()
        {
            CancelRookieClick();
            RoomModule.Instance().isRookieFight = true;
            RookieModule.Instance().StartTeaching();
            GameBeh.Instance().LoadLevel("RookieLoadingScene");
        }

        public void CancelRookieClick()
        {
            rookieFightPanel.gameObject.SetActive(false);
        }
    }

}
