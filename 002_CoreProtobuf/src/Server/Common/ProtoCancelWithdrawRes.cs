/*
 * Response message with no body beyond its payloadType tag. The tag reads as the cancel-withdraw
 * response type when unset, and it is written only after being assigned or kept from
 * deserialization.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoCancelWithdrawRes: IExtensible, IHasPayloadType
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_CANCEL_WITHDRAW_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_CANCEL_WITHDRAW_RES);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// The checked cast throws OverflowException if the enum holds a negative value, instead of
    /// wrapping it to a large uint.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
