/*
 * Page view model for choosing an indicator, offering two views of the indicator registry: an
 * expandable grouped list and a flat list filtered by text. FilterText sits in a thread-safe
 * field. Its change callback pushes the pattern into the indicator filter and then refreshes two
 * calculated visibility flags. The grouped list shows while the text is null or empty, and the
 * filtered list shows once it has characters. InitializeAsync builds both lists once and records
 * whether the page came from the full-screen chart, so that the opened and closed notifications
 * are sent as a pair. Dispose releases the lists, the group view models and the filter field
 * before the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public class AddIndicatorViewModel: PageViewModel<AddIndicatorViewModelParameters>, IAddIndicatorViewModel
{
    private readonly IChartFramePeriodContext _chartFramePeriodContext;
    private readonly IChartJsonContext _chartJsonContext;
    private readonly ICloseScreenService _closeScreenService;
    private readonly IExpandableCollectionAdapterFactory _expandableCollectionAdapterFactory;
    private readonly IFilteredRepositoryItemsCollectionFactory _filteredRepositoryItemsCollectionFactory;
    /// <summary>
    /// Backing store for FilterText. Each Set calls OnFilterTextChanged with the new value.
    /// </summary>
    private readonly IThreadSafeField<string> _filterText;
    private readonly IIndicatorCollectionFactory _indicatorCollectionFactory;
    private readonly IIndicatorFilter _indicatorFilter;
    private readonly IIndicatorTreeViewModelFactory _indicatorTreeViewModelFactory;
    /// <summary>
    /// Both flags cache their value and only recompute from _filterText when Refresh is called.
    /// </summary>
    private readonly ICalculatedField<bool> _isFilteredListVisible;
    private readonly ICalculatedField<bool> _isGroupedListVisible;
    private readonly IMainThreadIndicatorService _mainThreadIndicatorService;
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;
    private readonly ISymbolContext _symbolContext;
    private readonly IViewModelCollectionFactory _viewModelCollectionFactory;
    /// <summary>
    /// These four fields stay null until TryToCreateInnerViewModels runs, which is why Dispose uses
    /// null-conditional calls on them.
    /// </summary>
    private IFilteredRepositoryItemsCollection<AlgoModel.Metadata.IndicatorMetadata> _filteredIndicators;
    private UIThreadCollection<IIndicatorItemViewModelBase> _filteredIndicatorViewModels;
    private IExpandableCollectionAdapter _groupedIndicators;
    private IList<IAddIndicatorGroupViewModel> _groupViewModels;
    /// <summary>
    /// Guard so that repeated initialization does not build a second set of lists and leak the
    /// first.
    /// </summary>
    private bool _innerViewModelsCreated;
    private bool _isOpenedFromFullScreenChart;
    /// <summary>
    /// The adapter over the group view models. GroupedIndicators is a UI-thread wrapper of it, and
    /// both are disposed separately.
    /// </summary>
    private IExpandableCollectionAdapter _mainThreadExpandableCollectionAdapter;

    public AddIndicatorViewModel(IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext, IMainThreadDispatcher mainThreadDispatcher, IPrivateCancellationTokenFactory privateCancellationTokenFactory, IIndicatorCollectionFactory indicatorCollectionFactory, IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, Func<IIndicatorFilter> indicatorFilterFactory, IViewModelCollectionFactory viewModelCollectionFactory, IIndicatorTreeViewModelFactory indicatorTreeViewModelFactory, IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService, ICloseScreenServiceFactory closeScreenServiceFactory, IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _mainThreadIndicatorService = mainThreadIndicatorService;
        _chartFramePeriodContext = chartFramePeriodContext;
        _chartJsonContext = chartJsonContext;
        _symbolContext = symbolContext;
        _indicatorCollectionFactory = indicatorCollectionFactory;
        _expandableCollectionAdapterFactory = expandableCollectionAdapterFactory;
        _filteredRepositoryItemsCollectionFactory = filteredRepositoryItemsCollectionFactory;
        // The filter is obtained once here and then handed to the filtered collection built later,
        // so SetPattern in OnFilterTextChanged reaches that collection.
        _indicatorFilter = indicatorFilterFactory();
        _viewModelCollectionFactory = viewModelCollectionFactory;
        _indicatorTreeViewModelFactory = indicatorTreeViewModelFactory;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        _filterText = ThreadSafeFields.CreateMutable<string>(this, OnFilterTextChanged);
        _isGroupedListVisible = CalculatedFields.CreateCalculatedField<bool>(this, nameof(IsGroupedListVisible), GetGroupedListVisibility);
        _isFilteredListVisible = CalculatedFields.CreateCalculatedField<bool>(this, nameof(IsFilteredListVisible), GetFilteredListVisibility);
        ClearFilterCommand = new MobileRelayCommand(ClearFilter);
        // The service is created for this page and passed to every item view model, so items can
        // close this screen.
        _closeScreenService = closeScreenServiceFactory.CreateAndInitializeCloseScreenService(this);
    }

    public override string Title => LocalizedStrings.MobileStrings.AddIndicator;

    public override string AnalyticScreenId { get; } = "FindAndAddIndicator";

    public string FilterText
    {
        get => _filterText.Get();
        set => _filterText.Set(value);
    }

    public UIThreadCollection<IIndicatorItemViewModelBase> FilteredIndicators
    {
        get => _filteredIndicatorViewModels;
        private set => SetProperty(ref _filteredIndicatorViewModels, value);
    }

    public bool IsGroupedListVisible => _isGroupedListVisible.Value;

    public bool IsFilteredListVisible => _isFilteredListVisible.Value;

    public IExpandableCollectionAdapter GroupedIndicators
    {
        get => _groupedIndicators;
        private set => SetProperty(ref _groupedIndicators, value);
    }

    public IMobileCommand ClearFilterCommand { get; }

    /// <summary>
    /// The base initialization runs first. The lists are then built or their visibility refreshed,
    /// and only after that is the full-screen flag stored and reported.
    /// </summary>
    protected override async Task InitializeAsync(AddIndicatorViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        TryToCreateInnerViewModels();
        _isOpenedFromFullScreenChart = parameters.IsOpenedFromFullScreenChart;

        if (_isOpenedFromFullScreenChart)
        {
            // Dispose checks the same flag, so every NotifyScreenOpened here is matched by
            // NotifyScreenClosed.
            _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
        }
    }

    /// <summary>
    /// Null counts as empty, so clearing the filter switches back to the grouped list.
    /// </summary>
    private void ClearFilter() => FilterText = null;

    private bool GetGroupedListVisibility() => _filterText.Get().IsNullOrEmpty();

    private bool GetFilteredListVisibility() => _filterText.Get().HasChars();

    /// <summary>
    /// The pattern is set before the flags refresh, so the filtered list already holds the new
    /// matches when it becomes visible. For example, typing "r" filters the list and makes
    /// IsFilteredListVisible true and IsGroupedListVisible false.
    /// </summary>
    private void OnFilterTextChanged(string latestValue)
    {
        _indicatorFilter.SetPattern(latestValue);
        _isGroupedListVisible.Refresh();
        _isFilteredListVisible.Refresh();
    }

    /// <summary>
    /// The visibility flags are refreshed on every call, even when the lists already exist and the
    /// method returns early.
    /// </summary>
    private void TryToCreateInnerViewModels()
    {
        _isGroupedListVisible.Refresh();
        _isFilteredListVisible.Refresh();

        if (_innerViewModelsCreated)
        {
            return;
        }

        // The groups are built with this page's symbol, chart contexts and close service. A
        // recently used group may come first.
        _groupViewModels = _indicatorCollectionFactory.CreateGroupedViewModels(_symbolContext, _closeScreenService, _mainThreadIndicatorService, _chartFramePeriodContext, _chartJsonContext);
        _mainThreadExpandableCollectionAdapter = _expandableCollectionAdapterFactory.Create<IIndicatorItemViewModelBase>(_groupViewModels);
        GroupedIndicators = _mainThreadExpandableCollectionAdapter.AsUIThreadCollection();

        // The flat source is a snapshot of all registry metadata wrapped for the main thread, and
        // _indicatorFilter narrows what passes through.
        _filteredIndicators = _filteredRepositoryItemsCollectionFactory.Create(new RepositoryItemsCollection<AlgoModel.Metadata.IndicatorMetadata>(_indicatorCollectionFactory.CreatePlainList(), ThreadKind.MainThread), _indicatorFilter);
        // Each metadata entry that passes the filter is mapped to an item view model with the same
        // contexts as the grouped items.
        FilteredIndicators = _viewModelCollectionFactory.Create(_filteredIndicators, md => _indicatorTreeViewModelFactory.CreateItemViewModel(_mainThreadIndicatorService, md, _symbolContext, _closeScreenService, _chartFramePeriodContext, _chartJsonContext)).AsUIThreadCollection();
        
        _innerViewModelsCreated = true;
    }

    public override void Dispose()
    {
        // Only notifies when InitializeAsync reported the opening, which keeps the two calls
        // paired.
        if (_isOpenedFromFullScreenChart)
        {
            _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        }

        // Wrappers are released before the collections they wrap, and the filter field goes last
        // before the base.
        ClearFilterCommand.Dispose();
        GroupedIndicators?.Dispose();
        _mainThreadExpandableCollectionAdapter?.Dispose();
        _groupViewModels?.DisposeAll();
        _filteredIndicators?.Dispose();
        FilteredIndicators?.Dispose();
        _filterText.Dispose();
        base.Dispose();
    }
}
