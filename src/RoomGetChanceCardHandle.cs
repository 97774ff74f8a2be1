/*
 * Handles the reply to drawing a chance card. On success it updates local gold, refreshes the
 * room's bottom bar and shows the card, passing GainChanceCard as the callback for when the player
 * picks it. That callback stores the card id in the slot for the current battle's model type;
 * failed replies are only logged.
 */
using UnityEngine;
using protocol;
using config;

public class RoomGetChanceCardHandle : IMessageHandler {
	/// <summary>
	/// Card id from the latest successful reply, kept so the later selection callback can read it.
	/// </summary>
	private string cardConfId = null;
	#region IMessageHandler
	public void HandleMessage(AbsMessage message)
	{
		ReceiverMessage m = (ReceiverMessage)message;
		S2CGetChanceCard data = (S2CGetChanceCard)m.Base;
		if (OperationConstData.SUCCESS == data.Status)
		{
			cardConfId = data.CardConfigId;
			DataModule.Instance().MySelfDAO.Gold = data.CurGold;
			
			UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
			if (null != room)
			{
				room.bottomAdd.UpdateBottom();
				room.chanceCardScript.ShowCard(data.CardConfigId, data.Status, 
				                          new RoomGetChanceCardScript.SelectGetCardDele(this.GainChanceCard));
			}
		}
		else
		{
			LogModule.LogException("Room GetChanceCard has ex!", null);
		}
	}
	private void GainChanceCard()
	{
		LogModule.LogAssert( false == string.IsNullOrEmpty(cardConfId), 
		                    "Gain Chance Card ID is " + cardConfId);
		string battleID = RoomModule.Instance().battleID;
		FightingBattleConfig fightConfig = config.Config.Instance().GetFightingBattleConfig(battleID);
		switch(fightConfig.ModelType)
		{
		// Computer and Training battles share the Low slot with Low battles.
		case (ModelType.Computer):
		case (ModelType.Training):
		case (ModelType.Low):
			DataModule.Instance().MySelfDAO.LowChanceCardId = cardConfId;
			break;
		case (ModelType.Medium):
			DataModule.Instance().MySelfDAO.MediumChanceCardId = cardConfId;
			break;
		case (ModelType.High):
			DataModule.Instance().MySelfDAO.HighChanceCardId = cardConfId;
			break;
		default:
			LogModule.LogException("Error Model Type: " + fightConfig.ModelType, null);
			break;
		}
	}
	#endregion
}
