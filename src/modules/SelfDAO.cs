using System;

/// <summary>
/// This player's own data: account, resources, level, tickets, week figures and the feature
/// switches.
/// </summary>
public class SelfDAO
{
    /// <summary>
    /// When the next clover comes, in Utility.GetCurSystemTime seconds; 0 when no refill runs.
    /// </summary>
    private long cloverRefillTime;

    public string UserId { get; set; }
    public string UserName { get; set; }
    public string Pwd { get; set; }

    public int Gold { get; set; }
    public int Diamond { get; set; }
    public int Clover { get; set; }
    public int Level { get; set; }
    public int Exp { get; set; }
    public int BlueTicketNum { get; set; }
    public int RedTickeyNum { get; set; }
    public int CreatRoomTicketNum { get; set; }

    public int Population { get; set; }
    public int LastWeekRank { get; set; }
    public int LaskWeekTotalCup { get; set; }
    public int RewardNumber { get; set; }
    public int WeekTeamFightNum { get; set; }
    public int WeekTeamFightWin { get; set; }
    public int WeekSingleFightNum { get; set; }
    public int WeekSingleFightWin { get; set; }
    public int WeekCup { get; set; }
    public int WeekSingleCup { get; set; }
    public bool HasReceivedReward { get; set; }
    public bool IsIndex { get; set; }

    public string LowChanceCardId { get; set; }
    public string MediumChanceCardId { get; set; }
    public string HighChanceCardId { get; set; }

    public bool NewBieFinished { get; set; }
    public bool NewbieIsOpen { get; set; }
    public bool AiIsOpen { get; set; }
    public bool ClearAccountIsOpen { get; set; }
    public bool CreateRoomIsOpen { get; set; }
    public bool AlbumIsOpen { get; set; }

    /// <summary>
    /// Starts the clover refill countdown: the next clover comes in that many seconds (0: none).
    /// </summary>
    public void SetCloverLeftTime(long seconds)
    {
        cloverRefillTime = seconds > 0 ? Utility.GetCurSystemTime() + seconds : 0;
    }

    /// <summary>
    /// Seconds until the next clover; 0 when no refill runs.
    /// </summary>
    public long GetCloverLeftTime()
    {
        return Math.Max(cloverRefillTime - Utility.GetCurSystemTime(), 0);
    }
}
