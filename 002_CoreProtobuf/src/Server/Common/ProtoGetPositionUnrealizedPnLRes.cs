/*
 * Response message that carries a list of per-position unrealized PnL entries and one MoneyDigits
 * value. protobuf-net serializes it, and it can log itself and report its payload type as a
 * number.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("MoneyDigits:{MoneyDigits};PayloadType:{PayloadType};PositionUnrealizedPnL:{PositionUnrealizedPnL}")]
public class ProtoGetPositionUnrealizedPnLRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_GET_POSITION_UNREALIZED_PNL_RES)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_POSITION_UNREALIZED_PNL_RES; set => this.__pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Tag 3 is declared before tag 2, but protobuf-net matches members by tag number, not by
    /// declaration order, so these numbers must not change. IsRequired makes protobuf-net write the
    /// value even when it is 0.
    /// </summary>
    [ProtoMember(3, Name = @"moneyDigits", IsRequired = true)]
    public uint MoneyDigits { get; set; }

    [ProtoMember(2, Name = @"positionUnrealizedPnL")]
    public List<ProtoPositionUnrealizedPnL> PositionUnrealizedPnL { get; } = [];

    void ILoggableProtoObject.Log(IProtoLogBuilder builder) => 
        builder.Property(this.MoneyDigits, "MoneyDigits").ListProperty(this.PositionUnrealizedPnL, "PositionUnrealizedPnL", ListPropertyOptions.None);

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    private IExtension? __pbn__extensionData;
}
