/*
 * Counterpart of the cancel-prepare handler: when the server reports a guest is ready, it moves
 * that player's stored status from Preparing to Ready in RoomModule and then marks the player
 * ready in the room window, if that window is current.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class RoomPrepareFightHandler : IMessageHandler {
	#region IMessageHandler

	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CPrepareGame data = (S2CPrepareGame)m.Base;
		Prepare(data.PlayerIndex);
		if (null != WindowManagerBeh.Instance())
		{
			UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != room)
			{
				room.ReadyPlayer(data.PlayerIndex);
			}
		}
	}
	#endregion

	/// <summary>
	/// The host is asserted never to take this path, so only guests move between Preparing and
	/// Ready.
	/// </summary>
	private void Prepare(PlayerEnum playerIndex)
	{
		Dictionary<PlayerEnum, PlayerIntroDTO> playersInRoom = RoomModule.Instance().CurPlayerIntroDTODict;
		LogModule.LogAssert(null != playersInRoom && playersInRoom.Count > 1, 
		                    "Current Player Dictionary is NULL");
		
		LogModule.LogAssert(playerIndex != RoomModule.Instance().HostPlayerIndex, 
		                    "Prepare Player is Host!");

		PlayerIntroDTO data = null;
		LogModule.LogAssert(playersInRoom.TryGetValue(playerIndex, out data), 
		                    "NOT contains: " + playerIndex);
		LogModule.LogAssert(data.Status == PlayerStatus.Preparing, "Error Status: " + data.Status);
		//准备
		data.Status = PlayerStatus.Ready;
	}
}
