/*
 * Forwards a room chat message to the room window with the sender's player index and text; nothing
 * is shown unless the room window is current.
 */
using UnityEngine;
using protocol;

public class RoomChatHandler :IMessageHandler {
	#region IMessageHandler

	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CRoomChat data = (S2CRoomChat)m.Base;
		if (null != WindowManagerBeh.Instance())
		{
			UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != room)
			{
				room.ShowChat(data.PlayerIndex, data.Content);
			}
		}
	}

	#endregion
}
