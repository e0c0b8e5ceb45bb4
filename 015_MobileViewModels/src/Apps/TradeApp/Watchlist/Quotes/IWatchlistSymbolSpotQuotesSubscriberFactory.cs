/*
 * Creates a spot-quote subscriber for a watchlist symbol identified by a long id.
 */
namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;

public interface IWatchlistSymbolSpotQuotesSubscriberFactory
{
    IWatchlistSymbolSpotQuotesSubscriber Create(long symbolId);
}
