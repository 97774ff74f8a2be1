/*
 * Applies a server unlock of a room slot: stores the new room type in RoomModule and tells the
 * room window to unlock the position.
 */
using UnityEngine;
using protocol;

public class RoomUnlockPositionHandler : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CUnLockPosition data = (S2CUnLockPosition)m.Base;
		UIRoomScene room = null;

		if (null != WindowManagerBeh.Instance())
		{
			room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			//解锁后退出倒计时取消
			if (RoomModule.Instance().AmIHost() && RoomModule.Instance().IsAllPrepared() && null != room)
			{
				// This check runs before RoomType is updated below; the host's timer stops and its
				// leave countdown resets to the host duration.
				room.RoomUnRegistTime();
				RoomModule.Instance().playerLeftTime = RoomModule.Instance().HostQuitRoomDuration;
			}
		}

		RoomModule.Instance().RoomType = data.CurRoomType;
		if (null != room)
		{
			room.UnLockPosition();
		}


	}
	#endregion
}
