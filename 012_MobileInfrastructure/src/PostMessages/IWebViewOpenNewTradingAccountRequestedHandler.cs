/*
 * Handle receives the broker's immutable simplified name as its only input.
 */
namespace Mobile.Infrastructure.PostMessages
{
    public interface IWebViewOpenNewTradingAccountRequestedHandler
    {
        void Handle(string brokerImmutableSimplifiedName);
    }
}
