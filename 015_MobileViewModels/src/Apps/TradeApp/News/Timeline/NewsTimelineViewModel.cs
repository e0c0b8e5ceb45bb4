/*
 * Lists economic calendar events for a base and quote asset over a chosen period, grouped for
 * display, and reloads whenever the period filter changes after initialization. Initialization
 * stores the parameters, announces the title and runs the first load. Each later load cancels and
 * disposes the previous load's token, so only the newest load can publish items and flags. A load
 * waits for the timeline provider to be ready, fetches events for the assets and filter, then has
 * the provider turn them into items with group headers. Dispose cancels any running load.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.Repositories;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.News.Timeline;

/// <summary>
/// Loads the symbol's economic calendar for the selected period (last, this and next week by default) and lists
/// it with group headers; each filter change cancels the load in progress and starts a new one.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(NewsTimelineViewModel), typeof(INewsTimelineViewModel))]
public sealed class NewsTimelineViewModel : PageViewModel<NewsTimelineViewModelParameters>, INewsTimelineViewModel
{
    private readonly IEconomicCalendarRepository _economicCalendarRepository;
    private readonly INewsNavigationService _newsNavigationService;
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private readonly ITimeLineNewsProvider _timeLineNewsProvider;
    /// <summary>
    /// The starting period. Setting Filter before parameters arrive only changes this value, and
    /// the first load then uses it.
    /// </summary>
    private DateTimeFilter _filter = DateTimeFilter.PreviousWeekAndCurrentWeekAndNextWeek;
    private bool _isLoading;
    private bool _isLoadingFailed;
    private IReadOnlyList<IEconomicCalendarItemInfo> _items = Array.Empty<IEconomicCalendarItemInfo>();
    /// <summary>
    /// Token of the latest load; it is replaced at the start of each load and canceled there and in
    /// Dispose.
    /// </summary>
    private IPrivateCancellationToken _loadCancellationToken;
    private NewsTimelineViewModelParameters _parameters;

    public NewsTimelineViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                 IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                 IValidationAdapterFactory validationAdapterFactory,
                                 IEconomicCalendarRepository economicCalendarRepository,
                                 ITimeLineNewsProvider timeLineNewsProvider,
                                 INewsNavigationService newsNavigationService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
        _economicCalendarRepository = economicCalendarRepository;
        _timeLineNewsProvider = timeLineNewsProvider;
        _newsNavigationService = newsNavigationService;
    }

    public override string Title => _parameters?.SymbolName;

    public override string AnalyticScreenId => AnalyticScreen.NewsTimeline;

    public IReadOnlyList<IEconomicCalendarItemInfo> Items
    {
        get => _items;
        private set => SetProperty(ref _items, value);
    }

    public DateTimeFilter Filter
    {
        get => _filter;
        set
        {
            // A changed filter starts a new load without awaiting it, and only once parameters are
            // known. Setting the same value starts nothing, because SetProperty reports no change.
            if (SetProperty(ref _filter, value) && _parameters is not null)
            {
                _ = LoadAsync();
            }
        }
    }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public bool IsLoadingFailed
    {
        get => _isLoadingFailed;
        private set => SetProperty(ref _isLoadingFailed, value);
    }

    public void ShowDetails(IEconomicEventInfo eventInfo) => _newsNavigationService.PushDetailsScreen(eventInfo);

    protected override async Task InitializeAsync(NewsTimelineViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        if (cancellationToken.IsCanceled || parameters is null)
        {
            return;
        }

        _parameters = parameters;
        RaisePropertyChanged(nameof(Title));
        await LoadAsync();
    }

    private async Task LoadAsync()
    {
        // Canceling the previous token makes a load still awaiting its results return at its next
        // check instead of overwriting newer items.
        _loadCancellationToken?.Cancel();
        _loadCancellationToken?.Dispose();
        // Kept in a local so the checks below keep testing this load's own token even after a
        // newer load replaces the field.
        var loadCancellationToken = _privateCancellationTokenFactory.Create();
        _loadCancellationToken = loadCancellationToken;
        var cancellationToken = loadCancellationToken.PublicToken;

        IsLoading = true;
        IsLoadingFailed = false;
        await _timeLineNewsProvider.ReadyAsync(cancellationToken).HandleCancellation();
        if (cancellationToken.IsCanceled)
        {
            return;
        }

        var result = await _economicCalendarRepository
                           .GetAsync(_parameters.BaseAssetName, _parameters.QuoteAssetName, Filter, useCache: true, cancellationToken)
                           .HandleCancellation();
        if (cancellationToken.IsCanceled)
        {
            return;
        }

        // Example: a failed fetch sets Items to an empty list and IsLoadingFailed to true, while a
        // success replaces Items with the grouped list.
        var isLoaded = result is { Succeed: true };
        Items = isLoaded
            ? _timeLineNewsProvider.GetNewsWithGroups(result.Events)
            : Array.Empty<IEconomicCalendarItemInfo>();
        IsLoadingFailed = !isLoaded;
        // A canceled load returns before this point and leaves IsLoading true; the newer load that
        // canceled it resets the flag when it finishes.
        IsLoading = false;
    }

    public override void Dispose()
    {
        _loadCancellationToken?.Cancel();
        _loadCancellationToken?.Dispose();
        base.Dispose();
    }
}
