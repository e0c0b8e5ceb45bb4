using System;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;

/// <summary>
/// Keeps one symbol's spot quotes subscribed while it lives; Dispose unsubscribes.
/// </summary>
public interface IWatchlistSymbolSpotQuotesSubscriber : IDisposable
{
}
