/*
 * Carries one symbol's trading results for one day as a protobuf-net contract whose twenty-three
 * fields are all required, so every value is written on the wire even when it is zero. Money
 * fields are whole numbers read against MoneyDigits. Trade counts are int and the other totals are
 * long, and each figure comes as a Long and Short pair. Log walks every field in field-number
 * order into the log builder. Fields unknown to this contract are kept in the extension store, so
 * they survive being read and written again.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Trading results of one symbol on one day (Date in milliseconds), split into long and short
    /// trades. Money is scaled by MoneyDigits; USD volumes are in cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AverageTradeDurationLong:{AverageTradeDurationLong};AverageTradeDurationShort:{AverageTradeDurationShort};CommissionLong:{CommissionLong};CommissionShort:{CommissionShort};Date:{Date};LargestLosingTradeLong:{LargestLosingTradeLong};LargestLosingTradeShort:{LargestLosingTradeShort};LargestWinningTradeLong:{LargestWinningTradeLong};LargestWinningTradeShort:{LargestWinningTradeShort};LosingTradesLong:{LosingTradesLong};LosingTradesShort:{LosingTradesShort};MoneyDigits:{MoneyDigits};NegativeNetProfitLong:{NegativeNetProfitLong};NegativeNetProfitShort:{NegativeNetProfitShort};PositiveNetProfitLong:{PositiveNetProfitLong};PositiveNetProfitShort:{PositiveNetProfitShort};SymbolId:{SymbolId};TotalPipsWonLong:{TotalPipsWonLong};TotalPipsWonShort:{TotalPipsWonShort};UsdVolumeTradedLong:{UsdVolumeTradedLong};UsdVolumeTradedShort:{UsdVolumeTradedShort};WinningTradesLong:{WinningTradesLong};WinningTradesShort:{WinningTradesShort}")]
    public class ProtoJMTraderStatistics : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Holds fields read from the wire that this contract does not declare; it stays null until
        /// protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private IExtension __pbn__extensionData;
        /// <summary>
        /// Extensible.GetExtensionObject creates the store lazily through the ref, so a message
        /// without unknown fields never allocates one.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required fields here have no presence flag: a SymbolId of 0 is written and read back as
        /// 0, so 0 cannot stand for absent.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// Milliseconds, not seconds, so divide by 1000 before passing it to a seconds-based time
        /// API.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"date")]
        public long Date { get; set; }

        /// <summary>
        /// Sets the decimal places for every money field in this message: with MoneyDigits 2, a
        /// PositiveNetProfitLong of 12345 reads as 123.45. Changing MoneyDigits without rescaling
        /// the money fields changes what they mean.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"moneyDigits")]
        public uint MoneyDigits { get; set; }

        /// <summary>
        /// Gains and losses for long trades travel as two separate fields, Positive and Negative,
        /// rather than as one net sum; the short side repeats the pattern.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"positiveNetProfitLong")]
        public long PositiveNetProfitLong { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"negativeNetProfitLong")]
        public long NegativeNetProfitLong { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"positiveNetProfitShort")]
        public long PositiveNetProfitShort { get; set; }

        [ProtoMember(7, IsRequired = true, Name = @"negativeNetProfitShort")]
        public long NegativeNetProfitShort { get; set; }

        /// <summary>
        /// Commission is money and so shares the MoneyDigits scale with the profit fields.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"commissionLong")]
        public long CommissionLong { get; set; }

        [ProtoMember(9, IsRequired = true, Name = @"commissionShort")]
        public long CommissionShort { get; set; }

        /// <summary>
        /// Counts are int, unlike the long money fields, and carry no MoneyDigits scaling.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"winningTradesLong")]
        public int WinningTradesLong { get; set; }

        [ProtoMember(11, IsRequired = true, Name = @"winningTradesShort")]
        public int WinningTradesShort { get; set; }

        [ProtoMember(12, IsRequired = true, Name = @"largestWinningTradeLong")]
        public long LargestWinningTradeLong { get; set; }

        [ProtoMember(13, IsRequired = true, Name = @"largestWinningTradeShort")]
        public long LargestWinningTradeShort { get; set; }

        [ProtoMember(14, IsRequired = true, Name = @"losingTradesLong")]
        public int LosingTradesLong { get; set; }

        [ProtoMember(15, IsRequired = true, Name = @"losingTradesShort")]
        public int LosingTradesShort { get; set; }

        [ProtoMember(16, IsRequired = true, Name = @"largestLosingTradeLong")]
        public long LargestLosingTradeLong { get; set; }

        [ProtoMember(17, IsRequired = true, Name = @"largestLosingTradeShort")]
        public long LargestLosingTradeShort { get; set; }

        [ProtoMember(18, IsRequired = true, Name = @"totalPipsWonLong")]
        public long TotalPipsWonLong { get; set; }

        [ProtoMember(19, IsRequired = true, Name = @"totalPipsWonShort")]
        public long TotalPipsWonShort { get; set; }

        [ProtoMember(20, IsRequired = true, Name = @"averageTradeDurationLong")]
        public long AverageTradeDurationLong { get; set; }

        [ProtoMember(21, IsRequired = true, Name = @"averageTradeDurationShort")]
        public long AverageTradeDurationShort { get; set; }

        /// <summary>
        /// In cents regardless of MoneyDigits: 150000 means 1,500.00 USD.
        /// </summary>
        [ProtoMember(22, IsRequired = true, Name = @"usdVolumeTradedLong")]
        public long UsdVolumeTradedLong { get; set; }

        [ProtoMember(23, IsRequired = true, Name = @"usdVolumeTradedShort")]
        public long UsdVolumeTradedShort { get; set; }

        /// <summary>
        /// Every field is passed without a presence flag, because required fields have none; the
        /// order follows field numbers 1 to 23.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Date, nameof(Date))
                .Property(MoneyDigits, nameof(MoneyDigits))
                .Property(PositiveNetProfitLong, nameof(PositiveNetProfitLong))
                .Property(NegativeNetProfitLong, nameof(NegativeNetProfitLong))
                .Property(PositiveNetProfitShort, nameof(PositiveNetProfitShort))
                .Property(NegativeNetProfitShort, nameof(NegativeNetProfitShort))
                .Property(CommissionLong, nameof(CommissionLong))
                .Property(CommissionShort, nameof(CommissionShort))
                .Property(WinningTradesLong, nameof(WinningTradesLong))
                .Property(WinningTradesShort, nameof(WinningTradesShort))
                .Property(LargestWinningTradeLong, nameof(LargestWinningTradeLong))
                .Property(LargestWinningTradeShort, nameof(LargestWinningTradeShort))
                .Property(LosingTradesLong, nameof(LosingTradesLong))
                .Property(LosingTradesShort, nameof(LosingTradesShort))
                .Property(LargestLosingTradeLong, nameof(LargestLosingTradeLong))
                .Property(LargestLosingTradeShort, nameof(LargestLosingTradeShort))
                .Property(TotalPipsWonLong, nameof(TotalPipsWonLong))
                .Property(TotalPipsWonShort, nameof(TotalPipsWonShort))
                .Property(AverageTradeDurationLong, nameof(AverageTradeDurationLong))
                .Property(AverageTradeDurationShort, nameof(AverageTradeDurationShort))
                .Property(UsdVolumeTradedLong, nameof(UsdVolumeTradedLong))
                .Property(UsdVolumeTradedShort, nameof(UsdVolumeTradedShort));
        }
    }
}
