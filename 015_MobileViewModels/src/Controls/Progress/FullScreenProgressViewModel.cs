/*
 * Mirrors the full-screen progress service's loader visibility for binding and passes an injected
 * troubleshooting command through. IsLoaderVisible is read from the service on every get, and the
 * service's change event is turned into a property change notification.
 */
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

namespace Mobile.ViewModels.Controls.Progress;

/// <summary>
/// The full-screen loader of the main page: visible while the full-screen progress service has an unstopped item.
/// </summary>
[Export(InstanceKind.Transient, typeof(IFullScreenProgressViewModel))]
public class FullScreenProgressViewModel : ViewModel, IFullScreenProgressViewModel
{
    private readonly IFullScreenProgressService _fullScreenProgressService;

    public FullScreenProgressViewModel(IFullScreenProgressService fullScreenProgressService, ITroubleshootingClickCommand troubleshootingClickCommand)
    {
        _fullScreenProgressService = fullScreenProgressService;
        TroubleshootingClickCommand = troubleshootingClickCommand;
        // Stays subscribed for the instance's lifetime, so Dispose must run; until then the
        // service's event keeps a reference to this view model.
        _fullScreenProgressService.IsLoaderVisibleChanged += OnIsLoaderVisibleChanged;
    }

    public bool IsLoaderVisible => _fullScreenProgressService.IsLoaderVisible;

    public ITroubleshootingClickCommand TroubleshootingClickCommand { get; }

    private void OnIsLoaderVisibleChanged() => RaisePropertyChanged(nameof(IsLoaderVisible));

    public override void Dispose()
    {
        // Detaching before the base cleanup stops late service events from reaching a disposed
        // view model.
        _fullScreenProgressService.IsLoaderVisibleChanged -= OnIsLoaderVisibleChanged;
        base.Dispose();
    }
}
