/*
 * Carries one deal as a protobuf-net message. The eight required ids, volumes and timestamps are
 * always written, while each optional field keeps a nullable backing field so the message can tell
 * "never set" from "set to the default". Each optional getter turns an unset value into a default,
 * and its ShouldSerialize method, which protobuf-net checks when writing, reports whether a value
 * was really set. Log walks every field in wire order and hands those set flags to the builder
 * along with the values.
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
    /// A fill of an order. Volumes and stakes are in cents; prices are plain doubles.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClosePositionDetail:{ClosePositionDetail};CreateTimestamp:{CreateTimestamp};DealId:{DealId};DealStatus:{DealStatus};DealType:{DealType};ExecutionPrice:{ExecutionPrice};ExecutionTimestamp:{ExecutionTimestamp};FilledVolume:{FilledVolume};MeasurementUnits:{MeasurementUnits};OrderId:{OrderId};PositionId:{PositionId};RejectReason:{RejectReason};SpreadBetting:{SpreadBetting};Stake:{Stake};SymbolId:{SymbolId};TradeSide:{TradeSide};Volume:{Volume}")]
    public class ProtoDeal : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        /// <summary>
        /// Unknown fields met while reading are kept here, so a message from a newer schema
        /// survives a read and a re-write.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"orderId")]
        public long OrderId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        /// <summary>
        /// Volume and FilledVolume are in cents, so 100000 is 1000.00 units. IsRequired makes
        /// protobuf-net write them even when they are 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"filledVolume")]
        public long FilledVolume { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// Both timestamps are required, and Log records them through TimestampProperty rather than
        /// as plain numbers.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"createTimestamp")]
        public long CreateTimestamp { get; set; }

        [ProtoMember(8, IsRequired = true, Name = @"executionTimestamp")]
        public long ExecutionTimestamp { get; set; }

        [ProtoMember(9, Name = @"executionPrice")]
        public double ExecutionPrice
        {
            // An unset price reads as 0.0, the same as a price of 0; ShouldSerializeExecutionPrice
            // is the only way to tell them apart.
            get => __pbn__ExecutionPrice.GetValueOrDefault();
            set => __pbn__ExecutionPrice = value;
        }
        public bool ShouldSerializeExecutionPrice() => __pbn__ExecutionPrice != null;
        public void ResetExecutionPrice() => __pbn__ExecutionPrice = null;
        private double? __pbn__ExecutionPrice;

        [ProtoMember(10, IsRequired = true, Name = @"tradeSide")]
        public ProtoTradeSide TradeSide { get; set; }

        [ProtoMember(11, Name = @"dealStatus")]
        [DefaultValue(ProtoDealStatus.FILLED)]
        public ProtoDealStatus DealStatus
        {
            // A deal read without a dealStatus field reports FILLED. Setting FILLED explicitly
            // still writes the field, because the backing value is then non-null.
            get => __pbn__DealStatus ?? ProtoDealStatus.FILLED;
            set => __pbn__DealStatus = value;
        }
        public bool ShouldSerializeDealStatus() => __pbn__DealStatus != null;
        public void ResetDealStatus() => __pbn__DealStatus = null;
        private ProtoDealStatus? __pbn__DealStatus;

        [ProtoMember(12, Name = @"spreadBetting")]
        public bool SpreadBetting
        {
            get => __pbn__SpreadBetting.GetValueOrDefault();
            set => __pbn__SpreadBetting = value;
        }
        public bool ShouldSerializeSpreadBetting() => __pbn__SpreadBetting != null;
        public void ResetSpreadBetting() => __pbn__SpreadBetting = null;
        private bool? __pbn__SpreadBetting;

        [ProtoMember(13, Name = @"stake")]
        public long Stake
        {
            // Stake is in cents and, like SpreadBetting, reads as its zero default when unset. Log
            // passes the set flag, so an absent stake is not confused with a zero one.
            get => __pbn__Stake.GetValueOrDefault();
            set => __pbn__Stake = value;
        }
        public bool ShouldSerializeStake() => __pbn__Stake != null;
        public void ResetStake() => __pbn__Stake = null;
        private long? __pbn__Stake;

        [ProtoMember(14, Name = @"measurementUnits")]
        [DefaultValue("")]
        public string MeasurementUnits
        {
            // A null or never-set value reads as an empty string, so callers never see null.
            // Assigning null returns the field to the unset state and stops it being written;
            // RejectReason works the same way.
            get => __pbn__MeasurementUnits ?? "";
            set => __pbn__MeasurementUnits = value;
        }
        public bool ShouldSerializeMeasurementUnits() => __pbn__MeasurementUnits != null;
        public void ResetMeasurementUnits() => __pbn__MeasurementUnits = null;
        private string __pbn__MeasurementUnits;

        [ProtoMember(15, Name = @"rejectReason")]
        [DefaultValue("")]
        public string RejectReason
        {
            get => __pbn__RejectReason ?? "";
            set => __pbn__RejectReason = value;
        }
        public bool ShouldSerializeRejectReason() => __pbn__RejectReason != null;
        public void ResetRejectReason() => __pbn__RejectReason = null;
        private string __pbn__RejectReason;

        [ProtoMember(16, Name = @"closePositionDetail")]
        public ProtoClosePositionDetail ClosePositionDetail { get; set; }

        [ProtoMember(17, Name = @"dealType")]
        [DefaultValue(ProtoDealType.MARKET_DEAL)]
        public ProtoDealType DealType
        {
            // An unset value reads as MARKET_DEAL, on the same terms as DealStatus.
            get => __pbn__DealType ?? ProtoDealType.MARKET_DEAL;
            set => __pbn__DealType = value;
        }
        public bool ShouldSerializeDealType() => __pbn__DealType != null;
        public void ResetDealType() => __pbn__DealType = null;
        private ProtoDealType? __pbn__DealType;

        /// <summary>
        /// The rate from the symbol's base asset to USD when the deal was filled.
        /// </summary>
        [ProtoMember(18, Name = @"baseToUsdConversionRate")]
        public double BaseToUsdConversionRate
        {
            // An unset rate reads as 0, so check ShouldSerializeBaseToUsdConversionRate before
            // converting. With a rate of 1.1, 100000 cents of the base asset is 110000 cents of
            // USD.
            get => __pbn__BaseToUsdConversionRate.GetValueOrDefault();
            set => __pbn__BaseToUsdConversionRate = value;
        }
        public bool ShouldSerializeBaseToUsdConversionRate() => __pbn__BaseToUsdConversionRate != null;
        public void ResetBaseToUsdConversionRate() => __pbn__BaseToUsdConversionRate = null;
        private double? __pbn__BaseToUsdConversionRate;

        /// <summary>
        /// Required fields go to the builder as plain values. Each optional field goes with its
        /// ShouldSerialize flag, so the builder sees whether it was set and not only the default
        /// the getter returns.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(DealId, nameof(DealId))
                .Property(OrderId, nameof(OrderId))
                .Property(PositionId, nameof(PositionId))
                .Property(Volume, nameof(Volume))
                .Property(FilledVolume, nameof(FilledVolume))
                .Property(SymbolId, nameof(SymbolId))
                .TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
                .TimestampProperty(ExecutionTimestamp, nameof(ExecutionTimestamp))
                .Property(ExecutionPrice, ShouldSerializeExecutionPrice(), nameof(ExecutionPrice))
                .Property(TradeSide, nameof(TradeSide))
                .Property(DealStatus, ShouldSerializeDealStatus(), nameof(DealStatus))
                .Property(SpreadBetting, ShouldSerializeSpreadBetting(), nameof(SpreadBetting))
                .Property(Stake, ShouldSerializeStake(), nameof(Stake))
                .Property(MeasurementUnits, ShouldSerializeMeasurementUnits(), nameof(MeasurementUnits))
                .Property(RejectReason, ShouldSerializeRejectReason(), nameof(RejectReason))
                .Property(ClosePositionDetail, nameof(ClosePositionDetail))
                .Property(DealType, ShouldSerializeDealType(), nameof(DealType))
                .Property(BaseToUsdConversionRate, ShouldSerializeBaseToUsdConversionRate(), nameof(BaseToUsdConversionRate));
        }
    }
}
