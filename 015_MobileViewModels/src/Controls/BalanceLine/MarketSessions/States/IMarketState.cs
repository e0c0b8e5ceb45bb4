/*
 * Internal market status with a prefix, an active flag, session names and the time until active.
 */
namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions.States;

internal interface IMarketState
{
    string Prefix { get; }

    bool IsActive { get; }

    string GetSessionNames();

    TimeSpan GetTimeTillActive();
}
