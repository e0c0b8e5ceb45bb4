namespace Core.Tools.Threading.Dispatcher;

/// <summary>
/// Order of queued work: a higher value runs first; equal priorities run in the order queued.
/// Several names share a level.
/// </summary>
public enum DispatcherPriority
{
    Background = 0,
    Low = 1,
    BelowInput = 2,
    Normal = 3,
    Medium = 3,
    AboveNormal = 4,
    Render = 5,
    High = 6,
    Important = 6,
    Highest = 7,
    Critical = 8,
    Send = 9,
    Sync = 9,
}
