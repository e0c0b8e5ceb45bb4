namespace Core.Tools.Application.Instrumentation.Performance;

/// <summary>
/// How much a measured event matters for the start-up time; a higher value matters more.
/// Several names share a level.
/// </summary>
public enum PerformanceEventLevel
{
    Normal = 0,
    L1_MemoryAccess = 0,
    Medium = 1,
    L3_SlowResource = 1,
    Important = 2,
    Critical = 3,
    L2_Critical = 3,
}
