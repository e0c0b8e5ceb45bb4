/*
 * Declares a position filter with four toggles for trade side and net profit result and a list of
 * selected symbol ids. It has a match test for a single position and a Changed event for its
 * settings.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

public interface IPositionsFilter
{
    bool MatchesTheFilter(IPosition item);
    bool IsBuyTradeSideSelected { get; set; }
    bool IsSellTradeSideSelected { get; set; }
    bool IsNetPnLProfitableSelected { get; set; }
    bool IsNetPnLLosingSelected { get; set; }
    IList<long> SelectedSymbolModelIds { get; set; }
    event Action? Changed;
}
