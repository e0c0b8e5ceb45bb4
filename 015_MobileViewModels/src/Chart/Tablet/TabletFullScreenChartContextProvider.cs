/*
 * Exported chart context that forwards every member to an inner context chosen once at
 * construction. The inner context is a real TabletFullScreenChartContext in Trade mode and a dummy
 * one in any other mode.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Orders.Modify;
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Tablet;

[Export(typeof(ITabletFullScreenChartContext))]
public sealed class TabletFullScreenChartContextProvider : ITabletFullScreenChartContext, IDisposable
{
    /// <summary>
    /// Fixed for the provider's lifetime, because the app mode is not read again after
    /// construction.
    /// </summary>
    private readonly ITabletFullScreenChartContext _tabletFullScreenChartContextImplementation;

    public TabletFullScreenChartContextProvider(
        IBuildConfiguration buildConfiguration,
        Lazy<ICurrentWatchlistSymbolRepository> currentWatchlistSymbolRepositoryLazy,
        IDeviceInfoProvider deviceInfoProvider)
    {
        // The Lazy repository is resolved only in Trade mode, since the conditional evaluates just
        // the chosen branch.
        _tabletFullScreenChartContextImplementation = deviceInfoProvider.AppMode != AppMode.Trade
            ? new DummyTabletFullScreenChartContext()
            : new TabletFullScreenChartContext(currentWatchlistSymbolRepositoryLazy.Value);
    }

    public ISymbol? Symbol => _tabletFullScreenChartContextImplementation.Symbol;

    public IDomainObjectWithId? SelectedItem => _tabletFullScreenChartContextImplementation.SelectedItem;

    /// <summary>
    /// Handlers attach directly to the inner context, so its raising rules apply, and removal must
    /// pass the same delegate.
    /// </summary>
    public event Action? SymbolChanged
    {
        add => _tabletFullScreenChartContextImplementation.SymbolChanged += value;
        remove => _tabletFullScreenChartContextImplementation.SymbolChanged -= value;
    }

    public event Action SelectedItemChanged
    {
        add => _tabletFullScreenChartContextImplementation.SelectedItemChanged += value;
        remove => _tabletFullScreenChartContextImplementation.SelectedItemChanged -= value;
    }

    public void ChangeSymbol(ISymbol symbol)
    {
        _tabletFullScreenChartContextImplementation.ChangeSymbol(symbol);
    }

    public void SelectItem(ISymbol symbol, IDomainObjectWithId domainObject)
    {
        _tabletFullScreenChartContextImplementation.SelectItem(symbol, domainObject);
    }

    public void UnselectItemsFor(ISymbol symbol)
    {
        _tabletFullScreenChartContextImplementation.UnselectItemsFor(symbol);
    }

    public void Dispose()
    {
        // Disposal is handed to the inner context through DisposeIfDisposable; the real context's
        // Dispose detaches its watchlist handler.
        _tabletFullScreenChartContextImplementation.DisposeIfDisposable();
    }
}
