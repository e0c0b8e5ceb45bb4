using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// Builds the back stack that the app starts with, from the link it was opened with or, without one, from the
/// initial app.
/// </summary>
public interface IStartupBackStackConfigurationFactory
{
    Task<IBackStackConfiguration?> CreateAsync(string? link, IPublicCancellationToken cancellationToken);

    IBackStackConfiguration CreateInitialBackStack();
}
