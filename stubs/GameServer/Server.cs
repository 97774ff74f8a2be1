// Stands in for the game server: answers the connected player's requests on 127.0.0.1 and pushes what other players cause on request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using protocol;

namespace GameServer
{
    /// <summary>
    /// Answers each request of the connected player from that request and the player's state. Any
    /// name logs in: its password is set on the first login, and a different one later gives
    /// PWD_WRONG. Push sends any server message, playing the other players.
    /// </summary>
    public class Server
    {
        private readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
        private readonly Dictionary<string, LoadUserInfoRsp> accounts = new Dictionary<string, LoadUserInfoRsp>();
        private readonly object sendLock = new object();
        private TcpListener listener;
        private NetworkStream client;
        private string playerName;
        private PlayerEnum me;
        private string battleId;
        private bool created;

        /// <summary>
        /// Every request received, in order.
        /// </summary>
        public readonly List<object> Received = new List<object>();
        public int Port { get; private set; }
        /// <summary>
        /// The logged-in player's data.
        /// </summary>
        public LoadUserInfoRsp Player { get; private set; }
        /// <summary>
        /// The room the player is in (null when none).
        /// </summary>
        private S2CEnterRoom Room { get; set; }
        /// <summary>
        /// The last invitation pushed: C2SEnterFriendGame enters that friend's room.
        /// </summary>
        private S2CFriendGameInvite Invite { get; set; }
        /// <summary>
        /// The user ids that S2CGetFriendStatus reports online.
        /// </summary>
        public readonly List<string> OnlineFriends = new List<string>();
        private TextWriter log;

        /// <summary>
        /// Listens on 127.0.0.1:port (0: any free port, then read Port).
        /// </summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            if (client != null)
            {
                client.Close();
            }
        }

        /// <summary>
        /// Sends a server message to the connected client and keeps the room (if any) in step with it.
        /// </summary>
        public void Push(object message)
        {
            if (message is S2CEnterRoom enter)
            {
                Room = enter;
                me = enter.CurPlayersInfo.Values.First(p => p.UserId == Player.UserId).PlayerIndex;
            }
            else if (message is S2CNewPlayerEnterRoom newPlayer && Room != null)
            {
                Room.CurPlayersInfo[newPlayer.NewPlayer.PlayerIndex] = newPlayer.NewPlayer;
            }
            else if (message is S2CQuitRoom quit && Room != null)
            {
                Room.CurPlayersInfo.Remove(quit.PlayerIndex);
                Room.HostPlayerIndex = quit.HostPlayerIndex;
            }
            else if (message is S2CFriendGameInvite invite)
            {
                Invite = invite;
            }
            Send(message);
        }

        private void Send(object message)
        {
            if (log != null)
            {
                log.WriteLine("server > " + ThriftTools.ThriftToString(message));
            }
            lock (sendLock)
            {
                MessageCodec.Write(client, message, MessageCodec.IdOf(message.GetType()));
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    NetworkStream stream = listener.AcceptTcpClient().GetStream();
                    client = stream;
                    new Thread(() => Serve(stream)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (InvalidOperationException)
            {
                // Stopped before this thread reached AcceptTcpClient.
            }
        }

        private void Serve(NetworkStream stream)
        {
            try
            {
                while (true)
                {
                    object request = MessageCodec.Read(stream);
                    if (log != null)
                    {
                        log.WriteLine("server < " + ThriftTools.ThriftToString(request));
                    }
                    lock (Received)
                    {
                        Received.Add(request);
                    }
                    try
                    {
                        Answer(request);
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        // A request that the player's state does not allow (e.g. ready with no room).
                        Console.Error.WriteLine("server: " + request.GetType().Name + " not answered: " + e.Message);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Answer(object request)
        {
            switch (request)
            {
            case LoginReq login:
                // A login with no name (no account typed) is the account named "".
                string name = login.UserName ?? string.Empty;
                if (!passwords.ContainsKey(name))
                {
                    passwords[name] = login.Password;
                    accounts[name] = NewAccount(accounts.Count + 1);
                }
                bool ok = passwords[name] == login.Password;
                if (ok)
                {
                    playerName = name;
                    Player = accounts[name];
                }
                Send(new LoginRsp { LoginStatus = ok ? ResponseCode.OK : ResponseCode.PWD_WRONG });
                break;
            case LoadUserInfoReq _:
                Send(Player);
                Send(new S2CLoadUserOtherInfo());
                break;
            case C2SCreateRoom create:
                if (Player.CreateRoomTicketNum <= 0)
                {
                    Send(new S2CCreateRoom { Status = ResponseCode.LACK_CREATE_ROOM_TICKET });
                    break;
                }
                Send(new S2CCreateRoom { Status = ResponseCode.OK });
                EnterRoom(create.BattleConfigId, create.RoomType, create.MapConfigId, null);
                created = true;
                break;
            case C2SEnterRoom enter:
                EnterRoom(enter.BattleConfigId, enter.RoomType, enter.MapConfigId, "host");
                break;
            case C2SEnterAIRoom ai:
                battleId = ai.BattleConfigId;
                Send(StartFight());
                break;
            case C2SEnterFriendGame _:
                if (Invite == null)
                {
                    Send(new S2CEnterFriendGame { State = EnterFriendGameEnum.CREATER_QUIT_ROOM });
                    break;
                }
                EnterRoom(Invite.BattleConfigId, RoomType.Two,
                          config.Config.Instance().GetFightingBattleConfig(Invite.BattleConfigId).MapList[0], Invite.FriendUserId);
                Invite = null;
                break;
            case C2SPrepareGame _:
                Room.CurPlayersInfo[me].Status = PlayerStatus.Ready;
                Send(new S2CPrepareGame { PlayerIndex = me });
                break;
            case C2SCancelPrepareGame _:
                Room.CurPlayersInfo[me].Status = PlayerStatus.Preparing;
                Send(new S2CCancelPrepareGame { PlayerIndex = me });
                break;
            case C2SStartFight _:
                Send(StartFight());
                break;
            case C2SQuitRoom _:
                Room.CurPlayersInfo.Remove(me);
                PlayerEnum host = me != Room.HostPlayerIndex ? Room.HostPlayerIndex
                    : Room.CurPlayersInfo.Keys.DefaultIfEmpty(PlayerEnum.None).Min();
                Send(new S2CQuitRoom { PlayerIndex = me, HostPlayerIndex = host });
                Room = null;
                break;
            case C2SRoomChat chat:
                Send(new S2CRoomChat { PlayerIndex = me, Content = chat.Content });
                break;
            case C2SBuyTicket buy:
                BuyTicket(buy.TicketType);
                break;
            case C2SGetFriendStatus _:
                Send(new S2CGetFriendStatus { OnlineUserList = new List<string>(OnlineFriends) });
                break;
            case C2SAddFriend add:
                Send(new AddFriendRsp { FriendUserId = add.FriendUserId });
                break;
            }
        }

        /// <summary>
        /// A new account: enough gold, clover and tickets for the lobby, the newbie flow done.
        /// </summary>
        private static LoadUserInfoRsp NewAccount(int number)
        {
            return new LoadUserInfoRsp
            {
                UserId = "u" + number, Gold = 10000, Diamond = 100, Clover = 5, Level = 1,
                BlueTicketNum = 1, RedTicketNum = 1, CreateRoomTicketNum = 1, NewBieFinished = true,
                NewbieIsOpen = true, AiIsOpen = true, ClearAccountIsOpen = true, CreateRoomIsOpen = true, AlbumIsOpen = true,
            };
        }

        /// <summary>
        /// The player enters a room alone: as its host when hostUserId is null, else as a guest of
        /// that host (seat One).
        /// </summary>
        private void EnterRoom(string battle, RoomType type, string map, string hostUserId)
        {
            battleId = battle;
            created = false;
            me = hostUserId == null ? PlayerEnum.One : PlayerEnum.Two;
            Room = new S2CEnterRoom { RoomType = type == RoomType.Random ? RoomType.Two : type, MapConfigId = map, HostPlayerIndex = PlayerEnum.One };
            if (hostUserId != null)
            {
                Room.CurPlayersInfo[PlayerEnum.One] = new PlayerIntroDTO { UserId = hostUserId, NickName = hostUserId, PlayerIndex = PlayerEnum.One };
            }
            Room.CurPlayersInfo[me] = new PlayerIntroDTO { UserId = Player.UserId, NickName = playerName, PlayerIndex = me };
            Send(Room);
        }

        /// <summary>
        /// The fight starts: battle 4 costs a blue ticket, 5 a red one, a created room a create ticket.
        /// </summary>
        private S2CStartFight StartFight()
        {
            S2CStartFight fight = new S2CStartFight();
            if (battleId == "4")
            {
                fight.BlueTicketCost = 1;
                Player.BlueTicketNum--;
            }
            if (battleId == "5")
            {
                fight.RedTicketCost = 1;
                Player.RedTicketNum--;
            }
            if (created)
            {
                fight.CreateRoomTicketCost = 1;
                Player.CreateRoomTicketNum--;
            }
            Room = null;
            return fight;
        }

        private void BuyTicket(TicketType type)
        {
            string[] costKeys = { "BlueTicketCost", "RedTicketCost", "CreateRoomTicketCost" };
            int cost = config.Config.Instance().GetConfigIntValue(costKeys[(int)type]);
            bool ok = Player.Gold >= cost;
            if (ok)
            {
                Player.Gold -= cost;
                switch (type)
                {
                case TicketType.BLUE_TICKET: Player.BlueTicketNum++; break;
                case TicketType.RED_TICKET: Player.RedTicketNum++; break;
                default: Player.CreateRoomTicketNum++; break;
                }
            }
            int[] counts = { Player.BlueTicketNum, Player.RedTicketNum, Player.CreateRoomTicketNum };
            Send(new S2CBuyTicket { Status = ok ? ResponseCode.OK : ResponseCode.LACK_GOLD, TicketType = type, TicketNum = counts[(int)type], CurGold = Player.Gold });
        }

        /// <summary>
        /// The wire format's JSON: fields included, enums by name.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() },
        };

        /// <summary>
        /// Listens on the port of the first argument, else of ZILLIONAIRE_SERVER ("host:port"), else
        /// 8083. Each input line "push TypeName {json}" pushes that message to the client.
        /// </summary>
        public static void Main(string[] args)
        {
            string setting = Environment.GetEnvironmentVariable("ZILLIONAIRE_SERVER");
            int port = args.Length > 0 ? int.Parse(args[0]) : setting != null && setting.Contains(':') ? int.Parse(setting.Split(':')[1]) : 8083;
            Server server = new Server { log = Console.Out };
            server.Start(port);
            Console.WriteLine("Game server stand-in on 127.0.0.1:" + server.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(' ', 3);
                Type type = parts.Length == 3 ? typeof(protocol.MessageId).Assembly.GetType("protocol." + parts[1]) : null;
                if (parts[0] == "push" && type != null)
                {
                    // A line that cannot be sent (bad JSON, no client connected) is reported, not fatal.
                    try
                    {
                        server.Push(JsonSerializer.Deserialize(parts[2], type, JsonOptions));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("not sent: " + e.Message);
                    }
                }
                else
                {
                    Console.WriteLine("usage: push TypeName {json}");
                }
            }
            // Input closed (e.g. started in the background): keep serving.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
