/*
 * Concrete symbol context factory that reuses the base class's symbol selection and wraps the
 * chosen symbol in a plain SymbolContext.
 */
using Core.Container;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Watchlist;
using StrongInject;

namespace Mobile.Domain.Context;

/// <summary>
/// Registered with StrongInject as a single instance behind its interface, so every consumer
/// resolving that interface shares one factory.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(ISymbolContextFactoryWithoutLifetimeScope))]
public class SymbolContextFactoryWithoutLifetimeScope :
    SymbolContextFactoryBase,
    ISymbolContextFactoryWithoutLifetimeScope
{
    #region ctor

    public SymbolContextFactoryWithoutLifetimeScope(
        ICurrentWatchlistSymbolRepository currentWatchlistSymbolRepository,
        ICurrentWatchlistRepository currentWatchlistRepository,
        ISymbolRepository symbolRepository,
        ICloudWatchlistRepository cloudWatchlistRepository,
        ILazyPopularLightSymbolRepository lazyPopularLightSymbolRepository,
        IAllSymbolRepository allSymbolRepository) : base(
        currentWatchlistSymbolRepository,
        currentWatchlistRepository,
        symbolRepository,
        cloudWatchlistRepository,
        lazyPopularLightSymbolRepository,
        allSymbolRepository)
    {
    }

    #endregion

    /// <summary>
    /// Each call returns a new SymbolContext; no instance is cached or reused.
    /// </summary>
    public override ISymbolContext CreateForSymbol(ISymbol symbolModel)
    {
        return new SymbolContext(symbolModel);
    }
}
