/*
 * Shows a centered tip when entering a friend's game fails, by reply state: the creator has left
 * or the room is full, each with its own translation key, while other states log a warning. Unlike
 * RoomEnterInvitationRoomHandle, it parents the tip to the main window when that is current and
 * leaves the enter-room callback in place.
 */
using UnityEngine;
using protocol;
using config;
using zillionaire.module.main;

public class RoomReceiveInviteHandle : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CEnterFriendGame data = (S2CEnterFriendGame)m.Base;
		if(null != WindowManagerBeh.Instance())
		{
			UIMainScript main = WindowManagerBeh.Instance().GetCurrentUIWindow<UIMainScript>();
			bool isShowOnMain = null != main;
			Transform parent = isShowOnMain ? main.transform : WindowCommonUI.Instance().transform;
			switch(data.State)
			{
			case EnterFriendGameEnum.CREATER_QUIT_ROOM:
				WindowCommonUI.Instance().TipsScreenCenter(parent, 
				                                           Config.GetTranslateDescription("TL200022"), isShowOnMain);
				break;
			case EnterFriendGameEnum.ROOM_ALREADY_FULL:
				WindowCommonUI.Instance().TipsScreenCenter(parent, 
				                                           Config.GetTranslateDescription("TL200021"), isShowOnMain);
				break;
			default:
				LogModule.LogWarning("Receive friend invite has er", string.Empty);
				break;
			}
		}
	}
	#endregion
}
