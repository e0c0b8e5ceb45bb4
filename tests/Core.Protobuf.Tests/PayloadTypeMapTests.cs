/*
 * Checks that the payload-type map modules together cover every message class, and that protobuf
 * messages survive a write and read, including one nested as raw bytes inside another and one read
 * through a shared interface. Resolve asks the modules in array order and takes the first class
 * any of them names. ToBytes and FromBytes write and read a single message with protobuf-net, with
 * no length prefix, and every round trip goes through them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Core.Protobuf.JavaMirror.Messages;
using Core.Protobuf.Server.Common;
using Core.Protobuf.Social;
using ProtoBuf;

namespace Core.Protobuf.Tests;

/// <summary>
/// The client reads a message by asking the map modules, in the connection's order, which class a
/// payload number stands for; a message class no module names cannot be received.
/// </summary>
public class PayloadTypeMapTests
{
    /// <summary>
    /// The array order decides which module answers when two modules name a class for the same
    /// payload number, because Resolve stops at the first hit.
    /// </summary>
    private static readonly IProtobufTypesMapModule[] _modules =
    [
        new CIDMessagesMapModule(), new CommonMessagesMapModule(), new CommonModelMessagesMapModule(),
        new CSMessagesMapModule(), new HubCloudMessagesMapModule(), new JMMessagesMapModule(),
        new ProtoMessageMapModule(), new UPMessagesMapModule(), new BlotterMessagesMapModule(),
        new BlotterModelMessagesMapModule(), new SocialMessagesMapModule(), new SocialModelMessagesMapModule(),
    ];

    /// <summary>
    /// Select is lazy, so modules after the first one that returns a class are never asked; null
    /// means no module knows the number.
    /// </summary>
    private static Type Resolve(uint payloadType) =>
        _modules.Select(module => module.TryGetProtoTypeFor(payloadType)).FirstOrDefault(type => type != null);

    [Fact]
    public void Every_message_class_is_known_to_some_module()
    {
        // Only concrete classes with a parameterless constructor are collected, because each one
        // is created to read its payload number from the instance.
        var messageTypes = typeof(IHasPayloadType).Assembly.GetTypes()
            .Where(type => type.IsClass && !type.IsAbstract && typeof(IHasPayloadType).IsAssignableFrom(type)
                           && type.GetConstructor(Type.EmptyTypes) != null)
            .ToArray();

        // Names are sorted so the failure message lists the same classes in the same order on
        // every run.
        var unresolved = messageTypes
            .Where(type => Resolve(((IHasPayloadType)Activator.CreateInstance(type)!).PayloadType) == null)
            .Select(type => type.Name)
            .OrderBy(name => name)
            .ToArray();

        Assert.True(unresolved.Length == 0, "No module maps: " + string.Join(", ", unresolved));
    }

    [Fact]
    public void Hub_cloud_watchlist_travels_inside_a_create_request()
    {
        var watchlist = new ProtoHubCloudSymbolWatchList { SymbolWatchListId = 3, Name = "Majors", BrokerName = "demo" };
        watchlist.SymbolWatchListItem.Add(new ProtoHubCloudSymbolWatchListItem { SymbolWatchListItemId = 1, SymbolName = "EURUSD" });
        // Data holds the watchlist as separately encoded bytes, so reading it back takes two
        // decodes: first the request, then its Data.
        var request = new ProtoHubCloudCreateReq { Type = ProtoHubCloudObjectType.Watchlist, Key = "WL_1", Data = ToBytes(watchlist) };
        request.Index.Add(new ProtoHubCloudFilter { IndexName = "brokerName", IndexValue = "demo" });

        var read = FromBytes<ProtoHubCloudCreateReq>(ToBytes(request));
        var readWatchlist = FromBytes<ProtoHubCloudSymbolWatchList>(read.Data);

        Assert.Equal("WL_1", read.Key);
        Assert.Equal("brokerName", read.Index.Single().IndexName);
        Assert.Equal("Majors", readWatchlist.Name);
        // BrokerName was set before writing, so it was on the wire and reads back as present.
        Assert.True(readWatchlist.ShouldSerializeBrokerName());
        Assert.Equal("EURUSD", readWatchlist.SymbolWatchListItem.Single().SymbolName);
    }

    [Fact]
    public void Auth_responses_expose_the_same_sign_in_data()
    {
        // The response is read through the auth interface, so the checks cover what the interface
        // exposes rather than only the class.
        IProtoCHAuthCtidRes response = FromBytes<ProtoCHCtidTokenAuthRes>(ToBytes(
            new ProtoCHCtidTokenAuthRes { UserId = 5, AuthToken = "t", Email = "a@b.c", Nickname = "n", InappToken = "i" }));

        Assert.Equal(5, response.UserId);
        Assert.Equal("t", response.AuthToken);
        Assert.Equal("i", response.InappToken);
        // Profile was never set, so it reads back as null.
        Assert.Null(response.Profile);
    }

    private static byte[] ToBytes<T>(T message)
    {
        using var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        return stream.ToArray();
    }

    private static T FromBytes<T>(byte[] bytes)
    {
        using var stream = new MemoryStream(bytes);
        return Serializer.Deserialize<T>(stream);
    }
}
