/*
 * Persisted trading interval given as start and end seconds; the map copies both integers
 * unchanged, with no range or ordering check.
 */
namespace Mobile.Domain.Watchlist
{
	using Core.Mapper.Configuration;

	public class SymbolTradingIntervalMemento
    {
		public int StartSecond { get; set; }

        public int EndSecond { get; set; }
	}

	internal class SymbolTradingIntervalMementoMap : ClassMap<SymbolTradingIntervalMemento>
	{
		public SymbolTradingIntervalMementoMap()
		{
			Map(t => t.StartSecond, (t, value) => t.StartSecond = value);
			Map(t => t.EndSecond, (t, value) => t.EndSecond = value);
		}
	}
}
