namespace Core.Tools.Timers.EventWithThrottling;

public interface IEventWithThrottlingFactory
{
    /// <summary>
    /// With raiseFirstImmediately, a request made when nothing was raised within the last interval
    /// raises at once; otherwise every raise comes at the end of an interval.
    /// </summary>
    IEventWithThrottling Create(TimeSpan interval, bool raiseFirstImmediately, TimerPriority priority = TimerPriority.Normal);
}
