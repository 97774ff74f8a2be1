using protocol;

/// <summary>
/// Fills the player's data from the server's reply to LoadUserInfoReq.
/// </summary>
public class LoadUserInfoRspHandler : IMessageHandler
{
    public void HandleMessage(AbsMessage message)
    {
        LoadUserInfoRsp data = (LoadUserInfoRsp)((ReceiverMessage)message).Base;
        SelfDAO self = DataModule.Instance().MySelfDAO;
        self.UserId = data.UserId;
        self.Gold = data.Gold;
        self.Diamond = data.Diamond;
        self.Clover = data.Clover;
        self.SetCloverLeftTime(data.CloverLeftTime);
        self.Level = data.Level;
        self.Exp = data.Exp;
        self.BlueTicketNum = data.BlueTicketNum;
        self.RedTickeyNum = data.RedTicketNum;
        self.CreatRoomTicketNum = data.CreateRoomTicketNum;
        self.NewBieFinished = data.NewBieFinished;
        self.NewbieIsOpen = data.NewbieIsOpen;
        self.AiIsOpen = data.AiIsOpen;
        self.ClearAccountIsOpen = data.ClearAccountIsOpen;
        self.CreateRoomIsOpen = data.CreateRoomIsOpen;
        self.AlbumIsOpen = data.AlbumIsOpen;
    }
}

/// <summary>
/// A confirmed ticket purchase stores the new gold and ticket count, then runs what waited for it
/// (LackOfConsume.BuyTicketOK).
/// </summary>
public class BuyTicketRspHandler : IMessageHandler
{
    public void HandleMessage(AbsMessage message)
    {
        S2CBuyTicket data = (S2CBuyTicket)((ReceiverMessage)message).Base;
        if (data.Status != ResponseCode.OK)
        {
            LogModule.Log("Buy ticket failed: " + data.Status);
            return;
        }
        SelfDAO self = DataModule.Instance().MySelfDAO;
        self.Gold = data.CurGold;
        switch (data.TicketType)
        {
        case TicketType.BLUE_TICKET:
            self.BlueTicketNum = data.TicketNum;
            break;
        case TicketType.RED_TICKET:
            self.RedTickeyNum = data.TicketNum;
            break;
        case TicketType.CREATE_ROOM_TICKET:
            self.CreatRoomTicketNum = data.TicketNum;
            break;
        }
        LackOfConsume.BuyTicketOK();
    }
}

/// <summary>
/// The friend request went out: the open room window closes its panel and says so.
/// </summary>
public class AddFriendRspHandler : IMessageHandler
{
    public void HandleMessage(AbsMessage message)
    {
        AddFriendRsp data = (AddFriendRsp)((ReceiverMessage)message).Base;
        UIRoomScene room = WindowManagerBeh.Instance().GetCurrentUIWindow<UIRoomScene>();
        if (null != room)
        {
            room.AddFriendRsp(data.FriendUserId);
        }
    }
}
