namespace Core.Tools.Application.Configuration;

/// <summary>
/// Whether this build shows the test tools, and the development-only features (e.g. unmasked values
/// in logs).
/// </summary>
public interface IShowDevelopmentFeatures
{
    bool ShowTestTools { get; }

    bool ShowDevelopmentFeatures { get; }
}
