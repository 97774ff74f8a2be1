/*
 * Drives the game's social features end to end through the scripted Scene. A fake server pushes
 * messages, Player clicks and types by handler name, and Host advances play time. Most tests first
 * call LoginWithFriends to seed the friend list and EnterRoom to reach a quick room. They then
 * check room widgets, the shared tip label, client state in Me and RoomModule, and the messages
 * captured with WaitSent or Sent. Friends and Tip read singletons, so they always reflect the
 * current scene, even after a restart. Waits use Scene.RunUntil on a visible change rather than
 * fixed delays wherever such a change exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using protocol;
using UnityEngine;
using Xunit;
using static Scene;

public class SocialTests
{
	/// <summary>
	/// Reads an integer setting from the loaded config, so limits and costs in the tests follow the
	/// config rather than literals.
	/// </summary>
	static int Value(string key) => config.Config.Instance().GetConfigIntValue(key);

	static UILabel Tip => WindowCommonUI.Instance().tipsLabel;
	static FriendDAO Friends => DataModule.Instance().MyFriendDAO;

	/// <summary>
	/// Bob's id u7 is the one Invited uses as the inviter and the one marked online in the invite
	/// test; IsVip drives the VIP sprite check.
	/// </summary>
	static FriendUserInfoDTO Bob = new FriendUserInfoDTO { UserId = "u7", NickName = "bob", UserHeroConfig = "2", IsVip = true };

	/// <summary>
	/// Logs in; the server then sends the friend list, as after a login.
	/// </summary>
	static void LoginWithFriends(params FriendUserInfoDTO[] friends)
	{
		Scene.Start();
		Scene.Login();
		// The wait compares references, so it ends only once loading replaces the list with a new
		// object; this works even when friends is empty.
		List<FriendUserInfoDTO> before = Friends.FriendList;
		Scene.Server.Push(new S2CLoadUserOtherInfo { UserOtherDTO = new UserOtherDTO { FriendInfos = friends.ToList() } });
		Scene.RunUntil(() => Friends.FriendList != before, "friends");
	}

	/// <summary>
	/// From the main screen to a quick room of that tier, as the lobby's clicks go.
	/// </summary>
	static UIRoomScene EnterRoom(string tierClick = "OnPrimaryLevelClick", string roomClick = "OnTwoPersonClick")
	{
		Player.Click("OnFightClick");
		Player.Click(tierClick);
		Player.Click("OnQuickClick");
		// Lets one second of play time pass between the quick click and the room-size click.
		Host.Run(1);
		Player.Click(roomClick);
		Scene.RunUntil(() => Scene.Current<UIRoomScene>() != null, "room");
		return Scene.Current<UIRoomScene>();
	}

	/// <summary>
	/// Another player says the text; a friend status reply sent after it tells when it was handled.
	/// </summary>
	static void Chat(PlayerEnum from, string text)
	{
		Scene.Server.Push(new S2CRoomChat { PlayerIndex = from, Content = text });
		// Reuses the chat text as an online user id. A refused line leaves nothing on screen to
		// wait for, so this later reply is the only sign the chat was processed.
		Scene.Server.Push(new S2CGetFriendStatus { OnlineUserList = { text } });
		Scene.RunUntil(() => Friends.OnlineFriendList.Contains(text), "chat");
	}

	[Fact]
	public void ChatSendsTheTypedLineAndShowsLinesOnSeatAndPanel()
	{
		LoginWithFriends();
		UIRoomScene room = EnterRoom();
		Player.Click("DialogueClick");
		Player.Type("Input", "hello all");
		Player.Click("OnSendButtonClick");
		Assert.Equal("hello all", WaitSent<C2SRoomChat>().Content);
		// Once the line is sent, the input falls back to its hint text.
		Assert.Equal("Say something", room.dialoguePanel.chatInput.label.text);
		// Second send with the cleared input; the Single check at the end shows that it adds no
		// message.
		Player.Click("OnSendButtonClick");
		// In this two-person room, seat 1 is the local player and seat 0 is PlayerEnum.One.
		Scene.RunUntil(() => room.playerBeh.lists[1].chatBubble.activeSelf, "own line");
		Assert.Equal("hello all", room.playerBeh.lists[1].chatLabel.text);
		Chat(PlayerEnum.One, "hi alice");
		Assert.Equal("hi alice", room.playerBeh.lists[0].chatLabel.text);
		// Each panel line starts with a newline and a colour tag: the local player's lines use
		// ff0000 and the other player's use ffffff.
		Assert.Equal("\n[ff0000]alice: hello all\n[ffffff]host: hi alice", room.dialoguePanel.draggleLabel.text);
		// Bubbles hide after about three seconds of play time; 3.1 passes that mark.
		Host.Run(3.1f);
		Assert.False(room.playerBeh.lists[0].chatBubble.activeSelf);
		Assert.Single(Sent<C2SRoomChat>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RefusedChatDropsLinesUntilThePanelOpensAgain()
	{
		LoginWithFriends();
		UIRoomScene room = EnterRoom();
		Player.Click("DialogueClick");
		// Refusing turns chat off; CancelButtonClick then closes the panel with the refusal still
		// set.
		Player.Click("RefuseDialogueClick");
		Assert.True(room.dialoguePanel.refuseDialogueSprite.gameObject.activeSelf);
		Player.Click("CancelButtonClick");
		Chat(PlayerEnum.One, "are you there");
		Assert.False(room.playerBeh.lists[0].chatBubble.activeSelf);
		// Null counts as empty, since the label may never have been written.
		Assert.Equal("", room.dialoguePanel.draggleLabel.text ?? "");
		// Reopening the panel clears the refusal. The panel log then shows only the new line, so
		// the dropped lines were never kept.
		Player.Click("DialogueClick");
		Assert.False(room.dialoguePanel.refuseDialogueSprite.gameObject.activeSelf);
		Chat(PlayerEnum.One, "back again");
		Assert.Equal("\n[ffffff]host: back again", room.dialoguePanel.draggleLabel.text);
	}

	static string[] Phrases(UIRoomScene room) =>
		room.dialoguePanel.usefulCharGrid.GetComponentsInChildren<UsefulCharScript>(true).Select(p => p.label.text).ToArray();

	[Fact]
	public void OwnPhrasesAreListedFirstSendThemselvesAndAreReadBackAfterARestart()
	{
		LoginWithFriends();
		UIRoomScene room = EnterRoom();
		// Built-in phrases come from text ids; before any editing, the list holds only these
		// three.
		string[] builtIn = { Text("6010003"), Text("6010004"), Text("6010005") };
		Assert.Equal(builtIn, Phrases(room));
		Player.Click("DialogueClick");
		Player.Click("EditorCharClick");
		EditorCharScript[] slots = room.dialoguePanel.editorCharGrid.GetComponentsInChildren<EditorCharScript>(true);
		Assert.Equal(10, slots.Length);
		// Slots 0 and 3 are filled with empty slots between them; empty slots add no phrase.
		slots[0].input.value = "gg wp";
		slots[3].input.value = "one more";
		Player.Click("FinishEditorCharClick");
		Assert.False(room.dialoguePanel.editorCharPanel.gameObject.activeSelf);
		Assert.Equal(new[] { "gg wp", "one more" }.Concat(builtIn), Phrases(room));
		// Clicking the first phrase sends its text as a chat line.
		Player.Click("OnClick");
		Assert.Equal("gg wp", WaitSent<C2SRoomChat>().Content);

		// Start resets the scene, so the data path is set again before login; the new session then
		// reads the same saved phrases.
		string saved = Application.persistentDataPath;
		Scene.Start();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saved);
		Scene.Login();
		room = EnterRoom();
		Assert.Equal(new[] { "gg wp", "one more" }.Concat(builtIn), Phrases(room));
		slots = room.dialoguePanel.editorCharGrid.GetComponentsInChildren<EditorCharScript>(true);
		// After the reload, the saved phrases fill the first slots in order: the text from slot 3
		// now sits in slot 1.
		Assert.Equal(new[] { "gg wp", "one more", "" }, slots.Take(3).Select(s => s.input.value));
	}

	[Fact]
	public void InviteListShowsFriendsAndTheInviteCountsDownAcrossARebuild()
	{
		FriendUserInfoDTO carol = new FriendUserInfoDTO { UserId = "u8", NickName = "carol", UserHeroConfig = "3" };
		LoginWithFriends(Bob, carol);
		Scene.Server.OnlineFriends.Add("u7");
		// A four-person room has seat 2 free, so there is a seat to invite to.
		UIRoomScene room = EnterRoom(roomClick: "OnFourPersonClick");
		room.playerBeh.lists[2].FreeSeatClick();
		// u7 was added to the server's online set above, so the status reply marks bob online and
		// carol offline.
		Scene.RunUntil(() => Friends.OnlineFriendList.Contains("u7"), "online friends");
		// One more frame lets the invite grid build from the new list.
		Host.Step();
		UIInviteFriendItem[] rows = room.playerBeh.inviteGrid.GetComponentsInChildren<UIInviteFriendItem>();
		Assert.Equal(new[] { "bob", "carol" }, rows.Select(r => r.name.text));
		Assert.Equal("Hero_Icon_2", rows[0].icon.spriteName);
		Assert.True(rows[0].vSprite.gameObject.activeSelf);
		Assert.False(rows[1].vSprite.gameObject.activeSelf);
		Assert.Equal("BattleRoom_Word_ON", rows[0].inviteStatus.spriteName);
		Assert.True(rows[0].inviteBtn.isEnabled);
		// An offline friend's invite button is disabled and shows this text instead.
		Assert.Equal(Text("6010033"), rows[1].inviteBtnLabel.text);
		Assert.False(rows[1].inviteBtn.isEnabled);

		Player.Click("InviteClick");
		C2SInviteFriendForGame invite = WaitSent<C2SInviteFriendForGame>();
		// Position is the index of the free seat that opened the list.
		Assert.Equal(("u7", 2), (invite.FriendUserId, invite.Position));
		// After 3.5 seconds the countdown shows 6, and the invite button stays hidden while it
		// runs.
		Host.Run(3.5f);
		Assert.Equal("6", rows[0].timeLabel.text);
		Assert.False(rows[0].inviteBtn.gameObject.activeSelf);

		// Closing and reopening rebuilds the rows. The second wait again relies on the online list
		// being replaced by a new object.
		room.playerBeh.CloseInviteClick();
		List<string> online = Friends.OnlineFriendList;
		room.playerBeh.lists[2].FreeSeatClick();
		Scene.RunUntil(() => Friends.OnlineFriendList != online, "online friends");
		Host.Step();
		UIInviteFriendItem row = room.playerBeh.inviteGrid.GetComponentsInChildren<UIInviteFriendItem>()[0];
		Assert.True(row.inviting.activeSelf);
		// The rebuilt row resumes the same invite at 4 instead of starting a new one. After six
		// more seconds the invite ends and InvitingDic is emptied.
		Assert.Equal("4", row.timeLabel.text);
		Host.Run(6);
		Assert.True(row.inviteBtn.gameObject.activeSelf);
		Assert.False(row.inviting.activeSelf);
		Assert.Empty(room.playerBeh.InvitingDic);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AddFriendSendsTheRequestAndTipsWhenSent()
	{
		LoginWithFriends();
		UIRoomScene room = EnterRoom();
		// Seat 0 belongs to the other player, so that seat's add button opens the panel.
		Player.Click("AddFriendSeatClick");
		Assert.Equal("Add host as a friend?", room.addFriendPanel.infoLabel.text);
		Player.Click("AddFriendClick");
		Assert.Equal("host", WaitSent<C2SAddFriend>().FriendUserId);
		// The tip appears only after the request is sent, hence the wait.
		Scene.RunUntil(() => Tip.gameObject.activeInHierarchy, "tip");
		Assert.Equal(Text("6010002"), Tip.text);
		Assert.False(room.addFriendPanel.gameObject.activeSelf);
		Assert.False(room.playerBeh.lists[0].addFriendBtn.activeSelf);
	}

	[Fact]
	public void AddFriendWithAFullFriendListClosesAndTips()
	{
		int limit = Value("FriendLimit");
		// Exactly limit friends, with ids f0 to f(limit-1), fill the list.
		LoginWithFriends(Enumerable.Range(0, limit).Select(i => new FriendUserInfoDTO { UserId = "f" + i, NickName = "f" + i }).ToArray());
		UIRoomScene room = EnterRoom();
		Player.Click("AddFriendSeatClick");
		Player.Click("AddFriendClick");
		// The full list is caught on the client: the panel closes and the tip shows with no wait,
		// and half a second later still no request has been sent.
		Assert.False(room.addFriendPanel.gameObject.activeSelf);
		Assert.True(Tip.gameObject.activeInHierarchy);
		Assert.Equal(Text("1020011"), Tip.text);
		Host.Run(0.5f);
		Assert.Empty(Sent<C2SAddFriend>());
	}

	static FriendInvitationBeh Invited(string battle)
	{
		// u7 is Bob's id, so the dialog can show bob only when he is in the loaded friend list.
		Scene.Server.Push(new S2CFriendGameInvite { FriendUserId = "u7", BattleConfigId = battle });
		FriendInvitationBeh dialog = WindowCommonUI.Instance().friendInviteBeh;
		Scene.RunUntil(() => dialog.gameObject.activeSelf, "invitation");
		return dialog;
	}

	[Fact]
	public void AcceptedInvitationEntersTheFriendsRoomAsInvited()
	{
		LoginWithFriends(Bob);
		FriendInvitationBeh dialog = Invited("3");
		// NoLack is the lack label when the player can pay for battle 3.
		Assert.Equal(("bob", "NoLack"), (dialog.nameLabel.text, dialog.lackLabel.text));
		Player.Click("OnAcceptClick");
		Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.QuickRoom, "friend's room");
		Assert.True(RoomModule.Instance().isInvited);
		Assert.Equal("3", RoomModule.Instance().battleID);
		// The room's host seat belongs to the inviter.
		Assert.Equal("u7", RoomModule.Instance().CurPlayerIntroDTODict[RoomModule.Instance().HostPlayerIndex].UserId);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InvitationLackingATicketBuysItThenEnters()
	{
		LoginWithFriends(Bob);
		// Tickets are cleared on the server's copy of the player, and pushing that copy updates
		// the client's Me.
		Scene.Server.Player.BlueTicketNum = 0;
		Scene.Server.Push(Scene.Server.Player);
		Scene.RunUntil(() => Me.BlueTicketNum == 0, "tickets");
		Assert.Equal("LackBlueTicket", Invited("4").lackLabel.text);
		Player.Click("OnAcceptClick");
		// The missing ticket is bought before the entry request, and exactly one entry request is
		// sent.
		Assert.Equal(TicketType.BLUE_TICKET, WaitSent<C2SBuyTicket>().TicketType);
		Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.QuickRoom, "friend's room");
		Assert.Single(Sent<C2SEnterFriendGame>());
		// Gold starts at 10000 on the server player and drops by the ticket cost; the label uses
		// thousands separators.
		Assert.Equal(10000 - Value("BlueTicketCost"), Me.Gold);
		Assert.Equal("9,000", Current<UIRoomScene>().bottomAdd.goldLabel.text);
		Assert.Equal(("4", true), (RoomModule.Instance().battleID, RoomModule.Instance().isInvited));
	}

	[Fact]
	public void InvitationLackingCloverOrGoldOpensThatDialog()
	{
		LoginWithFriends(Bob);
		// Here Me is changed directly on the client, so the checks happen before anything is sent.
		Me.Clover = 0;
		Invited("3");
		Player.Click("OnAcceptClick");
		Assert.True(WindowCommonUI.Instance().lessClover.gameObject.activeSelf);
		Me.Clover = 1;
		Me.RedTickeyNum = 0;
		// No red tickets are owned, and gold is one short of buying one.
		Me.Gold = Value("RedTicketCost") - 1;
		Invited("5");
		Player.Click("OnAcceptClick");
		Assert.True(WindowCommonUI.Instance().lessGold.gameObject.activeSelf);
		Host.Run(0.5f);
		// Neither dialog case buys a ticket or asks to enter.
		Assert.Empty(Sent<C2SBuyTicket>());
		Assert.Empty(Sent<C2SEnterFriendGame>());
	}

	[Fact]
	public void FailedFriendEntryTipsAndDropsThePendingEntry()
	{
		LoginWithFriends(Bob);
		// The client still sees its gold, so it goes on to buy; only the server copy has none.
		Me.RedTickeyNum = 0;
		Scene.Server.Player.Gold = 0;
		Invited("5");
		Player.Click("OnAcceptClick");
		WaitSent<C2SBuyTicket>();
		// enterFriendRoomDele holds the pending entry while the server answers.
		Assert.NotNull(RoomEnterRoomHandler.enterFriendRoomDele);
		Scene.Server.Push(new S2CEnterFriendGame { State = EnterFriendGameEnum.ROOM_ALREADY_FULL });
		// A failed state clears the pending entry and shows a tip; each failure state maps to its
		// own tip text.
		Scene.RunUntil(() => RoomEnterRoomHandler.enterFriendRoomDele == null, "failed entry");
		Assert.Equal(Text("TL200021"), Tip.text);
		Assert.True(Tip.gameObject.activeInHierarchy);
		Scene.Server.Push(new S2CEnterFriendGame { State = EnterFriendGameEnum.CREATER_QUIT_ROOM });
		Scene.RunUntil(() => Tip.text == Text("TL200022"), "second tip");
	}

	[Fact]
	public void ChanceCardUpdatesGoldShowsTheCardAndKeepsItInTheTiersSlot()
	{
		LoginWithFriends();
		UIRoomScene room = EnterRoom("OnMiddleLevelClick");
		// CurGold in the reply replaces the player's gold.
		Scene.Server.Push(new S2CGetChanceCard { Status = OperationConstData.SUCCESS, CardConfigId = "2", CurGold = 9500 });
		Scene.RunUntil(() => room.chanceCardScript.getCardPanel.gameObject.activeSelf, "card");
		Assert.Equal(9500, Me.Gold);
		Assert.Equal("9,500", room.bottomAdd.goldLabel.text);
		Assert.Equal("Battle_Icon_ChanceCard2", room.chanceCardScript.cardSprite.spriteName);
		Player.Click("SelectCardClick");
		Assert.False(room.chanceCardScript.getCardPanel.gameObject.activeSelf);
		// The card goes into the middle tier's slot, matching the room entered, and the low-tier
		// slot stays empty.
		Assert.Equal("2", Me.MediumChanceCardId);
		Assert.Null(Me.LowChanceCardId);
		Assert.Empty(Host.Exceptions);
	}
}
