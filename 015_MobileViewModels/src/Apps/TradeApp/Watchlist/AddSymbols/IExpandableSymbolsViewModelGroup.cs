/*
 * A named, disposable expandable group whose items are typed as object.
 */
using System;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;

public interface IExpandableSymbolsViewModelGroup : IExpandableGroup<object>, IDisposable
{
    string Name { get; }
}
