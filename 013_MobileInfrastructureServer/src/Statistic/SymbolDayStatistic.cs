/*
 * Immutable per-symbol, per-day trading statistics, with each figure kept separately for long and
 * short sides; instances are built in one constructor call and only read afterwards.
 */
using System;

namespace Mobile.Infrastructure.Server.Statistic
{
	public class SymbolDayStatistic : ISymbolDayStatistic
	{
		/// <summary>
		/// Each parameter is copied to the property of the matching name, in declaration order. The
		/// two average-duration arguments go into the properties suffixed InSeconds, so callers
		/// must pass seconds. Because there are many decimals of the same type in a row, swapping
		/// two arguments compiles silently, so check the order when adding or moving a field.
		/// </summary>
		public SymbolDayStatistic(long symbolId, DateTime date, decimal positiveNetProfitLong,
			decimal negativeNetProfitLong, decimal positiveNetProfitShort, decimal negativeNetProfitShort,
			decimal commissionLong, decimal commissionShort, long winningTradesLong, long winningTradesShort,
			decimal largestWinningTradeLong, decimal largestWinningTradeShort, long losingTradesLong,
			long losingTradesShort, decimal largestLosingTradeLong, decimal largestLosingTradeShort,
			decimal totalPipsWonLong, decimal totalPipsWonShort, decimal averageTradeDurationLong,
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
			AverageTradeDurationLongInSeconds = averageTradeDurationLong;
			AverageTradeDurationShortInSeconds = averageTradeDurationShort;
			UsdVolumeTradedLong = usdVolumeTradedLong;
			UsdVolumeTradedShort = usdVolumeTradedShort;
		}

		/// <summary>
		/// Every property is get-only and set once in the constructor, so a value cannot change
		/// after construction.
		/// </summary>
		public long SymbolId { get; }
		public DateTime Date { get; }
		/// <summary>
		/// Profit is held as separate positive and negative sums per side rather than one net
		/// figure, so a net value has to be derived by the reader.
		/// </summary>
		public decimal PositiveNetProfitLong { get; }
		public decimal NegativeNetProfitLong { get; }
		public decimal PositiveNetProfitShort { get; }
		public decimal NegativeNetProfitShort { get; }
		public decimal CommissionLong { get; }
		public decimal CommissionShort { get; }
		/// <summary>
		/// Trade counts are long, while money, pip, duration and volume values are decimal.
		/// </summary>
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
}
