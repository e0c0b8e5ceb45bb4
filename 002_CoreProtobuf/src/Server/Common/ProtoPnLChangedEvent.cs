/*
 * Event message that reports gross and net unrealized PnL as integer amounts together with a
 * MoneyDigits value. All three are required fields, so protobuf-net writes them even when they are
 * zero.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("GrossUnrealizedPnL:{GrossUnrealizedPnL};MoneyDigits:{MoneyDigits};NetUnrealizedPnL:{NetUnrealizedPnL};PayloadType:{PayloadType}")]
public class ProtoPnLChangedEvent : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_PNL_CHANGED_EVENT)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_PNL_CHANGED_EVENT; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Tags 2 to 4 are fixed on the wire, so changing one breaks decoding of messages from peers
    /// that still use the old tag.
    /// </summary>
    [ProtoMember(2, Name = @"grossUnrealizedPnL", IsRequired = true)]
    public long GrossUnrealizedPnL { get; set; }

    [ProtoMember(3, Name = @"netUnrealizedPnL", IsRequired = true)]
    public long NetUnrealizedPnL { get; set; }

    [ProtoMember(4, Name = @"moneyDigits", IsRequired = true)]
    public uint MoneyDigits { get; set; }

    /// <summary>
    /// Logs members in alphabetical name order, not tag order. No presence flag is passed, because
    /// these required members are always written.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.Property(this.GrossUnrealizedPnL, nameof(this.GrossUnrealizedPnL))
            .Property(this.MoneyDigits, nameof(this.MoneyDigits))
            .Property(this.NetUnrealizedPnL, nameof(this.NetUnrealizedPnL));

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    private IExtension __pbn__extensionData;
}
