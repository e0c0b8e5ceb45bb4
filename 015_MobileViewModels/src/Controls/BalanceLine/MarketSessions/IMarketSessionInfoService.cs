/*
 * Market-session information: an active flag, time until the market starts, and the current prefix
 * and name, with separate events for session changes and state changes.
 */
namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions;

public interface IMarketSessionInfoService
{
    bool IsMarketActive { get; }

    TimeSpan MarketStartsIn { get; }

    event Action MarketSessionChanged;

    string GetCurrentMarketSessionPrefix();

    string GetCurrentMarketSessionName();

    event Action StateChanged;
}
