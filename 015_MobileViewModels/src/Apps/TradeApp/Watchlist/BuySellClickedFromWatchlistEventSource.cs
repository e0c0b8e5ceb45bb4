/*
 * Singleton event hub where any caller can raise a buy/sell click, with its trade side and symbol
 * name, to every subscriber of BuySellClicked.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

[Export(InstanceKind.Singleton, typeof(IBuySellClickedFromWatchlistEventSource))]
public class BuySellClickedFromWatchlistEventSource : IBuySellClickedFromWatchlistEventSource
{
	public event Action<TradeSide, string> BuySellClicked;

	public void RaiseEvent(TradeSide tradeSide, string symbolName)
	{
		BuySellClicked.Raise(tradeSide, symbolName);
	}
}
