/*
 * Maps server trade-statistics records to domain day statistics, one to one and in the same order.
 * The mapping is lazy: Select runs Translate only when the result is enumerated, and the
 * repository does this with ToArray. Money fields go through the record's ToMoneyWithPrecision,
 * the two USD volume fields are converted from cents, and the Date is turned from milliseconds
 * into a DateTime. Trade counts, pips and average durations are passed on unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;

namespace Mobile.Infrastructure.Server.Statistic
{
    [Export(typeof(ISymbolDayStatisticTranslator))]
    public class SymbolDayStatisticTranslator : ISymbolDayStatisticTranslator
    {
        public IEnumerable<ISymbolDayStatistic> ToDomain(IEnumerable<ProtoCalculateTradeStatistics> protoCalculateTradeStatisticsList)
        {
            return protoCalculateTradeStatisticsList.Select(Translate);
        }

        private static ISymbolDayStatistic Translate(ProtoCalculateTradeStatistics proto)
        {
            // Arguments are positional, so their order must match the SymbolDayStatistic
            // constructor exactly. Swapping a long and a short field would compile but mislabel
            // the data.
            return new SymbolDayStatistic(proto.SymbolId,
                                          proto.Date.GetDateTimeFromMilliseconds(),
                                          proto.ToMoneyWithPrecision(proto.PositiveNetProfitLong),
                                          proto.ToMoneyWithPrecision(proto.NegativeNetProfitLong),
                                          proto.ToMoneyWithPrecision(proto.PositiveNetProfitShort),
                                          proto.ToMoneyWithPrecision(proto.NegativeNetProfitShort),
                                          proto.ToMoneyWithPrecision(proto.CommissionLong),
                                          proto.ToMoneyWithPrecision(proto.CommissionShort),
                                          proto.WinningTradesLong,
                                          proto.WinningTradesShort,
                                          proto.ToMoneyWithPrecision(proto.LargestWinningTradeLong),
                                          proto.ToMoneyWithPrecision(proto.LargestWinningTradeShort),
                                          proto.LosingTradesLong,
                                          proto.LosingTradesShort,
                                          proto.ToMoneyWithPrecision(proto.LargestLosingTradeLong),
                                          proto.ToMoneyWithPrecision(proto.LargestLosingTradeShort),
                                          proto.TotalPipsWonLong,
                                          proto.TotalPipsWonShort,
                                          proto.AverageTradeDurationLong,
                                          proto.AverageTradeDurationShort,
                                          proto.UsdVolumeTradedLong.ToMoneyFromCents(),
                                          proto.UsdVolumeTradedShort.ToMoneyFromCents());
        }
    }
}
