/*
 * Handle takes no arguments, unlike the trading-account handler that takes a broker name.
 */
namespace Mobile.Infrastructure.PostMessages
{
    public interface IWebViewOpenNewTeldalioTradingAccountRequestedHandler
    {
        void Handle();
    }
}
