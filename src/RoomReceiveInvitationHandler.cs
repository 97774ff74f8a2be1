/*
 * Handles a friend's game invitation. It stores the invited battle id, looks up the inviting
 * friend and shows the invitation panel with the current entry shortfall; the panel later calls
 * OnReceiveInvitationDelegate with the player's answer. On acceptance the shortfall is worked out
 * again: with none the room is entered directly, and a missing ticket is bought when gold covers
 * its configured cost, with entry left to LackOfConsume.buyTicketOKDele. A clover shortfall opens
 * its panel.
 */
using UnityEngine;
using protocol;
using config;

public class RoomReceiveInvitationHandler : IMessageHandler {
	/// <summary>
	/// Battle id of the latest invitation, read later by both callbacks, so a newer invitation
	/// replaces it.
	/// </summary>
	private string invitedBattleID;
		#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CFriendGameInvite data = (S2CFriendGameInvite)m.Base;
		invitedBattleID = data.BattleConfigId;
		FriendUserInfoDTO inviteFriend = DataModule.Instance().MyFriendDAO.GetFriend(data.FriendUserId);
		
		if (null != WindowCommonUI.Instance())
		{
			WindowCommonUI.Instance().friendInviteBeh.Show(inviteFriend, 
			                                               GetEnterRoomLack(), 
			                                               new FriendInvitationBeh.ReceiveInvitationDelegate(OnReceiveInvitationDelegate));
		}
	}
	
	/// <summary>
	/// Each path that asks to enter also queues EnterFriendRoomSuccess, which RoomEnterRoomHandler
	/// runs once the enter-room reply arrives. Declining does nothing.
	/// </summary>
	private void OnReceiveInvitationDelegate(bool isReceived)
	{
		if (isReceived)
		{
			switch(GetEnterRoomLack())
			{
			case (EnterRoomLack.NoLack):
				RoomModule.Instance().EnterFriendRoom();
				RoomEnterRoomHandler.enterFriendRoomDele = new RoomEnterRoomHandler.EnterFriendRoomDele(this.EnterFriendRoomSuccess);
				break;
			case (EnterRoomLack.LackClover):
				WindowCommonUI.Instance().lessClover.Show();
				break;
			case (EnterRoomLack.LackRedTicket):
				// With a RedTicketCost of 100, 100 gold buys the ticket and 99 opens the low-gold
				// panel.
				if (DataModule.Instance().MySelfDAO.Gold >= Config.Instance().GetConfigIntValue("RedTicketCost"))
				{
					RoomModule.Instance().BuyTicket(protocol.TicketType.RED_TICKET);
					LackOfConsume.buyTicketOKDele = RoomModule.Instance().EnterFriendRoom;
					RoomEnterRoomHandler.enterFriendRoomDele = new RoomEnterRoomHandler.EnterFriendRoomDele(this.EnterFriendRoomSuccess);
				}
				else 
				{
					WindowCommonUI.Instance().lessGold.Show();
				}
				break;
			case (EnterRoomLack.LackBlueTicket):
				if (DataModule.Instance().MySelfDAO.Gold >= Config.Instance().GetConfigIntValue("BlueTicketCost"))
				{
					RoomModule.Instance().BuyTicket(TicketType.BLUE_TICKET);
					LackOfConsume.buyTicketOKDele = RoomModule.Instance().EnterFriendRoom;
					RoomEnterRoomHandler.enterFriendRoomDele = new RoomEnterRoomHandler.EnterFriendRoomDele(this.EnterFriendRoomSuccess);
				}
				else 
				{
					WindowCommonUI.Instance().lessGold.Show();
				}
				break;
			default:
				LogModule.LogException("receive friend invite lack error:" + GetEnterRoomLack(), null);
				break;
			}
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Side effect: replaces RoomModule.FightConditions with the condition for the battle's model
	/// type before asking it for the shortfall; for any other model type the previous condition
	/// object is kept.
	/// </summary>
	private EnterRoomLack GetEnterRoomLack()
	{
		ModelType modeType = Config.Instance().GetFightingBattleConfig(invitedBattleID).ModelType;
		switch(modeType)
		{
		case (ModelType.Low):
			RoomModule.Instance().FightConditions = new BaseFightCondition();
			break;
		case (ModelType.Medium):
			RoomModule.Instance().FightConditions = new EnterBlueFightCondition();
			break;
		case (ModelType.High):
			RoomModule.Instance().FightConditions = new EnterRedFightCondition();
			break;
		}
		EnterRoomLack result = RoomModule.Instance().FightConditions.GetLackResult();
		return result;
	}
	
	/// <summary>
	/// Setting isInvited makes RoomEnterRoomHandler push the quick room windows; the invited battle
	/// id becomes the room's battle id.
	/// </summary>
	private void EnterFriendRoomSuccess()
	{
		RoomModule.Instance().isInvited = true;
		RoomModule.Instance().battleID = invitedBattleID;
	}
	#endregion
}
