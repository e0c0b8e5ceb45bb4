using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

/// <summary>
/// The strategy provider's name as the copy dialogs head it; it follows the provider's updates.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IStrategyProviderTitleViewModel))]
public sealed class StrategyProviderTitleViewModel : ViewModel, IStrategyProviderTitleViewModel
{
    private readonly IStrategyProvider _strategyProvider;

    public StrategyProviderTitleViewModel(IStrategyProvider strategyProvider)
    {
        _strategyProvider = strategyProvider;
        _strategyProvider.Updated += OnUpdated;
    }

    public string Name => _strategyProvider.Name;

    private void OnUpdated() => RaisePropertyChanged(nameof(Name));

    public override void Dispose()
    {
        _strategyProvider.Updated -= OnUpdated;
        base.Dispose();
    }
}
