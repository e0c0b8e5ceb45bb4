using Mobile.Domain.ChartFrames;
using Mobile.Indicators.Internals;
using Mobile.Indicators.SymbolsAPI;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Base of every indicator. The host sets the symbol, time frame and providers, calls
    /// InitializeInternal once and then CalculateInternal for each bar index in order; an
    /// indicator writes Result[index] (and its other outputs) for that bar.
    /// </summary>
    public abstract class Indicator
    {
        private MarketSeries _marketSeries;

        public string SymbolName { get; set; }

        public ChartFramePeriod TimeFrame { get; set; }

        public IIndicatorsAccessor Indicators { get; set; }

        public ISymbolsProvider SymbolsProvider { get; set; }

        public IMarketDataProvider MarketDataProvider { get; set; }

        /// <summary>
        /// Prices of the indicator's own symbol and time frame.
        /// </summary>
        public MarketSeries MarketSeries => _marketSeries ??= MarketDataProvider.GetMarketData(SymbolName).GetSeries(TimeFrame);

        public SymbolInfo Symbol => SymbolsProvider.GetSymbol(SymbolName);

        public void InitializeInternal()
        {
            Initialize();
        }

        public void CalculateInternal(int index)
        {
            Calculate(index);
        }

        protected virtual void Initialize()
        {
        }

        public abstract void Calculate(int index);

        /// <summary>
        /// A series for intermediate values, on the indicator's symbol and time frame.
        /// </summary>
        protected DataSeries CreateDataSeries()
        {
            return MarketDataProvider.CreateIndicatorSeries(SymbolName, TimeFrame);
        }
    }
}
