// Stand-in for the trading server's trade statistics (198 → 199): one record per symbol and UTC day of the account's closing
// deals in the asked days, from their close details: the net profit won and lost, commission, winning and losing trades and the
// largest of each, by the side of the closed position (a closing sell closes a long one).
using Core.Protobuf.Server.Common;

namespace Servers;

public static class TradeStatistics
{
	private const long Day = 86_400_000;

	public static ProtoCalculateTradeStatisticsRes Calculate(TraderAccount account, long fromDate, long toDate)
	{
		var response = new ProtoCalculateTradeStatisticsRes();
		var closings = account.Deals.Where(d => d.ClosePositionDetail != null && d.ExecutionTimestamp >= fromDate && d.ExecutionTimestamp < toDate + Day);
		foreach (var day in closings.GroupBy(d => (d.SymbolId, Date: d.ExecutionTimestamp / Day * Day)).OrderBy(g => g.Key.Date))
		{
			var longs = day.Where(d => d.TradeSide == ProtoTradeSide.SELL).Select(d => d.ClosePositionDetail.NetProfit).ToList();
			var shorts = day.Where(d => d.TradeSide == ProtoTradeSide.BUY).Select(d => d.ClosePositionDetail.NetProfit).ToList();
			response.Statistic.Add(new ProtoCalculateTradeStatistics
			{
				SymbolId = day.Key.SymbolId, Date = day.Key.Date, MoneyDigits = TraderAccount.MoneyDigits,
				PositiveNetProfitLong = longs.Where(p => p > 0).Sum(), NegativeNetProfitLong = longs.Where(p => p < 0).Sum(),
				PositiveNetProfitShort = shorts.Where(p => p > 0).Sum(), NegativeNetProfitShort = shorts.Where(p => p < 0).Sum(),
				CommissionLong = day.Where(d => d.TradeSide == ProtoTradeSide.SELL).Sum(d => d.ClosePositionDetail.Commission),
				CommissionShort = day.Where(d => d.TradeSide == ProtoTradeSide.BUY).Sum(d => d.ClosePositionDetail.Commission),
				WinningTradesLong = longs.Count(p => p > 0), WinningTradesShort = shorts.Count(p => p > 0),
				LosingTradesLong = longs.Count(p => p < 0), LosingTradesShort = shorts.Count(p => p < 0),
				LargestWinningTradeLong = longs.Where(p => p > 0).DefaultIfEmpty().Max(), LargestWinningTradeShort = shorts.Where(p => p > 0).DefaultIfEmpty().Max(),
				LargestLosingTradeLong = longs.Where(p => p < 0).DefaultIfEmpty().Min(), LargestLosingTradeShort = shorts.Where(p => p < 0).DefaultIfEmpty().Min(),
			});
		}

		return response;
	}
}
