using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// The wire format of the protocol messages, used by Net and the game server: a 4-byte big-endian
/// body length, a 4-byte big-endian message id (GetProtocolType), then the message as UTF-8 JSON.
/// </summary>
public static class MessageCodec
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter() },
    };
    static readonly Dictionary<int, Type> types = new Dictionary<int, Type>();

    static MessageCodec()
    {
        foreach (Type t in typeof(protocol.MessageId).Assembly.GetTypes())
        {
            if (t.Namespace == "protocol" && t.GetMethod("GetProtocolType") != null)
            {
                types[IdOf(t)] = t;
            }
        }
    }

    /// <summary>
    /// The message id of a protocol class.
    /// </summary>
    public static int IdOf(Type type)
    {
        return (int)type.GetMethod("GetProtocolType").Invoke(null, null);
    }

    public static string ToJson(object message)
    {
        return JsonSerializer.Serialize(message, message.GetType(), options);
    }

    public static void Write(Stream stream, object message, int protocolType)
    {
        byte[] body = JsonSerializer.SerializeToUtf8Bytes(message, message.GetType(), options);
        byte[] frame = new byte[8 + body.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), protocolType);
        body.CopyTo(frame, 8);
        stream.Write(frame, 0, frame.Length);
    }

    /// <summary>
    /// Reads one message. An ended stream throws an IOException (EndOfStreamException).
    /// </summary>
    public static object Read(Stream stream)
    {
        byte[] head = new byte[8];
        stream.ReadExactly(head);
        byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
        stream.ReadExactly(body);
        return JsonSerializer.Deserialize(body, types[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(4))], options);
    }
}

/// <summary>
/// Turns a protocol message into text for the log.
/// </summary>
public static class ThriftTools
{
    public static string ThriftToString(object thriftObject)
    {
        return thriftObject.GetType().Name + " " + MessageCodec.ToJson(thriftObject);
    }
}
