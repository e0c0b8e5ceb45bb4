namespace Core.Tools.Application.Configuration;

/// <summary>
/// Whether logs should carry whole lists and objects instead of shortened ones.
/// </summary>
public interface IVerboseLoggingProvider
{
    bool IsFullLogEnabled { get; }
}
