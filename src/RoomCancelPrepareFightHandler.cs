/*
 * Handles a server notice that a guest has withdrawn readiness. CancelPrepare first moves that
 * player's stored status in RoomModule's player dictionary from Ready back to Preparing, and then
 * the room window, if it is the current window, is told to show the change. When this client is
 * host and the room was fully prepared, the host's running timer is unregistered and its leave
 * countdown is reset to HostQuitRoomDuration.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class RoomCancelPrepareFightHandler : IMessageHandler {

	#region implemented abstract members of IMessageHandler

	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CCancelPrepareGame data = (S2CCancelPrepareGame)m.Base;
		CancelPrepare(data.PlayerIndex);
		if (null != WindowManagerBeh.Instance())
		{
			UIRoomScene room = 
				WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != room)
			{
				room.CancelPreparePlayer(data.PlayerIndex);
			}
		}
	}
	
	#endregion

	private void CancelPrepare(PlayerEnum playerIndex)
	{
		UIRoomScene room = null;
		if (null != WindowManagerBeh.Instance())
		{
			room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
		}
		Dictionary<PlayerEnum, PlayerIntroDTO> playersInRoom = RoomModule.Instance().CurPlayerIntroDTODict;
		LogModule.LogAssert(null != playersInRoom && playersInRoom.Count > 1, 
		                    "Error Current Player Dictionary is " + playersInRoom);
		
		LogModule.LogAssert(playerIndex != RoomModule.Instance().HostPlayerIndex, 
		                    "Cancel Prepare Player is Host!");
		
		// IsAllPrepared is read before the status change at the end of this method, so it sees the
		// room as it was before this player dropped out of Ready.
		if (RoomModule.Instance().AmIHost() && RoomModule.Instance().IsAllPrepared())
		{
			if (null != room)
			{
				room.RoomUnRegistTime();
			}
			RoomModule.Instance().playerLeftTime = RoomModule.Instance().HostQuitRoomDuration;
		}
		
		PlayerIntroDTO data = null;
		LogModule.LogAssert(true == playersInRoom.TryGetValue(playerIndex, out data), 
		                    "No Contains: " + playerIndex);
		LogModule.LogAssert(data.Status == PlayerStatus.Ready, 
		                    "Player's Status is NOT Ready!");
		data.Status = PlayerStatus.Preparing;
	}
}
