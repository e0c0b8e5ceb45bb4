/*
 * Returns the market depth model for a symbol and for the bid or ask side. The repository reports
 * its readiness.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IMarketDepthRepository : IReadyStatusProvider
    {
        IMarketDepthModel GetMarketDepthForSymbol(ISymbol symbol, MarketDepthQuoteType marketDepthQuoteType);
    }
}
