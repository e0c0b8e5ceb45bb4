/*
 * Loads one economic calendar event when the page is initialized and exposes it, with loading and
 * failure flags, for the view. The base initialization runs first. The load is skipped when
 * initialization was canceled or got no parameters. A cancellation seen after the repository call
 * leaves the flags as they were. The title is the event's name and is announced again whenever the
 * event changes.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.Repositories;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.News.Details;

/// <summary>
/// Details of one economic calendar event (name, results, description), loaded from the economic
/// calendar when the screen is initialized.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(NewsDetailsViewModel), typeof(INewsDetailsViewModel))]
public sealed class NewsDetailsViewModel : PageViewModel<NewsDetailsViewModelParameters>, INewsDetailsViewModel
{
    private readonly IEconomicCalendarRepository _economicCalendarRepository;
    private IEconomicEventInfo _eventInfo;
    private bool _isLoading;
    private bool _isLoadingFailed;

    public NewsDetailsViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                IValidationAdapterFactory validationAdapterFactory,
                                IEconomicCalendarRepository economicCalendarRepository)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _economicCalendarRepository = economicCalendarRepository;
    }

    public override string Title => EventInfo?.Name;

    public override string AnalyticScreenId => AnalyticScreen.NewsDetails;

    /// <summary>
    /// Null until the event is loaded, and when it could not be found.
    /// </summary>
    public IEconomicEventInfo EventInfo
    {
        get => _eventInfo;
        private set
        {
            // Title is derived from EventInfo, so a changed event must also raise Title for bound
            // views.
            if (SetProperty(ref _eventInfo, value))
            {
                RaisePropertyChanged(nameof(Title));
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

    protected override async Task InitializeAsync(NewsDetailsViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        // With null parameters there is nothing to look up, so the page keeps no event and both
        // flags stay false.
        if (cancellationToken.IsCanceled || parameters is null)
        {
            return;
        }

        IsLoading = true;
        IsLoadingFailed = false;
        // Looks up the event by asset, id and date, allowing a cached answer.
        var result = await _economicCalendarRepository
                           .GetByIdAsync(parameters.Asset, parameters.NewsInfoId, parameters.DateTime, useCache: true, cancellationToken)
                           .HandleCancellation();
        // Returns before touching the flags, so a canceled load never publishes a result.
        if (cancellationToken.IsCanceled)
        {
            return;
        }

        IsLoading = false;
        // A null result and one with Succeed false both count as failures; EventInfo then becomes
        // null and IsLoadingFailed true.
        var isFound = result is { Succeed: true };
        IsLoadingFailed = !isFound;
        EventInfo = isFound ? result.EventInfo : null;
    }
}
