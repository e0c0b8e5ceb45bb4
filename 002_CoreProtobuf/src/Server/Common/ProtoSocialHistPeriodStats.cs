/*
 * Holds a trader's results over one period as a protobuf-net message: pips won, trading volume,
 * and the timestamps that open and close the period. All four fields are required longs, so each
 * is written even when it is 0. It is nested in ProtoSocialHistSymbolStats.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("FromTimestamp:{FromTimestamp};PipsWon:{PipsWon};ToTimestamp:{ToTimestamp};TradingVolume:{TradingVolume}")]
public class ProtoSocialHistPeriodStats : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [ProtoMember(1, Name = @"pipsWon", IsRequired = true)]
    public long PipsWon { get; set; }

    [ProtoMember(2, Name = @"tradingVolume", IsRequired = true)]
    public long TradingVolume { get; set; }

    [ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
    public long FromTimestamp { get; set; }

    [ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
    public long ToTimestamp { get; set; }

    /// <summary>
    /// Both period bounds go through TimestampProperty; entries are in name order, not field order.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( Core.Protobuf.Common.IProtoLogBuilder builder )
        => builder
           .TimestampProperty( FromTimestamp, nameof(FromTimestamp) )
           .Property( PipsWon, nameof(PipsWon) )
           .TimestampProperty( ToTimestamp, nameof(ToTimestamp) )
           .Property( TradingVolume, nameof(TradingVolume) );
}
