using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

/// <summary>
/// ROI points over the chosen period, loaded again whenever the period changes; empty while loading or when the server
/// has none. A subclass says where the points come from and starts the first load once it is set up.
/// </summary>
public abstract class RoiChartViewModelBase : ViewModel
{
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private IPrivateCancellationToken? _loadToken;
    private StrategyRoiPeriod _strategyRoiPeriod;
    private IReadOnlyList<Roi> _rois = Array.Empty<Roi>();

    protected RoiChartViewModelBase(StrategyRoiPeriod strategyRoiPeriod, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _strategyRoiPeriod = strategyRoiPeriod;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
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
        private set
        {
            if (SetProperty(ref _rois, value))
                OnRoisChanged();
        }
    }

    protected abstract Task<IReadOnlyList<Roi>> LoadRoisAsync(StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken);

    protected virtual void OnRoisChanged()
    {
    }

    protected async void LoadRois()
    {
        _loadToken?.Cancel();
        var token = _loadToken = _privateCancellationTokenFactory.Create();
        Rois = Array.Empty<Roi>();
        try
        {
            var rois = await LoadRoisAsync(_strategyRoiPeriod, token.PublicToken);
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
