using System.Collections.Generic;
using protocol;
using config;
using zillionaire.common;

/// <summary>
/// The room this player is in: its type, map, host and players, which of them is this player, and
/// the lobby choices (battle, map, entry conditions). Sends the room requests.
/// </summary>
public class RoomModule
{
    private static RoomModule instance;

    public string battleID;
    public string mapID;
    /// <summary>
    /// The map kind chosen in the lobby; the selectors start on the world map.
    /// </summary>
    public MapType mapType = MapType.World;
    public bool isInvited;
    public bool isRookieFight;
    public bool receiveDialogue = true;
    public bool canWarnHostQuit = true;
    public bool isAutoQuit;
    /// <summary>
    /// Set by the fight when it raised the level; the resource bar then shows the level-up from
    /// lastLevel and lastExp.
    /// </summary>
    public bool upgrade;
    public int lastExp;
    public int lastLevel;
    /// <summary>
    /// Seconds left before the idle player is taken out of the room.
    /// </summary>
    public long playerLeftTime;

    private string roomMapId;
    private BaseFightCondition lobbyCondition;

    public static RoomModule Instance()
    {
        if (null == instance)
        {
            instance = new RoomModule();
        }
        return instance;
    }

    private RoomModule()
    {
        ResetData();
    }

    public RoomType RoomType { get; set; }
    public Dictionary<PlayerEnum, PlayerIntroDTO> CurPlayerIntroDTODict { get; private set; }
    public PlayerEnum HostPlayerIndex { get; set; }
    public PlayerEnum MyPlayerIndex { get; private set; }
    public BaseFightCondition FightConditions { get; set; }

    public long HostQuitRoomDuration
    {
        get { return Config.Instance().GetConfigIntValue("HostQuitRoomDuration"); }
    }

    public long PlayerQuitRoomDuration
    {
        get { return Config.Instance().GetConfigIntValue("PlayerQuitRoomDuration"); }
    }

    /// <summary>
    /// Stores the room; an empty map id keeps the stored map. This player is the one whose user id
    /// is the player's own.
    /// </summary>
    public void InitRoomData(RoomType roomType, string mapConfigId, PlayerEnum hostPlayerIndex,
                             Dictionary<PlayerEnum, PlayerIntroDTO> players)
    {
        RoomType = roomType;
        if (!string.IsNullOrEmpty(mapConfigId))
        {
            roomMapId = mapConfigId;
        }
        HostPlayerIndex = hostPlayerIndex;
        CurPlayerIntroDTODict = new Dictionary<PlayerEnum, PlayerIntroDTO>(players);
        MyPlayerIndex = PlayerEnum.None;
        foreach (KeyValuePair<PlayerEnum, PlayerIntroDTO> pair in players)
        {
            if (pair.Value.UserId == DataModule.Instance().MySelfDAO.UserId)
            {
                MyPlayerIndex = pair.Key;
            }
        }
    }

    /// <summary>
    /// Out of the room: no players, no seat, and the lobby's entry condition back in place.
    /// </summary>
    public void ResetData()
    {
        CurPlayerIntroDTODict = new Dictionary<PlayerEnum, PlayerIntroDTO>();
        HostPlayerIndex = PlayerEnum.None;
        MyPlayerIndex = PlayerEnum.None;
        roomMapId = null;
        isInvited = false;
        isAutoQuit = false;
        canWarnHostQuit = true;
        if (FightConditions is BaseCreatFightCondition)
        {
            FightConditions = lobbyCondition;
        }
    }

    public bool DataHasClear()
    {
        return MyPlayerIndex == PlayerEnum.None;
    }

    public bool AmIHost()
    {
        return MyPlayerIndex != PlayerEnum.None && MyPlayerIndex == HostPlayerIndex;
    }

    /// <summary>
    /// The room is full and every guest is ready (the host never readies).
    /// </summary>
    public bool IsAllPrepared()
    {
        if (CurPlayerIntroDTODict.Count != GetGuestCountByRoomType() + 1)
        {
            return false;
        }
        foreach (PlayerIntroDTO player in CurPlayerIntroDTODict.Values)
        {
            if (player.PlayerIndex != HostPlayerIndex && player.Status != PlayerStatus.Ready)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The seats besides the host's: a team room holds four players.
    /// </summary>
    public int GetGuestCountByRoomType()
    {
        switch (RoomType)
        {
            case RoomType.Two:
                return 1;
            case RoomType.Three:
                return 2;
            default:
                return 3;
        }
    }

    public PlayerIntroDTO GetPlayerDTO(string userId)
    {
        foreach (PlayerIntroDTO player in CurPlayerIntroDTODict.Values)
        {
            if (player.UserId == userId)
            {
                return player;
            }
        }
        return null;
    }

    public PlayerIntroDTO GetMyself()
    {
        PlayerIntroDTO myself = null;
        CurPlayerIntroDTODict.TryGetValue(MyPlayerIndex, out myself);
        return myself;
    }

    public void SetPlayerStatus(PlayerEnum playerIndex, PlayerStatus status)
    {
        CurPlayerIntroDTODict[playerIndex].Status = status;
    }

    /// <summary>
    /// The room's map: the star map is the battle's first map, the world map its second.
    /// </summary>
    public MapType GetMapType()
    {
        switch (Config.Instance().GetFightingBattleConfig(battleID).MapList.IndexOf(roomMapId))
        {
            case 0:
                return MapType.Star;
            case 1:
                return MapType.World;
            default:
                return MapType.Random;
        }
    }

    /// <summary>
    /// Takes the map kind of the drag carousel's current item.
    /// </summary>
    public void SetMapType()
    {
        mapType = (MapType)UIMapController.Instance().GetCurrentItem().id;
    }

    /// <summary>
    /// A room is being created: the create-room condition stands until the room is left.
    /// </summary>
    public void ModifyToCreatCondition()
    {
        if (!(FightConditions is BaseCreatFightCondition))
        {
            lobbyCondition = FightConditions;
        }
        FightConditions = new BaseCreatFightCondition();
    }

    /// <summary>
    /// The friends invited to this room and not answered yet.
    /// </summary>
    public List<string> InvitedFriends { get; private set; } = new List<string>();

    public void AddInvitedFriend(string userId)
    {
        InvitedFriends.Add(userId);
    }

    public void RemoveInvitedFriend(string userId)
    {
        InvitedFriends.Remove(userId);
    }

    #region requests

    public void CreateRoom(string battleId, RoomType roomType, string mapId)
    {
        C2SCreateRoom msg = new C2SCreateRoom { BattleConfigId = battleId, RoomType = roomType, MapConfigId = mapId };
        Net.Instance().SendChannelMessage(msg, C2SCreateRoom.GetProtocolType());
    }

    public void EnterRoom(string battleId, string mapId, RoomType roomType)
    {
        C2SEnterRoom msg = new C2SEnterRoom { BattleConfigId = battleId, RoomType = roomType, MapConfigId = mapId };
        Net.Instance().SendChannelMessage(msg, C2SEnterRoom.GetProtocolType());
    }

    public void EnterAIRoom(string battleId, string mapId, RoomType roomType)
    {
        C2SEnterAIRoom msg = new C2SEnterAIRoom { BattleConfigId = battleId, RoomType = roomType, MapConfigId = mapId };
        Net.Instance().SendChannelMessage(msg, C2SEnterAIRoom.GetProtocolType());
    }

    /// <summary>
    /// Accepts the last invitation received: the server knows whose room it is.
    /// </summary>
    public void EnterFriendRoom()
    {
        Net.Instance().SendChannelMessage(new C2SEnterFriendGame(), C2SEnterFriendGame.GetProtocolType());
    }

    public void BuyTicket(TicketType ticketType)
    {
        C2SBuyTicket msg = new C2SBuyTicket { TicketType = ticketType };
        Net.Instance().SendChannelMessage(msg, C2SBuyTicket.GetProtocolType());
    }

    public void Chat(string content)
    {
        C2SRoomChat msg = new C2SRoomChat { Content = content };
        Net.Instance().SendChannelMessage(msg, C2SRoomChat.GetProtocolType());
    }

    /// <summary>
    /// The host starts the fight; a guest readies.
    /// </summary>
    public void PrepareFight()
    {
        if (AmIHost())
        {
            Net.Instance().SendChannelMessage(new C2SStartFight(), C2SStartFight.GetProtocolType());
        }
        else
        {
            Net.Instance().SendChannelMessage(new C2SPrepareGame(), C2SPrepareGame.GetProtocolType());
        }
    }

    public void CancelPrepareFight()
    {
        Net.Instance().SendChannelMessage(new C2SCancelPrepareGame(), C2SCancelPrepareGame.GetProtocolType());
    }

    public void QuitRoomReq()
    {
        Net.Instance().SendChannelMessage(new C2SQuitRoom(), C2SQuitRoom.GetProtocolType());
    }

    /// <summary>
    /// Asks which friends are online; the answer refreshes the invite list.
    /// </summary>
    public void GetOnlineFriends()
    {
        Net.Instance().SendChannelMessage(new C2SGetFriendStatus(), C2SGetFriendStatus.GetProtocolType());
    }

    /// <summary>
    /// Invites a friend to the seat at position.
    /// </summary>
    public void InviteFriendForGame(string userId, int position)
    {
        C2SInviteFriendForGame msg = new C2SInviteFriendForGame { FriendUserId = userId, Position = position };
        Net.Instance().SendChannelMessage(msg, C2SInviteFriendForGame.GetProtocolType());
    }

    #endregion
}
