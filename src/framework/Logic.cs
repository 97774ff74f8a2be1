using System;
using System.Collections.Generic;
using protocol;
using zillionaire.module.login;

/// <summary>
/// Hands each message to the handler registered for its type: server messages wrapped in a
/// ReceiverMessage, local messages as they are.
/// </summary>
public class Logic
{
    private static Logic instance;
    private readonly Dictionary<Type, IMessageHandler> handlers = new Dictionary<Type, IMessageHandler>();
    private readonly Queue<AbsMessage> localMessages = new Queue<AbsMessage>();

    public static Logic Instance()
    {
        if (instance == null)
        {
            instance = new Logic();
        }
        return instance;
    }

    private Logic()
    {
        handlers[typeof(LoginRsp)] = new LoginRspHandler();
        handlers[typeof(LoadUserInfoRsp)] = new LoadUserInfoRspHandler();
        handlers[typeof(S2CLoadUserOtherInfo)] = new S2CLoadUserOtherInfoRspHandler();
        handlers[typeof(S2CCreateRoom)] = new RoomCreateHandler();
        handlers[typeof(S2CEnterRoom)] = new RoomEnterRoomHandler();
        // RoomReceiveInviteHandle reads it too; this one also clears the pending friend-room callback.
        handlers[typeof(S2CEnterFriendGame)] = new RoomEnterInvitationRoomHandle();
        handlers[typeof(S2CNewPlayerEnterRoom)] = new RoomNewPlayerEnterRoomHandler();
        handlers[typeof(S2CRoomIntroInfo)] = new RoomSyncIntroHandle();
        handlers[typeof(S2CUnLockPosition)] = new RoomUnlockPositionHandler();
        handlers[typeof(S2CPrepareGame)] = new RoomPrepareFightHandler();
        handlers[typeof(S2CCancelPrepareGame)] = new RoomCancelPrepareFightHandler();
        handlers[typeof(S2CStartFight)] = new RoomStartFightHandler();
        handlers[typeof(S2CQuitRoom)] = new RoomQuitRoomHandler();
        handlers[typeof(S2CRoomChat)] = new RoomChatHandler();
        handlers[typeof(S2CBuyTicket)] = new BuyTicketRspHandler();
        handlers[typeof(S2CGetChanceCard)] = new RoomGetChanceCardHandle();
        handlers[typeof(S2CGetFriendStatus)] = new RoomGetOnLineFriendsHandler();
        handlers[typeof(S2CFriendGameInvite)] = new RoomReceiveInvitationHandler();
        handlers[typeof(AddFriendRsp)] = new AddFriendRspHandler();
        handlers[typeof(RoomSceneLoadDoneMessage)] = new RoomSceneLoadDoneHandler();
    }

    /// <summary>
    /// Queues a local message: it is handled on the next frame, after the sender has finished.
    /// </summary>
    public void SendMessage(AbsMessage message)
    {
        localMessages.Enqueue(message);
    }

    /// <summary>
    /// Handles the local messages queued so far.
    /// </summary>
    public void DispatchLocalMessages()
    {
        while (localMessages.Count > 0)
        {
            AbsMessage message = localMessages.Dequeue();
            handlers[message.GetType()].HandleMessage(message);
        }
    }

    /// <summary>
    /// Dispatches a message received from the server.
    /// </summary>
    public void OnReceive(object protocolMessage)
    {
        handlers[protocolMessage.GetType()].HandleMessage(new ReceiverMessage(protocolMessage));
    }
}
