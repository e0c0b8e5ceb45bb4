/*
 * Describes one deal as a nested protobuf-net message with no payload type of its own. Eight
 * fields, including the Symbol sub-message, are required and always written. The rest use nullable
 * backing values whose getters fall back to 0, an empty string or 2, with ShouldSerialize methods
 * that tell whether each was set. A closing deal links to a ProtoJMClosePositionDetail, which
 * carries its own MoneyDigits.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// A deal of the copy history of an account. Volumes are in cents of units;
    /// PositionCloseDetails is set for closing deals only.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BaseToUsdConversionRate:{BaseToUsdConversionRate};Channel:{Channel};CreateTimestamp:{CreateTimestamp};DealId:{DealId};DealStatus:{DealStatus};ExecutionPrice:{ExecutionPrice};ExecutionTimestamp:{ExecutionTimestamp};FilledUsdVolume:{FilledUsdVolume};FilledVolume:{FilledVolume};LotSize:{LotSize};MoneyDigits:{MoneyDigits};PositionCloseDetails:{PositionCloseDetails};PositionId:{PositionId};PositionOpenTimestamp:{PositionOpenTimestamp};Symbol:{Symbol};TradeSide:{TradeSide}")]
    public class ProtoJMDeal : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required scalar ids are plain auto-properties with no presence flag; 0 is written like
        /// any other value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"dealStatus")]
        public ProtoDealStatus DealStatus { get; set; }

        /// <summary>
        /// Unlike the scalar required fields it is a reference, so it starts as null on a new
        /// instance until it is assigned.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"symbol")]
        public ProtoCHSymbolInfo Symbol { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"tradeSide")]
        public ProtoCMTradeSide TradeSide { get; set; }

        /// <summary>
        /// Counted in cents of units, so 150000 means 1500 units.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"filledVolume")]
        public long FilledVolume { get; set; }

        [ProtoMember(7, Name = @"lotSize")]
        public long LotSize
        {
            // Reads 0 when unset; ShouldSerializeLotSize tells that apart from an explicit 0.
            get => __pbn__LotSize.GetValueOrDefault();
            set => __pbn__LotSize = value;
        }
        public bool ShouldSerializeLotSize() => __pbn__LotSize != null;
        public void ResetLotSize() => __pbn__LotSize = null;
        private long? __pbn__LotSize;

        [ProtoMember(8, Name = @"baseToUsdConversionRate")]
        public double BaseToUsdConversionRate
        {
            // Unset reads as 0.0. FilledUsdVolume is a separate optional field, so either one can
            // be present without the other.
            get => __pbn__BaseToUsdConversionRate.GetValueOrDefault();
            set => __pbn__BaseToUsdConversionRate = value;
        }
        public bool ShouldSerializeBaseToUsdConversionRate() => __pbn__BaseToUsdConversionRate != null;
        public void ResetBaseToUsdConversionRate() => __pbn__BaseToUsdConversionRate = null;
        private double? __pbn__BaseToUsdConversionRate;

        [ProtoMember(9, Name = @"filledUsdVolume")]
        public long FilledUsdVolume
        {
            get => __pbn__FilledUsdVolume.GetValueOrDefault();
            set => __pbn__FilledUsdVolume = value;
        }
        public bool ShouldSerializeFilledUsdVolume() => __pbn__FilledUsdVolume != null;
        public void ResetFilledUsdVolume() => __pbn__FilledUsdVolume = null;
        private long? __pbn__FilledUsdVolume;

        [ProtoMember(10, Name = @"executionPrice")]
        public double ExecutionPrice
        {
            get => __pbn__ExecutionPrice.GetValueOrDefault();
            set => __pbn__ExecutionPrice = value;
        }
        public bool ShouldSerializeExecutionPrice() => __pbn__ExecutionPrice != null;
        public void ResetExecutionPrice() => __pbn__ExecutionPrice = null;
        private double? __pbn__ExecutionPrice;

        [ProtoMember(11, Name = @"channel")]
        [DefaultValue("")]
        public string Channel
        {
            // Unset reads as an empty string, so an empty Channel does not show whether one was
            // sent; ShouldSerializeChannel does.
            get => __pbn__Channel ?? "";
            set => __pbn__Channel = value;
        }
        /// <summary>
        /// Assigning null clears presence the same way ResetChannel does, because the setter stores
        /// the value as given.
        /// </summary>
        public bool ShouldSerializeChannel() => __pbn__Channel != null;
        public void ResetChannel() => __pbn__Channel = null;
        private string __pbn__Channel;

        /// <summary>
        /// A plain property with no flag: null means absent and protobuf-net writes nothing for it,
        /// which is how an opening deal leaves it out.
        /// </summary>
        [ProtoMember(12, Name = @"positionCloseDetails")]
        public ProtoJMClosePositionDetail PositionCloseDetails { get; set; }

        /// <summary>
        /// Required timestamps are plain longs; Log formats this one and ExecutionTimestamp through
        /// TimestampProperty.
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name = @"createTimestamp")]
        public long CreateTimestamp { get; set; }

        [ProtoMember(14, Name = @"positionOpenTimestamp")]
        public long PositionOpenTimestamp
        {
            get => __pbn__PositionOpenTimestamp.GetValueOrDefault();
            set => __pbn__PositionOpenTimestamp = value;
        }
        public bool ShouldSerializePositionOpenTimestamp() => __pbn__PositionOpenTimestamp != null;
        public void ResetPositionOpenTimestamp() => __pbn__PositionOpenTimestamp = null;
        private long? __pbn__PositionOpenTimestamp;

        [ProtoMember(15, IsRequired = true, Name = @"executionTimestamp")]
        public long ExecutionTimestamp { get; set; }

        [ProtoMember(16, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Falls back to 2 when unset; the close detail's money fields follow that detail's own
            // MoneyDigits, not this one.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        public void Log(IProtoLogBuilder builder)
        {
            // Required fields and PositionCloseDetails are logged without a presence flag, while
            // optional ones pass theirs, giving the builder the presence that the getters'
            // defaults hide.
            builder.Property(DealId, nameof(DealId))
                .Property(PositionId, nameof(PositionId))
                .Property(DealStatus, nameof(DealStatus))
                .Property(Symbol, nameof(Symbol))
                .Property(TradeSide, nameof(TradeSide))
                .Property(FilledVolume, nameof(FilledVolume))
                .Property(LotSize, ShouldSerializeLotSize(), nameof(LotSize))
                .Property(BaseToUsdConversionRate, ShouldSerializeBaseToUsdConversionRate(), nameof(BaseToUsdConversionRate))
                .Property(FilledUsdVolume, ShouldSerializeFilledUsdVolume(), nameof(FilledUsdVolume))
                .Property(ExecutionPrice, ShouldSerializeExecutionPrice(), nameof(ExecutionPrice))
                .Property(Channel, ShouldSerializeChannel(), nameof(Channel))
                .Property(PositionCloseDetails, nameof(PositionCloseDetails))
                .TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
                .TimestampProperty(PositionOpenTimestamp, ShouldSerializePositionOpenTimestamp(), nameof(PositionOpenTimestamp))
                .TimestampProperty(ExecutionTimestamp, nameof(ExecutionTimestamp))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
