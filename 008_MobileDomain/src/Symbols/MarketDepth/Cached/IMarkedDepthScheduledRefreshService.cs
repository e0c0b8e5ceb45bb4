/*
 * Service to which symbols are added or removed for scheduled market depth refresh. It reports its
 * readiness.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public interface IMarkedDepthScheduledRefreshService : IReadyStatusProvider
    {
        void AddSymbol(ISymbol symbolModel);

        void RemoveSymbol(ISymbol symbolModel);
    }
}
