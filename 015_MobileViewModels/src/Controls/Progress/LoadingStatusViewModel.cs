/*
 * Wraps a loading status provider so the view can bind to IsLoading and other code can listen for
 * its changes. IsLoading is read from the provider on every get, and each provider change raises
 * the property change first and then this class's own IsLoadingChanged.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Controls.Progress;

/// <summary>
/// Shows a loading status provider's IsLoading: re-reads it on each change and passes the change on.
/// </summary>
[Export(typeof(ILoadingStatusViewModel))]
public sealed class LoadingStatusViewModel : ViewModel, ILoadingStatusViewModel
{
    private readonly ILoadingStatusProvider _loadingStatusProvider;

    public LoadingStatusViewModel(ILoadingStatusProvider loadingStatusProvider)
    {
        _loadingStatusProvider = loadingStatusProvider;
        _loadingStatusProvider.IsLoadingChanged += OnIsLoadingChanged;
    }

    public bool IsLoading => _loadingStatusProvider.IsLoading;

    public event Action? IsLoadingChanged;

    private void OnIsLoadingChanged()
    {
        RaisePropertyChanged(nameof(IsLoading));
        IsLoadingChanged.Raise();
    }

    public override void Dispose()
    {
        // Without this, the provider's event would keep this instance alive and keep calling it.
        _loadingStatusProvider.IsLoadingChanged -= OnIsLoadingChanged;
        base.Dispose();
    }
}
