using UnityEngine;
using Xunit;
using zillionaire.module.herocard;
using zillionaire.module.item;
using zillionaire.module.shop;
using static Scene;

/// <summary>
/// The resource bar (UIBottomAddScript) on the lobby and room windows.
/// </summary>
public class BottomTests
{
	/// <summary>
	/// Login waits for MAIN; the 0.1 second run after the push gives the bar frames to fill before
	/// the caller reads it.
	/// </summary>
	static UIBottomAddScript Lobby()
	{
		Scene.Start();
		Scene.Login();
		WindowManagerBeh.Instance().PushWindow(Window.FightLevel);
		Host.Run(0.1f);
		return Scene.Current<UIBottomAddScript>();
	}

	static UIBottomAddScript Room()
	{
		Lobby();
		Player.Click("OnPrimaryLevelClick");
		Player.Click("OnQuickClick");
		Host.Run(1);
		Player.Click("OnTwoPersonClick");
		// The server answers on its own thread, so this runs frames until the room window is on
		// top instead of waiting a fixed time.
		Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.QuickRoom, "the room");
		Host.Run(0.1f);
		return Scene.Current<UIBottomAddScript>();
	}

	/// <summary>
	/// Leaving through OnHomeClick before the push is what makes the bar show again and read the
	/// changed values.
	/// </summary>
	static void Reshow()
	{
		Player.Click("OnHomeClick");
		WindowManagerBeh.Instance().PushWindow(Window.FightLevel);
		Host.Run(0.1f);
	}

	/// <summary>
	/// A label counts as flashing while its TweenColor component is enabled.
	/// </summary>
	static bool Flashing(UILabel label) { return label.GetComponent<TweenColor>().enabled; }

	/// <summary>
	/// Counts the clover objects that are active.
	/// </summary>
	static int Lit(UIBottomAddScript bar) { return System.Array.FindAll(bar.cloverGO, c => c.activeSelf).Length; }

	[Fact]
	public void BarShowsTheFiguresWithoutFlashingOnTheFirstFill()
	{
		UIBottomAddScript bar = Lobby();
		Assert.Equal("10,000", bar.goldLabel.text);
		Assert.Equal("100", bar.diamondLabel.text);
		Assert.Equal("Lv1", bar.levelLabel.text);
		Assert.Equal(0f, bar.expSlider.value);
		// On the first fill the figures are set without a flash.
		Assert.False(Flashing(bar.goldLabel) || Flashing(bar.diamondLabel));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ExpBarIsFullAtTheLastLevel()
	{
		UIBottomAddScript bar = Lobby();
		// Sets the level to the number of entries in LevelMap.
		Me.Level = config.Config.Instance().LevelMap.ConfigMap.Count;
		Reshow();
		Assert.Equal(1f, bar.expSlider.value);
	}

	[Fact]
	public void GoldChangedInTheRoomFlashes()
	{
		UIBottomAddScript bar = Room();
		// Gold drops from the starting 10,000 to 9,000 while in the room, and only the gold label
		// flashes.
		Scene.Server.Push(new protocol.S2CGetChanceCard { Status = OperationConstData.SUCCESS, CurGold = 9000, CardConfigId = "1" });
		Scene.RunUntil(() => bar.goldLabel.text == "9,000", "the new gold");
		Assert.True(Flashing(bar.goldLabel));
		Assert.False(Flashing(bar.diamondLabel));
		// After 1.1 seconds the flash is over and the blue component is back at 1.
		Host.Run(1.1f);
		Assert.False(Flashing(bar.goldLabel));
		Assert.Equal(1f, bar.goldLabel.color.b);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CloverRowCountsDownTheRefillEachSecond()
	{
		UIBottomAddScript bar = Lobby();
		Assert.Equal(5, Lit(bar));
		Assert.True(bar.max.activeSelf);
		Me.Clover = 4;
		// 125 seconds is 02:05; one second of frames may show 02:05 or 02:04, so the pattern
		// allows both.
		Me.SetCloverLeftTime(125);
		Host.Run(1);
		Assert.Equal(4, Lit(bar));
		Assert.False(bar.max.activeSelf);
		string shown = bar.cdLabel.text;
		Assert.Matches("^02:0[45]$", shown);
		Host.Run(2);
		// Two seconds later the label matches GetCdTime of the time left and differs from the
		// earlier text.
		Assert.Equal(zillionaire.uicommon.UICommon.GetCdTime(Me.GetCloverLeftTime(), zillionaire.uicommon.FormatTimeType.Minute), bar.cdLabel.text);
		Assert.NotEqual(shown, bar.cdLabel.text);
	}

	[Theory]
	[InlineData(7, 0, "^\\+2$", false)]
	[InlineData(5, 0, "^$", true)]
	[InlineData(7, 65, "^01:0[45]$", false)]
	public void CloverLabelShowsPlusMaxOrTheCountdown(int clover, long refill, string label, bool max)
	{
		UIBottomAddScript bar = Lobby();
		Me.Clover = clover;
		Me.SetCloverLeftTime(refill);
		Host.Run(1);
		Assert.Equal(5, Lit(bar));
		Assert.Matches(label, bar.cdLabel.text);
		Assert.Equal(max, bar.max.activeSelf);
	}

	[Fact]
	public void AddButtonsOpenTheShopOnTheirTab()
	{
		Lobby();
		Player.Click("OnPrimaryLevelClick");
		Assert.True(WindowCommonUI.Instance().selectMapPanel.gameObject.activeSelf);
		Player.Click("AddDiamond");
		Assert.Equal(Window.SHOP, WindowManagerBeh.curWindow);
		UIShopScript shop = Scene.Current<UIShopScript>();
		Assert.True(shop.diamondTab.activeSelf && !shop.goldTab.activeSelf);
		Assert.False(WindowCommonUI.Instance().selectMapPanel.gameObject.activeSelf);
		Assert.Equal(ReturnType.Null, ShopModule.Instance().ReturnFunc);
		// The shop still open below another bar window only switches its tab.
		WindowManagerBeh.Instance().PushWindow(Window.AI);
		// The shop is still open below the AI window, so AddClover switches its tab and AI stays
		// on top.
		Player.Click("AddClover");
		Assert.Equal(Window.AI, WindowManagerBeh.curWindow);
		Assert.True(shop.cloverTab.activeSelf && !shop.diamondTab.activeSelf);
	}

	[Fact]
	public void ShopFromARoomStopsItsIdleQuit()
	{
		Room();
		Player.Click("AddMoney");
		Assert.Equal(Window.SHOP, WindowManagerBeh.curWindow);
		// After 40 seconds in the shop the room's auto quit stays off and playerLeftTime is still
		// between 1 and 30.
		Host.Run(40);
		Assert.False(RoomModule.Instance().isAutoQuit);
		Assert.InRange(RoomModule.Instance().playerLeftTime, 1, 30);
	}

	[Fact]
	public void ShopReturnsToHeroFusionOrItemBuyBelow()
	{
		Scene.Start();
		Scene.Login();
		WindowManagerBeh.Instance().PushWindow(Window.HERO);
		Scene.Current<UIHeroCardScript>().cardTag = CardTag.Fusion;
		WindowManagerBeh.Instance().PushWindow(Window.ITEM);
		UIItemScript item = Scene.Current<UIItemScript>();
		item.itemTag = ItemTag.Buy;
		WindowManagerBeh.Instance().PushWindow(Window.FightLevel);
		// With the item window on its Buy tab below, the shop returns to BuyItem; once that tab is
		// List, it returns to HeroStrengthen for the Fusion tag.
		Player.Click("AddMoney");
		Assert.Equal(ReturnType.BuyItem, ShopModule.Instance().ReturnFunc);
		Player.Click("OnBackClick");
		item.itemTag = ItemTag.List;
		Player.Click("AddMoney");
		Assert.Equal(ReturnType.HeroStrengthen, ShopModule.Instance().ReturnFunc);
	}

	[Fact]
	public void LevelUpRunsTheBarOncePerLevelUnderTheMask()
	{
		UIBottomAddScript bar = Lobby();
		Player.Click("OnHomeClick");
		// The bar starts from the stored level 2 with 250 exp and runs once for each level up to
		// 4. The mask stays shown until the run ends and upgrade is cleared.
		RoomModule.Instance().upgrade = true;
		RoomModule.Instance().lastLevel = 2;
		RoomModule.Instance().lastExp = 250;
		Me.Level = 4;
		Me.Exp = 700;
		WindowManagerBeh.Instance().PushWindow(Window.FightLevel);
		GameObject mask = WindowCommonUI.Instance().maskPanel.gameObject;
		Assert.True(mask.activeSelf);
		Assert.Equal("Lv2", bar.levelLabel.text);
		Assert.Equal(0.75f, bar.expSlider.value, 3);
		Scene.RunUntil(() => bar.levelLabel.text == "Lv3", "level 3");
		UILabel floating = bar.exp.GetComponentInChildren<UILabel>();
		Assert.Equal("200", floating.text);
		Assert.True(bar.upgradeEffect.activeSelf);
		Scene.RunUntil(() => bar.levelLabel.text == "Lv4", "level 4");
		Assert.Equal("300", floating.text);
		Scene.RunUntil(() => !mask.activeSelf, "the mask to hide");
		Assert.False(RoomModule.Instance().upgrade);
		Assert.InRange(bar.expSlider.value, 0.25f, 0.27f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AlbumTipBeforeTheUnlockLevelAndOnceWhenCrossingIt()
	{
		UIBottomAddScript bar = Lobby();
		// Below level 5 the tip tells the unlock level and sits under mainParent.
		bar.OpenFuncTips(true);
		Assert.Equal("Album unlocks at level 5", bar.levelOpenText.text);
		Assert.Same(bar.mainParent, bar.levelOpenObj.transform.parent);
		Assert.True(bar.levelOpenObj.activeSelf);
		bar.CloseFuncTips();
		Assert.False(bar.levelOpenObj.activeSelf);
		Player.Click("OnHomeClick");
		// Crossing from level 4 to 5 shows the unlocked tip under uiParent on layer 13.
		RoomModule.Instance().lastLevel = 4;
		Me.Level = 5;
		Reshow();
		Assert.Equal("Album unlocked!", bar.levelOpenText.text);
		Assert.Same(bar.uiParent, bar.levelOpenObj.transform.parent);
		Assert.Equal(13, bar.levelOpenObj.layer);
		Assert.True(bar.levelOpenObj.activeSelf);
		bar.CloseFuncTips();
		// After it has been closed once, the crossing tip does not open again.
		Reshow();
		bar.OpenFuncTips(true);
		Assert.False(bar.levelOpenObj.activeSelf);
	}
}
