/*
 * Checks that the trading sessions page from the container reads the server time when resolved and
 * again on each clock second. Tests set the fake ServerTime, resolve the page and compare its
 * prefix, session list and countdown. The fake Clock fires a second on demand, and PropertyChanged
 * records what the page announced.
 */
using System.ComponentModel;
using Core.Container;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;
using Mobile.ViewModels.Controls.BalanceLine;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The balance line's trading sessions page, made by the program's container with its session
/// service, at a given server time (UTC; 2026-12-16 is a Wednesday, the 18th a Friday).
/// </summary>
public class TradingSessionsPageTests
{
    private readonly ServerTime _time = new();
    private readonly Clock _clock = new();
    /// <summary>
    /// xUnit makes a new instance per test, so every test gets its own container, time and clock.
    /// </summary>
    private readonly ExportContainer _container = new([typeof(TradingSessionsPageViewModel).Assembly]);

    public TradingSessionsPageTests()
    {
        _container.RegisterInstance<ITimeService>(_time);
        _container.RegisterInstance<IActiveStateClockService>(_clock);
        _container.RegisterInstance(Stub.Of<ICreditPageElementViewModel>());
    }

    public static TheoryData<DateTime?, string, string, string> Sessions => new()
    {
        // London alone (Tokyo closed at 09:00, Sydney at 06:00).
        { new DateTime(2026, 12, 16, 10, 0, 0, DateTimeKind.Utc), StatusBar_TradingSession, StatusBar_London, "" },
        { new DateTime(2026, 12, 16, 14, 0, 0, DateTimeKind.Utc), StatusBar_TradingSessions, $"{StatusBar_London}, {StatusBar_NewYork}", "" },
        // Saturday noon: Sydney opens on Sunday at 21:00.
        { new DateTime(2026, 12, 19, 12, 0, 0, DateTimeKind.Utc), StatusBar_MarketIsInactive, "", "33:00:00" },
        { null, "", "", "" },
    };

    [Theory]
    [MemberData(nameof(Sessions))]
    public void The_page_shows_the_open_sessions_or_the_wait_for_the_next(DateTime? serverUtc, string prefix, string sessions, string time)
    {
        // A null time makes IsReady false, and then all three texts stay empty.
        _time.Now = serverUtc;

        var page = _container.Resolve<ITradingSessionsPageViewModel>();

        Assert.Equal((prefix, sessions, time), (page.TradingSessionsPrefix, page.TradingSessions, page.Time));
    }

    [Fact]
    public void The_page_follows_the_clock_into_the_weekend()
    {
        // One second before 22:00 on Friday, New York is the last open session.
        _time.Now = new DateTime(2026, 12, 18, 21, 59, 59, DateTimeKind.Utc);
        var page = _container.Resolve<ITradingSessionsPageViewModel>();
        Assert.Equal(StatusBar_NewYork, page.TradingSessions);
        var changed = new List<string>();
        page.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        // Setting Now raises no event, so only the Tick below prompts the page to read the time
        // again.
        _time.Now = _time.Now.Value.AddSeconds(1);
        _clock.Tick();

        // From Friday 22:00 to Sunday 21:00 is 2 days less 1 hour, which gives 47:00:00.
        Assert.Equal((StatusBar_MarketIsInactive, "", "47:00:00"), (page.TradingSessionsPrefix, page.TradingSessions, page.Time));
        // Order sorts the names, so each of the three must be raised exactly once, in any order.
        Assert.Equal([nameof(page.Time), nameof(page.TradingSessions), nameof(page.TradingSessionsPrefix)], changed.Order());
    }

    private sealed class ServerTime : ITimeService
    {
        public DateTime? Now { get; set; }
        public DateTime? ServerUtcNow => Now;
        public DateTime? Future => null;
        public DateTimeWithTimeZone? GetServerNowInTimeZone(TimeZoneInfo timeZoneInfo) => null;
        public bool IsReady => Now != null;
        /// <summary>
        /// Subscriptions are dropped, so readiness changes never reach the page.
        /// </summary>
        public event Action IsReadyChanged { add { } remove { } }
        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => null;
    }

    private sealed class Clock : IActiveStateClockService
    {
        public event Action SecondPassed;
        public event Action DateChanged { add { } remove { } }
        public IEvent<ISecondPassedEventListener> SecondPassedEvent => null;
        /// <summary>
        /// SecondPassed runs synchronously, so its handlers have finished when Tick returns.
        /// </summary>
        public void Tick() => SecondPassed?.Invoke();
        public void Dispose() { }
    }
}
