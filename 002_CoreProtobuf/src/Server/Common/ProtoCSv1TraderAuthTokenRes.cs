/*
 * Reply message for the trader token request. It carries a server time zone, a millisecond time
 * value, a live flag, a balance, net unrealized PnL, equity, two digit counts, a deposit asset
 * display name and a list of symbol ids that were not found. Fields 2 to 10 are marked required,
 * so protobuf-net writes them even when they hold 0 or false; field 11 is repeated and optional.
 * The payload type reads as PROTO_CS_V1_TRADER_TOKEN_AUTH_RES until it is assigned and is
 * serialized only after assignment.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using Timer = System.Timers.Timer;
using ProtoBuf.Meta;
using Core.Protobuf.Common;


namespace Core.Protobuf.Server.Common
{
  [global::ProtoBuf.ProtoContract()]
  [global::System.Diagnostics.DebuggerDisplay("Balance:{Balance};DepositAssetDigits:{DepositAssetDigits};DepositAssetDisplayName:{DepositAssetDisplayName};Equity:{Equity};Live:{Live};MoneyDigits:{MoneyDigits};NetUnrealizedPnL:{NetUnrealizedPnL};NotFoundSymbolId:{NotFoundSymbolId};PayloadType:{PayloadType};ServerTimeZone:{ServerTimeZone};TimeInMillis:{TimeInMillis}")]
  public class ProtoCSv1TraderAuthTokenRes : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_RES)]
    public ProtoCSPayloadType PayloadType
    {
      get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_RES;
      set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCSPayloadType?);

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"serverTimeZone")]
    public string ServerTimeZone { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"timeInMillis")]
    public long TimeInMillis { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"live")]
    public bool Live { get; set; }

    /// <summary>
    /// Money amounts are carried as long values; nothing in this class converts them, and
    /// MoneyDigits and DepositAssetDigits are passed through unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"balance")]
    public long Balance { get; set; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"netUnrealizedPnL")]
    public long NetUnrealizedPnL { get; set; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"equity")]
    public long Equity { get; set; }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"moneyDigits")]
    public uint MoneyDigits { get; set; }

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"depositAssetDigits")]
    public uint DepositAssetDigits { get; set; }

    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"depositAssetDisplayName")]
    public string DepositAssetDisplayName { get; set; }

    [global::ProtoBuf.ProtoMember(11, Name = @"notFoundSymbolId")]
    public long[] NotFoundSymbolId { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
      // The builder calls are chained, so each call returns a builder. Balance is the only value
      // sent through SecureProperty, while Equity and NetUnrealizedPnL use plain Property. Values
      // appear in alphabetical order of name.
      builder
        .SecureProperty(Balance, nameof(Balance))
        .Property(DepositAssetDigits, nameof(DepositAssetDigits))
        .Property(DepositAssetDisplayName, nameof(DepositAssetDisplayName))
        .Property(Equity, nameof(Equity))
        .Property(Live, nameof(Live))
        .Property(MoneyDigits, nameof(MoneyDigits))
        .Property(NetUnrealizedPnL, nameof(NetUnrealizedPnL))
        .ListProperty(NotFoundSymbolId, nameof(NotFoundSymbolId), ListPropertyOptions.None)
        .Property(ServerTimeZone, nameof(ServerTimeZone))
        .Property(TimeInMillis, nameof(TimeInMillis))
      ;
    }


    /// <summary>
    /// Numeric form of PayloadType for code that works with IHasPayloadType rather than with this
    /// class.
    /// </summary>
    uint IHasPayloadType.PayloadType { get => (uint)PayloadType; }
  }
}
