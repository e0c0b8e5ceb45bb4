/*
 * Tells the mapper how to read and write each WatchlistSymbolMemento property under a string key,
 * with one getter lambda and one setter lambda per property. Enum properties use the int-enum
 * mappings. The two direction fields use the nullable variant, so a missing direction can be
 * stored. The rest use the plain mapping.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Watchlist;

internal class WatchlistSymbolMementoMap : ClassMap<WatchlistSymbolMemento>
{
	public WatchlistSymbolMementoMap()
	{
		// The stored key "SymbolStatus" differs from the property name SymbolState, and the
		// mapping uses the key string, not the property name.
		MapIntEnum("SymbolStatus", t => t.SymbolState, (t, value) => t.SymbolState = value);
		Map("DailyChangeInPips", t => t.DailyChangeInPips, (t, value) => t.DailyChangeInPips = value);
		Map("DailyChangeInPercentage", t => t.DailyChangeInPercentage, (t, value) => t.DailyChangeInPercentage = value);
		Map("High", t => t.High, (t, value) => t.High = value);
		Map("Bid", t => t.Bid, (t, value) => t.Bid = value);
		MapNullableIntEnum("BidDirection", t => t.BidDirection, (t, value) => t.BidDirection = value);
		Map("Low", t => t.Low, (t, value) => t.Low = value);
		Map("Ask", t => t.Ask, (t, value) => t.Ask = value);
		MapNullableIntEnum("AskDirection", t => t.AskDirection, (t, value) => t.AskDirection = value);
		Map("Open", t => t.Open, (t, value) => t.Open = value);
		Map("SymbolName", t => t.SymbolName, (t, value) => t.SymbolName = value);
		Map("Digits", t => t.Digits, (t, value) => t.Digits = value);
		Map("PipPosition", t => t.PipPosition, (t, value) => t.PipPosition = value);
		Map("SortOrder", t => t.SortOrder, (t, value) => t.SortOrder = value);
		Map("SymbolId", t => t.SymbolId, (t, value) => t.SymbolId = value);
	}
}
