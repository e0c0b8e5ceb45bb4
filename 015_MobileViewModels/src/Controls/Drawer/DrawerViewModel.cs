using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Controls.Drawer;

/// <summary>
/// The main page's drawer: the main menu button shows while the main menu is enabled.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDrawerViewModel))]
public class DrawerViewModel : ViewModel, IDrawerViewModel
{
    private readonly IMainMenuVisibilityService _mainMenuVisibilityService;

    public DrawerViewModel(IMainMenuVisibilityService mainMenuVisibilityService)
    {
        _mainMenuVisibilityService = mainMenuVisibilityService;
        _mainMenuVisibilityService.IsEnabledChangedInMainThread += OnIsEnabledChanged;
    }

    public bool ShowMainMenu => _mainMenuVisibilityService.IsEnabled;

    private void OnIsEnabledChanged() => RaisePropertyChanged(nameof(ShowMainMenu));

    public override void Dispose()
    {
        _mainMenuVisibilityService.IsEnabledChangedInMainThread -= OnIsEnabledChanged;
        base.Dispose();
    }
}
