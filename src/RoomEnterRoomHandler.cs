/*
 * Handles the server's enter-room reply. It logs each player, loads room type, map, host and
 * players into RoomModule, runs and clears any one-shot callback queued by the invitation handler,
 * then pushes the room window that fits how the room was reached and its type. Finally it sets the
 * local leave countdown, the host duration when this client is host and the player duration
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using config;

public class RoomEnterRoomHandler : IMessageHandler {
	#region IMessageHandler
	public delegate void EnterFriendRoomDele();
	/// <summary>
	/// One-shot callback queued by RoomReceiveInvitationHandler on acceptance and cleared by
	/// RoomEnterInvitationRoomHandle on failure; static so those separate handler instances can
	/// reach it.
	/// </summary>
	public static EnterFriendRoomDele enterFriendRoomDele = null;
	public void HandleMessage (AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CEnterRoom data = (S2CEnterRoom)m.Base;

		foreach(KeyValuePair<PlayerEnum,PlayerIntroDTO> current in data.CurPlayersInfo)
		{
			Debug.Log(current.Value);
		}
		
		RoomModule.Instance().InitRoomData(data.RoomType, data.MapConfigId, 
		                                   data.HostPlayerIndex, data.CurPlayersInfo);
		// Must run before the branch below: the invitation callback sets isInvited, which decides
		// which window is pushed.
		if (null != enterFriendRoomDele)
		{
			enterFriendRoomDele();
			enterFriendRoomDele = null;
		}

		if(RoomModule.Instance().isInvited)
		{
			switch (data.RoomType)
			{
			case (RoomType.Two):
			case (RoomType.Three):
			case (RoomType.Four):
				WindowManagerBeh.Instance().PushWindow(Window.QuickRoom);
				break;
			case (RoomType.Team):
				WindowManagerBeh.Instance().PushWindow(Window.QuickTeamRoom);
				break;
			default:
				LogModule.LogException("Error Invited Room Type: " + data.RoomType, null);
				break;
			}
		}
		else if (RoomModule.Instance().FightConditions is BaseCreatFightCondition)
		{
			// A created room supports only Two and Team types; Three and Four fall through to the
			// logged default.
			switch (data.RoomType)
			{
			case (RoomType.Two):
				WindowManagerBeh.Instance().PushWindow(Window.CreatRoom);
				break;
			case (RoomType.Team):
				WindowManagerBeh.Instance().PushWindow(Window.CreatTeamRoom);
				break;
			default:
				LogModule.LogException("Error Create Room Type: " + data.RoomType, null);
				break;
			}
		}
		else
		{
			switch (data.RoomType)
			{
			case (RoomType.Two):
			case (RoomType.Three):
			case (RoomType.Four):
				WindowManagerBeh.Instance().PushWindow(Window.QuickRoom);
				break;
			case (RoomType.Team):
				WindowManagerBeh.Instance().PushWindow(Window.QuickTeamRoom);
				break;
			default:
				LogModule.LogException("Error Enter Room Type: " + data.RoomType, null);
				break;
			}
		}

		if (RoomModule.Instance().AmIHost())
		{
			RoomModule.Instance().playerLeftTime = RoomModule.Instance().HostQuitRoomDuration;
		}
		else
		{
			RoomModule.Instance().playerLeftTime = RoomModule.Instance().PlayerQuitRoomDuration;
		}
	}
	#endregion
}
