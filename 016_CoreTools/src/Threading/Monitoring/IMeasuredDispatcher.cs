namespace Core.Tools.Threading.Monitoring;

/// <summary>
/// A dispatcher that counts its queue and its busy time for the performance monitor.
/// </summary>
public interface IMeasuredDispatcher
{
    DispatcherMeasurements Measurements { get; }
}
