/*
 * Request for the orders of one trader over a required time range. FromTimestamp and ToTimestamp
 * are plain required longs, always written and 0 until assigned. TraderId is optional, with a
 * nullable backing field. The class also implements IProtoPerTraderListRequest and
 * IProtoHistoryListReq, and Log reports the trader id with its set flag, followed by both
 * timestamps.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using Core.Protobuf.Server.Interfaces;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;

[ProtoContract]
public class ProtoOrderManagerListReq : global::ProtoBuf.IExtensible, IHasPayloadType, IProtoPerTraderListRequest, IProtoHistoryListReq, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_MANAGER_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        // Fresh instances report PROTO_ORDER_MANAGER_LIST_REQ without sending tag 1.
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_MANAGER_LIST_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets or sets the from timestamp.</summary>
    [ProtoMember(2, Name = @"fromTimestamp", IsRequired = true)]
    public long FromTimestamp { get; set; }

    /// <summary>Gets or sets the to timestamp.</summary>
    [ProtoMember(3, Name = @"toTimestamp", IsRequired = true)]
    public long ToTimestamp { get; set; }

    /// <summary>Gets or sets the trader id.</summary>
    [ProtoMember(4, Name = @"traderId")]
    public long TraderId
    {
        // Unset TraderId reads as 0 and is not sent. ResetTraderId restores that state, whereas
        // assigning 0 sends tag 4 with the value 0.
        get => __pbn__TraderId ?? default;
        set => __pbn__TraderId = value;
    }

    public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
    public void ResetTraderId() => __pbn__TraderId = null;
    private long? __pbn__TraderId;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// The timestamps go through TimestampProperty without a set flag, because as required fields
    /// they have no ShouldSerialize method here.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) =>
        protoLogger
            .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId))
            .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
            .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
}
