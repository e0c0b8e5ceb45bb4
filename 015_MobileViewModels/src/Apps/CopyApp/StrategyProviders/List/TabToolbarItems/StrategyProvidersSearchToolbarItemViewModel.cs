/*
 * Search entry for the strategy provider toolbar. It is always visible, and its command only
 * switches the shared search mode service on. The search view model reacts to that mode and turns
 * it off again.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Search;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersSearchToolbarItemViewModel))]
public class StrategyProvidersSearchToolbarItemViewModel : ViewModel, IStrategyProvidersSearchToolbarItemViewModel
{
    private readonly IStrategySearchModeService _strategySearchModeService;

    public StrategyProvidersSearchToolbarItemViewModel(IStrategySearchModeService strategySearchModeService)
    {
        _strategySearchModeService = strategySearchModeService;

        // Built directly instead of through a factory; the item owns the command and disposes it.
        Command = new MobileRelayCommand(TurnOnSearch);
    }

    public TabToolbarItemKind Kind => TabToolbarItemKind.Search;

    public bool IsVisible => true;

    public IMobileCommand Command { get; }
    
    public string Title => MobileStrings.Search;

    /// <summary>
    /// Only turns search on; HideFilter and Dispose in the search view model turn it off.
    /// </summary>
    private void TurnOnSearch() => _strategySearchModeService.IsOn = true;

    public override void Dispose()
    {
        Command?.Dispose();

        base.Dispose();
    }
}
