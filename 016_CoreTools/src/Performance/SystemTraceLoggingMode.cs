namespace Core.Tools.Performance;

/// <summary>
/// How a SystemTrace measurement is logged.
/// </summary>
public enum SystemTraceLoggingMode
{
    /// <summary>
    /// Measured and logged at trace level only while SystemTrace is enabled.
    /// </summary>
    Automatic,

    /// <summary>
    /// Always measured; the elapsed time is logged at info level.
    /// </summary>
    InfoElapsedTime
}
