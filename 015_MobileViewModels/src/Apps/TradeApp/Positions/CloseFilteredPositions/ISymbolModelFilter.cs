/*
 * Declares a symbol filter driven by free Text, with a match test and a Changed event, that can
 * serve as a repository items filter.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

public interface ISymbolModelFilter : IRepositoryItemsFilter<ISymbol>
{
    bool MatchesTheFilter(ISymbol item);
    string? Text { get; set; }
    event Action? Changed;
}
