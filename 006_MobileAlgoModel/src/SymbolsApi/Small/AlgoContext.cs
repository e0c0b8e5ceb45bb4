/*
 * Bundles the four small-API services into one object that can be passed to root indicator
 * creation. SmallIndicatorController builds it once all four exist. Every property is get-only and
 * is set only in the constructor.
 */
using Mobile.AlgoModel.Indicator;
using Mobile.AlgoModel.MarketApi;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class AlgoContext
	{
		public AlgoContext(
			ISmallMarketDataProvider marketDataProvider,
			ISmallIndicatorWrapperProvider indicatorWrapperProvider,
			ISymbolsObserver symbolsObserver,
			ISmallSymbolsProvider symbolsProvider)
		{
			IndicatorWrapperProvider = indicatorWrapperProvider;
			SymbolsProvider = symbolsProvider;
			MarketDataProvider = marketDataProvider;
			SymbolsObserver = symbolsObserver;
		}

		public ISmallMarketDataProvider MarketDataProvider { get; }
		public ISymbolsObserver SymbolsObserver { get; }
		public ISmallSymbolsProvider SymbolsProvider { get; }
		public ISmallIndicatorWrapperProvider IndicatorWrapperProvider { get; }
	}
}
