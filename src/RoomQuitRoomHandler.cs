/*
 * Handles a player leaving the room. Messages received while this client is not in a room are
 * ignored; otherwise the path splits three ways: the local player left, the host left, or another
 * guest left. Each path stops the room window's timers where a countdown may be running, updates
 * RoomModule by reset, host change or player removal, and then updates or closes the room window.
 * The local path also shows a tip when the quit was automatic.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class RoomQuitRoomHandler : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage (AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CQuitRoom data = (S2CQuitRoom)m.Base;
		LogModule.Log("receive quit room: " + data.PlayerIndex.ToString() +
		              " newHost: " + data.HostPlayerIndex.ToString());
		LogModule.LogAssert(PlayerEnum.None != data.PlayerIndex, "Error Player Index: " + data.PlayerIndex);
		
		if(RoomModule.Instance().MyPlayerIndex == PlayerEnum.None)
		{//没有进入房间的情况下收到了退出房间消息，可不处理
			return;
		}

		if (data.PlayerIndex == RoomModule.Instance().MyPlayerIndex)
		{
			MyQuit();
		}
		else
		{
			NoMyQuit(data.PlayerIndex, data.HostPlayerIndex);
		}
	}

	/// <summary>
	/// The timer checks read host and status from RoomModule, so they run before ResetData.
	/// </summary>
	private void MyQuit()
	{

		UIRoomScene room = null;
		if (null != WindowManagerBeh.Instance())
		{
			room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
		}

		//退出倒计时取消
		if (RoomModule.Instance().AmIHost())
		{
			// The host unregisters timers only when all players are prepared; a guest does so only
			// while its own status is Preparing.
			if (RoomModule.Instance().IsAllPrepared()
			    && null != room)
			{
				room.RoomUnRegistTime();
			}
			LogModule.Log("im the host, i quit!");
		}
		else
		{//fix the bug when you quit room that the timers didn't unresigter.
			PlayerIntroDTO myself = RoomModule.Instance().GetMyself();
			if (PlayerStatus.Preparing == myself.Status && null != room)
			{
				room.RoomUnRegistTime();
			}
			LogModule.Log("im not host,i quit, my status is: " + myself.Status);
		}

		// Tip key is chosen by role, one for host and one for guest; the last argument is true
		// only when the window below the current one is BlankWindow.
		if (true == RoomModule.Instance().isAutoQuit)
		{
			if (Window.BlankWindow != WindowManagerBeh.Instance().GetLastWindow())
			{
				if (RoomModule.Instance().AmIHost())
				{
					WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform,
					                                           config.Config.GetTranslateDescription("6000017"), false);
				}
				else
				{
					WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform,
					                                           config.Config.GetTranslateDescription("6000018"), false);
				}
			}
			else if (RoomModule.Instance().AmIHost())
			{
				WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform,
				                                           config.Config.GetTranslateDescription("6000017"), true);
			}
			else
			{
				WindowCommonUI.Instance().TipsScreenCenter(WindowCommonUI.Instance().transform,
				                                           config.Config.GetTranslateDescription("6000018"), true);
			}
		}

		// The window is popped and the quit countdown cancelled only when the room window was
		// current at the start of this method.
		RoomModule.Instance().ResetData();
		if (null != room)
		{
			WindowManagerBeh.Instance().PopWindow();
			//若已经执行过此退出房间逻辑
			room.CancelGetQuitTime();
		}
	}

	/// <summary>
	/// HostPlayerIndex still names the old host here; OldHostQuit is where it changes.
	/// </summary>
	private void NoMyQuit(PlayerEnum quitPlayerIndex, PlayerEnum newHostIndex)
	{
		if (quitPlayerIndex == RoomModule.Instance().HostPlayerIndex)
		{
			OldHostQuit(quitPlayerIndex, newHostIndex);
		}
		else
		{
			NotOldHostQuit(quitPlayerIndex);
		}
	}

	/// <summary>
	/// If this client becomes host, its own preparation timer stops and its leave countdown
	/// switches to the host duration. The new host's status is always set to Preparing afterwards,
	/// so a new host that was Ready goes back to Preparing.
	/// </summary>
	private void OldHostQuit(PlayerEnum quitIdx, PlayerEnum newHostIdx)
	{
		UIRoomScene room = null;
		if (null != WindowManagerBeh.Instance())
		{
			room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
		}


		LogModule.Log("old host quit!");
		//更换房主
		RoomModule.Instance().HostPlayerIndex = newHostIdx;
		
		Dictionary<PlayerEnum, PlayerIntroDTO> playersInRoom = RoomModule.Instance().CurPlayerIntroDTODict;
		LogModule.LogAssert(true == playersInRoom.ContainsKey(newHostIdx), 
		                    "Not Contains New Host: " + newHostIdx);
		if (newHostIdx == RoomModule.Instance().MyPlayerIndex)
		{//若是自己，房主准备倒计时取消
			LogModule.Log("the new host is me!");
			PlayerIntroDTO data = null;
			LogModule.LogAssert(true == playersInRoom.TryGetValue(newHostIdx, out data), 
			                    "Not Contains: " + newHostIdx);
			if (data.Status == PlayerStatus.Preparing && null != room)
			{
				room.RoomUnRegistTime();
			}
			// Same host duration RoomEnterRoomHandler gives a client that enters as host.
			RoomModule.Instance().playerLeftTime = RoomModule.Instance().HostQuitRoomDuration;
		}
		
		//退出该玩家
		Quit(quitIdx);
		//并将该玩家变为准备状态
		RoomModule.Instance().SetPlayerStatus(newHostIdx, PlayerStatus.Preparing);

		if (null != room)
		{
			room.QuitedHostPlayer(quitIdx, newHostIdx);
		}
	}

	private void NotOldHostQuit(PlayerEnum quitIdx)
	{
		UIRoomScene room = null;
		if (null != WindowManagerBeh.Instance())
		{
			room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
		}

		LogModule.Log("not me quit, not old host quit!");
		// Checked before Quit removes the leaver, so IsAllPrepared still sees the room including
		// that player.
		if (RoomModule.Instance().AmIHost())
		{
			if (RoomModule.Instance().IsAllPrepared())
			{
				if (null != room)
				{
					room.RoomUnRegistTime();
				}
				//若房主全部准备，倒计时需要继续
				RoomModule.Instance().playerLeftTime = RoomModule.Instance().HostQuitRoomDuration;
			}
			LogModule.Log("im the old host");
		}
		
		//退出该玩家
		Quit(quitIdx);
		// The window is told only after the player has been removed from RoomModule.
		if (null != WindowManagerBeh.Instance())
		{
			UIRoomScene r = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != r)
			{
				r.QuitedPlayer(quitIdx);
			}
		}
	}

	/// <summary>
	/// Removal step shared by both other-player paths; Dictionary.Remove on a missing key returns
	/// false without throwing.
	/// </summary>
	private void Quit(PlayerEnum playerIndex)
	{
		Dictionary<PlayerEnum, PlayerIntroDTO> playersInRoom = RoomModule.Instance().CurPlayerIntroDTODict;
		LogModule.LogAssert(true == playersInRoom.ContainsKey(playerIndex), 
		                    "Not Contains: " + playerIndex);
		playersInRoom.Remove(playerIndex);
	}
	#endregion
}
