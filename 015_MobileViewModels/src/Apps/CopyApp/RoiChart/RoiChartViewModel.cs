using System;
using System.Collections.Generic;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Roi;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

/// <summary>
/// A strategy provider's ROI points over the chosen period, loaded again whenever the period
/// changes; empty while loading or when the server has none.
/// </summary>
[Export(InstanceKind.Transient, typeof(IRoiChartViewModel))]
public sealed class RoiChartViewModel : ViewModel, IRoiChartViewModel
{
    private readonly IStrategyProvider _strategyProvider;
    private readonly IStrategyProviderRoiService _strategyProviderRoiService;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private IPrivateCancellationToken? _loadToken;
    private StrategyRoiPeriod _strategyRoiPeriod;
    private IReadOnlyList<Roi> _rois = Array.Empty<Roi>();

    public RoiChartViewModel(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod,
        IStrategyProviderRoiService strategyProviderRoiService, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _strategyProvider = strategyProvider;
        _strategyRoiPeriod = strategyRoiPeriod;
        _strategyProviderRoiService = strategyProviderRoiService;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        LoadRois();
    }

    public StrategyRoiPeriod StrategyRoiPeriod
    {
        get => _strategyRoiPeriod;
        set
        {
            if (SetProperty(ref _strategyRoiPeriod, value))
                LoadRois();
        }
    }

    public IReadOnlyList<Roi> Rois
    {
        get => _rois;
        private set => SetProperty(ref _rois, value);
    }

    private async void LoadRois()
    {
        _loadToken?.Cancel();
        var token = _loadToken = _privateCancellationTokenFactory.Create();
        Rois = Array.Empty<Roi>();
        try
        {
            var rois = await _strategyProviderRoiService.GetRoiAsync(_strategyProvider, _strategyRoiPeriod, token.PublicToken);
            if (token == _loadToken && rois != null)
                Rois = rois;
        }
        catch (OperationCanceledException)
        {
            // A newer load or Dispose took over.
        }
    }

    public override void Dispose()
    {
        _loadToken?.Cancel();
        base.Dispose();
    }
}
