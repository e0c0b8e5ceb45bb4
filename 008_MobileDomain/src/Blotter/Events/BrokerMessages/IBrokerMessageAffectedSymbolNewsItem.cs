/*
 * Broker news item that additionally names one symbol as a plain string.
 */
using Mobile.Domain.Blotter.Events.FxStreetNews;

namespace Mobile.Domain.Blotter.Events.BrokerMessages
{
    public interface IBrokerMessageAffectedSymbolNewsItem : IBrokerMessageNewsItem
    {
        string Symbol { get; }
    }
}
