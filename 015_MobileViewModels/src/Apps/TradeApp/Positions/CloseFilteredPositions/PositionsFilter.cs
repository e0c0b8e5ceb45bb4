/*
 * Decides whether an open position passes the filter by combining an injected base filter with
 * trade-side, profit/loss and symbol selections. Each selection lives in its own field, and each
 * setter raises Changed only when the stored value differs, so listeners can re-run
 * MatchesTheFilter. A position passes only if the base filter accepts it, a selected side matches
 * its side, a selected profit/loss bucket matches its sign, and its symbol id is in the list or
 * the list is null.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

[Export(ofTypes: typeof(IPositionsFilter))]
public class PositionsFilter : IPositionsFilter, IRepositoryItemsFilter<IPosition>
{
    #region Fields

    private readonly IRepositoryItemsFilter<IPosition> _allPositionsFilter;
    bool _isBuyTradeSideSelected;
    bool _isNetPnLLosingSelected;
    bool _isNetPnLProfitableSelected;
    bool _isSellTradeSideSelected;
    IList<long> _selectedSymbolModelIds;

    #endregion

    #region Construction

    public PositionsFilter(IRepositoryItemsFilter<IPosition> allPositionsFilter)
    {
        _allPositionsFilter = allPositionsFilter;
    }

    #endregion

    #region IRepositoryItemsFilter implementation

    public bool MatchesTheFilter(IPosition item)
    {
        // With both side flags false this is false for every item, so nothing matches; the same
        // holds when both profit/loss flags are false.
        var tradeSideSelected = (IsBuyTradeSideSelected && item.TradeSide == TradeSide.Buy) ||
                                (IsSellTradeSideSelected && item.TradeSide == TradeSide.Sell);
        // Only Negative is excluded, so any sign other than Negative, not just a positive one,
        // lands in the profitable bucket.
        var showProfitablePositions = IsNetPnLProfitableSelected && item.NetProfitSign != ProfitSign.Negative;
        var showLosingPositions = IsNetPnLLosingSelected && item.NetProfitSign == ProfitSign.Negative;

        // An empty list, unlike null, selects no symbol and so rejects every position.
        var symbolSelected = _selectedSymbolModelIds == null || // Null means all symbols selected
                             _selectedSymbolModelIds.Contains(item.Symbol.Id);

        // The base filter is checked first, and the && short-circuits, so the side, profit/loss
        // and symbol results only matter once it accepts the item.
        return _allPositionsFilter.MatchesTheFilter(item) &&
               (tradeSideSelected && (showProfitablePositions || showLosingPositions)) &&
               symbolSelected;
    }

    #endregion

    #region IPositionsFilter implementation

    public bool IsBuyTradeSideSelected
    {
        get => _isBuyTradeSideSelected;
        set
        {
            if (_isBuyTradeSideSelected == value)
            {
                return;
            }

            _isBuyTradeSideSelected = value;
            Changed.Raise();
        }
    }

    public bool IsSellTradeSideSelected
    {
        get => _isSellTradeSideSelected;
        set
        {
            if (_isSellTradeSideSelected == value)
            {
                return;
            }

            _isSellTradeSideSelected = value;
            Changed.Raise();
        }
    }

    public bool IsNetPnLProfitableSelected
    {
        get => _isNetPnLProfitableSelected;
        set
        {
            if (_isNetPnLProfitableSelected == value)
            {
                return;
            }

            _isNetPnLProfitableSelected = value;
            Changed.Raise();
        }
    }

    public bool IsNetPnLLosingSelected
    {
        get => _isNetPnLLosingSelected;
        set
        {
            if (_isNetPnLLosingSelected == value)
            {
                return;
            }

            _isNetPnLLosingSelected = value;
            Changed.Raise();
        }
    }

    public IList<long> SelectedSymbolModelIds
    {
        get => _selectedSymbolModelIds;
        set
        {
            // This compares references, so assigning a new list with the same ids still raises
            // Changed, while editing the current list in place raises nothing.
            if (ReferenceEquals(_selectedSymbolModelIds, value))
            {
                return;
            }

            _selectedSymbolModelIds = value;
            Changed.Raise();
        }
    }

    public event Action? Changed;

    #endregion
}
