/*
 * Source of market depth items for one symbol, with separate events for updates and for clearing.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IMarketDepthItemsSource
    {
        IEnumerable<IMarketDepthItemModel> MarketDepthItems { get; }

        event Action MarketDepthUpdated;

        event Action MarketDepthCleared;

        ISymbol SymbolModel { get; }
    }
}
