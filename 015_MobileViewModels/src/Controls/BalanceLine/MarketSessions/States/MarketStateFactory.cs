using Core.Container;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions.States;

/// <summary>
/// Active sessions give "Trading session(s)" and their names; none give "market is inactive" and
/// the wait until the nearest session opens. Without server time the state is empty.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketStateFactory))]
internal sealed class MarketStateFactory : IMarketStateFactory
{
    public IMarketState Create(IEnumerable<IMarketSession> marketSessions, DateTime? serverUtc)
    {
        if (serverUtc is not { } utc)
        {
            return new MarketState(string.Empty, false, string.Empty, TimeSpan.Zero);
        }

        var sessions = marketSessions.ToArray();
        var active = sessions.Where(session => session.WorksAt(utc)).Select(session => session.Name).ToArray();
        if (active.Length > 0)
        {
            var prefix = active.Length == 1 ? StatusBar_TradingSession : StatusBar_TradingSessions;
            return new MarketState(prefix, true, string.Join(", ", active), TimeSpan.Zero);
        }

        var timeTillActive = sessions.Length == 0 ? TimeSpan.Zero : sessions.Min(session => session.TimeTillActive(utc));
        return new MarketState(StatusBar_MarketIsInactive, false, string.Empty, timeTillActive);
    }
}
