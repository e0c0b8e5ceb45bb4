/*
 * Request for an IB CTID referral list for one plant id, bounded by a from timestamp and a to
 * timestamp, with an optional Live flag. protobuf-net maps the five properties to fields 1 to 5.
 * The payload type and Live are optional and backed by nullable fields, while the plant id and
 * both timestamps are required. The log hook records every field except the payload type.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay($"{nameof(FromTimestamp)}:{{{nameof(FromTimestamp)}}};{nameof(Live)}:{{{nameof(Live)}}};{nameof(PayloadType)}:{{{nameof(PayloadType)}}};{nameof(PlantId)}:{{{nameof(PlantId)}}};{nameof(ToTimestamp)}:{{{nameof(ToTimestamp)}}}")]
public class ProtoCHGetIbCtidReferralListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    private ProtoCHPayloadType? __pbn__PayloadType;
    /// <summary>
    /// Null means Live was never set: the getter returns false and field 5 is omitted. Only this
    /// field tells an absent flag apart from an explicit false.
    /// </summary>
    private bool? __pbn__Live;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_IB_CTID_REFERRAL_LIST_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_IB_CTID_REFERRAL_LIST_REQ);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Fields 2 to 4 are IsRequired, so protobuf-net always writes them, even for timestamps of 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "plantId")]
    public string PlantId { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "fromTimestamp")]
    public long FromTimestamp { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "toTimestamp")]
    public long ToTimestamp { get; set; }

    [global::ProtoBuf.ProtoMember(5, Name = "live")]
    public bool Live
    {
        get => __pbn__Live.GetValueOrDefault();
        set => __pbn__Live = value;
    }

    public bool ShouldSerializeLive() => __pbn__Live != null;

    public void ResetLive() => __pbn__Live = null;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // ShouldSerializeLive() is passed with the value because Live reads false both when it is
        // unset and when it is set to false.
        builder
            .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
            .Property(Live, ShouldSerializeLive(), nameof(Live))
            .Property(PlantId, nameof(PlantId))
            .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
    }

    /// <summary>
    /// Checked cast: an out-of-range enum value throws rather than wrapping.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
