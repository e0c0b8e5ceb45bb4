namespace Mobile.Connection.Connection;

/// <summary>
/// Switches the timing of response handling on or off for the whole process; off by default.
/// </summary>
public static class PerformanceTracingOptions
{
    public static bool IsTracingEnabled { get; set; }
}
