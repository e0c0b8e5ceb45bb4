/*
 * Holds the outcome of closing a position as a nested protobuf-net message with no payload type of
 * its own. It has four required values (EntryPrice, Profit, Swap, Commission) plus a required
 * MoneyDigits, and many optional money, rate, equity, price and time fields. Every optional field
 * keeps a nullable backing value behind a property that reads 0 when unset. Its ShouldSerialize
 * and Reset methods let protobuf-net write only the fields that were assigned. Log walks the
 * fields in tag order, passing each optional value with its presence flag.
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
    /// What closing (part of) a position gave: the result in money scaled by MoneyDigits, and the
    /// closed size in cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClosedStake:{ClosedStake};ClosedVolume:{ClosedVolume};Commission:{Commission};DepositToIbDepositRate:{DepositToIbDepositRate};EntryPrice:{EntryPrice};Equity:{Equity};IntroducingBrokerCommission:{IntroducingBrokerCommission};MaxEquity:{MaxEquity};MinEquity:{MinEquity};MirroringCommission:{MirroringCommission};MoneyDigits:{MoneyDigits};OffsetDealTimestamp:{OffsetDealTimestamp};PnlConversionFee:{PnlConversionFee};PocketCommission:{PocketCommission};PocketMarkup:{PocketMarkup};Profit:{Profit};QuoteToDepositConversionRate:{QuoteToDepositConversionRate};StopLossTriggerMethod:{StopLossTriggerMethod};Swap:{Swap};StopLoss:{StopLoss};LanmeTor:{LanmeTor};NetProfit:{NetProfit}")]
    public class ProtoClosePositionDetail : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// The extension object is created only when asked for with createIfMissing. It holds
        /// fields read from the wire that this contract does not declare, so they survive a read
        /// and a write back.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The first four tags are required, so they are written even at zero, and a reader cannot
        /// tell a zero profit from one never set. The optional fields below keep that difference.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"entryPrice")]
        public double EntryPrice { get; set; }

        /// <summary>
        /// With MoneyDigits 2, a Profit of -1050 reads as -10.50 in account money; Swap and
        /// Commission use the same scale.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"profit")]
        public long Profit { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"swap")]
        public long Swap { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"commission")]
        public long Commission { get; set; }

        /// <summary>
        /// Unset reads as 0.0, the same as a rate sent as zero. Only
        /// ShouldSerializeQuoteToDepositConversionRate tells the two apart.
        /// </summary>
        [ProtoMember(5, Name = @"quoteToDepositConversionRate")]
        public double QuoteToDepositConversionRate
        {
            get => __pbn__QuoteToDepositConversionRate.GetValueOrDefault();
            set => __pbn__QuoteToDepositConversionRate = value;
        }
        public bool ShouldSerializeQuoteToDepositConversionRate() => __pbn__QuoteToDepositConversionRate != null;
        public void ResetQuoteToDepositConversionRate() => __pbn__QuoteToDepositConversionRate = null;
        private double? __pbn__QuoteToDepositConversionRate;

        /// <summary>
        /// A ClosedVolume of 100000 cents is 1000.00 units. The field is optional, so a reader gets
        /// 0 when the sender left it out.
        /// </summary>
        [ProtoMember(6, Name = @"closedVolume")]
        public long ClosedVolume
        {
            get => __pbn__ClosedVolume.GetValueOrDefault();
            set => __pbn__ClosedVolume = value;
        }
        public bool ShouldSerializeClosedVolume() => __pbn__ClosedVolume != null;
        public void ResetClosedVolume() => __pbn__ClosedVolume = null;
        private long? __pbn__ClosedVolume;

        /// <summary>
        /// Sits beside ClosedVolume with the same optional pattern. Each has its own flag, so
        /// either, both or neither can be sent.
        /// </summary>
        [ProtoMember(7, Name = @"closedStake")]
        public long ClosedStake
        {
            get => __pbn__ClosedStake.GetValueOrDefault();
            set => __pbn__ClosedStake = value;
        }
        public bool ShouldSerializeClosedStake() => __pbn__ClosedStake != null;
        public void ResetClosedStake() => __pbn__ClosedStake = null;
        private long? __pbn__ClosedStake;

        /// <summary>
        /// PocketMarkup through IntroducingBrokerCommission are optional longs. Each reads 0 when
        /// unset, so a sum over them treats a missing part as zero.
        /// </summary>
        [ProtoMember(8, Name = @"pocketMarkup")]
        public long PocketMarkup
        {
            get => __pbn__PocketMarkup.GetValueOrDefault();
            set => __pbn__PocketMarkup = value;
        }
        public bool ShouldSerializePocketMarkup() => __pbn__PocketMarkup != null;
        public void ResetPocketMarkup() => __pbn__PocketMarkup = null;
        private long? __pbn__PocketMarkup;

        [ProtoMember(9, Name = @"pocketCommission")]
        public long PocketCommission
        {
            get => __pbn__PocketCommission.GetValueOrDefault();
            set => __pbn__PocketCommission = value;
        }
        public bool ShouldSerializePocketCommission() => __pbn__PocketCommission != null;
        public void ResetPocketCommission() => __pbn__PocketCommission = null;
        private long? __pbn__PocketCommission;

        [ProtoMember(10, Name = @"mirroringCommission")]
        public long MirroringCommission
        {
            get => __pbn__MirroringCommission.GetValueOrDefault();
            set => __pbn__MirroringCommission = value;
        }
        public bool ShouldSerializeMirroringCommission() => __pbn__MirroringCommission != null;
        public void ResetMirroringCommission() => __pbn__MirroringCommission = null;
        private long? __pbn__MirroringCommission;

        [ProtoMember(11, Name = @"introducingBrokerCommission")]
        public long IntroducingBrokerCommission
        {
            get => __pbn__IntroducingBrokerCommission.GetValueOrDefault();
            set => __pbn__IntroducingBrokerCommission = value;
        }
        public bool ShouldSerializeIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission != null;
        public void ResetIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission = null;
        private long? __pbn__IntroducingBrokerCommission;

        /// <summary>
        /// A double rate rather than a scaled long; unset gives 0.0.
        /// </summary>
        [ProtoMember(12, Name = @"depositToIbDepositRate")]
        public double DepositToIbDepositRate
        {
            get => __pbn__DepositToIbDepositRate.GetValueOrDefault();
            set => __pbn__DepositToIbDepositRate = value;
        }
        public bool ShouldSerializeDepositToIbDepositRate() => __pbn__DepositToIbDepositRate != null;
        public void ResetDepositToIbDepositRate() => __pbn__DepositToIbDepositRate = null;
        private double? __pbn__DepositToIbDepositRate;

        /// <summary>
        /// Equity, MinEquity and MaxEquity each keep their own presence flag. Nothing here checks
        /// that MinEquity is at most Equity or that Equity is at most MaxEquity.
        /// </summary>
        [ProtoMember(13, Name = @"equity")]
        public long Equity
        {
            get => __pbn__Equity.GetValueOrDefault();
            set => __pbn__Equity = value;
        }
        public bool ShouldSerializeEquity() => __pbn__Equity != null;
        public void ResetEquity() => __pbn__Equity = null;
        private long? __pbn__Equity;

        [ProtoMember(14, Name = @"minEquity")]
        public long MinEquity
        {
            get => __pbn__MinEquity.GetValueOrDefault();
            set => __pbn__MinEquity = value;
        }
        public bool ShouldSerializeMinEquity() => __pbn__MinEquity != null;
        public void ResetMinEquity() => __pbn__MinEquity = null;
        private long? __pbn__MinEquity;

        [ProtoMember(15, Name = @"maxEquity")]
        public long MaxEquity
        {
            get => __pbn__MaxEquity.GetValueOrDefault();
            set => __pbn__MaxEquity = value;
        }
        public bool ShouldSerializeMaxEquity() => __pbn__MaxEquity != null;
        public void ResetMaxEquity() => __pbn__MaxEquity = null;
        private long? __pbn__MaxEquity;

        /// <summary>
        /// Unset returns default(ProtoOrderTriggerMethod), the enum's value 0, not a value read
        /// from the wire. ShouldSerializeStopLossTriggerMethod shows whether a method was really
        /// sent.
        /// </summary>
        [ProtoMember(16, Name = @"stopLossTriggerMethod")]
        public ProtoOrderTriggerMethod StopLossTriggerMethod
        {
            get => __pbn__StopLossTriggerMethod.GetValueOrDefault();
            set => __pbn__StopLossTriggerMethod = value;
        }
        public bool ShouldSerializeStopLossTriggerMethod() => __pbn__StopLossTriggerMethod != null;
        public void ResetStopLossTriggerMethod() => __pbn__StopLossTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopLossTriggerMethod;

        /// <summary>
        /// A long time value, and the only field Log passes to TimestampProperty rather than
        /// Property. Unset reads as 0.
        /// </summary>
        [ProtoMember(17, Name = @"offsetDealTimestamp")]
        public long OffsetDealTimestamp
        {
            get => __pbn__OffsetDealTimestamp.GetValueOrDefault();
            set => __pbn__OffsetDealTimestamp = value;
        }
        public bool ShouldSerializeOffsetDealTimestamp() => __pbn__OffsetDealTimestamp != null;
        public void ResetOffsetDealTimestamp() => __pbn__OffsetDealTimestamp = null;
        private long? __pbn__OffsetDealTimestamp;

        /// <summary>
        /// Optional long like the commission fields above; it is 0 when unset and written only
        /// after an assignment.
        /// </summary>
        [ProtoMember(18, Name = @"pnlConversionFee")]
        public long PnlConversionFee
        {
            get => __pbn__PnlConversionFee.GetValueOrDefault();
            set => __pbn__PnlConversionFee = value;
        }
        public bool ShouldSerializePnlConversionFee() => __pbn__PnlConversionFee != null;
        public void ResetPnlConversionFee() => __pbn__PnlConversionFee = null;
        private long? __pbn__PnlConversionFee;

        /// <summary>
        /// Required, so it is written even at 0. A value of 0 makes the money values whole units,
        /// so Profit 1050 with MoneyDigits 0 is 1050.
        /// </summary>
        [ProtoMember(19, IsRequired = true, Name = @"moneyDigits")]
        public uint MoneyDigits { get; set; }

        /// <summary>
        /// StopLoss is a double. Its nullable backing value lets ShouldSerializeStopLoss tell a
        /// missing value from one sent as 0.0.
        /// </summary>
        [ProtoMember(20, Name = @"stopLoss")]
        public double StopLoss
        {
            get => __pbn__StopLoss.GetValueOrDefault();
            set => __pbn__StopLoss = value;
        }
        public bool ShouldSerializeStopLoss() => __pbn__StopLoss != null;
        public void ResetStopLoss() => __pbn__StopLoss = null;
        private double? __pbn__StopLoss;

        /// <summary>
        /// LanmeTor follows the same optional double pattern: unset reads as 0.0, and ResetLanmeTor
        /// returns it to unset.
        /// </summary>
        [ProtoMember(21, Name = @"lanmeTor")]
        public double LanmeTor
        {
            get => __pbn__LanmeTor.GetValueOrDefault();
            set => __pbn__LanmeTor = value;
        }
        public bool ShouldSerializeLanmeTor() => __pbn__LanmeTor != null;
        public void ResetLanmeTor() => __pbn__LanmeTor = null;
        private double? __pbn__LanmeTor;

        /// <summary>
        /// Optional and separate from Profit, with nothing here deriving one from the other. A
        /// reader gets 0 when the sender leaves it out, even if Profit is set.
        /// </summary>
        [ProtoMember(22, Name = @"netProfit")]
        public long NetProfit
        {
            get => __pbn__NetProfit.GetValueOrDefault();
            set => __pbn__NetProfit = value;
        }
        public bool ShouldSerializeNetProfit() => __pbn__NetProfit != null;
        public void ResetNetProfit() => __pbn__NetProfit = null;
        private long? __pbn__NetProfit;

        /// <summary>
        /// Properties go to the builder in tag order. Required ones go without a flag, and optional
        /// ones go with their ShouldSerialize result, so the builder receives whether each optional
        /// field was set. Calling Log changes no field.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(EntryPrice, nameof(EntryPrice))
                .Property(Profit, nameof(Profit))
                .Property(Swap, nameof(Swap))
                .Property(Commission, nameof(Commission))
                .Property(QuoteToDepositConversionRate, ShouldSerializeQuoteToDepositConversionRate(), nameof(QuoteToDepositConversionRate))
                .Property(ClosedVolume, ShouldSerializeClosedVolume(), nameof(ClosedVolume))
                .Property(ClosedStake, ShouldSerializeClosedStake(), nameof(ClosedStake))
                .Property(PocketMarkup, ShouldSerializePocketMarkup(), nameof(PocketMarkup))
                .Property(PocketCommission, ShouldSerializePocketCommission(), nameof(PocketCommission))
                .Property(MirroringCommission, ShouldSerializeMirroringCommission(), nameof(MirroringCommission))
                .Property(IntroducingBrokerCommission, ShouldSerializeIntroducingBrokerCommission(), nameof(IntroducingBrokerCommission))
                .Property(DepositToIbDepositRate, ShouldSerializeDepositToIbDepositRate(), nameof(DepositToIbDepositRate))
                .Property(Equity, ShouldSerializeEquity(), nameof(Equity))
                .Property(MinEquity, ShouldSerializeMinEquity(), nameof(MinEquity))
                .Property(MaxEquity, ShouldSerializeMaxEquity(), nameof(MaxEquity))
                .Property(StopLossTriggerMethod, ShouldSerializeStopLossTriggerMethod(), nameof(StopLossTriggerMethod))
                .TimestampProperty(OffsetDealTimestamp, ShouldSerializeOffsetDealTimestamp(), nameof(OffsetDealTimestamp))
                .Property(PnlConversionFee, ShouldSerializePnlConversionFee(), nameof(PnlConversionFee))
                .Property(MoneyDigits, nameof(MoneyDigits))
                .Property(StopLoss, ShouldSerializeStopLoss(), nameof(StopLoss))
                .Property(LanmeTor, ShouldSerializeLanmeTor(), nameof(LanmeTor))
                .Property(NetProfit, ShouldSerializeNetProfit(), nameof(NetProfit));
        }
    }
}
