/*
 * Request message holding one required long Id, serialized by protobuf-net behind a payloadType
 * tag that reads as the cancel-withdraw request type when unset. Logging reports only the Id.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("Id:{Id};PayloadType:{PayloadType}")]
public class ProtoCancelWithdrawReq: IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_CANCEL_WITHDRAW_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        // An unset payload type still reads as this message's own type, but
        // ShouldSerializePayloadType keeps it off the wire until a value is assigned.
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_CANCEL_WITHDRAW_REQ);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired makes protobuf-net write Id on every serialize, even when it is 0, unlike the
    /// presence-tracked fields.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"id")]
    public long Id { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder) => 
        builder.Property(Id, nameof(Id));

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
