/*
 * Round-trips protobuf messages with protobuf-net and checks how field presence is reported.
 * ShouldSerializeX tells whether a field was on the wire, apart from the value read, which falls
 * back to the field's default when the field is absent. It also nests a request inside a
 * ProtoMessage envelope, as payload bytes plus payload number and client message id, and unwraps
 * it again.
 */
using System.IO;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using ProtoBuf;

namespace Core.Protobuf.Tests;

public class ProtoMessageTests
{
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

    /// <summary>
    /// A limit order with no TimeInForce and no StopPrice, so both the unset and the set cases can
    /// be checked against the same base.
    /// </summary>
    private static ProtoOrder NewOrder() => new()
    {
        OrderId = 7,
        TradeData = new ProtoTradeData { SymbolId = 1, Volume = 100_000, TradeSide = ProtoTradeSide.BUY },
        OrderType = ProtoOrderType.LIMIT,
        OrderStatus = ProtoOrderStatus.ORDER_STATUS_ACCEPTED,
        LimitPrice = 1.2345,
    };

    [Fact]
    public void Message_round_trips_and_unset_field_reads_as_its_default()
    {
        var read = FromBytes<ProtoOrder>(ToBytes(NewOrder()));

        Assert.Equal(7, read.OrderId);
        Assert.Equal(1, read.TradeData.SymbolId);
        Assert.Equal(100_000, read.TradeData.Volume);
        Assert.Equal(ProtoTradeSide.BUY, read.TradeData.TradeSide);
        Assert.Equal(1.2345, read.LimitPrice);
        // TimeInForce was not written, yet it reads as GOOD_TILL_CANCEL: the default fills the
        // value while presence stays false.
        Assert.False(read.ShouldSerializeTimeInForce());
        Assert.Equal(ProtoTimeInForce.GOOD_TILL_CANCEL, read.TimeInForce);
        Assert.False(read.ShouldSerializeStopPrice());
    }

    [Fact]
    public void Field_with_default_reads_back_the_value_that_was_set()
    {
        var order = NewOrder();
        order.TimeInForce = ProtoTimeInForce.IMMEDIATE_OR_CANCEL;

        var read = FromBytes<ProtoOrder>(ToBytes(order));

        // Setting the field explicitly puts it on the wire, so presence is true and the set value
        // replaces the default.
        Assert.True(read.ShouldSerializeTimeInForce());
        Assert.Equal(ProtoTimeInForce.IMMEDIATE_OR_CANCEL, read.TimeInForce);
    }

    [Fact]
    public void Message_wrapped_in_ProtoMessage_is_unwrapped_unchanged()
    {
        var request = new ProtoTraderAuthTokenReq { Login = 42, Token = "secret", BrokerName = "Broker" };
        var envelope = new ProtoMessage
        {
            PayloadType = ((IHasPayloadType)request).PayloadType,
            Payload = ToBytes(request),
            ClientMsgId = "cmd-1",
        };

        var readEnvelope = FromBytes<ProtoMessage>(ToBytes(envelope));

        Assert.Equal((uint)ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_REQ, readEnvelope.PayloadType);
        Assert.Equal("cmd-1", readEnvelope.ClientMsgId);
        Assert.True(readEnvelope.ShouldSerializePayload());
        // Through the interface the envelope reports its own payload number, not the one its
        // PayloadType property carries for the inner message.
        Assert.Equal((uint)ProtoPayloadType.ProtoMessage, ((IHasPayloadType)readEnvelope).PayloadType);

        var readRequest = FromBytes<ProtoTraderAuthTokenReq>(readEnvelope.Payload);
        Assert.Equal(42, readRequest.Login);
        Assert.Equal("secret", readRequest.Token);
        Assert.Equal("Broker", readRequest.BrokerName);
        Assert.False(readRequest.ShouldSerializePlantId());
        Assert.Equal("", readRequest.PlantId);
    }

    [Fact]
    public void Envelope_without_client_message_id_reads_it_as_empty()
    {
        // Only PayloadType is set, so ClientMsgId and Payload stay off the wire.
        var read = FromBytes<ProtoMessage>(ToBytes(new ProtoMessage { PayloadType = 51 }));

        Assert.Equal(51u, read.PayloadType);
        Assert.False(read.ShouldSerializeClientMsgId());
        Assert.Equal("", read.ClientMsgId);
        Assert.False(read.ShouldSerializePayload());
    }
}
