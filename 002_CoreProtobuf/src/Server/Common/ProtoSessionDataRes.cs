/*
 * Response message with no fields besides its payload type, which reads as the session-data
 * response type when unset. Unlike the request, it does not implement ILoggableProtoObject.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoSessionDataRes : IExtensible, IHasPayloadType
{
    /// <summary>
    /// Extension data starts null and is created only when protobuf-net asks with createIfMissing
    /// true; it keeps unknown fields from received messages.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_SESSION_DATA_RES)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SESSION_DATA_RES; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    private IExtension __pbn__extensionData;
}
