/*
 * Trading interval bounds given as integer start and end seconds.
 */
namespace Mobile.Domain.Symbols.TradingSessions
{
    public interface ISymbolTradingInterval
    {
        int StartSecond { get; }
        int EndSecond { get; }
    }
}
