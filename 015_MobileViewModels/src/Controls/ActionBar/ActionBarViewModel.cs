using Core.Container;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Controls.ActionBar;

/// <summary>
/// The main page's top bar, following the screen on top of the back stack (overlays aside): hidden for a screen
/// that hides it (or while no screen shows), with the active screen's title, and the title kind and account
/// selector that the screen provides, and the top right buttons (the screen's or its selected tab's toolbar items).
/// No screen provides a symbol selector for the bar.
/// </summary>
[Export(InstanceKind.Transient, typeof(IActionBarViewModel))]
public class ActionBarViewModel : ViewModel, IActionBarViewModel
{
    private readonly ITopViewModelService _topViewModelService;
    private readonly IActiveScreenTitleProvider _activeScreenTitleProvider;
    private ITitleViewTypeProvider _titleViewTypeProvider;

    public ActionBarViewModel(ITopViewModelService topViewModelService, IActiveScreenTitleProvider activeScreenTitleProvider,
        Func<ITopRightButtonsViewModel> topRightButtonsViewModelFactory)
    {
        TopRightButtonsViewModel = topRightButtonsViewModelFactory();
        _topViewModelService = topViewModelService;
        _activeScreenTitleProvider = activeScreenTitleProvider;
        _topViewModelService.NavigatableViewModelExceptOverlaysChanged += OnTopViewModelChanged;
        _activeScreenTitleProvider.Changed += OnTitleChanged;
        OnTopViewModelChanged();
    }

    public string PlainTitle => _activeScreenTitleProvider.Title;

    public ILinkedAccountsSelectorViewModel TraderAccountsSelectorViewModel =>
        (_topViewModelService.NavigatableViewModelExceptOverlays as IAccountSelectorProvider)?.LinkedAccountsSelectorViewModel;

    public ISymbolSelectorViewModel SymbolSelectorViewModel => null;

    public TitleViewType TitleViewType => _titleViewTypeProvider?.CurrentType ?? TitleViewType.PlainText;

    public ITopRightButtonsViewModel TopRightButtonsViewModel { get; }

    public ActionBarState State => _topViewModelService.NavigatableViewModelExceptOverlays is null or IHidesActionBar
        ? ActionBarState.Hidden
        : ActionBarState.Show;

    private void OnTopViewModelChanged()
    {
        if (_titleViewTypeProvider != null)
        {
            _titleViewTypeProvider.TypeChanged -= OnTitleViewTypeChanged;
        }

        _titleViewTypeProvider = _topViewModelService.NavigatableViewModelExceptOverlays as ITitleViewTypeProvider;
        if (_titleViewTypeProvider != null)
        {
            _titleViewTypeProvider.TypeChanged += OnTitleViewTypeChanged;
        }

        RaiseAllPropertiesChanged();
    }

    private void OnTitleViewTypeChanged() => RaisePropertyChanged(nameof(TitleViewType));

    private void OnTitleChanged() => RaisePropertyChanged(nameof(PlainTitle));

    public override void Dispose()
    {
        _topViewModelService.NavigatableViewModelExceptOverlaysChanged -= OnTopViewModelChanged;
        _activeScreenTitleProvider.Changed -= OnTitleChanged;
        if (_titleViewTypeProvider != null)
        {
            _titleViewTypeProvider.TypeChanged -= OnTitleViewTypeChanged;
        }

        TopRightButtonsViewModel.Dispose();
        base.Dispose();
    }
}
