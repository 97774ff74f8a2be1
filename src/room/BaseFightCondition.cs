/// <summary>
/// What a player needs to enter a fight. Every fight costs a clover.
/// </summary>
public class BaseFightCondition
{
    public virtual EnterRoomLack GetLackResult()
    {
        return DataModule.Instance().MySelfDAO.Clover > 0 ? EnterRoomLack.NoLack : EnterRoomLack.LackClover;
    }
}

/// <summary>
/// The middle tier: a clover and a blue ticket.
/// </summary>
public class EnterBlueFightCondition : BaseFightCondition
{
    public override EnterRoomLack GetLackResult()
    {
        EnterRoomLack lack = base.GetLackResult();
        if (lack == EnterRoomLack.NoLack && DataModule.Instance().MySelfDAO.BlueTicketNum <= 0)
        {
            return EnterRoomLack.LackBlueTicket;
        }
        return lack;
    }
}

/// <summary>
/// The advanced tier: a clover and a red ticket.
/// </summary>
public class EnterRedFightCondition : BaseFightCondition
{
    public override EnterRoomLack GetLackResult()
    {
        EnterRoomLack lack = base.GetLackResult();
        if (lack == EnterRoomLack.NoLack && DataModule.Instance().MySelfDAO.RedTickeyNum <= 0)
        {
            return EnterRoomLack.LackRedTicket;
        }
        return lack;
    }
}

/// <summary>
/// Creating a room: only a create-room ticket is checked.
/// </summary>
public class BaseCreatFightCondition : BaseFightCondition
{
    public override EnterRoomLack GetLackResult()
    {
        return DataModule.Instance().MySelfDAO.CreatRoomTicketNum > 0 ? EnterRoomLack.NoLack : EnterRoomLack.LackCreatTicket;
    }
}
