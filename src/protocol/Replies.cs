/*
 * Server-to-client message types: each is a plain bag of properties plus a static GetProtocolType
 * that returns its MessageId member cast to int, the number the message carries on the wire. Room
 * replies carry seats as PlayerEnum keys; RoomModule.InitRoomData copies a CurPlayersInfo
 * dictionary and finds this player's seat by matching each UserId to SelfDAO.UserId. Collection
 * and nested-object properties start as new empty instances, so a message that never sets them
 * reads as empty, not null.
 */
using System.Collections.Generic;

namespace protocol
{
    public class LoginRsp
    {
        /// <summary>
        /// OK is the first ResponseCode member and so its default: a LoginRsp whose status was
        /// never set reads as OK.
        /// </summary>
        public ResponseCode LoginStatus { get; set; }
        public static int GetProtocolType() { return (int)MessageId.LoginRsp; }
    }

    /// <summary>
    /// The player's own data. CloverLeftTime is the seconds until the next clover comes back (0
    /// when no refill runs).
    /// </summary>
    public class LoadUserInfoRsp
    {
        public string UserId { get; set; }
        public int Gold { get; set; }
        public int Diamond { get; set; }
        public int Clover { get; set; }
        /// <summary>
        /// A relative count, the form SelfDAO.SetCloverLeftTime takes; that method adds the current
        /// time, so 300 taken at time 1000 gives a refill at 1300.
        /// </summary>
        public long CloverLeftTime { get; set; }
        public int Level { get; set; }
        public int Exp { get; set; }
        public int BlueTicketNum { get; set; }
        /// <summary>
        /// SelfDAO spells the matching properties RedTickeyNum and CreatRoomTicketNum, so these two
        /// can't be copied across by name.
        /// </summary>
        public int RedTicketNum { get; set; }
        public int CreateRoomTicketNum { get; set; }
        public bool NewBieFinished { get; set; }
        public bool NewbieIsOpen { get; set; }
        public bool AiIsOpen { get; set; }
        public bool ClearAccountIsOpen { get; set; }
        public bool CreateRoomIsOpen { get; set; }
        public bool AlbumIsOpen { get; set; }
        public static int GetProtocolType() { return (int)MessageId.LoadUserInfoRsp; }
    }

    public class S2CLoadUserOtherInfo
    {
        public UserOtherDTO UserOtherDTO { get; set; } = new UserOtherDTO();
        public int Population { get; set; }
        public int RewardNumber { get; set; }
        public long NextRecordLeftTime { get; set; }
        public bool IsIndex { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CLoadUserOtherInfo; }
    }

    public class S2CCreateRoom
    {
        /// <summary>
        /// As with LoginRsp, an unset Status reads as OK.
        /// </summary>
        public ResponseCode Status { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CCreateRoom; }
    }

    public class S2CEnterRoom
    {
        public RoomType RoomType { get; set; }
        public string MapConfigId { get; set; }
        public PlayerEnum HostPlayerIndex { get; set; }
        /// <summary>
        /// InitRoomData copies this into a new dictionary, so the room's seats don't share the
        /// message's dictionary object.
        /// </summary>
        public Dictionary<PlayerEnum, PlayerIntroDTO> CurPlayersInfo { get; set; } = new Dictionary<PlayerEnum, PlayerIntroDTO>();
        public static int GetProtocolType() { return (int)MessageId.S2CEnterRoom; }
    }

    public class S2CEnterFriendGame
    {
        /// <summary>
        /// Only failures are listed, and the default value is CREATER_QUIT_ROOM, so an unset State
        /// reads as that failure.
        /// </summary>
        public EnterFriendGameEnum State { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CEnterFriendGame; }
    }

    public class S2CNewPlayerEnterRoom
    {
        public PlayerIntroDTO NewPlayer { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CNewPlayerEnterRoom; }
    }

    public class S2CRoomIntroInfo
    {
        /// <summary>
        /// Unlike S2CEnterRoom there is no room type or map here, only the host and the seats.
        /// </summary>
        public PlayerEnum HostPlayerIndex { get; set; }
        public Dictionary<PlayerEnum, PlayerIntroDTO> CurPlayersInfo { get; set; } = new Dictionary<PlayerEnum, PlayerIntroDTO>();
        public static int GetProtocolType() { return (int)MessageId.S2CRoomIntroInfo; }
    }

    public class S2CUnLockPosition
    {
        /// <summary>
        /// The room type after the unlock, which sets how many seats QuickRoomItem shows open.
        /// </summary>
        public RoomType CurRoomType { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CUnLockPosition; }
    }

    public class S2CPrepareGame
    {
        public PlayerEnum PlayerIndex { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CPrepareGame; }
    }

    public class S2CCancelPrepareGame
    {
        public PlayerEnum PlayerIndex { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CCancelPrepareGame; }
    }

    /// <summary>
    /// The fight starts. The ticket costs are optional fields: only those set were spent.
    /// </summary>
    public class S2CStartFight
    {
        /// <summary>
        /// Backing fields for the costs; each setter raises the matching __isset flag before
        /// storing.
        /// </summary>
        private int blueTicketCost, redTicketCost, createRoomTicketCost;
        public FightSnapshootDTO SnapshootDTO { get; set; } = new FightSnapshootDTO();
        /// <summary>
        /// Assigning any value, even 0, marks the cost as set: setting BlueTicketCost = 0 leaves
        /// __isset.blueTicketCost true, so read the flag, not the amount, to tell a spent ticket.
        /// </summary>
        public int BlueTicketCost { get { return blueTicketCost; } set { __isset.blueTicketCost = true; blueTicketCost = value; } }
        public int RedTicketCost { get { return redTicketCost; } set { __isset.redTicketCost = true; redTicketCost = value; } }
        public int CreateRoomTicketCost { get { return createRoomTicketCost; } set { __isset.createRoomTicketCost = true; createRoomTicketCost = value; } }
        /// <summary>
        /// A public struct field, so all three flags are false on a new message and a copy carries
        /// its own flags.
        /// </summary>
        public Isset __isset;

        public struct Isset
        {
            public bool blueTicketCost;
            public bool redTicketCost;
            public bool createRoomTicketCost;
        }

        public static int GetProtocolType() { return (int)MessageId.S2CStartFight; }
    }

    /// <summary>
    /// A player left. HostPlayerIndex is the host after the leave.
    /// </summary>
    public class S2CQuitRoom
    {
        public PlayerEnum PlayerIndex { get; set; }
        /// <summary>
        /// Compare with the room's HostPlayerIndex to tell whether the host changed.
        /// </summary>
        public PlayerEnum HostPlayerIndex { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CQuitRoom; }
    }

    public class S2CRoomChat
    {
        public PlayerEnum PlayerIndex { get; set; }
        public string Content { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CRoomChat; }
    }

    /// <summary>
    /// A ticket purchase: on OK the player's gold and that ticket's count after it.
    /// </summary>
    public class S2CBuyTicket
    {
        public ResponseCode Status { get; set; }
        public TicketType TicketType { get; set; }
        /// <summary>
        /// The count after the purchase: store it in place of the old count rather than adding it.
        /// </summary>
        public int TicketNum { get; set; }
        public int CurGold { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CBuyTicket; }
    }

    /// <summary>
    /// Status is OperationConstData.SUCCESS when the card was drawn.
    /// </summary>
    public class S2CGetChanceCard
    {
        /// <summary>
        /// An int, not a ResponseCode like the other statuses.
        /// </summary>
        public int Status { get; set; }
        public string CardConfigId { get; set; }
        public int CurGold { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CGetChanceCard; }
    }

    public class S2CGetFriendStatus
    {
        /// <summary>
        /// User ids of the friends that are online.
        /// </summary>
        public List<string> OnlineUserList { get; set; } = new List<string>();
        public static int GetProtocolType() { return (int)MessageId.S2CGetFriendStatus; }
    }

    /// <summary>
    /// A friend invites this player to a room of that battle.
    /// </summary>
    public class S2CFriendGameInvite
    {
        public string FriendUserId { get; set; }
        public string BattleConfigId { get; set; }
        public static int GetProtocolType() { return (int)MessageId.S2CFriendGameInvite; }
    }

    public class AddFriendRsp
    {
        public string FriendUserId { get; set; }
        public static int GetProtocolType() { return (int)MessageId.AddFriendRsp; }
    }
}
