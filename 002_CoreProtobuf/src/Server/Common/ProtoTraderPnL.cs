/*
 * Reports a trader's unrealized profit and loss as protobuf-net messages: a trader id, a money
 * digits count, and one entry per position with gross and net values as longs. ProtoTraderPnL
 * holds the list of ProtoPositionUnrealizedPnL entries, and both types write themselves to a log
 * builder.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("MoneyDigits:{MoneyDigits};PositionUnrealizedPnL:{PositionUnrealizedPnL};TraderId:{TraderId}")]
public class ProtoTraderPnL : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"traderId", IsRequired = true)]
    public long TraderId { get; set; }

    /// <summary>
    /// Declared unsigned, so a negative value cannot be stored here.
    /// </summary>
    [ProtoMember(2, Name = @"moneyDigits", IsRequired = true)]
    public uint MoneyDigits { get; set; }

    /// <summary>
    /// A getter-only list created up front, so it is never null; an empty list writes no entries.
    /// </summary>
    [ProtoMember(3, Name = @"positionUnrealizedPnL")]
    public List<ProtoPositionUnrealizedPnL> PositionUnrealizedPnL { get; } = new();

    void Core.Protobuf.Common.ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder
           .Property( MoneyDigits, nameof(MoneyDigits) )
           .ListProperty( PositionUnrealizedPnL, nameof(PositionUnrealizedPnL), ListPropertyOptions.None )
           .Property( TraderId, nameof(TraderId) );
}

/// <summary>
/// One position's gross and net unrealized PnL, held in ProtoTraderPnL's PositionUnrealizedPnL
/// list.
/// </summary>
[ProtoContract]
[System.Diagnostics.DebuggerDisplay("GrossUnrealizedPnL:{GrossUnrealizedPnL};NetUnrealizedPnL:{NetUnrealizedPnL};PositionId:{PositionId}")]
public class ProtoPositionUnrealizedPnL : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"positionId", IsRequired = true)]
    public long PositionId { get; set; }

    /// <summary>
    /// Both PnL values are required longs, so each is written even when it is 0.
    /// </summary>
    [ProtoMember(2, Name = @"grossUnrealizedPnL", IsRequired = true)]
    public long GrossUnrealizedPnL { get; set; }

    [ProtoMember(3, Name = @"netUnrealizedPnL", IsRequired = true)]
    public long NetUnrealizedPnL { get; set; }

    /// <summary>
    /// Logs gross, net, then position id, in name order rather than field order.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder
           .Property( GrossUnrealizedPnL, nameof(GrossUnrealizedPnL) )
           .Property( NetUnrealizedPnL, nameof(NetUnrealizedPnL) )
           .Property( PositionId, nameof(PositionId) );
}
