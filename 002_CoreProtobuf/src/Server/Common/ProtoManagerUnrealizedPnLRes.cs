/*
 * Response message that holds a list of per-trader PnL entries under tag 2, with the same
 * payload-type and logging members as the other messages here.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};TraderPnL:{TraderPnL}")]
public class ProtoManagerUnrealizedPnLRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    /// <summary>
    /// ShouldSerializePayloadType lets protobuf-net skip the payload type while the backing field
    /// is null, and the getter still reports the default type in that case.
    /// </summary>
    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_UNREALIZED_PNL_RES)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_UNREALIZED_PNL_RES; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.ListProperty(this.TraderPnL, nameof(this.TraderPnL), ListPropertyOptions.None);

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    /// <summary>
    /// The list is get-only and created empty, so it is never null; protobuf-net adds decoded
    /// entries into this existing list, and an empty list writes nothing for this tag.
    /// </summary>
    [ProtoMember(2, Name = @"traderPnL")]
    public List<ProtoTraderPnL> TraderPnL { get; } = [];

    private IExtension? __pbn__extensionData;
}
