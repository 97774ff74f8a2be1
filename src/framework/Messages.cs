/// <summary>
/// Handles one kind of message for Logic.
/// </summary>
public interface IMessageHandler
{
    void HandleMessage(AbsMessage message);
}

/// <summary>
/// A message that Logic hands to its handler.
/// </summary>
public abstract class AbsMessage
{
}

/// <summary>
/// A message received from the server: Base is the protocol object.
/// </summary>
public class ReceiverMessage : AbsMessage
{
    public ReceiverMessage(object protocolMessage)
    {
        Base = protocolMessage;
    }

    public object Base { get; private set; }
}

/// <summary>
/// Sent by the room window when it is shown, so that the room is started from the stored players.
/// </summary>
public class RoomSceneLoadDoneMessage : AbsMessage
{
}

public static class OperationConstData
{
    public const int SUCCESS = 0;
}
