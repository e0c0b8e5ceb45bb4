/*
 * Keeps a single app-wide clock that, on each tick of a one-second fixed-delay timer, notifies
 * listeners of SecondPassedEvent and then the SecondPassed event, in that order. After that it
 * raises DateChanged when the server UTC date differs from the last one it stored. The timer is
 * created in the constructor and runs until Dispose.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Services;

[Export(typeof(IActiveStateClockService), typeof(ActiveStateClockService), InstanceKind.Single)]
public class ActiveStateClockService : IActiveStateClockService
{
    private readonly Event<ISecondPassedEventListener> _secondPassedEvent;
    private readonly IActiveStateMainThreadTimer _timer;
    private readonly ITimeService _timeService;
    /// <summary>
    /// Last server UTC date seen, or null while the time service has no server time.
    /// </summary>
    private DateTime? _currentDate;

    public ActiveStateClockService(IActiveStateMainThreadTimerFactory timerFactory, ITimeService timeService)
    {
        _timeService = timeService;
        _currentDate = _timeService.ServerUtcNow?.Date;
        _secondPassedEvent = new Event<ISecondPassedEventListener>();
        _timer = timerFactory.CreateActiveStateMainThreadTimer(OnClockAdvanced, 1.Second(), isEnabled: true, ScheduleMode.FixedDelay);
    }

    public event Action? SecondPassed;
    public event Action? DateChanged;
    public IEvent<ISecondPassedEventListener> SecondPassedEvent => _secondPassedEvent;

    private void OnClockAdvanced()
    {
        _secondPassedEvent.ForEachListener(listener => listener.OnSecondPassed());
        SecondPassed.Raise();

        // A change between null and a known date also counts, so the first tick after server time
        // becomes available raises DateChanged.
        if (_currentDate != _timeService.ServerUtcNow?.Date)
        {
            _currentDate = _timeService.ServerUtcNow?.Date;
            DateChanged.Raise();
        }
    }

    public void Dispose()
    {
        _timer.Tick -= OnClockAdvanced;
        _timer.Dispose();
    }
}
