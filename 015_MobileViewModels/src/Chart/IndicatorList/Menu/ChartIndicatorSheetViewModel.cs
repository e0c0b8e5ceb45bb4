/*
 * Builds the indicator sheet's three entries from the chart, frame, JSON and symbol contexts it is
 * given. Each of the two commands makes a new page from its factory on every tap and opens it
 * through Open, which clears the selected sheet, starts the page's initialization and then pushes
 * the page. The recently used rows exist only after Initialize, which wraps the recently used
 * service's items in a view-model collection and a UI-thread view of that collection.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.IndicatorList.Menu;

/// <summary>
/// The full-screen chart's indicator sheet: the recently used indicators (a tap adds one to the chart and closes the
/// sheet), the page that finds and adds any indicator, and the page that lists the chart's indicators with their
/// parameters. The recently used list is built on Initialize.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartIndicatorSheetViewModel))]
public sealed class ChartIndicatorSheetViewModel : ViewModel, IChartIndicatorSheetViewModel
{
    private readonly IMainThreadIndicatorService _mainThreadIndicatorService;
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IChartFramePeriodContext _chartFramePeriodContext;
    private readonly IChartJsonContext _chartJsonContext;
    private readonly ISymbolContext _symbolContext;
    private readonly IRecentlyUsedIndicatorsService _recentlyUsedIndicatorsService;
    private readonly IViewModelCollectionFactory _viewModelCollectionFactory;
    /// <summary>
    /// Makes one recently used row for a metadata item, fed with this sheet's own contexts and
    /// service.
    /// </summary>
    private readonly Func<IndicatorMetadata, ISymbolContext, IMainThreadIndicatorService, IThreadSafeChartContext, IChartFramePeriodContext,
        IChartJsonContext, ChartRecentlyUsedIndicatorViewModel> _recentlyUsedIndicatorViewModelFactory;
    /// <summary>
    /// Null until Initialize; Dispose allows for that.
    /// </summary>
    private IViewModelCollection<IChartRecentlyUsedIndicatorViewModel> _recentlyUsedIndicators;

    public ChartIndicatorSheetViewModel(IMainThreadIndicatorService mainThreadIndicatorService, IThreadSafeChartContext threadSafeChartContext,
        IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext,
        IRecentlyUsedIndicatorsService recentlyUsedIndicatorsService, IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IndicatorMetadata, ISymbolContext, IMainThreadIndicatorService, IThreadSafeChartContext, IChartFramePeriodContext, IChartJsonContext,
            ChartRecentlyUsedIndicatorViewModel> recentlyUsedIndicatorViewModelFactory,
        IAddIndicatorViewModelFactory addIndicatorViewModelFactory,
        Func<IMainThreadIndicatorService, IThreadSafeChartContext, IIndicatorCollectionViewModel> indicatorCollectionViewModelFactory,
        INavigationService navigationService, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _mainThreadIndicatorService = mainThreadIndicatorService;
        _threadSafeChartContext = threadSafeChartContext;
        _chartFramePeriodContext = chartFramePeriodContext;
        _chartJsonContext = chartJsonContext;
        _symbolContext = symbolContext;
        _recentlyUsedIndicatorsService = recentlyUsedIndicatorsService;
        _viewModelCollectionFactory = viewModelCollectionFactory;
        _recentlyUsedIndicatorViewModelFactory = recentlyUsedIndicatorViewModelFactory;

        // A new add-indicator page on every tap, told that it was opened from the full-screen
        // chart.
        AddIndicatorCommand = mobileRelayCommandFactory.Create(() =>
        {
            // The cast needs the factory's page to implement IInitializableViewModel; any other
            // type throws InvalidCastException.
            var addIndicatorViewModel = (IInitializableViewModel)addIndicatorViewModelFactory.Create(mainThreadIndicatorService,
                chartFramePeriodContext, chartJsonContext, symbolContext);
            Open(addIndicatorViewModel, new AddIndicatorViewModelParameters { IsOpenedFromFullScreenChart = true }, navigationService);
        });
        // A new indicator list page on every tap, initialized with no parameter.
        ShowIndicatorsCommand = mobileRelayCommandFactory.Create(() =>
            Open((IInitializableViewModel)indicatorCollectionViewModelFactory(mainThreadIndicatorService, threadSafeChartContext), null, navigationService));
    }

    /// <summary>
    /// Null until Initialize sets it and raises the change that bindings need to pick it up.
    /// </summary>
    public UIThreadCollection<IChartRecentlyUsedIndicatorViewModel> RecentlyUsedIndicators { get; private set; }

    public IMobileCommand AddIndicatorCommand { get; }

    public IMobileCommand ShowIndicatorsCommand { get; }

    public void Initialize()
    {
        // Mirrors the recently used service's items, one row for each metadata item, made by the
        // factory with this sheet's contexts.
        _recentlyUsedIndicators = _viewModelCollectionFactory.Create<IndicatorMetadata, IChartRecentlyUsedIndicatorViewModel>(
            _recentlyUsedIndicatorsService.Items,
            metadata => _recentlyUsedIndicatorViewModelFactory(metadata, _symbolContext, _mainThreadIndicatorService, _threadSafeChartContext,
                _chartFramePeriodContext, _chartJsonContext));
        RecentlyUsedIndicators = _recentlyUsedIndicators.AsUIThreadCollection();
        RaisePropertyChanged(nameof(RecentlyUsedIndicators));
    }

    /// <summary>
    /// The sheet closes as the page opens over the chart.
    /// </summary>
    private void Open(IInitializableViewModel page, object parameter, INavigationService navigationService)
    {
        // Clearing the selected sheet comes before the push, so the sheet is already gone when the
        // page appears.
        _threadSafeChartContext.SelectedSheetContext.SetValue(null);
        // The returned task is not awaited, so the page is pushed without waiting for its
        // initialization to finish.
        page.InitializeAsync(parameter);
        navigationService.Push(page);
    }

    public override void Dispose()
    {
        AddIndicatorCommand.Dispose();
        ShowIndicatorsCommand.Dispose();
        // Null-conditional because Initialize may never have run; the UI-thread view is disposed
        // before the collection it wraps.
        RecentlyUsedIndicators?.Dispose();
        _recentlyUsedIndicators?.Dispose();
        base.Dispose();
    }
}
