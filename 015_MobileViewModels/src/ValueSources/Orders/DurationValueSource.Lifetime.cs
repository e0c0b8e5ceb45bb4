using Mobile.Domain.Time;

namespace Mobile.ViewModels.ValueSources.Orders;

public partial class DurationValueSource
{
    /// <summary>
    /// The remaining time changes every second, so the text is recalculated on each tick of the
    /// clock until the source is disposed.
    /// </summary>
    public DurationValueSource(
        DateTime expirationDateTime,
        IUserTimeService userTimeService,
        ITimeDistanceCalculator timeDistanceCalculator,
        IActiveStateClockService clockService)
    {
        _value = expirationDateTime;
        _userTimeService = userTimeService;
        _timeDistanceCalculator = timeDistanceCalculator;
        _clockService = clockService;

        _clockService.SecondPassed += OnSecondPassed;
    }

    private void OnSecondPassed()
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _clockService.SecondPassed -= OnSecondPassed;
        base.Dispose();
    }
}
