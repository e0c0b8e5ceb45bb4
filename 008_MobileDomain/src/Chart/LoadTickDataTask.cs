using System;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Chart
{
	/// <summary>
	/// What ticks to load: up to Count ticks of one quote side of the symbol, going back from
	/// EndTime, not earlier than FromTimestamp when given.
	/// </summary>
	public class LoadTickDataTask
	{
		public LoadTickDataTask(int count, DateTime? fromTimestamp, DateTime endTime, ISymbol symbol, QuoteType quoteType)
		{
			Count = count;
			FromTimestamp = fromTimestamp;
			EndTime = endTime;
			Symbol = symbol;
			QuoteType = quoteType;
		}

		public int Count { get; }

		public DateTime? FromTimestamp { get; }

		public DateTime EndTime { get; }

		public ISymbol Symbol { get; }

		public QuoteType QuoteType { get; }

		public override string ToString() => $"{Symbol?.Name} {QuoteType} x{Count} from {FromTimestamp:O} to {EndTime:O}";
	}
}
