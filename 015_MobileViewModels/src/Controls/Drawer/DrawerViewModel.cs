using Core.Container;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Controls.Drawer;

/// <summary>
/// The main page's drawer: the main menu button shows while the main menu is enabled and an app's root screen is on
/// top (overlays aside); on a screen pushed over it the toolbar's home button goes back instead.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDrawerViewModel))]
public class DrawerViewModel : ViewModel, IDrawerViewModel
{
    private readonly IMainMenuVisibilityService _mainMenuVisibilityService;
    private readonly ITopViewModelService _topViewModelService;

    public DrawerViewModel(IMainMenuVisibilityService mainMenuVisibilityService, ITopViewModelService topViewModelService)
    {
        _mainMenuVisibilityService = mainMenuVisibilityService;
        _topViewModelService = topViewModelService;
        _mainMenuVisibilityService.IsEnabledChangedInMainThread += OnIsEnabledChanged;
        _topViewModelService.NavigatableViewModelExceptOverlaysChanged += OnIsEnabledChanged;
    }

    public bool ShowMainMenu => _mainMenuVisibilityService.IsEnabled && _topViewModelService.NavigatableViewModelExceptOverlays is IAppViewModel;

    private void OnIsEnabledChanged() => RaisePropertyChanged(nameof(ShowMainMenu));

    public override void Dispose()
    {
        _mainMenuVisibilityService.IsEnabledChangedInMainThread -= OnIsEnabledChanged;
        _topViewModelService.NavigatableViewModelExceptOverlaysChanged -= OnIsEnabledChanged;
        base.Dispose();
    }
}
