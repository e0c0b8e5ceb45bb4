using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.ViewModels.Chart.Tablet;

/// <summary>
/// The context used where there is no tablet full-screen chart: it never has a symbol or a
/// selected item, so requests to show or select something have nowhere to go and its events are
/// never raised.
/// </summary>
public sealed class DummyTabletFullScreenChartContext : ITabletFullScreenChartContext
{
    public ISymbol? Symbol => null;

    public IDomainObjectWithId? SelectedItem => null;

    public event Action? SymbolChanged
    {
        add { }
        remove { }
    }

    public event Action SelectedItemChanged
    {
        add { }
        remove { }
    }

    public void ChangeSymbol(ISymbol symbol)
    {
        // No tablet chart shows a symbol in this mode.
    }

    public void SelectItem(ISymbol symbol, IDomainObjectWithId domainObject)
    {
        // Nothing can be selected without a tablet chart.
    }

    public void UnselectItemsFor(ISymbol symbol)
    {
        // Nothing is ever selected, so there is nothing to unselect.
    }

    public void Dispose()
    {
        // Holds no subscriptions or resources.
    }
}
