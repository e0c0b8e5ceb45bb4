using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Roi;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

/// <summary>
/// A strategy provider's ROI points over the chosen period, loaded again whenever the period
/// changes; empty while loading or when the server has none.
/// </summary>
[Export(InstanceKind.Transient, typeof(IRoiChartViewModel))]
public sealed class RoiChartViewModel : RoiChartViewModelBase, IRoiChartViewModel
{
    private readonly IStrategyProvider _strategyProvider;
    private readonly IStrategyProviderRoiService _strategyProviderRoiService;

    public RoiChartViewModel(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod,
        IStrategyProviderRoiService strategyProviderRoiService, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        : base(strategyRoiPeriod, privateCancellationTokenFactory)
    {
        _strategyProvider = strategyProvider;
        _strategyProviderRoiService = strategyProviderRoiService;
        LoadRois();
    }

    protected override Task<IReadOnlyList<Roi>> LoadRoisAsync(StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken) =>
        _strategyProviderRoiService.GetRoiAsync(_strategyProvider, strategyRoiPeriod, cancellationToken);
}
