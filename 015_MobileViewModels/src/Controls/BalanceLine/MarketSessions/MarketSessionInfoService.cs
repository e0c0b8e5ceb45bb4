/*
 * Holds one immutable market-state snapshot, built by the factory from the four sessions and the
 * server's current UTC time. Each clock second, and each change in the time service's readiness,
 * builds a new snapshot and compares it with the previous one. MarketSessionChanged fires when the
 * active flag, prefix or session names differ. StateChanged fires in those cases and also when
 * only the countdown moved, so countdown displays tick while session displays stay quiet.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Time;
using Mobile.ViewModels.Controls.BalanceLine.MarketSessions.States;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Controls.BalanceLine.MarketSessions;

/// <summary>
/// Keeps the market state of the four main forex sessions (standard UTC hours) at the server time,
/// recomputed every second of the active-state clock and when server time becomes known.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketSessionInfoService))]
internal sealed class MarketSessionInfoService : IMarketSessionInfoService, IDisposable
{
    private readonly IActiveStateClockService _clockService;
    private readonly IMarketStateFactory _marketStateFactory;
    private readonly IMarketSession[] _sessions;
    private readonly ITimeService _timeService;
    /// <summary>
    /// Never null, because the constructor sets it before any event can call Refresh.
    /// </summary>
    private IMarketState _state;

    public MarketSessionInfoService(ITimeService timeService, IActiveStateClockService clockService, IMarketStateFactory marketStateFactory)
    {
        _timeService = timeService;
        _clockService = clockService;
        _marketStateFactory = marketStateFactory;
        // Sydney's Monday opens on Sunday evening UTC.
        _sessions = new IMarketSession[]
        {
            new MarketSession(StatusBar_Sydney, TimeSpan.FromHours(21), TimeSpan.FromHours(9), DayOfWeek.Sunday),
            new MarketSession(StatusBar_Tokyo, TimeSpan.Zero, TimeSpan.FromHours(9)),
            new MarketSession(StatusBar_London, TimeSpan.FromHours(8), TimeSpan.FromHours(9)),
            new MarketSession(StatusBar_NewYork, TimeSpan.FromHours(13), TimeSpan.FromHours(9)),
        };
        // Built before subscribing, so the first Refresh always has a previous state to compare.
        _state = CreateState();
        _clockService.SecondPassed += Refresh;
        _timeService.IsReadyChanged += Refresh;
    }

    public bool IsMarketActive => _state.IsActive;

    public TimeSpan MarketStartsIn => _state.GetTimeTillActive();

    public event Action? MarketSessionChanged;

    public event Action? StateChanged;

    public string GetCurrentMarketSessionPrefix() => _state.Prefix;

    public string GetCurrentMarketSessionName() => _state.GetSessionNames();

    private IMarketState CreateState() => _marketStateFactory.Create(_sessions, _timeService.ServerUtcNow);

    private void Refresh()
    {
        var previous = _state;
        _state = CreateState();
        // Names are compared as whole strings, so any difference in the returned text counts as a
        // session change.
        var sessionChanged = previous.IsActive != _state.IsActive || previous.Prefix != _state.Prefix
            || previous.GetSessionNames() != _state.GetSessionNames();
        if (sessionChanged)
        {
            MarketSessionChanged.Raise();
        }

        // For example, while the market is closed with 2:00:00 left, the next second yields
        // 1:59:59 with the same names, so only StateChanged fires.
        if (sessionChanged || previous.GetTimeTillActive() != _state.GetTimeTillActive())
        {
            StateChanged.Raise();
        }
    }

    public void Dispose()
    {
        _clockService.SecondPassed -= Refresh;
        _timeService.IsReadyChanged -= Refresh;
    }
}
