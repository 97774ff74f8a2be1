/*
 * Logs in through Scene and walks from the main screen to the fight tier screen and the room mode
 * screen by clicking handler names. The tests check the current window, what RoomModule stores,
 * which shared dialog opens and the messages the fake server received. Tiers starts a fresh scene,
 * logs in and clicks the fight button; RoomModes builds on it with one tier click. So every test
 * begins from the main screen after a login. Ticket and clover shortages are set on both the
 * client and the server player where a test needs both sides to agree.
 */
using System.Linq;
using protocol;
using UnityEngine;
using Xunit;
using zillionaire.module.enterRoom;
using static Scene;

public class LobbyTests
{
	/// <summary>
	/// Runs the scene until the given window is current, labelling the wait with the window's name.
	/// </summary>
	static void WaitFor(Window window) => Scene.RunUntil(() => WindowManagerBeh.curWindow == window, window.ToString());

	static WindowCommonUI Common => WindowCommonUI.Instance();

	/// <summary>
	/// Logs in and opens the fight tier screen with the main screen's fight button.
	/// </summary>
	static UIFightLevelSelectScene Tiers()
	{
		Scene.Start();
		Scene.Login();
		Player.Click("OnFightClick");
		return Scene.Current<UIFightLevelSelectScene>();
	}

	/// <summary>
	/// Defaults to the primary tier; the tier click decides the battle id the room modes use.
	/// </summary>
	static UIEnterRoomScene RoomModes(string tierClick = "OnPrimaryLevelClick")
	{
		Tiers();
		Player.Click(tierClick);
		return Scene.Current<UIEnterRoomScene>();
	}

	[Fact]
	public void TierScreenShowsItsTextsTheTicketsAndTheAiButton()
	{
		UIFightLevelSelectScene tiers = Tiers();
		Assert.Equal(Window.FightLevel, WindowManagerBeh.curWindow);
		Assert.Equal(Text("6000024"), tiers.primaryLimitLabel.text);
		Assert.Equal(Text("6000025"), tiers.advancedLimitLabel.text);
		Assert.Equal(Text("8010001"), tiers.newPlayerTitleLabel.text);
		// The ticket count text is the translated template with its '#' replaced by the count, so
		// one middle ticket shows the template with 1.
		Assert.Equal(Text("6000014").Replace("#", "1"), tiers.middleTicketCount.text);
		Assert.True(tiers.aiBtn.gameObject.activeSelf);
		// The advanced count is only read when the screen opens, so the test leaves through Home
		// and clicks Fight again to see 3.
		Me.RedTickeyNum = 3;
		Player.Click("OnHomeClick");
		Player.Click("OnFightClick");
		Assert.Equal(Text("6000015").Replace("#", "3"), tiers.advancedTicketCount.text);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("OnPrimaryLevelClick", "3", typeof(BaseFightCondition))]
	[InlineData("OnMiddleLevelClick", "4", typeof(EnterBlueFightCondition))]
	[InlineData("OnAdvancedLevelClick", "5", typeof(EnterRedFightCondition))]
	public void TierClickStoresConditionAndBattleAndOpensTheRoomModes(string click, string battle, System.Type condition)
	{
		// Each tier stores its own battle id and fight condition type: primary 3 with
		// BaseFightCondition, middle 4 with the blue condition, advanced 5 with the red one.
		UIEnterRoomScene modes = RoomModes(click);
		Assert.Equal(Window.RoomModel, WindowManagerBeh.curWindow);
		Assert.Equal(battle, RoomModule.Instance().battleID);
		Assert.Equal(condition, RoomModule.Instance().FightConditions.GetType());
		// The cost label shows the BattleType text of the chosen battle's config entry.
		Assert.Equal(config.Config.Instance().GetFightingBattleConfig(battle).BattleType, modes.fightCostLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NoCloverOpensTheCloverDialogOnEveryTierAndTheAiFight()
	{
		Tiers();
		// With no clover every tier click opens the shared clover dialog and leaves the tier
		// window current; closing it each time makes the next click start without an open dialog.
		Me.Clover = 0;
		foreach (string click in new[] { "OnPrimaryLevelClick", "OnMiddleLevelClick", "OnAdvancedLevelClick" })
		{
			Player.Click(click);
			Assert.True(Common.lessClover.gameObject.activeSelf, click);
			Assert.Equal(Window.FightLevel, WindowManagerBeh.curWindow);
			Player.Click("OnCloseClick");
		}
		Player.Click("OnAIClick");
		Player.Click("OnFightClick");
		Assert.True(Common.lessClover.gameObject.activeSelf);
		// The short wait gives a late AI room request time to go out, so an empty list means none
		// was sent.
		Host.Run(0.2f);
		Assert.Empty(Sent<C2SEnterAIRoom>());
	}

	[Theory]
	[InlineData("OnMiddleLevelClick", TicketType.BLUE_TICKET, "4", "BlueTicketCost")]
	[InlineData("OnAdvancedLevelClick", TicketType.RED_TICKET, "5", "RedTicketCost")]
	public void MissingTicketIsBoughtAndTheClickRunsAgain(string click, TicketType ticket, string battle, string costKey)
	{
		Tiers();
		// Client and server counts are both zeroed so the client asks to buy and the server has
		// none of its own to use.
		Me.BlueTicketNum = Me.RedTickeyNum = Scene.Server.Player.BlueTicketNum = Scene.Server.Player.RedTicketNum = 0;
		Player.Click(click);
		Assert.True(Common.lessTicket.gameObject.activeSelf);
		Assert.Equal(ticket, Common.lessTicket.ticketType);
		Assert.Equal(Window.FightLevel, WindowManagerBeh.curWindow);
		// Buying runs the stored retry of the tier click, which then opens the room modes with
		// that tier's battle.
		Player.Click("OnBuyClick");
		WaitFor(Window.RoomModel);
		Assert.Equal(ticket, Sent<C2SBuyTicket>().Single().TicketType);
		Assert.Equal(battle, RoomModule.Instance().battleID);
		// The gold check takes 10000 as the balance before buying and subtracts the cost read from
		// config under the ticket's key.
		Assert.Equal(10000 - config.Config.Instance().GetConfigIntValue(costKey), Me.Gold);
		// The retry delegate is cleared once used, so a later purchase cannot replay the tier
		// click.
		Assert.Null(LackOfConsume.buyTicketOKDele);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AiBackAndHomeNavigate()
	{
		Tiers();
		Player.Click("OnAIClick");
		Assert.Equal(Window.AI, WindowManagerBeh.curWindow);
		Assert.True(Common.selectMapPanel.gameObject.activeSelf);
		// The first Back leaves the AI window for the tier window and hides the map selector; the
		// second returns to the main screen.
		Player.Click("OnBackClick");
		Assert.Equal(Window.FightLevel, WindowManagerBeh.curWindow);
		Assert.False(Common.selectMapPanel.gameObject.activeSelf);
		Player.Click("OnBackClick");
		Assert.Equal(Window.MAIN, WindowManagerBeh.curWindow);
		// Home from the tier screen also returns to the main screen.
		Player.Click("OnFightClick");
		Player.Click("OnHomeClick");
		Assert.Equal(Window.MAIN, WindowManagerBeh.curWindow);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RookieFightStartsTheTeachingScene()
	{
		UIFightLevelSelectScene tiers = Tiers();
		Player.Click("RookieFightClick");
		Assert.True(tiers.rookieFightPanel.gameObject.activeSelf);
		// Confirming the rookie fight closes its panel, sets the rookie and teaching flags and
		// loads the rookie loading scene.
		Player.Click("RookieFightOKClick");
		Assert.False(tiers.rookieFightPanel.gameObject.activeSelf);
		Assert.True(RoomModule.Instance().isRookieFight);
		Assert.True(RookieModule.Instance().IsTeaching);
		Assert.Equal("RookieLoadingScene", GameBeh.Instance().LoadedLevel);
	}

	[Fact]
	public void RoomModesSwapAfterTheClipResetOnEnableAndHideTheMapOnLeaving()
	{
		UIEnterRoomScene modes = RoomModes();
		Assert.True(Common.selectMapPanel.gameObject.activeSelf);
		// At 0.3 s the quick button is still shown; by 0.6 s the clip has finished and the quick
		// match panel has replaced it.
		Player.Click("OnQuickClick");
		Host.Run(0.3f);
		Assert.True(modes.quickStart.activeSelf);
		Host.Run(0.3f);
		Assert.False(modes.quickStart.activeSelf);
		Assert.True(modes.quickFreekill.gameObject.activeSelf);
		// Create shows the quick button again and hides the quick mode, then after 0.6 s swaps the
		// create button for the create mode.
		Player.Click("OnCreatClick");
		Assert.True(modes.quickStart.activeSelf);
		Assert.False(modes.quickStartMode.activeSelf);
		Host.Run(0.6f);
		Assert.False(modes.creatRoom.activeSelf);
		Assert.True(modes.creatRoomMode.activeSelf);
		Player.Click("OnBackClick");
		Assert.Equal(Window.FightLevel, WindowManagerBeh.curWindow);
		Assert.False(Common.selectMapPanel.gameObject.activeSelf);
		// Coming back through a tier shows both entry buttons and no mode panel, which is the
		// state the screen restores when enabled.
		Player.Click("OnPrimaryLevelClick");
		Assert.True(modes.creatRoom.activeSelf && modes.quickStart.activeSelf && !modes.creatRoomMode.activeSelf);
		Player.Click("OnHomeClick");
		Assert.Equal(Window.MAIN, WindowManagerBeh.curWindow);
		Assert.False(Common.selectMapPanel.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("OnCreatRoomClick", RoomType.Two, Window.CreatRoom)]
	[InlineData("OnCreatTeamRoomClick", RoomType.Team, Window.CreatTeamRoom)]
	public void CreateRoomSendsTheChosenMapAndOpensTheCreatedRoom(string click, RoomType type, Window window)
	{
		RoomModes("OnMiddleLevelClick");
		// Star on battle 4 is sent as map 401; Star on battle 3 goes out as 301 in the map tests.
		RoomModule.Instance().mapType = MapType.Star;
		Player.Click(click);
		// The create condition is set when the click is handled, before the server's reply opens
		// the room.
		Assert.IsType<BaseCreatFightCondition>(RoomModule.Instance().FightConditions);
		WaitFor(window);
		C2SCreateRoom create = Sent<C2SCreateRoom>().Single();
		Assert.Equal(("4", type, "401"), (create.BattleConfigId, create.RoomType, create.MapConfigId));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NoCreateTicketIsBoughtAndTheRoomCreated()
	{
		RoomModes();
		Me.CreatRoomTicketNum = Scene.Server.Player.CreateRoomTicketNum = 0;
		Player.Click("OnCreatTeamRoomClick");
		Assert.True(Common.lessCreatTicket.gameObject.activeSelf);
		Player.Click("OnBuyClick");
		WaitFor(Window.CreatTeamRoom);
		Assert.Equal(TicketType.CREATE_ROOM_TICKET, Sent<C2SBuyTicket>().Single().TicketType);
		Assert.Equal(RoomType.Team, Sent<C2SCreateRoom>().Single().RoomType);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ServerRefusingTheCreateOpensTheCreateTicketDialog()
	{
		RoomModes();
		// Only the server has no ticket, so the client sends the create and the refusal opens the
		// create ticket dialog while the room mode window stays current.
		Scene.Server.Player.CreateRoomTicketNum = 0;
		Player.Click("OnCreatRoomClick");
		Scene.RunUntil(() => Common.lessCreatTicket.gameObject.activeSelf, "the create ticket dialog");
		Assert.Equal(Window.RoomModel, WindowManagerBeh.curWindow);
	}

	[Theory]
	[InlineData("OnTwoPersonClick", RoomType.Two, Window.QuickRoom)]
	[InlineData("OnTeamClick", RoomType.Team, Window.QuickTeamRoom)]
	public void QuickMatchEntersARoomOfThatMode(string click, RoomType type, Window window)
	{
		RoomModes();
		Player.Click("OnQuickClick");
		// Waits out the swap clip so the quick match panel is the current scene piece.
		Host.Run(0.6f);
		UIQuickFreekillScript quick = Scene.Current<UIQuickFreekillScript>();
		Player.Click("OnFreekillClick");
		// Free-kill shows its mode objects and hides its own button.
		Assert.True(quick.freekillObj.activeSelf);
		Assert.False(quick.freekillBtn.gameObject.activeSelf);
		Player.Click(click);
		WaitFor(window);
		C2SEnterRoom enter = Sent<C2SEnterRoom>().Single();
		// A quick match on the primary tier sends battle 3 with the default map 302 and the room
		// type of the clicked mode.
		Assert.Equal(("3", type, "302"), (enter.BattleConfigId, enter.RoomType, enter.MapConfigId));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AiDifficultyCyclesBothWays()
	{
		Tiers();
		Player.Click("OnAIClick");
		UIFightAIScript ai = Scene.Current<UIFightAIScript>();
		// The AI difficulty lives in battleID: AddDiff steps easy, normal, hard and wraps to easy,
		// while ResuceDiff from easy wraps to hard.
		Assert.Equal("easy", RoomModule.Instance().battleID);
		foreach (string expected in new[] { "normal", "hard", "easy" })
		{
			Player.Click("AddDiff");
			Assert.Equal(expected, RoomModule.Instance().battleID);
		}
		Player.Click("ResuceDiff");
		Assert.Equal("hard", RoomModule.Instance().battleID);
		Assert.True(ai.hardDiff.activeSelf && !ai.easyDiff.activeSelf && !ai.normalDiff.activeSelf);
	}

	[Fact]
	public void AiFightSendsTheMapMasksAndLoadsTheFightAfterTheClover()
	{
		Tiers();
		Player.Click("OnAIClick");
		UIFightAIScript ai = Scene.Current<UIFightAIScript>();
		// One step back from easy picks hard, which the request below carries as its battle id.
		Player.Click("ResuceDiff");
		RoomModule.Instance().mapType = MapType.Star;
		Player.Click("OnFightClick");
		// The mask covers the AI screen while the request is pending.
		Assert.True(ai.maskPanel.gameObject.activeSelf);
		C2SEnterAIRoom request = WaitSent<C2SEnterAIRoom>();
		Assert.Equal(("hard", "501"), (request.BattleConfigId, request.MapConfigId));
		// The fight level only loads after the clover animation has been added and about a second
		// has passed, so it is still unloaded here and loaded 1.1 s later.
		Scene.RunUntil(() => ai.cloverAnimaParent.transform.childCount == 1, "the clover animation");
		Assert.Null(GameBeh.Instance().LoadedLevel);
		Host.Run(1.1f);
		Assert.Equal("FightLoadingScene", GameBeh.Instance().LoadedLevel);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CreateRoomBehButtonsCreateTheFixedRooms()
	{
		RoomModes("OnAdvancedLevelClick");
		Player.Click("OnCreatClick");
		Host.Run(0.6f);
		// Called directly: the first reply may already have opened the room window.
		UICreateRoomBeh buttons = Scene.Current<UICreateRoomBeh>();
		// Both buttons create rooms with battle 3 and map 301 even though the advanced tier,
		// battle 5, was picked before.
		buttons.OnSingleButtonClick();
		buttons.OnTeamButtonClick();
		Scene.RunUntil(() => Sent<C2SCreateRoom>().Length == 2, "two creates");
		Assert.All(Sent<C2SCreateRoom>(), c => Assert.Equal(("3", "301"), (c.BattleConfigId, c.MapConfigId)));
		// The creates go out in click order, single before team.
		Assert.Equal(new[] { RoomType.Two, RoomType.Team }, Sent<C2SCreateRoom>().Select(c => c.RoomType));
	}
}
