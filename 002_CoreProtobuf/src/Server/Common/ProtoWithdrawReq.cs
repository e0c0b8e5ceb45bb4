/*
 * Withdrawal request carrying a required long Amount, an optional Comment and an optional NewWay
 * flag, under a payloadType tag that defaults to the withdraw request type. The optional fields
 * are presence-tracked, so protobuf-net writes them only when assigned. Log reports all three body
 * fields.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoWithdrawReq: IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    private string? __pbn__Comment;
    private bool? __pbn__NewWay;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_WITHDRAW_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_WITHDRAW_REQ);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    [ProtoMember(2, IsRequired = true, Name = @"amount")]
    public long Amount { get; set; }
    
    [ProtoMember(3, Name = @"comment")]
    [DefaultValue("")]
    public string Comment
    {
        // Null coalesces to an empty string, so readers never see null. An explicitly assigned ""
        // is still non-null in the backing field and is therefore serialized, while assigning null
        // is the same as calling ResetComment.
        get => __pbn__Comment ?? "";
        set => __pbn__Comment = value;
    }

    public bool ShouldSerializeComment() => __pbn__Comment != null;

    public void ResetComment() => __pbn__Comment = null;
    
    [ProtoMember(4, Name = @"newWay")]
    public bool NewWay
    {
        // Reads false when unset; ShouldSerializeNewWay separates that from an explicit false.
        get => __pbn__NewWay.GetValueOrDefault();
        set => __pbn__NewWay = value;
    }

    public bool ShouldSerializeNewWay() => __pbn__NewWay.HasValue;

    public void ResetNewWay() => __pbn__NewWay = null;

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
    public void Log(IProtoLogBuilder protoLogger) =>
        protoLogger
            .Property(Amount, nameof(Amount))
            .Property(Comment, ShouldSerializeComment(), nameof(Comment))
            .Property(NewWay, ShouldSerializeNewWay(), nameof(NewWay));
}
