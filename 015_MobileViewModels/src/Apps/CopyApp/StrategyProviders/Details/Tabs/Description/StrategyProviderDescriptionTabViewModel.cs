/*
 * Description tab of a strategy provider page, fed by the shared provider context. Description is
 * read from the context's current provider on each get and is null while that provider has no
 * Details. Each StrategyProviderUpdated raises a change for Description, and Dispose removes that
 * handler before the base so a later update no longer reaches this tab.
 */
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;

/// <summary>
/// The strategy's description as its provider wrote it; it follows the provider's updates.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStrategyProviderDescriptionTabViewModel))]
public sealed class StrategyProviderDescriptionTabViewModel : TabViewModel, IStrategyProviderDescriptionTabViewModel
{
    private readonly IStrategyProviderContext _strategyProviderContext;

    public StrategyProviderDescriptionTabViewModel(IStrategyProviderContext strategyProviderContext)
    {
        _strategyProviderContext = strategyProviderContext;
        _strategyProviderContext.StrategyProviderUpdated += OnStrategyProviderUpdated;
    }

    public string Description => _strategyProviderContext.StrategyProvider.Details?.Description;

    public override string Title => MobileStrings.Description;

    public override string AnalyticScreenId => "StrategyProviderDescription";

    private void OnStrategyProviderUpdated() => RaisePropertyChanged(nameof(Description));

    public override void Dispose()
    {
        _strategyProviderContext.StrategyProviderUpdated -= OnStrategyProviderUpdated;
        base.Dispose();
    }
}
