using Core.Container;

namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// Reads the memory use from the runtime: the managed heap, the process's working set and the
/// memory the runtime sees as available.
/// </summary>
[Export(typeof(IMemoryStatusService), InstanceKind.Singleton)]
public class MemoryStatusService : IMemoryStatusService
{
    private const long Megabyte = 1024 * 1024;

    public string GetMemoryStatus()
    {
        var managed = GC.GetTotalMemory(false) / Megabyte;
        var workingSet = Environment.WorkingSet / Megabyte;
        var available = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / Megabyte;

        return $"Managed: {managed} MB; Working set: {workingSet} MB; Available: {available} MB";
    }
}
