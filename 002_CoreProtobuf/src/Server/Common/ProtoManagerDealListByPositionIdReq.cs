/*
 * Protobuf-net request for the deals tied to one position id between two timestamps. The position
 * id and both timestamps are required fields 2 to 4, after the payload type. It implements
 * IProtoPositionListRequest alongside the payload and logging interfaces. Its Log writes the two
 * timestamps through TimestampProperty and the id through Property, in alphabetical order of name.
 */
using System.Diagnostics;

using Core.Protobuf.Common;

using ProtoBuf;

using Core.Protobuf.Server.Interfaces;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
[DebuggerDisplay("FromTimestamp:{FromTimestamp};PayloadType:{PayloadType};PositionId:{PositionId};ToTimestamp:{ToTimestamp}")]
public class ProtoManagerDealListByPositionIdReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoPositionListRequest
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_REQ;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired makes protobuf-net write this field on every serialization, even when it is 0,
    /// because there is no nullable backing field to track assignment.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"positionId", IsRequired = true)]
    public long PositionId { get; set; }

    /// <summary>
    /// FromTimestamp and ToTimestamp follow the same rule; neither has a default or a
    /// ShouldSerialize method.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
    public long FromTimestamp { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
    public long ToTimestamp { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.TimestampProperty(FromTimestamp, nameof(FromTimestamp));
        builder.Property(PositionId, nameof(PositionId));
        builder.TimestampProperty(ToTimestamp, nameof(ToTimestamp));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
