/*
 * Describes a closing deal for history lists. It carries the ids of the deal, position and symbol,
 * the side, filled volume, execution price and time, a required nested
 * ProtoLightClosePositionDetail and an optional base-to-USD rate. Through IId it exposes DealId as
 * its id, and through IStampable it turns the millisecond ExecutionTimestamp into a DateTime via
 * UnixTimeFormatHelper. Log walks all the fields, writes the time as a timestamp, and writes the
 * rate only with its presence flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A deal that closed (part of) a position, as history lists carry it.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClosePositionDetail:{ClosePositionDetail};DealId:{DealId};ExecutionPrice:{ExecutionPrice};ExecutionTimestamp:{ExecutionTimestamp};FilledVolume:{FilledVolume};PositionId:{PositionId};SymbolId:{SymbolId};TradeSide:{TradeSide}")]
    public class ProtoLightClosingDeal : IExtensible, ILoggableProtoObject, IId, IStampable
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"tradeSide")]
        public ProtoTradeSide TradeSide { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"filledVolume")]
        public long FilledVolume { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"executionPrice")]
        public double ExecutionPrice { get; set; }

        [ProtoMember(7, IsRequired = true, Name = @"executionTimestamp")]
        public long ExecutionTimestamp { get; set; }

        /// <summary>
        /// Field 8 is required, so it is always written and the nested detail travels inside every
        /// deal.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"closePositionDetail")]
        public ProtoLightClosePositionDetail ClosePositionDetail { get; set; }

        /// <summary>
        /// The rate from the symbol's base asset to USD when the deal was filled.
        /// </summary>
        [ProtoMember(9, Name = @"baseToUsdConversionRate")]
        public double BaseToUsdConversionRate
        {
            // Reads 0 when field 9 is absent; check ShouldSerializeBaseToUsdConversionRate before
            // treating 0 as a real rate.
            get => __pbn__BaseToUsdConversionRate.GetValueOrDefault();
            set => __pbn__BaseToUsdConversionRate = value;
        }
        public bool ShouldSerializeBaseToUsdConversionRate() => __pbn__BaseToUsdConversionRate != null;
        public void ResetBaseToUsdConversionRate() => __pbn__BaseToUsdConversionRate = null;
        private double? __pbn__BaseToUsdConversionRate;

        /// <summary>
        /// Lets code that works on IId items key this deal by DealId.
        /// </summary>
        public long GetId() => DealId;
        /// <summary>
        /// Converts ExecutionTimestamp, a millisecond count, to a DateTime so IStampable callers
        /// get the execution time in that form.
        /// </summary>
        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(ExecutionTimestamp);

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(DealId, nameof(DealId))
                .Property(PositionId, nameof(PositionId))
                .Property(SymbolId, nameof(SymbolId))
                .Property(TradeSide, nameof(TradeSide))
                .Property(FilledVolume, nameof(FilledVolume))
                .Property(ExecutionPrice, nameof(ExecutionPrice))
                .TimestampProperty(ExecutionTimestamp, nameof(ExecutionTimestamp))
                .Property(ClosePositionDetail, nameof(ClosePositionDetail))
                .Property(BaseToUsdConversionRate, ShouldSerializeBaseToUsdConversionRate(), nameof(BaseToUsdConversionRate));
        }
    }
}
