using System;

/// <summary>
/// Holds what to do once a ticket bought for a lacking resource has been confirmed.
/// </summary>
public class LackOfConsume
{
    /// <summary>
    /// Set by the screen that asked for the purchase; run once by BuyTicketOK.
    /// </summary>
    public static Action buyTicketOKDele;

    /// <summary>
    /// Called when the server confirms a ticket purchase: runs the waiting action once.
    /// </summary>
    public static void BuyTicketOK()
    {
        Action action = buyTicketOKDele;
        buyTicketOKDele = null;
        if (action != null)
        {
            action();
        }
    }
}
