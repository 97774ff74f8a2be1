/*
 * Reloads RoomModule's host and player list from a server sync, keeping the current room type and
 * passing an empty map id.
 */
using UnityEngine;

public class RoomSyncIntroHandle : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		protocol.S2CRoomIntroInfo data = (protocol.S2CRoomIntroInfo)m.Base;
		RoomModule.Instance().InitRoomData(RoomModule.Instance().RoomType, string.Empty, data.HostPlayerIndex, data.CurPlayersInfo);
	}
	#endregion
}
