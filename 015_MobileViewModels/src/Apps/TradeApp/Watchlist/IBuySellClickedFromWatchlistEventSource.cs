/*
 * Event source for buy and sell taps in a watchlist. RaiseEvent takes the trade side and a symbol
 * name annotated as not null.
 */
using System;
using JetBrains.Annotations;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IBuySellClickedFromWatchlistEventSource
{
    event Action<TradeSide, string> BuySellClicked;
    void RaiseEvent(TradeSide tradeSide, [NotNull] string symbolName);
}
