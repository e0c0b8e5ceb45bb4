/*
 * Splits repository symbols into expandable groups and builds each item through the supplied
 * factory, which returns disposables.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;

public interface ISymbolViewModelsGroupService
{
    IList<IExpandableGroup<object>> Group(IRepositoryItems<ILightSymbol> symbols, Func<ILightSymbol, IDisposable> symbolViewModelFactory);
}
