using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Account
{
    /// <summary>
    /// Holds the trading account info of the current session; ready once the server has sent it.
    /// </summary>
    public interface ITradingAccountInfoRepository : IReadyStatusProviderExtended
    {
        ITradingAccountInfo TradingAccountInfo { get; }
    }
}
