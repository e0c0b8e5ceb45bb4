/*
 * Declares, in a file-scoped namespace, a message that holds nothing but its type code, which
 * defaults to the depth-unsubscribe response when unset.
 */
namespace Core.Protobuf.Server.Common;

/// <summary>
/// Empty acknowledgement of the end of a market-depth subscription; it carries only its type code.
/// </summary>
[ProtoContract]
public class ProtoUnsubscribeDepthQuotesRes : IExtensible, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_UNSUBSCRIBE_DEPTH_QUOTES_RES)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_UNSUBSCRIBE_DEPTH_QUOTES_RES; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    /// <summary>
    /// Backing store used by GetExtensionObject for fields this contract does not declare, so they
    /// survive a read and re-write.
    /// </summary>
    private IExtension __pbn__extensionData;
}
