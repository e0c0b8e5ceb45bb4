/*
 * The constructor copies the current top view model on its own thread; after that, each type
 * change of the main-thread top reads the new value at once and posts its assignment to the UI
 * dispatcher.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// Follows ITopViewModelService (main thread) and takes each new top screen over on the UI thread.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IUIThreadTopViewModelService))]
public sealed class UIThreadTopViewModelService : IUIThreadTopViewModelService
{
    private readonly ITopViewModelService _topViewModelService;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public UIThreadTopViewModelService(ITopViewModelService topViewModelService, IUIThreadDispatcher uiThreadDispatcher)
    {
        _topViewModelService = topViewModelService;
        _uiThreadDispatcher = uiThreadDispatcher;
        NavigatableViewModel = topViewModelService.NavigatableViewModel;
        // Only type changes are followed: a new instance of the same type on top leaves
        // NavigatableViewModel as it was.
        _topViewModelService.TypeOfNavigatableViewModelChanged += OnChanged;
    }

    public INavigatableViewModel NavigatableViewModel { get; private set; }

    private void OnChanged()
    {
        // Read now, so the posted action sets the value current at this event rather than whatever
        // is on top when it runs.
        var top = _topViewModelService.NavigatableViewModel;
        _uiThreadDispatcher.ExecuteAsync(() => NavigatableViewModel = top, nameof(UIThreadTopViewModelService));
    }
}
