/*
 * Protobuf-net response that returns deals as repeated field 2, with a required HasMore flag in
 * field 3 and a payload type in field 1 that defaults to PROTO_MANAGER_DEAL_LIST_RES. Its public
 * Log records the deal list and then HasMore.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoManagerDealListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired makes protobuf-net write this flag on every serialization, including false, so
    /// the receiver always gets an explicit value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"hasMore", IsRequired = true)]
    public bool HasMore { get; set; }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger.ListProperty(Deal, nameof(Deal));
        protoLogger.Property(HasMore, nameof(HasMore));
    }

    /// <summary>
    /// Tag 2 keeps this list ahead of HasMore on the wire even though it is declared last.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"deal")]
    public global::System.Collections.Generic.List<ProtoDeal> Deal { get; } = [];
}
