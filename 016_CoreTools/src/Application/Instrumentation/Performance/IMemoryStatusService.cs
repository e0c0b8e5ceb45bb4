namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// The process's memory use as reports show it.
/// </summary>
public interface IMemoryStatusService
{
    /// <summary>
    /// One line, e.g. "Managed: 45 MB; Working set: 180 MB; Available: 1200 MB".
    /// </summary>
    string GetMemoryStatus();
}
