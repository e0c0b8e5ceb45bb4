/*
 * Holds one symbol's per-day trading statistics as read-only values for ISymbolDayStatistic
 * consumers, split into long and short sides. Every property is get-only and set once by the
 * constructor, so an instance never changes after creation. The class is internal, and in this
 * code CopyStatisticTranslator is what builds it.
 */
using System;
using Mobile.Infrastructure.Server.Statistic;

namespace Mobile.Infrastructure.Repositories.Copy;

internal class CopySymbolDayStatistic : ISymbolDayStatistic
{
	/// <summary>
	/// Takes twenty-two values: the symbol id, the date, then long/short pairs for each statistic.
	/// Callers pass them positionally, so a new field must be added here, in the property list and
	/// in the translator together.
	/// </summary>
	public CopySymbolDayStatistic(long symbolId, DateTime date, decimal positiveNetProfitLong, decimal negativeNetProfitLong, decimal positiveNetProfitShort, decimal negativeNetProfitShort, decimal commissionLong,
		decimal commissionShort, long winningTradesLong, long winningTradesShort, decimal largestWinningTradeLong, decimal largestWinningTradeShort, long losingTradesLong, long losingTradesShort, decimal largestLosingTradeLong,
		decimal largestLosingTradeShort, decimal totalPipsWonLong, decimal totalPipsWonShort, decimal averageTradeDurationLong,
		decimal averageTradeDurationShort, decimal usdVolumeTradedLong, decimal usdVolumeTradedShort)
	{
		SymbolId = symbolId;
		Date = date;
		PositiveNetProfitLong = positiveNetProfitLong;
		NegativeNetProfitLong = negativeNetProfitLong;
		PositiveNetProfitShort = positiveNetProfitShort;
		NegativeNetProfitShort = negativeNetProfitShort;
		CommissionLong = commissionLong;
		CommissionShort = commissionShort;
		WinningTradesLong = winningTradesLong;
		WinningTradesShort = winningTradesShort;
		LargestWinningTradeLong = largestWinningTradeLong;
		LargestWinningTradeShort = largestWinningTradeShort;
		LosingTradesLong = losingTradesLong;
		LosingTradesShort = losingTradesShort;
		LargestLosingTradeLong = largestLosingTradeLong;
		LargestLosingTradeShort = largestLosingTradeShort;
		TotalPipsWonLong = totalPipsWonLong;
		TotalPipsWonShort = totalPipsWonShort;
		// The duration parameters are stored in properties whose names carry InSeconds. No unit
		// conversion happens here, so these properties report whatever unit the caller passes in.
		AverageTradeDurationLongInSeconds = averageTradeDurationLong;
		AverageTradeDurationShortInSeconds = averageTradeDurationShort;
		UsdVolumeTradedLong = usdVolumeTradedLong;
		UsdVolumeTradedShort = usdVolumeTradedShort;
	}

	public long SymbolId { get; }
	public DateTime Date { get; }
	/// <summary>
	/// Profit is kept as separate positive and negative sums for each side, and this class exposes
	/// no combined net figure; a consumer that needs one must compute it.
	/// </summary>
	public decimal PositiveNetProfitLong { get; }
	public decimal NegativeNetProfitLong { get; }
	public decimal PositiveNetProfitShort { get; }
	public decimal NegativeNetProfitShort { get; }
	public decimal CommissionLong { get; }
	public decimal CommissionShort { get; }

	public long WinningTradesLong { get; }
	public long WinningTradesShort { get; }
	public decimal LargestWinningTradeLong { get; }
	public decimal LargestWinningTradeShort { get; }
	public long LosingTradesLong { get; }
	public long LosingTradesShort { get; }
	public decimal LargestLosingTradeLong { get; }
	public decimal LargestLosingTradeShort { get; }
	public decimal TotalPipsWonLong { get; }
	public decimal TotalPipsWonShort { get; }
	public decimal AverageTradeDurationLongInSeconds { get; }
	public decimal AverageTradeDurationShortInSeconds { get; }
	public decimal UsdVolumeTradedLong { get; }
	public decimal UsdVolumeTradedShort { get; }
}
