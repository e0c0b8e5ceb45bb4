/*
 * Subscribes to quote timestamps for a symbol id, returning a subscription handle with events.
 */
namespace Mobile.Infrastructure.Server.Symbol;

public interface IQuoteTimeStampSubscriptionManager
{
	IQuoteTimestampSubscriptionWithEvent Subscribe(long symbolId);
}
