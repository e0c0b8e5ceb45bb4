namespace Mobile.Infrastructure.Server.Application.ApplicationVersion;

/// <summary>
/// Outcome of asking the account server which application version it allows.
/// </summary>
public enum CheckApplicationVersionResult
{
    Successful,
    VersionUnacceptable,
    Failed
}
