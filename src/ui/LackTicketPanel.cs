using protocol;

/// <summary>
/// A dialog saying a ticket is lacking; its buy button sends the ticket purchase.
/// </summary>
public class LackTicketPanel : LackShowPanel
{
    public TicketType ticketType;
    public UILabel ticketLabel;

    public void ShowLessTicketType(TicketType ticketType)
    {
        this.ticketType = ticketType;
        ticketLabel.text = ticketType.ToString();
        Show();
    }

    public override void OnBuyClick()
    {
        OnCloseClick();
        RoomModule.Instance().BuyTicket(ticketType);
    }
}
