/*
 * Toolbar item that toggles the list layout. Its command calls the view-mode service's Switch, and
 * the service's UseCardChanged event makes it re-announce Kind and Title, both read live from
 * UseCard. It keeps no state beyond the command and the subscription, and Dispose releases both.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;

/// <summary>
/// Switches the strategy list between cards and rows; its kind and title name the layout it
/// switches to.
/// </summary>
[Export(InstanceKind.Dependency, typeof(IStrategyProvidersViewModeSwitcherToolbarItemViewModel))]
public class StrategyProvidersViewModeSwitcherToolbarItemViewModel : ViewModel, IStrategyProvidersViewModeSwitcherToolbarItemViewModel
{
    private readonly IStrategyProviderModeTitlesProvider _titlesProvider;
    private readonly IStrategyProvidersViewModeService _viewModeService;

    public StrategyProvidersViewModeSwitcherToolbarItemViewModel(IStrategyProvidersViewModeService viewModeService,
        IStrategyProviderModeTitlesProvider titlesProvider, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _viewModeService = viewModeService;
        _titlesProvider = titlesProvider;
        // The command does not touch the item; the new kind and title arrive only through
        // UseCardChanged.
        Command = mobileRelayCommandFactory.Create(_viewModeService.Switch);
        _viewModeService.UseCardChanged += OnUseCardChanged;
    }

    public TabToolbarItemKind Kind => _viewModeService.UseCard ? TabToolbarItemKind.StrategyProvidersList : TabToolbarItemKind.StrategyProvidersCards;

    public bool IsVisible => true;

    public IMobileCommand Command { get; }

    public string Title => _viewModeService.UseCard ? _titlesProvider.ListLayoutTitle : _titlesProvider.CardsLayoutTitle;

    /// <summary>
    /// Kind and Title both derive from UseCard, so both are announced together.
    /// </summary>
    private void OnUseCardChanged()
    {
        RaisePropertyChanged(nameof(Kind));
        RaisePropertyChanged(nameof(Title));
    }

    public override void Dispose()
    {
        // Removing the handler stops the service from calling into this item after disposal.
        _viewModeService.UseCardChanged -= OnUseCardChanged;
        Command.Dispose();
        base.Dispose();
    }
}
