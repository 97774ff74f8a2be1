using System.Collections.Generic;
using protocol;

/// <summary>
/// The player's data from the server: self, friends, mails and rank.
/// </summary>
public class DataModule
{
    private static DataModule instance;

    public SelfDAO MySelfDAO { get; private set; } = new SelfDAO();
    public FriendDAO MyFriendDAO { get; private set; } = new FriendDAO();
    public MailDAO MyMailDAO { get; private set; } = new MailDAO();
    public RankDAO MyRankDAO { get; private set; } = new RankDAO();

    public static DataModule Instance()
    {
        if (instance == null)
        {
            instance = new DataModule();
        }
        return instance;
    }
}

public class FriendDAO
{
    public List<FriendUserInfoDTO> FriendList { get; private set; } = new List<FriendUserInfoDTO>();
    public List<string> OnlineFriendList { get; set; } = new List<string>();
    public List<string> Invitations { get; private set; } = new List<string>();

    public void LoadData(List<FriendUserInfoDTO> friendInfos)
    {
        FriendList = friendInfos;
    }

    public void LoadInvitation(List<string> invitations)
    {
        Invitations = invitations;
    }

    public FriendUserInfoDTO GetFriend(string userId)
    {
        return FriendList.Find(f => f.UserId == userId);
    }
}

public class MailDAO
{
    public List<string> Mails { get; private set; } = new List<string>();
    public string CloverMail { get; private set; }

    public void LoadData(List<string> mails, string cloverMail)
    {
        Mails = mails;
        CloverMail = cloverMail;
    }
}

public class RankDAO
{
    /// <summary>
    /// The time left until the records are refreshed.
    /// </summary>
    public long NextRecordLeftTime { get; private set; }

    public void LoadRecordRefresh(long nextRecordLeftTime)
    {
        NextRecordLeftTime = nextRecordLeftTime;
    }
}
