/// <summary>
/// What a player lacks to enter a fight, as BaseFightCondition.GetLackResult finds it.
/// </summary>
public enum EnterRoomLack
{
    NoLack,
    LackClover,
    LackBlueTicket,
    LackRedTicket,
    LackCreatTicket
}
