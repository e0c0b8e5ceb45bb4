/*
 * Request message that holds only a payload type, which defaults to the unsubscribe-PnL-change
 * request type.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoUnsubscribePnLChangeReq : IExtensible, IHasPayloadType
{
    /// <summary>
    /// Extension data starts null and is created only when protobuf-net calls with createIfMissing
    /// true, which keeps unknown fields from received messages.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_UNSUBSCRIBE_PNL_CHANGE_REQ)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_UNSUBSCRIBE_PNL_CHANGE_REQ; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    private IExtension? __pbn__extensionData;
}
