/*
 * Shows a centered tip when joining a friend's room fails, chosen by the reply state: the creator
 * has left or the room is full, each with its own translation key, while other states only log a
 * warning. It first clears RoomEnterRoomHandler.enterFriendRoomDele, so the success callback
 * queued when the invitation was accepted cannot run on a later room entry.
 */
using UnityEngine;
using protocol;
using config;
using zillionaire.module.main;

public class RoomEnterInvitationRoomHandle : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CEnterFriendGame data = (S2CEnterFriendGame)m.Base;
		RoomEnterRoomHandler.enterFriendRoomDele = null;
		if(null != WindowManagerBeh.Instance())
		{
           // True only while the main menu window is current; passed on to the tip call.
           bool isShowOnMain = null != WindowManagerBeh.Instance().GetCurrentUIWindow<UIMainScript>();
		    switch(data.State)
	       {
		     case EnterFriendGameEnum.CREATER_QUIT_ROOM:
			   WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform, 
			                                              Config.GetTranslateDescription("TL200022"),isShowOnMain);
			    break;
		    case EnterFriendGameEnum.ROOM_ALREADY_FULL:
			    WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform,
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
