/*
 * Creates a quote timestamp subscription from its key and the promise for the subscribe request.
 */
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IQuoteTimestampSubscriptionWithEventFactory
{
	IQuoteTimestampSubscriptionWithEvent Create(QuoteTimestampSubscriptionKey subscriptionKey, IPromise<PromiseResult> subscribedPromise);
}
