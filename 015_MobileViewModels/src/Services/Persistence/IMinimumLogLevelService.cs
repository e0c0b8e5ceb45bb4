using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Services.Persistence;

/// <summary>
/// The lowest level that is written to the log; the level set is kept between runs.
/// </summary>
public interface IMinimumLogLevelService
{
    LogLevelEnum MinimumLogLevel { get; }

    void SetMinimumLogLevel(LogLevelEnum logLevel);

    /// <summary>
    /// Raised after the minimum level has changed; handlers read MinimumLogLevel again.
    /// </summary>
    event Action MinimumLogLevelInvalidated;
}
