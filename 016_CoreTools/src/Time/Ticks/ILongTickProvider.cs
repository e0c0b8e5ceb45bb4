namespace Core.Tools.Time.Ticks;

/// <summary>
/// A monotonic millisecond counter, unaffected by changes of the device clock.
/// </summary>
public interface ILongTickProvider
{
    long MillisecondsCount { get; }
}
