/*
 * Defines the protobuf-net request to create a strategy provider for a trader account, with a
 * name, an optional commission rate and a list of trading styles. Optional scalars keep a nullable
 * backing field so an unset value can be told apart from one set to its default. protobuf-net
 * calls the ShouldSerialize methods to decide whether to write those fields, and the Reset methods
 * return them to unset. The explicit interface members report the payload type as a number and
 * write the fields to a log builder.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay( "CommissionRate:{CommissionRate};CtidTraderAccountId:{CtidTraderAccountId};Name:{Name};PayloadType:{PayloadType};TradingStyle:{TradingStyle}" )]
public class ProtoCHCreateStrategyProviderReq :
    ProtoBuf.IExtensible,
    ILoggableProtoObject, IHasPayloadType
{
    /// <summary>
    /// Keeps wire fields this contract does not declare, so they survive a read-then-write round
    /// trip; it is created only when GetExtensionObject is called with createIfMissing.
    /// </summary>
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    private ProtoCHPayloadType? __pbn__PayloadType;
    [ProtoMember( 1, IsRequired = false, Name = @"payloadType", DataFormat = DataFormat.TwosComplement )]
    [DefaultValue( ProtoCHPayloadType.CH_CREATE_STRATEGY_PROVIDER_REQ )]
    public ProtoCHPayloadType PayloadType
    {
        // An unset payload type reads as CH_CREATE_STRATEGY_PROVIDER_REQ, matching the
        // DefaultValue attribute, yet ShouldSerializePayloadType stays false, so nothing is
        // written until it is assigned.
        get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_STRATEGY_PROVIDER_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCHPayloadType?);

    [ProtoMember( 2, Name = @"ctidTraderAccountId", IsRequired = true )]
    public long CtidTraderAccountId { get; set; }

    [ProtoMember( 3, Name = @"name", IsRequired = true )]
    public string Name { get; set; }

    private int? __pbn__CommissionRate;
    [ProtoMember( 4, IsRequired = false, Name = @"commissionRate", DataFormat = DataFormat.TwosComplement )]
    public int CommissionRate
    {
        // An unset rate reads as 0 but is not written, so an explicit 0 and no rate at all differ
        // on the wire.
        get => __pbn__CommissionRate ?? 0;
        set => __pbn__CommissionRate = value;
    }

    public bool ShouldSerializeCommissionRate() => __pbn__CommissionRate != null;
    public void ResetCommissionRate() => __pbn__CommissionRate = default(int?);

    [ProtoMember( 5, Name = @"tradingStyle" )]
    public List<ProtoCHTradingStyle> TradingStyle { get; } = new();

    void ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder
           .Property( CommissionRate, ShouldSerializeCommissionRate(), nameof(CommissionRate) )
           .Property( CtidTraderAccountId, nameof(CtidTraderAccountId) )
           .Property( Name, nameof(Name) )
           .ListProperty( TradingStyle, nameof(TradingStyle), ListPropertyOptions.None );

    /// <summary>
    /// checked makes a negative enum value throw OverflowException rather than wrap to a large
    /// unsigned number.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
