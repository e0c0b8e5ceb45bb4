/*
 * A named session that answers, for a UTC time, whether it runs and how long until it is active.
 */
namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions;

internal interface IMarketSession
{
    string Name { get; }

    bool WorksAt(DateTime utcTime);

    TimeSpan TimeTillActive(DateTime utcTime);
}
