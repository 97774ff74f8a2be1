/*
 * Replaces the stored online-friend list with a new list holding the user ids from the server,
 * then redraws the room window's invite list when that window is current.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class RoomGetOnLineFriendsHandler : IMessageHandler {

	#region implemented abstract members of IMessageHandler

	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CGetFriendStatus data = (S2CGetFriendStatus)m.Base;
		List<string> onlineFriendList = new List<string>();
		foreach(string onLineUserID in data.OnlineUserList)
		{
			onlineFriendList.Add(onLineUserID);
		}
		
		DataModule.Instance().MyFriendDAO.OnlineFriendList = onlineFriendList;
		if(null != WindowManagerBeh.Instance())
		{
			UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if(null != room)
			{
				room.playerBeh.ShowInviteList();
			}
		}
	}
	
	#endregion

}
