using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Services.Navigation.Registry;

/// <summary>
/// Gives each live tab view model a string key, so a recreated tab view (which only keeps the key
/// in its saved state) can find its view model again.
/// </summary>
public interface IActiveTabViewModelRegistry
{
    /// <summary>
    /// Registering an already registered view model keeps its key.
    /// </summary>
    void Register(ITabViewModel viewModel);

    void Unregister(ITabViewModel viewModel);

    bool TryGetKey(ITabViewModel viewModel, out string key);

    bool TryGetViewModel(string key, out ITabViewModel viewModel);
}
