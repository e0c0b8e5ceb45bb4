/*
 * Builds the nodes of the symbol tree. A category is built from its symbol items, and an asset
 * class from its default-category symbols plus its categories; the children are passed as
 * collections of disposables.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;

public interface ISymbolGroupsViewModelsFactory
{
    ISymbolCategoryViewModel CreateSymbolCategoryViewModel(ISymbolCategory symbolCategory, ICollection<IDisposable> symbolViewModels);
    IAssetClassViewModel CreateAssetClassViewModel(IAssetClass assetClass, ICollection<IDisposable> defaultCategorySymbols, ICollection<IDisposable> symbolCategories);
}
