/*
 * Shows the player's gold, diamonds, level, experience bar and clover count along the bottom of
 * the screen, and opens the shop on the matching tab when one of these is used. Start fills the
 * labels, registers the shared instance and starts a once-a-second clover refresh. Other code
 * pushes new values through UpdateBottom or SetAssetsNum. After a level-up it calls
 * UpgradeEffectHandle, which drives a repeating invoke of UpgradeEffect until the bar catches up
 * with the new experience. While RoomModule's upgrade flag is set, SetAssetsNum leaves the level
 * label and bar alone so the animation owns them.
 */
using UnityEngine;
using zillionaire.module.shop;
using zillionaire.module.item;
using zillionaire.uicommon;
using zillionaire.module.herocard;

/// <summary>
/// UIBottomAdd
/// </summary>
public class UIBottomAddScript : MonoBehaviour
{
    public UIRoot root;
    public Transform clover;
    public Transform gold;
    public Transform diamond;
    public Transform exp;
    public UILabel cdLabel;
    public UILabel goldLabel;
    public UILabel diamondLabel;
    public UILabel levelLabel;
    public UISlider expSlider;
    public GameObject max;
    /// <summary>
    /// One icon per clover slot; SetCloverNum activates the first N in array order and hides the
    /// rest.
    /// </summary>
    public GameObject[] cloverGO;
    public GameObject upgradeEffect;
    public GameObject upgradeEffect2;
    public UILabel levelOpenText;
    public GameObject levelOpenObj;
    /// <summary>
    /// Stays false until the first SetAssetsNum call, so the initial fill of the labels does not
    /// play the colour tween.
    /// </summary>
    private bool isFirst = false;

    #region Level effect process
    /// <summary>
    /// Last exp
    /// </summary>
    private int lastExp;
    /// <summary>
    /// Last level
    /// </summary>
    private int lastLevel;
    /// <summary>
    /// upgrade levels
    /// </summary>
    private int upgradeLevels;
    /// <summary>
    /// Cur pencent
    /// </summary>
    private float curPencent;
    /// <summary>
    /// Upgrade Obj
    /// </summary>
    private GameObject upgradeExpObj;
    /// <summary>
    /// Upgrade label
    /// </summary>
    private UILabel upgradeExpLabel;
    /// <summary>
    /// Resources path of the floating label prefab; it is instantiated on the first level crossed
    /// and then reused.
    /// </summary>
    private string expPath = "Prefabs/EnterRoom/UpgradeLabel";
    /// <summary>
    /// Counts the levels shown so far in the current animation, starting at 1; the label shows
    /// lastLevel + shortLevel, and the counter is reset to 1 when the animation ends.
    /// </summary>
    private int shortLevel = 1;
    /// <summary>
    /// Makes the album-unlock tip in CheckLevelOpenFunc appear at most once for the life of this
    /// component.
    /// </summary>
    private bool haveShowOnce = false;
    #endregion

    #region Level unlock effect
    public Transform mainParent;
    public Transform uiParent;
    #endregion

    /// <summary>
    /// Bottom add script
    /// </summary>
    private static UIBottomAddScript bottomAddScript = null;

    /// <summary>
    /// Returns null until the first instance's Start has run; later instances never replace it.
    /// </summary>
    public static UIBottomAddScript Instance()
    {
        return bottomAddScript;
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        // Labels are filled here while isFirst is still false, so no colour tween plays.
        UpdateBottom();

        //Disabled tween
        UICommon.DisableTween(goldLabel.gameObject, TweenType.Colour);
        UICommon.DisableTween(diamondLabel.gameObject, TweenType.Colour);

        //Refresh all clover's timer
        InvokeRepeating("ReflushCloverCD", 0f, 1f);

        // Only the first instance to start is registered; any later one keeps running but is not
        // returned by Instance().
        if (bottomAddScript == null)
        {
            bottomAddScript = this;
        }
    }

    /// <summary>
    /// Update bottom info
    /// </summary>
    public void UpdateBottom()
    {
        string diamondNum = UIZillionaireCommon.GetFormatNumber(DataModule.Instance().MySelfDAO.Diamond);
        string goldNum = UIZillionaireCommon.GetFormatNumber(DataModule.Instance().MySelfDAO.Gold);
        string levelNum = DataModule.Instance().MySelfDAO.Level.ToString();
        float expValue = GetExpSlider(DataModule.Instance().MySelfDAO.Level, DataModule.Instance().MySelfDAO.Exp);
        SetAssetsNum(goldNum, diamondNum, levelNum, expValue);
    }

    /// <summary>
    /// Set albumtext
    /// </summary>
    /// <param name="levelOpenText"></param>
    public void SetLevelOpen(string levelOpenText)
    {
        this.levelOpenText.text = levelOpenText;
    }

    /// <summary>
    /// Set albumisactive
    /// </summary>
    /// <param name="isActive"></param>
    public void SetLevelOpenActive(bool isActive)
    {
        levelOpenObj.SetActive(isActive);
    }

    /// <summary>
    /// Get exp sldier value
    /// </summary>
    /// <param name="curLevel">cur Level</param>     
    /// <param name="totalExp">totalExp</param>
    /// <returns>Exp pencent</returns>
    private float GetExpSlider(int curLevel, int totalExp)
    {
        // When curLevel equals the number of entries in the level map, the bar is shown full and
        // no next-level lookup is made.
        if (curLevel == config.Config.Instance().LevelMap.ConfigMap.Count)
        {
            return 1;
        }
        // Works on cumulative thresholds: with level 3 at 100, level 4 at 250 and 160 total exp,
        // the result is (160-100)/(250-100) = 0.4.
        int curExp = totalExp - config.Config.Instance().GetLevelConfig(curLevel.ToString()).PlayerExp;
        int totalLevelExp = config.Config.Instance().GetLevelConfig((curLevel + 1).ToString()).PlayerExp - config.Config.Instance().GetLevelConfig(curLevel.ToString()).PlayerExp;
        return (float)curExp / totalLevelExp;
    }

    /// <summary>
    /// Add Gold ui
    /// </summary>
    private void AddMoney()
    {
        // Leaving a room window for the shop first runs that room's quit handling.
        RoomUnregist();

        WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);

        // If no shop window is found, the gold tab is entered with true; if the shop is already
        // open on another tab, it switches with false; if it is already on gold, nothing is
        // called.
        if (WindowManagerBeh.Instance().GetWindow(Window.SHOP) as UIShopScript == null)
        {
            ShopModule.Instance().EnterGold(true);
        }
        else if (ShopModule.Instance().FunEnter != Enter.Gold)
        {
            ShopModule.Instance().EnterGold(false);
        }
        SetReturnType();
    }

    /// <summary>
    /// Add Clover ui
    /// </summary>
    private void AddClover()
    {
        RoomUnregist();

        WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);

        // Same pattern as AddMoney, for the clover tab.
        if (WindowManagerBeh.Instance().GetWindow(Window.SHOP) as UIShopScript == null)
        {
            ShopModule.Instance().EnterClover(true);
        }
        else if (ShopModule.Instance().FunEnter != Enter.Clover)
        {
            ShopModule.Instance().EnterClover(false);
        }
        SetReturnType();
    }

    /// <summary>
    /// Add Diamond ui
    /// </summary>
    private void AddDiamond()
    {
        RoomUnregist();

        WindowCommonUI.Instance().selectMapPanel.gameObject.SetActive(false);

        // Same pattern as AddMoney, for the diamond tab, but it checks the window itself without
        // the UIShopScript cast.
        if (WindowManagerBeh.Instance().GetWindow(Window.SHOP) == null)
        {
            ShopModule.Instance().EnterDiamond(true);
        }
        else if (ShopModule.Instance().FunEnter != Enter.Diamond)
        {
            ShopModule.Instance().EnterDiamond(false);
        }
        SetReturnType();
    }

    /// <summary>
    /// Set shop return type
    /// </summary>
    private void SetReturnType()
    {
        // Reset first so a return target left over from an earlier visit does not carry over. The
        // item check runs last, so if both windows match, BuyItem wins.
        ShopModule.Instance().ReturnFunc = ReturnType.Null;
        //From hero into shop
        UIHeroCardScript heroShop = WindowManagerBeh.Instance().GetWindow(Window.HERO) as UIHeroCardScript;
        if (heroShop != null && heroShop.cardTag == CardTag.Fusion)
        {
            ShopModule.Instance().ReturnFunc = ReturnType.HeroStrengthen;
        }
        //From item shop
        UIItemScript itemShop = WindowManagerBeh.Instance().GetWindow(Window.ITEM) as UIItemScript;
        if (itemShop != null && itemShop.itemTag == ItemTag.Buy)
        {
            ShopModule.Instance().ReturnFunc = ReturnType.BuyItem;
        }
    }

    /// <summary>
    /// Refresh all clover's timer
    /// </summary>
    private void ReflushCloverCD()
    {
        int cloverNum = DataModule.Instance().MySelfDAO.Clover;
        // Runs every second from Start. Icons are capped at the recover limit. With a limit of 5
        // and 7 clovers, five icons show and the label reads "+2"; at exactly 5 it shows the max
        // marker.
        SetCloverNum(cloverNum > config.Config.Instance().GetConfigIntValue("CloverRecoverLimit") ? config.Config.Instance().GetConfigIntValue("CloverRecoverLimit") : cloverNum);

        if (cloverNum > config.Config.Instance().GetConfigIntValue("CloverRecoverLimit"))
        {
            RefreshCd("+" + (cloverNum - config.Config.Instance().GetConfigIntValue("CloverRecoverLimit")).ToString());
        }
        else if (cloverNum == config.Config.Instance().GetConfigIntValue("CloverRecoverLimit"))
        {
            RefreshCd("Max");
        }

        long leftTime;
        // A running recovery countdown replaces the text set above, because it is applied last.
        if ((leftTime = DataModule.Instance().MySelfDAO.GetCloverLeftTime()) > 0)
        {
            RefreshCd(UICommon.GetCdTime(leftTime, FormatTimeType.Minute));
        }
    }

    /// <summary>
    /// Set assets num
    /// </summary>
    public void SetAssetsNum(string goldNum, string diamondNum, string levelNum, float expValue)
    {
        // The flash plays only when the value actually changed and this is not the first fill.
        if (!goldLabel.text.Equals(goldNum) && isFirst)
        {
            UICommon.SetTween(goldLabel.gameObject, TweenType.Colour);
        }
        if (!diamondLabel.text.Equals(diamondNum) && isFirst)
        {
            UICommon.SetTween(diamondLabel.gameObject, TweenType.Colour);
        }
        goldLabel.text = goldNum;
        diamondLabel.text = diamondNum;
        // While a level-up animation is pending or running, UpgradeEffect controls the level text
        // and the bar.
        if (!RoomModule.Instance().upgrade)
        {
            levelLabel.text = "Lv" + levelNum;
            expSlider.value = expValue;
        }
        isFirst = true;
    }

    /// <summary>
    /// Set Only set gold ui
    /// </summary>
    /// <param name="goldNum"></param>
    public void SetGoldNum(string goldNum)
    {
        goldLabel.text = goldNum;
    }

    /// <summary>
    /// Refresh clover's cd
    /// </summary>
    public void RefreshCd(string cd)
    {
        // "Max" is a sentinel that shows the max marker and clears the text; any other string is
        // shown as is and hides the marker.
        if (cd.Equals("Max"))
        {
            max.SetActive(true);
            cdLabel.text = string.Empty;
        }
        else
        {
            max.SetActive(false);
            cdLabel.text = cd;
        }
    }

    /// <summary>
    /// Show clover num
    /// </summary>
    /// <param name="cloverNum"></param>
    public void SetCloverNum(int cloverNum)
    {
        // Expects cloverNum to be no larger than cloverGO.Length; ReflushCloverCD clamps it to the
        // recover limit before calling.
        for (int i = 0; i < cloverNum; i++)
        {
            cloverGO[i].SetActive(true);
        }
        for (int j = cloverNum; j < cloverGO.Length; j++)
        {
            cloverGO[j].SetActive(false);
        }
    }

    /// <summary>
    /// When quit join team room
    /// </summary>
    private void RoomUnregist()
    {
        // Applies only to these four room windows; from any other window this does nothing.
        if (WindowManagerBeh.curWindow == Window.CreatRoom || WindowManagerBeh.curWindow == Window.CreatTeamRoom || WindowManagerBeh.curWindow == Window.QuickRoom || WindowManagerBeh.curWindow == Window.QuickTeamRoom)
        {
            UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
            room.ManualQuitUnregistTime();
        }
    }

    /// <summary>
    /// Set upgrade param
    /// </summary>
    /// <param name="lastExp"></param>
    /// <param name="lastLevel"></param>
    public void SetLastLevel(int lastExp, int lastLevel)
    {
        this.lastExp = lastExp;
        this.lastLevel = lastLevel;
        // Computes the same animation state as UpgradeEffectHandle, but curPencent here is current
        // exp divided by the current level's cumulative threshold, not the in-level fraction from
        // GetExpSlider.
        upgradeLevels = DataModule.Instance().MySelfDAO.Level - lastLevel;
        int upgradeExp = DataModule.Instance().MySelfDAO.Exp;
        config.LevelConfig levelConfig = config.Config.Instance().GetLevelConfig(DataModule.Instance().MySelfDAO.Level.ToString());
        int totalExp = levelConfig.PlayerExp;
        curPencent = (float)upgradeExp / totalExp;
    }

    /// <summary>
    /// Effect
    /// </summary>
    private void UpgradeEffect()
    {
        // Called every 0.01 s. Each call adds 0.02, so one level takes about 50 calls. When the
        // bar passes 0.99 it wraps to 0 and one pending level is used up.
        if (upgradeLevels > 0)
        {
            expSlider.value += 0.02f;
            if (expSlider.value > 0.99)
            {
                expSlider.value = 0;
                upgradeLevels--;
                //Update level info
                levelLabel.text = "Lv" + (lastLevel + shortLevel).ToString();
                if (upgradeExpObj == null)
                {
                    upgradeExpObj = Instantiate(Resources.Load(expPath)) as GameObject;
                }
                if (upgradeExpLabel == null)
                {
                    upgradeExpLabel = upgradeExpObj.transform.FindChild("Label").GetComponent<UILabel>();
                }
                // The floating label shows the exp span between the newly reached level's
                // threshold and the previous one, e.g. 250 - 100 = 150.
                upgradeExpLabel.text = (config.Config.Instance().GetLevelConfig((lastLevel + shortLevel).ToString()).PlayerExp - config.Config.Instance().GetLevelConfig((lastLevel + shortLevel - 1).ToString()).PlayerExp).ToString();
                lastExp = config.Config.Instance().GetLevelConfig((lastLevel + shortLevel).ToString()).PlayerExp;
                // The two burst effects are switched on only for the first level crossed in a run.
                if (shortLevel == 1)
                {
                    upgradeEffect.SetActive(true);
                    upgradeEffect2.SetActive(true);
                }
                shortLevel++;
                upgradeExpObj.SetActive(true);
                // The label is re-parented under the exp bar and its alpha and position tweens are
                // restarted for each level crossed.
                UICommon.AddParent(exp.gameObject, upgradeExpObj);
                UICommon.SetTween(upgradeExpObj, TweenType.Alpha);
                UICommon.SetTween(upgradeExpObj, TweenType.Position);

            }
        }
        else
        {
            // Once every level has been shown, the flag is cleared so SetAssetsNum can update the
            // level and bar again. The bar then fills to the final fraction before the repeat is
            // cancelled and input is unblocked.
            RoomModule.Instance().upgrade = false;
            if (expSlider.value < curPencent)
            {
                expSlider.value += 0.02f;
            }
            else
            {
                shortLevel = 1;
                CancelInvoke("UpgradeEffect");
                WindowCommonUI.Instance().maskPanel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Upgrade effect
    /// </summary>
    public void UpgradeEffectHandle()
    {
        // Does nothing unless RoomModule has flagged a level-up. The mask panel blocks input until
        // UpgradeEffect hides it.
        if (RoomModule.Instance().upgrade)
        {
            WindowCommonUI.Instance().maskPanel.gameObject.SetActive(true);
            lastExp = RoomModule.Instance().lastExp;
            lastLevel = RoomModule.Instance().lastLevel;
            upgradeLevels = DataModule.Instance().MySelfDAO.Level - lastLevel;
            int upgradeExp = DataModule.Instance().MySelfDAO.Exp;
            curPencent = GetExpSlider(DataModule.Instance().MySelfDAO.Level, upgradeExp);
            levelLabel.text = "Lv" + lastLevel.ToString();
            // The bar restarts from the old level's fraction so the animation replays the gain
            // from there.
            expSlider.value = GetExpSlider(lastLevel, lastExp);
            if (upgradeLevels > 0)
            {
                // Starts after 0.3 s and repeats every 0.01 s until UpgradeEffect cancels itself.
                InvokeRepeating("UpgradeEffect", 0.3f, 0.01f);
            }
        }
    }

    /// <summary>
    /// Check level func
    /// </summary>
    public void CheckLevelOpenFunc(bool isMain)
    {
        if (DataModule.Instance().MySelfDAO.AlbumIsOpen)
        {
            SetLevelOpenObjPos(isMain);
            // Fires only when this level-up crossed the album lock level: the old level is below
            // the lock and the new level is at or above it.
            if (DataModule.Instance().MySelfDAO.Level >= config.Config.Instance().GetConfigIntValue("AlbumSystemLock") && RoomModule.Instance().lastLevel < DataModule.Instance().MySelfDAO.Level && DataModule.Instance().MySelfDAO.Level > RoomModule.Instance().lastLevel && config.Config.Instance().GetConfigIntValue("AlbumSystemLock")> RoomModule.Instance().lastLevel && !haveShowOnce)
            {
                SetLevelOpen(config.Config.Instance().GetTransateConfig("2040008").Description);
                SetLevelOpenActive(true);
                UICommon.SetTween(levelOpenObj, TweenType.Alpha);
                haveShowOnce = true;
            }
        }
    }

    /// <summary>
    /// Open func tip
    /// </summary>
    /// <param name="isMain"></param>
    public void OpenFuncTips(bool isMain)
    {
        // Shown only while the album is open but the player is still below the lock level; any '#'
        // in the text is replaced with that level.
        if (DataModule.Instance().MySelfDAO.AlbumIsOpen && DataModule.Instance().MySelfDAO.Level < config.Config.Instance().GetConfigIntValue("AlbumSystemLock"))
        {
            SetLevelOpenObjPos(isMain);
            SetLevelOpen(config.Config.Instance().GetTransateConfig("2040007").Description.Replace("#", config.Config.Instance().GetConfigIntValue("AlbumSystemLock").ToString()));
            SetLevelOpenActive(true);
            UICommon.SetTween(levelOpenObj, TweenType.Alpha);
        }
    }

    /// <summary>
    /// Close Tips
    /// </summary>
    public void CloseFuncTips()
    {
        // Checks for null, so it can be called even when the tip object has been destroyed.
        if (levelOpenObj != null)
        {
            levelOpenObj.SetActive(false);
        }
    }

    /// <summary>
    /// Set Level Open Position
    /// </summary>
    /// <param name="isMain"></param>
    private void SetLevelOpenObjPos(bool isMain)
    {
        // Moves the tip between two parents, with a fixed local position and layer for each; the
        // scale is reset because re-parenting can change it.
        if (isMain)
        {
            levelOpenObj.transform.parent = mainParent;
            levelOpenObj.transform.localPosition = new Vector3(249f, -243f, 0f);
            levelOpenObj.transform.localScale = Vector3.one;
            levelOpenObj.layer = 0;
        }
        else
        {
            levelOpenObj.transform.parent = uiParent;
            levelOpenObj.transform.localPosition = new Vector3(-86f, 66f, 0f);
            levelOpenObj.transform.localScale = Vector3.one;
            levelOpenObj.layer = 13;
        }
    }
}
