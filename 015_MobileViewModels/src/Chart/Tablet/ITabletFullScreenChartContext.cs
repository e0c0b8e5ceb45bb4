/*
 * Declares a disposable tablet full-screen chart context holding the current symbol and a selected
 * domain object, each with a change event, plus methods to switch symbol and to select or unselect
 * items per symbol.
 */
using Mobile.Domain.Repositories;
using Mobile.Domain.Watchlist;
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Tablet;

public interface ITabletFullScreenChartContext : IDisposable
{
    ISymbol? Symbol { get; }
    IDomainObjectWithId? SelectedItem { get; }
    event Action? SymbolChanged;
    event Action SelectedItemChanged;
    void ChangeSymbol(ISymbol symbol);
    void SelectItem(ISymbol symbol, IDomainObjectWithId domainObject);
    void UnselectItemsFor(ISymbol symbol);
}
