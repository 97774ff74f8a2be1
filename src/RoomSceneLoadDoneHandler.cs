/*
 * When the room scene finishes loading, hands RoomModule's current player dictionary to the room
 * window, if that window is current, to start the room.
 */
using UnityEngine;

public class RoomSceneLoadDoneHandler : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		LogModule.Log("ROOM Scene load done!");
		if (null != WindowManagerBeh.Instance())
		{
			UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != room)
			{
				room.StartRoom(RoomModule.Instance().CurPlayerIntroDTODict);
			}
		}
	}
	#endregion
}
