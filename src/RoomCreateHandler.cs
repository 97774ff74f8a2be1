/*
 * Reacts to the server's reply to a create-room request: LACK_CREATE_ROOM_TICKET opens the common
 * missing-ticket panel, OK needs nothing here, and any other status is logged as an exception.
 */
using UnityEngine;
using protocol;

public class RoomCreateHandler : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage (AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CCreateRoom data = (S2CCreateRoom)m.Base;
		switch (data.Status)
		{
		case ResponseCode.LACK_CREATE_ROOM_TICKET:
			WindowCommonUI.Instance().lessCreatTicket.Show();
			break;
		case (ResponseCode.OK):
			break;
		default:
			LogModule.LogException("Error Create Room", null);
			break;
		}
	}		
	#endregion
}
