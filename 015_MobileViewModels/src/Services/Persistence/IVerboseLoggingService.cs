namespace Mobile.ViewModels.Services.Persistence;

/// <summary>
/// Whether full (verbose) logging is on; the setting is kept between runs.
/// </summary>
public interface IVerboseLoggingService
{
    bool IsFullLogEnabled { get; set; }
}
