/*
 * Two lobby windows that start matches from RoomModule's shared battleID and mapType.
 * UIEnterRoomScene switches between quick PK and room creation: a button plays its entry clip and,
 * after a delay, swaps to its mode panel. A create click checks for a create ticket, then either
 * sends CreateRoom with a map id from GetMapId or opens the ticket dialog and retries after a
 * purchase. UIFightAIScript cycles easy, normal and hard, writing each to battleID, and on fight
 * checks clovers, picks a map the same way and enters an AI room. Both hide the map selector when
 * leaving by back or home.
 */
using UnityEngine;
using zillionaire.uicommon;

namespace zillionaire.module.enterRoom
{
    /// <summary>
    /// 进入房间，主要逻辑是选择自由PK还是简单PK
    /// </summary>
    public class UIEnterRoomScene : AbsUIWindow
    {

        private const string primaryBattleId = "3";
        private const string middleBattleId = "4";
        private const string advancedBattleId = "5";

        /// <summary>
        /// Resources path of the clover prefab; ConsumeCloverAnima loads it and makes a new copy on
        /// every call.
        /// </summary>
        private static string cloverAnimaPath = "Prefabs/EnterRoom/CloverAnima";

        public GameObject quickStart;
        public GameObject creatRoom;

        public GameObject quickStartMode;
        public GameObject creatRoomMode;

        public UIQuickFreekillScript quickFreekill;

        public UISprite fightLevelSprite;
        public UILabel fightCostLabel;

        public UIMapHelpBeh mapHelpPanel;

        public UIRoot mainEffectRoot;
        public UIPanel mainTopPanel;

        public UIBottomAddScript bottomAddScript;

        public UIButton[] btns;

        /// <summary>
        /// Clip names: entryAnima is played on the button being left, and modeAnima on the panel
        /// that replaces it.
        /// </summary>
        private string entryAnima = "CreatRoom";
        private string modeAnima = "CreatRoomMode";

        public override void OnAwake()
        {

        }

        /// <summary>
        /// Each time the window is enabled it resets to the two entry buttons with both mode panels
        /// hidden. It also hides the main top panel and effects, refreshes the bottom bar and shows
        /// the shared map selector.
        /// </summary>
        public override void OnMonoEnable()
        {
            quickStartMode.SetActive(false);
            creatRoomMode.SetActive(false);

            creatRoom.SetActive(true);
            quickStart.SetActive(true);

            mainTopPanel.gameObject.SetActive(false);

            bottomAddScript.UpdateBottom();
            bottomAddScript.gameObject.SetActive(true);

            SetFightLevelUI();

            // Overrides the unconditional activation above, so the create-room button stays
            // visible only when the player's data marks room creation as open.
            creatRoom.SetActive(DataModule.Instance().MySelfDAO.CreateRoomIsOpen);

            mainEffectRoot.gameObject.SetActive(false);

            WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Sets every button in btns back to an opaque white default colour on each update,
        /// overwriting any default colour set elsewhere.
        /// </summary>
        public override void OnMonoUpdate()
        {
            foreach (UIButton item in btns)
            {
                item.defaultColor = new Color(1f, 1f, 1f, 1f);
            }
        }


        /// <summary>
        /// 简单PK按钮事件
        /// </summary>
        public void OnQuickClick()
        {
            quickStart.animation.Play(entryAnima);
            // Invoke by method name runs ActiveQuickModel once, after a delay equal to the length
            // of creatRoom's animation clip. Renaming that method breaks this call without a
            // compile error.
            Invoke("ActiveQuickModel", creatRoom.animation.clip.length);
            // Sends a tutorial tracking point only while the newbie tutorial is open and not yet
            // finished.
            if (!DataModule.Instance().MySelfDAO.NewBieFinished && DataModule.Instance().MySelfDAO.NewbieIsOpen)
            {
                TrackerSender.TutorialTracker(config.Config.Instance().GetConfigStringValue("NewbiePoint9"));
            }
            // Restores the create-room button, still subject to its open flag, and hides the
            // create-mode panel in case the player came from it.
            creatRoom.SetActive(DataModule.Instance().MySelfDAO.CreateRoomIsOpen);
            creatRoomMode.SetActive(false);
        }
        /// <summary>
        /// 响应上面的暴力调用
        /// </summary>
        private void ActiveQuickModel()
        {
            // Hides the quick-start button and sets its scale back to one so it appears at normal
            // size when shown again. Then it shows the quick free-kill panel and plays that
            // panel's mode clip.
            quickStart.gameObject.SetActive(false);
            quickStart.transform.localScale = Vector3.one;
            quickFreekill.gameObject.SetActive(true);
            quickFreekill.animation.Play(modeAnima);
        }
       
        /// <summary>
        /// 自由PK按钮事件
        /// </summary>
        public void OnCreatClick()
        {
            creatRoom.animation.Play(entryAnima);
            // Shows the quick-start button again and hides its mode panel while the create path
            // animates.
            quickStart.SetActive(true);
            Invoke("ActiveCreatModel", creatRoom.animation.clip.length);
            quickStartMode.SetActive(false);
        }
        /// <summary>
        /// 响应上面的暴力调用
        /// </summary>
        private void ActiveCreatModel()
        {
            // Same swap as ActiveQuickModel for the create path: hide and rescale the button, then
            // show and animate the create-mode panel.
            creatRoom.gameObject.SetActive(false);
            creatRoom.transform.localScale = Vector3.one;
            creatRoomMode.SetActive(true);
            creatRoomMode.animation.Play(modeAnima);
        }

        /// <summary>
        /// 返回按钮事件
        /// </summary>
        public void OnBackClick()
        {
            // The map selector belongs to WindowCommonUI and not to this window, so it is hidden
            // by hand after popping.
            WindowManagerBeh.Instance().PopWindow();
            WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 主页按钮
        /// </summary>
        public void OnHomeClick()
        {
            WindowManagerBeh.Instance().PushWindow(Window.MAIN);
            WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 创建自由pk房间
        /// </summary>
        public void OnCreatRoomClick()
        {
            // BaseCreatFightCondition reports what is lacking. Only NoLack or LackCreatTicket is
            // expected here; any other result just logs an assertion and then takes the buy-ticket
            // branch.
            BaseFightCondition fightCondition = new BaseCreatFightCondition();
            EnterRoomLack lack = fightCondition.GetLackResult();
            LogModule.LogAssert(lack == EnterRoomLack.NoLack || lack == EnterRoomLack.LackCreatTicket, "creat room lack error:" + lack);
            if (lack == EnterRoomLack.NoLack)
            {
                RoomModule.Instance().CreateRoom(RoomModule.Instance().battleID, protocol.RoomType.Two, GetMapId());
                RoomModule.Instance().ModifyToCreatCondition();
            }
            else
            {
                WindowCommonUI.Instance().lessCreatTicket.Show();
                // A successful ticket purchase calls this method again, so the condition is
                // checked afresh. The static delegate holds only the handler registered last.
                LackOfConsume.buyTicketOKDele = BuyCreatTicketOK;
            }
        }
        /// <summary>
        /// 创建组队pk房间
        /// </summary>
        public void OnCreatTeamRoomClick()
        {
            // Same flow as OnCreatRoomClick but requests a team room; its purchase callback
            // re-enters this method instead.
            BaseFightCondition fightCondition = new BaseCreatFightCondition();
            EnterRoomLack lack = fightCondition.GetLackResult();
            LogModule.LogAssert(lack == EnterRoomLack.NoLack || lack == EnterRoomLack.LackCreatTicket, "creat teamRoom lack error:" + lack);
            if (lack == EnterRoomLack.NoLack)
            {
                RoomModule.Instance().CreateRoom(RoomModule.Instance().battleID, protocol.RoomType.Team, GetMapId());
                RoomModule.Instance().ModifyToCreatCondition();
            }
            else
            {
                WindowCommonUI.Instance().lessCreatTicket.Show();
                LackOfConsume.buyTicketOKDele = BuyCreatTeamTicketOK;
            }
        }

        /// <summary>
        /// 设置文字关卡信息ui
        /// </summary>
        public void SetFightLevelUI()
        {
            // Looks up the battle config for RoomModule's current battleID and shows its title
            // picture and battle type text. A config must exist for that id.
            config.FightingBattleConfig battleConfig = config.Config.Instance().GetFightingBattleConfig(RoomModule.Instance().battleID);
            fightLevelSprite.spriteName = battleConfig.TitlePic;
            fightCostLabel.text = battleConfig.BattleType;
        }


        /// <summary>
        /// 播放创建房间的四叶草动画
        /// </summary>
        /// <param name="parent">播放的父节点</param>
        public static void ConsumeCloverAnima(GameObject parent)
        {
            // Loads the prefab from Resources, instantiates a copy and attaches it under parent
            // through UICommon.AddParent.
            GameObject cloverAnima = Instantiate(Resources.Load(cloverAnimaPath)) as GameObject;
            UICommon.AddParent(parent, cloverAnima);
        }

        public void MapHelpClick()
        {
            mapHelpPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Purchase callbacks that re-run the matching create handler, so the ticket check runs
        /// again after the purchase.
        /// </summary>
        private void BuyCreatTicketOK()
        {
            OnCreatRoomClick();
        }

        private void BuyCreatTeamTicketOK()
        {
            OnCreatTeamRoomClick();
        }

        /// <summary>
        /// 获取当前地图类型对应的地图id
        /// </summary>
        /// <returns>地图id</returns>
        public string GetMapId()
        {
            string result = null;
            config.FightingBattleConfig battleConfig = config.Config.Instance().GetFightingBattleConfig(RoomModule.Instance().battleID);
            // World takes MapList[1] and so needs at least two entries. Star takes MapList[0].
            // Random uses Random.Range(0, Count), whose int upper bound is exclusive: with three
            // maps it yields index 0, 1 or 2. Any other map type returns null.
            switch (RoomModule.Instance().mapType)
            {
                case MapType.World:
                    result = battleConfig.MapList[1];
                    break;
                case MapType.Star:
                    result = battleConfig.MapList[0];
                    break;
                case MapType.Random:
                    int mapIdx = Random.Range(0, battleConfig.MapList.Count);
                    result = battleConfig.MapList[mapIdx];
                    break;
            }
            return result;
        }


    }

}

namespace zillionaire.module.enterRoom
{
    /// <summary>
    /// AI match window. It tracks the chosen difficulty in diffIdx and mirrors it into
    /// RoomModule.battleID as easy, normal or hard.
    /// </summary>
    public class UIFightAIScript : AbsUIWindow
    {
        private const string cloverAnimaPath = "Prefabs/EnterRoom/CloverAnima";

        public GameObject easyDiff;
        public GameObject normalDiff;
        public GameObject hardDiff;

        public GameObject cloverPar;

        public UIBottomAddScript bottomAdd;

        public UILabel easyRewardLabel;
        public UILabel normalRewardLabel;
        public UILabel hardRewardLabel;

        public UIMapHelpBeh mapHelpPanel;

        public UILabel warnInfoLabel;

        public GameObject cloverAnimaParent;

        public UIRoot mainEffectRoot;
        public UIPanel mainTopPanel;

        public UIPanel maskPanel;

        private GameObject curDiff;

        /// <summary>
        /// Difficulty index: 1 easy, 2 normal, 3 hard. Every write keeps it within 1 to 3, because
        /// AddDiff and ResuceDiff wrap around at the ends.
        /// </summary>
        private int diffIdx = 1;

        private string mapId;

        public override void OnAwake()
        {
            easyRewardLabel.text = config.Config.GetTranslateDescription("6000010");
            normalRewardLabel.text = config.Config.GetTranslateDescription("6000011");
            hardRewardLabel.text = config.Config.GetTranslateDescription("6000012");
            warnInfoLabel.text = config.Config.GetTranslateDescription("6000013");
        }

        /// <summary>
        /// Each enable resets to easy, both the shown object and diffIdx, and hides the mask that
        /// OnFightClick shows.
        /// </summary>
        public override void OnMonoEnable()
        {
            curDiff = easyDiff;
            easyDiff.SetActive(true);
            normalDiff.SetActive(false);
            hardDiff.SetActive(false);
            diffIdx = 1;

            mainEffectRoot.gameObject.SetActive(false);
            mainTopPanel.gameObject.SetActive(false);

            bottomAdd.gameObject.SetActive(true);
            WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(true);
            // Overwrites any battle id set by another window, such as the numeric zone ids used by
            // the level select.
            RoomModule.Instance().battleID = "easy";
            bottomAdd.UpgradeEffectHandle();

            maskPanel.gameObject.SetActive(false);

        }

        public void OnBackClick()
        {
            WindowManagerBeh.Instance().PopWindow();

            WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);
        }

        public void OnHomeClick()
        {
            WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);
            WindowManagerBeh.Instance().PushWindow(Window.MAIN);
        }

        public void OnFightClick()
        {
            // Checks the plain BaseFightCondition. Only NoLack or LackClover is expected; any
            // other result logs an assertion and shows the clover dialog.
            BaseFightCondition fightCondition = new BaseFightCondition();
            EnterRoomLack lack = fightCondition.GetLackResult();
            LogModule.LogAssert(lack == EnterRoomLack.NoLack || lack == EnterRoomLack.LackClover, "start AIFight lack error:" + lack);
            if (lack == EnterRoomLack.NoLack)
            {
                config.FightingBattleConfig battleConfig = null;
                // diffIdx is always 1 to 3 here, so one of the three configs is always chosen.
                switch (diffIdx)
                {
                    case 1:
                        battleConfig = config.Config.Instance().GetFightingBattleConfig("easy");
                        break;
                    case 2:
                        battleConfig = config.Config.Instance().GetFightingBattleConfig("normal");
                        break;
                    case 3:
                        battleConfig = config.Config.Instance().GetFightingBattleConfig("hard");
                        break;
                    default:
                        break;
                }

                // Same map choice as UIEnterRoomScene.GetMapId, but from this difficulty's config;
                // the result is kept in mapId.
                switch (RoomModule.Instance().mapType)
                {
                    case MapType.World:
                        mapId = battleConfig.MapList[1];
                        break;
                    case MapType.Star:
                        mapId = battleConfig.MapList[0];
                        break;
                    case MapType.Random:
                        int mapIdx = Random.Range(0, battleConfig.MapList.Count);
                        mapId = battleConfig.MapList[mapIdx];
                        break;
                }

                RoomModule.Instance().EnterAIRoom(battleConfig.Id, mapId, protocol.RoomType.Two);
                RoomModule.Instance().FightConditions = fightCondition;
                // The mask stays up until the window is next enabled, because only OnMonoEnable
                // hides it.
                maskPanel.gameObject.SetActive(true);
            }
            else
            {
                WindowCommonUI.Instance().lessClover.Show();
            }
        }

        public void AddDiff()
        {
            // Wraps upward: 1→2, 2→3, and 3 goes back to 1.
            if (diffIdx < 3)
            {
                diffIdx++;
            }
            else
            {
                diffIdx = 1;
            }
            SetDiffIdx(diffIdx);
        }

        public void ResuceDiff()
        {
            // Wraps downward: 3→2, 2→1, and 1 goes to 3.
            if (diffIdx > 1)
            {
                diffIdx--;
            }
            else
            {
                diffIdx = 3;
            }
            SetDiffIdx(diffIdx);
        }

        private void SetDiffObj(GameObject obj)
        {
            // Hides the shown difficulty object before showing the new one. curDiff is first set
            // in OnMonoEnable, which must run before this.
            curDiff.SetActive(false);
            curDiff = obj;
            curDiff.SetActive(true);
        }

        private void SetDiffIdx(int idx)
        {
            switch (idx)
            {
                case 1:
                    SetDiffObj(easyDiff);
                    RoomModule.Instance().battleID = "easy";
                    break;
                case 2:
                    SetDiffObj(normalDiff);
                    RoomModule.Instance().battleID = "normal";
                    break;
                case 3:
                    SetDiffObj(hardDiff);
                    RoomModule.Instance().battleID = "hard";
                    break;
                default:
                    break;
            }
        }


        public void CloverAnima()
        {
            // Shows the clover count capped at 5: 8 clovers display as 5, while 3 display as 3. It
            // then spawns the clover animation and loads the fight loading scene one second later.
            bottomAdd.SetCloverNum(DataModule.Instance().MySelfDAO.Clover > 5 ? 5 : DataModule.Instance().MySelfDAO.Clover);
            GameObject cloverAnima = Instantiate(Resources.Load(cloverAnimaPath)) as GameObject;
            UICommon.AddParent(cloverAnimaParent, cloverAnima);
            Invoke("EnterFight", 1f);
        }

        private void EnterFight()
        {
            GameBeh.Instance().LoadLevel("FightLoadingScene");
        }

        public void MapHelpClick()
        {
            mapHelpPanel.gameObject.SetActive(true);
        }

    }
}
