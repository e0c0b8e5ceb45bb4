using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// Represents functionality to create value source which represents whether a Symbol's trading session is open or not at this moment
    /// </summary>
    public interface ISymbolTradingSessionValueSourceFactory
    {
        /// <summary>
        /// Null means openness could not be determined, which is distinct from closed.
        /// </summary>
        IValueSourcePerDependency<bool?> CreateValueSource(ISymbol symbol);
    }
}
