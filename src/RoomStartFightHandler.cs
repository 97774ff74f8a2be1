/*
 * On the server's start-fight message, caches the fight snapshot and subtracts each ticket cost
 * the message sets from the local ticket counts, then moves on through the room window if current,
 * or else through the AI fight window.
 */
using UnityEngine;
using protocol;

public class RoomStartFightHandler : IMessageHandler {
	#region IMessageHandler
	public void HandleMessage (AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CStartFight data = (S2CStartFight)m.Base;
		LogModule.Log(ThriftTools.ThriftToString(data));
		//切换静态场景后进入战斗场景，并模拟所有行为
		FightModule.Instance().CacheFightSnapshootData(data.SnapshootDTO, -1, -1);
		// An unset cost subtracts 0, so a count changes only when the server sent that cost.
		DataModule.Instance().MySelfDAO.BlueTicketNum -= data.__isset.blueTicketCost ? data.BlueTicketCost : 0;
		DataModule.Instance().MySelfDAO.RedTickeyNum -= data.__isset.redTicketCost ? data.RedTicketCost : 0;
		DataModule.Instance().MySelfDAO.CreatRoomTicketNum -= data.__isset.createRoomTicketCost ? data.CreateRoomTicketCost : 0;
		
		UIRoomScene r = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
		zillionaire.module.enterRoom.UIFightAIScript fightAI = 
			WindowManagerBeh.Instance().GetCurrentUIWindow<zillionaire.module.enterRoom.UIFightAIScript>();
		if (null != r)
		{
			r.EnterFightScene();
		}
		else if(null != fightAI)
		{
			fightAI.CloverAnima();
		}
	}
	#endregion
}
