/*
 * Kinds of daily change. Positive, as the first member, is the zero and default value.
 */
namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public enum DailyChangeType
{
    Positive,
    Negative,
    Cache
}
