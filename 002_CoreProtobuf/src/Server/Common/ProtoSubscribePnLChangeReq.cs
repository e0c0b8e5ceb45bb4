/*
 * Request message that holds only a payload type, which defaults to the subscribe-PnL-change
 * request type.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoSubscribePnLChangeReq : IExtensible, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    /// <summary>
    /// When left unset, the default type is reported through IHasPayloadType but not written to the
    /// wire, because ShouldSerializePayloadType is false.
    /// </summary>
    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_SUBSCRIBE_PNL_CHANGE_REQ)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SUBSCRIBE_PNL_CHANGE_REQ; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    private IExtension? __pbn__extensionData;
}
