/*
 * Subscribes to quotes for any number of symbol ids and returns one ISubscription.
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISpotQuoteSubscriptionManager
    {
        ISubscription SubscribeToSymbols(params long[] symbols);
    }
}
