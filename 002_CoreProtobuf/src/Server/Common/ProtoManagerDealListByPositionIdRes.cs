/*
 * Protobuf-net response that returns deals for a position as repeated field 2, with a required
 * HasMore flag in field 3. Field 1 holds a payload type that defaults to
 * PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_RES. Its explicit Log records the deal list, then
 * HasMore.
 */
using System.Diagnostics;

using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
[DebuggerDisplay("Deal:{Deal};HasMore:{HasMore};PayloadType:{PayloadType}")]
public class ProtoManagerDealListByPositionIdRes : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    /// <summary>
    /// Unknown fields from the wire are kept here.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_RES;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// HasMore is declared before Deal, but wire order follows tag numbers, so Deal (2) is written
    /// before HasMore (3). IsRequired means false is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"hasMore", IsRequired = true)]
    public bool HasMore { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.ListProperty(Deal, nameof(Deal));
        builder.Property(HasMore, nameof(HasMore));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
    [global::ProtoBuf.ProtoMember(2, Name = @"deal")]
    public global::System.Collections.Generic.List<ProtoDeal> Deal { get; } = [];
}
