/*
 * Client-to-server message types: each holds the fields its request sends and a static
 * GetProtocolType giving its MessageId as an int. RoomModule builds one and passes it with that
 * number to Net.Instance().SendChannelMessage. Several types have no fields at all, so the message
 * id is the whole request.
 */
namespace protocol
{
    public class LoginReq
    {
        public string UserName { get; set; }
        /// <summary>
        /// Sent as a plain string field.
        /// </summary>
        public string Password { get; set; }
        public static int GetProtocolType() { return (int)MessageId.LoginReq; }
    }

    /// <summary>
    /// The device's details. Strings default to empty, as a Thrift struct's defaults do.
    /// </summary>
    public class C2SSystemInfo
    {
        public string ClientVersion { get; set; } = "";
        public string Email { get; set; } = "";
        public string Mac { get; set; } = "";
        public string Source { get; set; } = "";
        public string System { get; set; } = "";
        public string SystemVersion { get; set; } = "";
        public string Telephone { get; set; } = "";
        public string Device { get; set; } = "";
        public string DeviceResolution { get; set; } = "";
        public static int GetProtocolType() { return (int)MessageId.C2SSystemInfo; }
    }

    public class LoadUserInfoReq
    {
        /// <summary>
        /// Has no fields; the id alone asks for the player's data.
        /// </summary>
        public static int GetProtocolType() { return (int)MessageId.LoadUserInfoReq; }
    }

    /// <summary>
    /// Same three fields as C2SEnterRoom and C2SEnterAIRoom, but RoomModule.CreateRoom takes them
    /// as battle, type, map while EnterRoom and EnterAIRoom take battle, map, type.
    /// </summary>
    public class C2SCreateRoom
    {
        public string BattleConfigId { get; set; }
        public RoomType RoomType { get; set; }
        public string MapConfigId { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SCreateRoom; }
    }

    /// <summary>
    /// Quick match: join a room of this battle, map and type.
    /// </summary>
    public class C2SEnterRoom
    {
        public string BattleConfigId { get; set; }
        public RoomType RoomType { get; set; }
        public string MapConfigId { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SEnterRoom; }
    }

    public class C2SEnterAIRoom
    {
        public string BattleConfigId { get; set; }
        public RoomType RoomType { get; set; }
        public string MapConfigId { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SEnterAIRoom; }
    }

    /// <summary>
    /// Accepts the last invitation to a friend's room.
    /// </summary>
    public class C2SEnterFriendGame
    {
        public static int GetProtocolType() { return (int)MessageId.C2SEnterFriendGame; }
    }

    public class C2SPrepareGame
    {
        /// <summary>
        /// Sent by RoomModule.PrepareFight only when this player isn't the host.
        /// </summary>
        public static int GetProtocolType() { return (int)MessageId.C2SPrepareGame; }
    }

    public class C2SCancelPrepareGame
    {
        public static int GetProtocolType() { return (int)MessageId.C2SCancelPrepareGame; }
    }

    public class C2SStartFight
    {
        /// <summary>
        /// Sent by RoomModule.PrepareFight only when AmIHost is true, in place of a ready request.
        /// </summary>
        public static int GetProtocolType() { return (int)MessageId.C2SStartFight; }
    }

    public class C2SQuitRoom
    {
        public static int GetProtocolType() { return (int)MessageId.C2SQuitRoom; }
    }

    public class C2SRoomChat
    {
        /// <summary>
        /// Passed through from RoomModule.Chat as typed.
        /// </summary>
        public string Content { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SRoomChat; }
    }

    public class C2SBuyTicket
    {
        public TicketType TicketType { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SBuyTicket; }
    }

    public class C2SGetFriendStatus
    {
        public static int GetProtocolType() { return (int)MessageId.C2SGetFriendStatus; }
    }

    public class C2SInviteFriendForGame
    {
        public string FriendUserId { get; set; }
        /// <summary>
        /// A plain int, not a PlayerEnum, passed on unchanged from RoomModule.InviteFriendForGame.
        /// </summary>
        public int Position { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SInviteFriendForGame; }
    }

    public class C2SAddFriend
    {
        public string FriendUserId { get; set; }
        public static int GetProtocolType() { return (int)MessageId.C2SAddFriend; }
    }
}
