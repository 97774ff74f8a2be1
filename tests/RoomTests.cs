/*
 * Enters rooms through the lobby clicks, then has the fake server push room messages and checks
 * the room screen's seats, host and ready marks, start button and countdown clock. It also checks
 * RoomModule's players and timers and the messages sent back. Enter picks the primary tier, a mode
 * and a room, then waits until seat 0 is filled. Push sends one server message and runs the scene
 * until the given condition holds. HostWithReadyGuest builds the common case of a created room
 * with one readied guest.
 */
using System.Collections.Generic;
using System.Linq;
using protocol;
using UnityEngine;
using Xunit;
using static Scene;

public class RoomTests
{
	static RoomModule Room => RoomModule.Instance();
	/// <summary>
	/// Seats are zero-based on the screen, so seat 0 holds PlayerEnum.One and seat 1 holds
	/// PlayerEnum.Two.
	/// </summary>
	static UIRoomPlayerItem Seat(int i) => Scene.Current<UIRoomScene>().playerBeh.lists[i];
	/// <summary>
	/// The cast holds only for quick room seats, which carry the lock object.
	/// </summary>
	static GameObject Lock(int i) => ((QuickRoomItem)Seat(i)).lockObj;
	/// <summary>
	/// The guest uses its name as both user id and nickname.
	/// </summary>
	static PlayerIntroDTO Guest(PlayerEnum index, string name) => new PlayerIntroDTO { UserId = name, NickName = name, PlayerIndex = index };
	/// <summary>
	/// The clock label is parsed as whole seconds left.
	/// </summary>
	static long Clock(UIRoomScene room) => long.Parse(room.clockStatus.clockLabel.text);

	/// <summary>
	/// Logs in, picks the primary tier and enters a room with the room mode screen's clicks.
	/// </summary>
	static UIRoomScene Enter(string mode, string room)
	{
		Scene.Start();
		Scene.Login();
		Player.Click("OnFightClick");
		Player.Click("OnPrimaryLevelClick");
		Player.Click(mode);
		// The one-second run waits out the mode swap clip before the room button is clicked.
		Host.Run(1);
		Player.Click(room);
		Scene.RunUntil(() => Scene.Current<UIRoomScene>() != null && Seat(0).PlayerDTO != null, "the room");
		return Scene.Current<UIRoomScene>();
	}

	static void Push(object message, System.Func<bool> done)
	{
		Scene.Server.Push(message);
		Scene.RunUntil(done, message.GetType().Name);
	}

	/// <summary>
	/// Creates a room; bob enters it and readies.
	/// </summary>
	static UIRoomScene HostWithReadyGuest()
	{
		UIRoomScene room = Enter("OnCreatClick", "OnCreatRoomClick");
		// The start button stays disabled while the guest has not readied.
		Push(new S2CNewPlayerEnterRoom { NewPlayer = Guest(PlayerEnum.Two, "bob") }, () => Seat(1).PlayerDTO != null);
		Assert.False(room.startGameBtn.isEnabled);
		Push(new S2CPrepareGame { PlayerIndex = PlayerEnum.Two }, () => room.startGameBtn.isEnabled);
		return room;
	}

	[Fact]
	public void GuestEntersQuickRoomWithSeatsReadyButtonAndCountdown()
	{
		UIRoomScene room = Enter("OnQuickClick", "OnTwoPersonClick");
		Assert.Equal(Window.QuickRoom, WindowManagerBeh.curWindow);
		// Joining a quick room puts this player in seat Two behind the server's host in seat One.
		Assert.Equal(PlayerEnum.Two, Room.MyPlayerIndex);
		Assert.False(Room.AmIHost());
		// A guest counts down PlayerQuitRoomDuration; a host gets HostQuitRoomDuration.
		Assert.Equal(Room.PlayerQuitRoomDuration, Room.playerLeftTime);
		config.FightingBattleConfig battle = config.Config.Instance().GetFightingBattleConfig("3");
		Assert.Equal(battle.TitlePic, room.fightLevelSprite.spriteName);
		Assert.Equal(battle.BattleType, room.fightCostLabel.text);
		Assert.Equal(Text("6000022"), room.fightLevelLabel.text);
		Assert.Equal(Text("6010024"), room.mapLabel.text);
		Assert.Equal("host", Seat(0).nameLabel.text);
		Assert.True(Seat(0).hostMark.activeInHierarchy);
		Assert.Equal("alice", Seat(1).nameLabel.text);
		Assert.False(Seat(1).hostMark.activeInHierarchy || Seat(1).readyMark.activeInHierarchy);
		Assert.True(room.startGameBtn.isEnabled);
		Assert.Equal(Text("6000020"), room.startGameLabel.text);
		// The guest's countdown is showing after 0.1 s.
		Host.Run(0.1f);
		Assert.True(room.clockStatus.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HostCreatesTeamRoomAloneWithStartOffAndNoCountdown()
	{
		UIRoomScene room = Enter("OnCreatClick", "OnCreatTeamRoomClick");
		Assert.Equal(Window.CreatTeamRoom, WindowManagerBeh.curWindow);
		Assert.True(Room.AmIHost());
		Assert.Equal(Room.HostQuitRoomDuration, Room.playerLeftTime);
		Assert.Equal(Text("6000023"), room.fightLevelLabel.text);
		Assert.False(room.startGameBtn.isEnabled);
		Assert.Equal(Text("6010037"), room.startGameLabel.text);
		for (int i = 1; i < 4; i++)
		{
			Assert.True(Seat(i).freeObj.activeInHierarchy);
			Assert.False(Seat(i).hostMark.activeInHierarchy || Seat(i).readyMark.activeInHierarchy || Seat(i).addFriendBtn.activeInHierarchy);
		}
		// A host alone gets no countdown, even after two seconds.
		Host.Run(2);
		Assert.False(room.clockStatus.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuickRoomLocksSeatsBeyondItsSizeAndUnlockOpensTheAddedSeat()
	{
		Enter("OnQuickClick", "OnTwoPersonClick");
		// A two-person room locks seats 2 and 3 and leaves the guest's seat open.
		Assert.True(Lock(2).activeSelf && Lock(3).activeSelf);
		Assert.False(Lock(1).activeSelf);
		Assert.False(Seat(2).freeObj.activeSelf || Seat(2).hostMark.activeInHierarchy || Seat(2).readyMark.activeInHierarchy);
		// Unlocking up to RoomType.Three opens seat 2 only, and seat 3 stays locked.
		Push(new S2CUnLockPosition { CurRoomType = RoomType.Three }, () => !Lock(2).activeSelf);
		Assert.Equal(RoomType.Three, Room.RoomType);
		Assert.True(Seat(2).freeObj.activeSelf);
		Assert.True(Lock(3).activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NewPlayerIsAddedAndShownOnTheFreeSeat()
	{
		Enter("OnQuickClick", "OnThreePersonClick");
		Push(new S2CNewPlayerEnterRoom { NewPlayer = Guest(PlayerEnum.Three, "bob") }, () => Seat(2).PlayerDTO != null);
		// Three entries: the host, this player and the new guest.
		Assert.Equal(3, Room.CurPlayerIntroDTODict.Count);
		Assert.Equal("bob", Seat(2).nameLabel.text);
		Assert.True(Seat(2).playerObj.activeSelf);
		Assert.False(Seat(2).freeObj.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GuestReadiesKeepingTheTimeLeftAndCancelResumesTheCountdown()
	{
		UIRoomScene room = Enter("OnQuickClick", "OnTwoPersonClick");
		// After 10 s the ready keeps about PlayerQuitRoomDuration minus 10 seconds, within one
		// second either way.
		Host.Run(10);
		Player.Click("OnOKButtonClick");
		Scene.RunUntil(() => Room.GetMyself().Status == PlayerStatus.Ready, "ready");
		Assert.Single(Sent<C2SPrepareGame>());
		Assert.True(Seat(1).readyMark.activeInHierarchy);
		Assert.Equal(Text("6000021"), room.startGameLabel.text);
		long left = Room.playerLeftTime;
		Assert.InRange(left, Room.PlayerQuitRoomDuration - 11, Room.PlayerQuitRoomDuration - 9);
		// While ready the clock is hidden and stopped: 40 s pass without a quit.
		Host.Run(40);
		Assert.False(room.clockStatus.gameObject.activeSelf);
		Assert.Empty(Sent<C2SQuitRoom>());
		Player.Click("OnOKButtonClick");
		Scene.RunUntil(() => Room.GetMyself().Status == PlayerStatus.Preparing, "cancel");
		Assert.Single(Sent<C2SCancelPrepareGame>());
		Assert.False(Seat(1).readyMark.activeInHierarchy);
		Assert.Equal(Text("6000020"), room.startGameLabel.text);
		// Cancelling restarts the clock from the kept time, so it reads at most two seconds below
		// it.
		Host.Run(1.1f);
		Assert.InRange(Clock(room), left - 2, left);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HostStartsWhenAllAreReadyAndTheFightLoadsAfterTheClover()
	{
		UIRoomScene room = HostWithReadyGuest();
		// Starting on the primary tier costs one create ticket and no blue ticket.
		int createTickets = Me.CreatRoomTicketNum, blueTickets = Me.BlueTicketNum;
		Assert.Equal(Text("6010035"), room.startGameLabel.text);
		Assert.True(Seat(1).readyMark.activeInHierarchy);
		Player.Click("OnOKButtonClick");
		Scene.RunUntil(() => FightModule.Instance().Snapshoot != null, "the fight");
		Assert.Single(Sent<C2SStartFight>());
		Assert.Equal(createTickets - 1, Me.CreatRoomTicketNum);
		Assert.Equal(blueTickets, Me.BlueTicketNum);
		// The clover animation is added under the start label before the fight level loads 1.1 s
		// later.
		Assert.Equal(1, room.startGameLabel.transform.childCount);
		Assert.Null(GameBeh.Instance().LoadedLevel);
		Host.Run(1.1f);
		Assert.Equal("FightLoadingScene", GameBeh.Instance().LoadedLevel);
		Assert.Equal(Room.HostQuitRoomDuration, Room.playerLeftTime);
		Assert.False(room.clockStatus.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MyQuitClearsTheRoomAndPopsTheWindowWithoutTip()
	{
		Enter("OnQuickClick", "OnTwoPersonClick");
		Player.Click("OnCloseRoomClick");
		Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.RoomModel, "the room modes");
		Assert.Single(Sent<C2SQuitRoom>());
		Assert.True(Room.DataHasClear());
		// Leaving by choice shows no tip, unlike the timed-out quit.
		Assert.False(WindowCommonUI.Instance().tipsLabel.gameObject.activeInHierarchy);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GuestQuitFreesTheSeatAndTakesBackTheHostsStart()
	{
		UIRoomScene room = HostWithReadyGuest();
		// Three seconds pass first so the return to the full host duration can be seen.
		Host.Run(3);
		Push(new S2CQuitRoom { PlayerIndex = PlayerEnum.Two, HostPlayerIndex = PlayerEnum.One }, () => Seat(1).PlayerDTO == null);
		Assert.Single(Room.CurPlayerIntroDTODict);
		Assert.True(Seat(1).freeObj.activeSelf);
		Assert.False(Seat(1).playerObj.activeSelf || Seat(1).readyMark.activeInHierarchy);
		Assert.False(room.startGameBtn.isEnabled);
		Assert.Equal(Room.HostQuitRoomDuration, Room.playerLeftTime);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HostQuitMovesTheHostMarkToTheNewHost()
	{
		UIRoomScene room = Enter("OnQuickClick", "OnThreePersonClick");
		Push(new S2CNewPlayerEnterRoom { NewPlayer = Guest(PlayerEnum.Three, "bob") }, () => Seat(2).PlayerDTO != null);
		// The host leaves and seat Two, this player, becomes host; the start button stays off
		// until the others are ready.
		Push(new S2CQuitRoom { PlayerIndex = PlayerEnum.One, HostPlayerIndex = PlayerEnum.Two }, () => Seat(0).PlayerDTO == null);
		Assert.True(Room.AmIHost());
		Assert.True(Seat(1).hostMark.activeInHierarchy);
		Assert.False(Seat(0).hostMark.activeInHierarchy || Seat(2).hostMark.activeInHierarchy);
		Assert.Equal(Room.HostQuitRoomDuration, Room.playerLeftTime);
		Assert.False(room.startGameBtn.isEnabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void IdleGuestIsTakenOutWhenTheClockRunsOut()
	{
		UIRoomScene room = Enter("OnQuickClick", "OnTwoPersonClick");
		Host.Run(1);
		// The clock counts down about one unit per second.
		long first = Clock(room);
		Host.Run(1);
		Assert.InRange(Clock(room), first - 2, first - 1);
		// Runs through the rest of the guest's time, then waits for the quit that takes this
		// player back to the room modes.
		Host.Run(Room.PlayerQuitRoomDuration - 1);
		Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.RoomModel, "the room modes");
		Assert.Single(Sent<C2SQuitRoom>());
		Assert.Equal(Text("6000018"), WindowCommonUI.Instance().tipsLabel.text);
		Assert.True(Room.DataHasClear());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HostOfReadyRoomIsWarnedAfterFiveSecondsThenTakenOut()
	{
		UIRoomScene room = HostWithReadyGuest();
		Host.Run(1);
		// The host's clock starts from HostQuitRoomDuration once the guest is ready.
		Assert.InRange(Clock(room), Room.HostQuitRoomDuration - 2, Room.HostQuitRoomDuration);
		Host.Run(5);
		// Five seconds later the host sees a warning tip before being taken out.
		Assert.Equal(Text("6010014"), WindowCommonUI.Instance().tipsLabel.text);
		Host.Run(Room.HostQuitRoomDuration);
		Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.RoomModel, "the room modes");
		Assert.Equal(Text("6000017"), WindowCommonUI.Instance().tipsLabel.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RoomSyncRefreshesPlayersAndKeepsTheMap()
	{
		Enter("OnQuickClick", "OnThreePersonClick");
		MapType map = Room.GetMapType();
		// A copy is changed, so the module's own dictionary only changes when the pushed message
		// arrives.
		Dictionary<PlayerEnum, PlayerIntroDTO> players = new Dictionary<PlayerEnum, PlayerIntroDTO>(Room.CurPlayerIntroDTODict);
		players[PlayerEnum.Three] = Guest(PlayerEnum.Three, "bob");
		Push(new S2CRoomIntroInfo { HostPlayerIndex = PlayerEnum.One, CurPlayersInfo = players }, () => Room.CurPlayerIntroDTODict.Count == 3);
		// The sync replaces the players but keeps the map type and this player's seat.
		Assert.Equal(map, Room.GetMapType());
		Assert.Equal(PlayerEnum.Two, Room.MyPlayerIndex);
		Assert.Empty(Host.Exceptions);
	}
}
