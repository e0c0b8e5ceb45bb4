/*
 * Gives each registered tab view model a random string key and keeps both lookups, key to view
 * model and view model to key. Every method takes one lock, so the two dictionaries always change
 * together and never disagree.
 */
using Core.Container;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Services.Navigation.Registry;

[Export(InstanceKind.SingleInstance, typeof(IActiveTabViewModelRegistry))]
public class ActiveTabViewModelRegistry : IActiveTabViewModelRegistry
{
    private readonly object _sync = new();
    private readonly Dictionary<string, ITabViewModel> _viewModelsByKey = new();
    /// <summary>
    /// Reference comparer: distinct instances that compare equal still get separate keys, and
    /// overridden Equals or GetHashCode are ignored.
    /// </summary>
    private readonly Dictionary<ITabViewModel, string> _keysByViewModel = new(ReferenceEqualityComparer.Instance);

    public void Register(ITabViewModel viewModel)
    {
        lock (_sync)
        {
            // A second Register of the same instance keeps its first key and adds nothing.
            if (_keysByViewModel.ContainsKey(viewModel))
                return;

            // The "N" format gives 32 hex digits without hyphens.
            var key = Guid.NewGuid().ToString("N");
            _keysByViewModel.Add(viewModel, key);
            _viewModelsByKey.Add(key, viewModel);
        }
    }

    public void Unregister(ITabViewModel viewModel)
    {
        lock (_sync)
        {
            if (_keysByViewModel.Remove(viewModel, out var key))
                _viewModelsByKey.Remove(key);
        }
    }

    public bool TryGetKey(ITabViewModel viewModel, out string key)
    {
        lock (_sync)
        {
            return _keysByViewModel.TryGetValue(viewModel, out key);
        }
    }

    public bool TryGetViewModel(string key, out ITabViewModel viewModel)
    {
        lock (_sync)
        {
            // A null key gives false, as Dictionary throws on a null key.
            if (key != null)
                return _viewModelsByKey.TryGetValue(key, out viewModel);

            viewModel = null;
            return false;
        }
    }
}
