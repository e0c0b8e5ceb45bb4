using System.Collections.Generic;

namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// A whole back stack to navigate to, listed root first.
/// </summary>
public interface IBackStackConfiguration
{
    IReadOnlyList<IBackStackConfigurationItem> BackStack { get; }
}
