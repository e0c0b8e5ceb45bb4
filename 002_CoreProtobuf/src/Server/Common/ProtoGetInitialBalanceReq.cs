/*
 * Request message with no fields besides its payloadType tag. The tag reads as the
 * get-initial-balance request type and is serialized only once explicitly set or received.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoGetInitialBalanceReq: IExtensible, IHasPayloadType
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_REQ);
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// protobuf-net calls this by naming convention before writing PayloadType, and skips the field
    /// when it returns false.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
