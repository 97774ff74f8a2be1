namespace protocol
{
    /// <summary>
    /// The id each message carries on the wire (GetProtocolType).
    /// </summary>
    public enum MessageId
    {
        LoginReq = 1, LoginRsp = 2, C2SSystemInfo = 3, LoadUserInfoReq = 4, LoadUserInfoRsp = 5, S2CLoadUserOtherInfo = 6,
        C2SCreateRoom = 10, S2CCreateRoom = 11, C2SEnterRoom = 12, S2CEnterRoom = 13, C2SEnterAIRoom = 14,
        C2SEnterFriendGame = 15, S2CEnterFriendGame = 16, S2CNewPlayerEnterRoom = 17, S2CRoomIntroInfo = 18,
        S2CUnLockPosition = 20,
        C2SPrepareGame = 21, S2CPrepareGame = 22, C2SCancelPrepareGame = 23, S2CCancelPrepareGame = 24,
        C2SStartFight = 25, S2CStartFight = 26, C2SQuitRoom = 27, S2CQuitRoom = 28, C2SRoomChat = 29, S2CRoomChat = 30,
        C2SBuyTicket = 40, S2CBuyTicket = 41, S2CGetChanceCard = 43,
        C2SGetFriendStatus = 50, S2CGetFriendStatus = 51, C2SInviteFriendForGame = 52, S2CFriendGameInvite = 53,
        C2SAddFriend = 54, AddFriendRsp = 55,
    }

    public enum ResponseCode { OK, PWD_WRONG, NO_USER, PWD_EXCEPTION, SERVER_FAILED, LACK_CREATE_ROOM_TICKET, LACK_GOLD }

    /// <summary>
    /// A seat in a room. None means no seat.
    /// </summary>
    public enum PlayerEnum { None, One, Two, Three, Four }

    public enum PlayerStatus { Preparing, Ready }

    public enum RoomType { Two, Three, Four, Team, Random }

    public enum TicketType { BLUE_TICKET, RED_TICKET, CREATE_ROOM_TICKET }

    /// <summary>
    /// Why entering a friend's room failed.
    /// </summary>
    public enum EnterFriendGameEnum { CREATER_QUIT_ROOM, ROOM_ALREADY_FULL }
}
