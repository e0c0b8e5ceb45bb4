/*
 * Request message that carries a set of trader ids as a repeated field with tag 2; its Log method
 * writes the ids as a list.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};TraderId:{TraderId}")]
public class ProtoManagerUnrealizedPnLReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_UNREALIZED_PNL_REQ)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_UNREALIZED_PNL_REQ; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// There is no initializer, so the array stays null until a caller assigns it or the
    /// deserializer fills it from a message that holds ids.
    /// </summary>
    [ProtoMember(2, Name = @"traderId")]
    public long[] TraderId { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.ListProperty(this.TraderId, nameof(this.TraderId), ListPropertyOptions.None);

    /// <summary>
    /// Exposes the enum as its raw number, so code can read the payload type through the interface
    /// without knowing this enum type.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    private IExtension? __pbn__extensionData;
}
