namespace Core.Tools.Application.Instrumentation;

/// <summary>
/// Ids that tell apart the instances created during this run (for logs): 1, 2, 3, ...
/// </summary>
public static class RuntimeIdProvider
{
    private static long _lastId;

    public static long GenerateId() => Interlocked.Increment(ref _lastId);
}
