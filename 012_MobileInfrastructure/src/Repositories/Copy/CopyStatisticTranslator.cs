/*
 * Turns one trader-statistics protobuf message into an immutable CopySymbolDayStatistic for a
 * single symbol and day. The message's Unix-millisecond Date becomes a DateTime. Each money-like
 * field is converted through the message's own ToMoneyWithPrecision extension, but the two USD
 * volume fields go through ToMoneyFromCents instead. Trade counts, pips and durations are copied
 * unchanged.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Mobile.Infrastructure.Server.Statistic;

namespace Mobile.Infrastructure.Repositories.Copy;

[Export(typeof(ICopyStatisticTranslator))]
public class CopyStatisticTranslator : ICopyStatisticTranslator
{
	/// <summary>
	/// Builds a new object on every call and keeps no state between calls.
	/// </summary>
	public ISymbolDayStatistic Translate(ProtoJMTraderStatistics protoJMTraderStatistics)
	{
		// Arguments are positional and most are decimal or long, so their order must match the
		// constructor exactly. Swapping two neighbours, such as the long and short commission,
		// still compiles but silently mislabels the data.
		return new CopySymbolDayStatistic(
			protoJMTraderStatistics.SymbolId,
			UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoJMTraderStatistics.Date),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.PositiveNetProfitLong),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.NegativeNetProfitLong),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.PositiveNetProfitShort),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.NegativeNetProfitShort),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.CommissionLong),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.CommissionShort),
			protoJMTraderStatistics.WinningTradesLong,
			protoJMTraderStatistics.WinningTradesShort,
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.LargestWinningTradeLong),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.LargestWinningTradeShort),
			protoJMTraderStatistics.LosingTradesLong,
			protoJMTraderStatistics.LosingTradesShort,
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.LargestLosingTradeLong),
			protoJMTraderStatistics.ToMoneyWithPrecision(protoJMTraderStatistics.LargestLosingTradeShort),
			protoJMTraderStatistics.TotalPipsWonLong,
			protoJMTraderStatistics.TotalPipsWonShort,
			protoJMTraderStatistics.AverageTradeDurationLong,
			protoJMTraderStatistics.AverageTradeDurationShort,
			protoJMTraderStatistics.UsdVolumeTradedLong.ToMoneyFromCents(),
			protoJMTraderStatistics.UsdVolumeTradedShort.ToMoneyFromCents()
		);
	}
}
