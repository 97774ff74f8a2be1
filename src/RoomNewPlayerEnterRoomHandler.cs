/*
 * Adds a newly arrived player to RoomModule's player dictionary under their player index, then
 * tells the room window, if current, to show them. The dictionary is updated before the window
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class RoomNewPlayerEnterRoomHandler : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage (AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CNewPlayerEnterRoom data = (S2CNewPlayerEnterRoom)m.Base;
		NewPlayerEnterRoom(data.NewPlayer);
		if (null != WindowManagerBeh.Instance())
		{
			UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != room)
			{
				room.NewPlayerEnteredRoom(data.NewPlayer);
			}
		}
	}
	
	private void NewPlayerEnterRoom(PlayerIntroDTO newPlayer)
	{
		Dictionary<PlayerEnum, PlayerIntroDTO> currentPlayerDict = RoomModule.Instance().CurPlayerIntroDTODict;
		LogModule.LogAssert(null != currentPlayerDict && currentPlayerDict.Count > 0, 
		                    "Error Current Player In Room: " + currentPlayerDict);
		LogModule.LogAssert(false == currentPlayerDict.ContainsKey(newPlayer.PlayerIndex), 
		                    "Already contains: " + newPlayer.PlayerIndex);
		// Full means the guest count for the room type plus the host: if the type allows 3 guests,
		// the assertion fails once the dictionary already holds 4 entries.
		LogModule.LogAssert(RoomModule.Instance().CurPlayerIntroDTODict.Count !=
				RoomModule.Instance().GetGuestCountByRoomType() + 1, 
		              		"The room has full, but new player enter" + RoomModule.Instance().RoomType);

		// Dictionary.Add throws on a duplicate key, the same case the earlier assertion checks.
		currentPlayerDict.Add(newPlayer.PlayerIndex, newPlayer);
	}
	#endregion
}
