/*
 * Base view model for one entry in the add-indicator list, whose select command adds the entry's
 * indicator through the main-thread indicator service when the limit service allows it. A
 * successful selection adds the indicator and reports it to analytics with the symbol name and
 * chart contexts. It then marks the name as recently used and calls the subclass hook
 * OnIndicatorAdded. Name and TimeStamp are read straight from the indicator metadata.
 */
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public abstract class IndicatorItemViewModelBase : ViewModel, IIndicatorItemViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(IndicatorItemViewModelBase));

    private readonly IChartFramePeriodContext _chartFramePeriodContext;

    private readonly IChartJsonContext _chartJsonContext;

    private readonly IIndicatorAnalyticService _indicatorAnalyticService;

    private readonly IIndicatorLimitService _indicatorLimitService;

    private readonly IMainThreadIndicatorService _mainThreadIndicatorService;

    private readonly IndicatorMetadata _metadata;

    private readonly IRecentlyUsedIndicatorsService _recentlyUsedIndicatorsService;

    private readonly ISymbolContext _symbolContext;

    private bool _disposed;

    protected IndicatorItemViewModelBase(
        IndicatorMetadata metadata,
        ISymbolContext symbolContext,
        IMainThreadIndicatorService mainThreadIndicatorService,
        IChartFramePeriodContext chartFramePeriodContext,
        IChartJsonContext chartJsonContext,
        IIndicatorLimitService indicatorLimitService,
        IIndicatorAnalyticService indicatorAnalyticService,
        IRecentlyUsedIndicatorsService recentlyUsedIndicatorsService)
    {
        _metadata = metadata;
        _symbolContext = symbolContext;
        _mainThreadIndicatorService = mainThreadIndicatorService;
        _chartFramePeriodContext = chartFramePeriodContext;
        _chartJsonContext = chartJsonContext;
        _indicatorLimitService = indicatorLimitService;
        _indicatorAnalyticService = indicatorAnalyticService;
        _recentlyUsedIndicatorsService = recentlyUsedIndicatorsService;

        // The command is created once per item and released in Dispose.
        SelectCommand = new MobileRelayCommand(Select);
    }

    public string Name => _metadata.Name;

    public long TimeStamp => _metadata.LastAccessTimestamp;

    public IMobileCommand SelectCommand { get; }

    /// <summary>
    /// Runs only after a selection passed the limit check and the add, tracking and recently-used
    /// steps have run.
    /// </summary>
    protected abstract void OnIndicatorAdded();

    private void Select()
    {
        // When the limit check fails, only the warning is shown; nothing is added, tracked or
        // marked as used.
        if (!_indicatorLimitService.CanAddIndicator(_mainThreadIndicatorService, _metadata))
        {
            _indicatorLimitService.ShowWarning();
            return;
        }

        _mainThreadIndicatorService.AddIndicator(_metadata);
        _indicatorAnalyticService.TrackIndicatorAdded(_metadata.Name,
            _symbolContext.Value.Name,
            _chartFramePeriodContext,
            _chartJsonContext);
        _recentlyUsedIndicatorsService.MarkAsUsed(_metadata.Name);
        OnIndicatorAdded();
    }

    /// <summary>
    /// A second call only logs an error and returns, so SelectCommand and the base are disposed
    /// once; the flag is set before either is disposed.
    /// </summary>
    public override void Dispose()
    {
        if (_disposed)
        {
            _logger.Error($"BRINOVEL-9487 Double dispose is prohibited for {GetType().Name}");
            return;
        }
        _disposed = true;
        SelectCommand.Dispose();
        base.Dispose();
    }
}
