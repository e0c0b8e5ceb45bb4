/*
 * A protobuf-net message of per-symbol trade statistics. SymbolId, Date and MoneyDigits are
 * required and always written, while the twenty other figures come in long and short pairs. Each
 * of those twenty is kept in a nullable backing field, so unset differs from zero. protobuf-net
 * calls each ShouldSerialize method and writes the field only when it returns true, and Log passes
 * the same flag to the builder. Through IStampable, GetCreationStamp turns Date into a DateTime.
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
    /// Trading results of one symbol on one day (Date in milliseconds), split into long and short
    /// trades. Money is scaled by MoneyDigits; USD volumes are in cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AverageTradeDurationLong:{AverageTradeDurationLong};AverageTradeDurationShort:{AverageTradeDurationShort};CommissionLong:{CommissionLong};CommissionShort:{CommissionShort};Date:{Date};LargestLosingTradeLong:{LargestLosingTradeLong};LargestLosingTradeShort:{LargestLosingTradeShort};LargestWinningTradeLong:{LargestWinningTradeLong};LargestWinningTradeShort:{LargestWinningTradeShort};LosingTradesLong:{LosingTradesLong};LosingTradesShort:{LosingTradesShort};MoneyDigits:{MoneyDigits};NegativeNetProfitLong:{NegativeNetProfitLong};NegativeNetProfitShort:{NegativeNetProfitShort};PositiveNetProfitLong:{PositiveNetProfitLong};PositiveNetProfitShort:{PositiveNetProfitShort};SymbolId:{SymbolId};TotalPipsWonLong:{TotalPipsWonLong};TotalPipsWonShort:{TotalPipsWonShort};UsdVolumeTradedLong:{UsdVolumeTradedLong};UsdVolumeTradedShort:{UsdVolumeTradedShort};WinningTradesLong:{WinningTradesLong};WinningTradesShort:{WinningTradesShort}")]
    public class ProtoCalculateTradeStatistics : IExtensible, ILoggableProtoObject, IProtoMoneyDigits, IStampable
    {
        /// <summary>
        /// Keeps wire fields whose numbers this class does not know, so decoding and re-encoding
        /// does not drop them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The three required fields are plain properties with no unset state; an untouched
        /// instance still writes SymbolId 0, Date 0 and MoneyDigits 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// Read as milliseconds by GetCreationStamp, but logged through Property rather than
        /// TimestampProperty.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"date")]
        public long Date { get; set; }

        /// <summary>
        /// Required here as a plain uint, unlike the optional MoneyDigits of
        /// ProtoBonusDepositWithdraw, so it is always sent.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"moneyDigits")]
        public uint MoneyDigits { get; set; }

        /// <summary>
        /// Fields 4 to 23 all follow this shape: a getter that reads 0 when unset, a setter that
        /// marks the field set, ShouldSerialize and Reset methods, and a nullable backing field.
        /// </summary>
        [ProtoMember(4, Name = @"positiveNetProfitLong")]
        public long PositiveNetProfitLong
        {
            // Unset reads 0, the same as an explicit zero; only
            // ShouldSerializePositiveNetProfitLong tells them apart.
            get => __pbn__PositiveNetProfitLong.GetValueOrDefault();
            set => __pbn__PositiveNetProfitLong = value;
        }
        /// <summary>
        /// True once the setter has run with any value, so PositiveNetProfitLong = 0 puts field 4
        /// on the wire with 0.
        /// </summary>
        public bool ShouldSerializePositiveNetProfitLong() => __pbn__PositiveNetProfitLong != null;
        /// <summary>
        /// Returns the field to unset: field 4 is left out when serialized and Log receives false
        /// for it.
        /// </summary>
        public void ResetPositiveNetProfitLong() => __pbn__PositiveNetProfitLong = null;
        /// <summary>
        /// Null means the field was neither assigned nor decoded.
        /// </summary>
        private long? __pbn__PositiveNetProfitLong;

        /// <summary>
        /// Stored exactly as given; nothing here checks the sign of this or any other statistic.
        /// </summary>
        [ProtoMember(5, Name = @"negativeNetProfitLong")]
        public long NegativeNetProfitLong
        {
            get => __pbn__NegativeNetProfitLong.GetValueOrDefault();
            set => __pbn__NegativeNetProfitLong = value;
        }
        public bool ShouldSerializeNegativeNetProfitLong() => __pbn__NegativeNetProfitLong != null;
        public void ResetNegativeNetProfitLong() => __pbn__NegativeNetProfitLong = null;
        private long? __pbn__NegativeNetProfitLong;

        /// <summary>
        /// Fields 6 and 7 are the short-side counterparts of fields 4 and 5.
        /// </summary>
        [ProtoMember(6, Name = @"positiveNetProfitShort")]
        public long PositiveNetProfitShort
        {
            get => __pbn__PositiveNetProfitShort.GetValueOrDefault();
            set => __pbn__PositiveNetProfitShort = value;
        }
        public bool ShouldSerializePositiveNetProfitShort() => __pbn__PositiveNetProfitShort != null;
        public void ResetPositiveNetProfitShort() => __pbn__PositiveNetProfitShort = null;
        private long? __pbn__PositiveNetProfitShort;

        /// <summary>
        /// Setting this leaves the long-side fields untouched; each of the twenty figures has its
        /// own backing field and set flag.
        /// </summary>
        [ProtoMember(7, Name = @"negativeNetProfitShort")]
        public long NegativeNetProfitShort
        {
            get => __pbn__NegativeNetProfitShort.GetValueOrDefault();
            set => __pbn__NegativeNetProfitShort = value;
        }
        public bool ShouldSerializeNegativeNetProfitShort() => __pbn__NegativeNetProfitShort != null;
        public void ResetNegativeNetProfitShort() => __pbn__NegativeNetProfitShort = null;
        private long? __pbn__NegativeNetProfitShort;

        /// <summary>
        /// Fields 8 and 9 hold commission per side as long.
        /// </summary>
        [ProtoMember(8, Name = @"commissionLong")]
        public long CommissionLong
        {
            get => __pbn__CommissionLong.GetValueOrDefault();
            set => __pbn__CommissionLong = value;
        }
        public bool ShouldSerializeCommissionLong() => __pbn__CommissionLong != null;
        public void ResetCommissionLong() => __pbn__CommissionLong = null;
        private long? __pbn__CommissionLong;

        /// <summary>
        /// ResetCommissionShort clears only this field, so one side's commission can be dropped
        /// while the other is kept.
        /// </summary>
        [ProtoMember(9, Name = @"commissionShort")]
        public long CommissionShort
        {
            get => __pbn__CommissionShort.GetValueOrDefault();
            set => __pbn__CommissionShort = value;
        }
        public bool ShouldSerializeCommissionShort() => __pbn__CommissionShort != null;
        public void ResetCommissionShort() => __pbn__CommissionShort = null;
        private long? __pbn__CommissionShort;

        /// <summary>
        /// Trade counts, fields 10, 11, 14 and 15, are int while the other figures are long, so a
        /// count above int.MaxValue cannot be stored.
        /// </summary>
        [ProtoMember(10, Name = @"winningTradesLong")]
        public int WinningTradesLong
        {
            get => __pbn__WinningTradesLong.GetValueOrDefault();
            set => __pbn__WinningTradesLong = value;
        }
        public bool ShouldSerializeWinningTradesLong() => __pbn__WinningTradesLong != null;
        public void ResetWinningTradesLong() => __pbn__WinningTradesLong = null;
        private int? __pbn__WinningTradesLong;

        [ProtoMember(11, Name = @"winningTradesShort")]
        public int WinningTradesShort
        {
            get => __pbn__WinningTradesShort.GetValueOrDefault();
            set => __pbn__WinningTradesShort = value;
        }
        public bool ShouldSerializeWinningTradesShort() => __pbn__WinningTradesShort != null;
        public void ResetWinningTradesShort() => __pbn__WinningTradesShort = null;
        private int? __pbn__WinningTradesShort;

        /// <summary>
        /// Fields 12 and 13 keep the largest winning trade per side; nothing here compares them
        /// against the profit totals.
        /// </summary>
        [ProtoMember(12, Name = @"largestWinningTradeLong")]
        public long LargestWinningTradeLong
        {
            get => __pbn__LargestWinningTradeLong.GetValueOrDefault();
            set => __pbn__LargestWinningTradeLong = value;
        }
        public bool ShouldSerializeLargestWinningTradeLong() => __pbn__LargestWinningTradeLong != null;
        public void ResetLargestWinningTradeLong() => __pbn__LargestWinningTradeLong = null;
        private long? __pbn__LargestWinningTradeLong;

        /// <summary>
        /// Reads 0 when unset, so a missing value and a value of 0 look alike unless
        /// ShouldSerializeLargestWinningTradeShort is checked.
        /// </summary>
        [ProtoMember(13, Name = @"largestWinningTradeShort")]
        public long LargestWinningTradeShort
        {
            get => __pbn__LargestWinningTradeShort.GetValueOrDefault();
            set => __pbn__LargestWinningTradeShort = value;
        }
        public bool ShouldSerializeLargestWinningTradeShort() => __pbn__LargestWinningTradeShort != null;
        public void ResetLargestWinningTradeShort() => __pbn__LargestWinningTradeShort = null;
        private long? __pbn__LargestWinningTradeShort;

        /// <summary>
        /// Losing-trade counts per side, fields 14 and 15, are kept apart from the winning counts
        /// at 10 and 11.
        /// </summary>
        [ProtoMember(14, Name = @"losingTradesLong")]
        public int LosingTradesLong
        {
            get => __pbn__LosingTradesLong.GetValueOrDefault();
            set => __pbn__LosingTradesLong = value;
        }
        public bool ShouldSerializeLosingTradesLong() => __pbn__LosingTradesLong != null;
        public void ResetLosingTradesLong() => __pbn__LosingTradesLong = null;
        private int? __pbn__LosingTradesLong;

        [ProtoMember(15, Name = @"losingTradesShort")]
        public int LosingTradesShort
        {
            get => __pbn__LosingTradesShort.GetValueOrDefault();
            set => __pbn__LosingTradesShort = value;
        }
        public bool ShouldSerializeLosingTradesShort() => __pbn__LosingTradesShort != null;
        public void ResetLosingTradesShort() => __pbn__LosingTradesShort = null;
        private int? __pbn__LosingTradesShort;

        /// <summary>
        /// Fields 16 and 17 mirror 12 and 13 for losing trades.
        /// </summary>
        [ProtoMember(16, Name = @"largestLosingTradeLong")]
        public long LargestLosingTradeLong
        {
            get => __pbn__LargestLosingTradeLong.GetValueOrDefault();
            set => __pbn__LargestLosingTradeLong = value;
        }
        public bool ShouldSerializeLargestLosingTradeLong() => __pbn__LargestLosingTradeLong != null;
        public void ResetLargestLosingTradeLong() => __pbn__LargestLosingTradeLong = null;
        private long? __pbn__LargestLosingTradeLong;

        /// <summary>
        /// Assigning a value and then calling ResetLargestLosingTradeShort leaves the field unset
        /// again, reading 0 and not sent.
        /// </summary>
        [ProtoMember(17, Name = @"largestLosingTradeShort")]
        public long LargestLosingTradeShort
        {
            get => __pbn__LargestLosingTradeShort.GetValueOrDefault();
            set => __pbn__LargestLosingTradeShort = value;
        }
        public bool ShouldSerializeLargestLosingTradeShort() => __pbn__LargestLosingTradeShort != null;
        public void ResetLargestLosingTradeShort() => __pbn__LargestLosingTradeShort = null;
        private long? __pbn__LargestLosingTradeShort;

        /// <summary>
        /// Fields 18 and 19 hold pip totals per side as long.
        /// </summary>
        [ProtoMember(18, Name = @"totalPipsWonLong")]
        public long TotalPipsWonLong
        {
            get => __pbn__TotalPipsWonLong.GetValueOrDefault();
            set => __pbn__TotalPipsWonLong = value;
        }
        public bool ShouldSerializeTotalPipsWonLong() => __pbn__TotalPipsWonLong != null;
        public void ResetTotalPipsWonLong() => __pbn__TotalPipsWonLong = null;
        private long? __pbn__TotalPipsWonLong;

        [ProtoMember(19, Name = @"totalPipsWonShort")]
        public long TotalPipsWonShort
        {
            get => __pbn__TotalPipsWonShort.GetValueOrDefault();
            set => __pbn__TotalPipsWonShort = value;
        }
        public bool ShouldSerializeTotalPipsWonShort() => __pbn__TotalPipsWonShort != null;
        public void ResetTotalPipsWonShort() => __pbn__TotalPipsWonShort = null;
        private long? __pbn__TotalPipsWonShort;

        /// <summary>
        /// Fields 20 and 21 hold an average duration per side as long; the class only stores them
        /// and computes no average.
        /// </summary>
        [ProtoMember(20, Name = @"averageTradeDurationLong")]
        public long AverageTradeDurationLong
        {
            get => __pbn__AverageTradeDurationLong.GetValueOrDefault();
            set => __pbn__AverageTradeDurationLong = value;
        }
        public bool ShouldSerializeAverageTradeDurationLong() => __pbn__AverageTradeDurationLong != null;
        public void ResetAverageTradeDurationLong() => __pbn__AverageTradeDurationLong = null;
        private long? __pbn__AverageTradeDurationLong;

        /// <summary>
        /// Set and cleared independently of the long-side average at field 20.
        /// </summary>
        [ProtoMember(21, Name = @"averageTradeDurationShort")]
        public long AverageTradeDurationShort
        {
            get => __pbn__AverageTradeDurationShort.GetValueOrDefault();
            set => __pbn__AverageTradeDurationShort = value;
        }
        public bool ShouldSerializeAverageTradeDurationShort() => __pbn__AverageTradeDurationShort != null;
        public void ResetAverageTradeDurationShort() => __pbn__AverageTradeDurationShort = null;
        private long? __pbn__AverageTradeDurationShort;

        /// <summary>
        /// Fields 22 and 23 carry the highest numbers in use, so a new field here takes 24 or
        /// above.
        /// </summary>
        [ProtoMember(22, Name = @"usdVolumeTradedLong")]
        public long UsdVolumeTradedLong
        {
            get => __pbn__UsdVolumeTradedLong.GetValueOrDefault();
            set => __pbn__UsdVolumeTradedLong = value;
        }
        public bool ShouldSerializeUsdVolumeTradedLong() => __pbn__UsdVolumeTradedLong != null;
        public void ResetUsdVolumeTradedLong() => __pbn__UsdVolumeTradedLong = null;
        private long? __pbn__UsdVolumeTradedLong;

        /// <summary>
        /// The last field protobuf-net writes and the last one passed to Log.
        /// </summary>
        [ProtoMember(23, Name = @"usdVolumeTradedShort")]
        public long UsdVolumeTradedShort
        {
            get => __pbn__UsdVolumeTradedShort.GetValueOrDefault();
            set => __pbn__UsdVolumeTradedShort = value;
        }
        public bool ShouldSerializeUsdVolumeTradedShort() => __pbn__UsdVolumeTradedShort != null;
        public void ResetUsdVolumeTradedShort() => __pbn__UsdVolumeTradedShort = null;
        private long? __pbn__UsdVolumeTradedShort;

        /// <summary>
        /// Depends on Date alone, passing it to UnixTimeFormatHelper.GetDateTimeFromMilliseconds.
        /// </summary>
        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(Date);

        /// <summary>
        /// Lists the fields in field-number order: the required three without a set flag, the
        /// twenty optional ones with their ShouldSerialize result.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            // For example, if only WinningTradesLong = 3 was assigned, it goes with true, and
            // every other optional call gets 0 with false.
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Date, nameof(Date))
                .Property(MoneyDigits, nameof(MoneyDigits))
                .Property(PositiveNetProfitLong, ShouldSerializePositiveNetProfitLong(), nameof(PositiveNetProfitLong))
                .Property(NegativeNetProfitLong, ShouldSerializeNegativeNetProfitLong(), nameof(NegativeNetProfitLong))
                .Property(PositiveNetProfitShort, ShouldSerializePositiveNetProfitShort(), nameof(PositiveNetProfitShort))
                .Property(NegativeNetProfitShort, ShouldSerializeNegativeNetProfitShort(), nameof(NegativeNetProfitShort))
                .Property(CommissionLong, ShouldSerializeCommissionLong(), nameof(CommissionLong))
                .Property(CommissionShort, ShouldSerializeCommissionShort(), nameof(CommissionShort))
                .Property(WinningTradesLong, ShouldSerializeWinningTradesLong(), nameof(WinningTradesLong))
                .Property(WinningTradesShort, ShouldSerializeWinningTradesShort(), nameof(WinningTradesShort))
                .Property(LargestWinningTradeLong, ShouldSerializeLargestWinningTradeLong(), nameof(LargestWinningTradeLong))
                .Property(LargestWinningTradeShort, ShouldSerializeLargestWinningTradeShort(), nameof(LargestWinningTradeShort))
                .Property(LosingTradesLong, ShouldSerializeLosingTradesLong(), nameof(LosingTradesLong))
                .Property(LosingTradesShort, ShouldSerializeLosingTradesShort(), nameof(LosingTradesShort))
                .Property(LargestLosingTradeLong, ShouldSerializeLargestLosingTradeLong(), nameof(LargestLosingTradeLong))
                .Property(LargestLosingTradeShort, ShouldSerializeLargestLosingTradeShort(), nameof(LargestLosingTradeShort))
                .Property(TotalPipsWonLong, ShouldSerializeTotalPipsWonLong(), nameof(TotalPipsWonLong))
                .Property(TotalPipsWonShort, ShouldSerializeTotalPipsWonShort(), nameof(TotalPipsWonShort))
                .Property(AverageTradeDurationLong, ShouldSerializeAverageTradeDurationLong(), nameof(AverageTradeDurationLong))
                .Property(AverageTradeDurationShort, ShouldSerializeAverageTradeDurationShort(), nameof(AverageTradeDurationShort))
                .Property(UsdVolumeTradedLong, ShouldSerializeUsdVolumeTradedLong(), nameof(UsdVolumeTradedLong))
                .Property(UsdVolumeTradedShort, ShouldSerializeUsdVolumeTradedShort(), nameof(UsdVolumeTradedShort));
        }
    }
}
