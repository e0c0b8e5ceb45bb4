/*
 * Shows the main economic news item for the current symbol and offers navigation to its details or
 * to the news timeline. A singular async operation runs GetMainNewsInfoAsync once at construction
 * and again on every symbol context change. Each run waits for the provider to be ready, fetches
 * the item for the symbol current at that time, and then clears or replaces MainNewsInfoViewModel.
 * It refreshes IsVisible afterwards, so the card is visible only while an item exists. The details
 * command uses the shown item, and the timeline command uses the symbol's assets and name.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Apps.TradeApp.News;
using Mobile.ViewModels.Apps.TradeApp.News.Details;
using Mobile.ViewModels.Apps.TradeApp.News.Timeline;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

[Export(typeof(ISymbolOverviewNewsCardViewModel))]
public class SymbolOverviewNewsCardViewModel : ViewModel, ISymbolOverviewNewsCardViewModel
{
    private readonly ISingularAsyncOperation _getMainNewsInfoOperation;
    private readonly ICalculatedField<bool> _isVisible;
    private readonly IMainNewsInfoProvider _mainNewsInfoProvider;
    private readonly INavigationService _navigationService;
    private readonly INewsInfoViewModelFactory _newsInfoViewModelFactory;
    private readonly ISymbolContext _symbolContext;

    private INewsInfoViewModel? _mainNewsInfoViewModel;

    public SymbolOverviewNewsCardViewModel(
        ISymbolContext symbolContext,
        IMainNewsInfoProvider mainNewsInfoProvider,
        INewsInfoViewModelFactory newsInfoViewModelFactory,
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService)
    {
        _symbolContext = symbolContext;
        _mainNewsInfoProvider = mainNewsInfoProvider;
        _newsInfoViewModelFactory = newsInfoViewModelFactory;
        _navigationService = navigationService;

        // True only while MainNewsInfoViewModel is non-null; it is refreshed by hand right after
        // each assignment in GetMainNewsInfoAsync.
        _isVisible = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible), () => MainNewsInfoViewModel != null);

        MoreEventsCommand = mobileRelayCommandFactory.Create(ShowNewsTimeline);
        ShowDetailsCommand = mobileRelayCommandFactory.Create(ShowDetails);

        _getMainNewsInfoOperation = singularAsyncOperationFactory.Create(nameof(SymbolOverviewNewsCardViewModel), GetMainNewsInfoAsync);
        // The first load starts here, before the ValueChanged subscription below, so the initial
        // symbol is loaded even if it never changes.
        _getMainNewsInfoOperation.Start(null);
        _symbolContext.ValueChanged += OnSymbolContextChanged;
    }

    public bool IsVisible => _isVisible.Value;

    public INewsInfoViewModel? MainNewsInfoViewModel
    {
        get => _mainNewsInfoViewModel;
        // Unlike SetProperty-style setters, this raises PropertyChanged on every assignment,
        // including null to null.
        private set
        {
            _mainNewsInfoViewModel = value;
            RaisePropertyChanged(nameof(MainNewsInfoViewModel));
        }
    }

    public IMobileCommand MoreEventsCommand { get; }

    public IMobileCommand ShowDetailsCommand { get; }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= OnSymbolContextChanged;
        _getMainNewsInfoOperation.Dispose();
        MoreEventsCommand.Dispose();
        ShowDetailsCommand.Dispose();
        // Only the item currently held is disposed here; the null-conditional covers a card that
        // never received an item.
        MainNewsInfoViewModel?.Dispose();
        base.Dispose();
    }

    private void OnSymbolContextChanged()
    {
        // The same operation object is restarted for the new symbol rather than a new one being
        // created.
        _getMainNewsInfoOperation.Start(null);
    }

    private async Task GetMainNewsInfoAsync(IPublicCancellationToken cancellationToken)
    {
        // Readiness is awaited before the query, so the symbol read on the next line is the one
        // current after the wait.
        await _mainNewsInfoProvider.ReadyAsync(cancellationToken);

        var currentMainNewsInfo = await _mainNewsInfoProvider.GetAsync(_symbolContext.Value, cancellationToken).HandleCancellationForNullable();
        // With no item, the previously shown item is cleared and the card is hidden.
        if (currentMainNewsInfo == null)
        {
            MainNewsInfoViewModel = null;
            _isVisible.Refresh();
            return;
        }

        // The new item replaces the old one and IsVisible is refreshed so the card appears.
        MainNewsInfoViewModel = _newsInfoViewModelFactory.Create(currentMainNewsInfo, true);
        _isVisible.Refresh();
    }

    private void ShowDetails()
    {
        // The command can be invoked while no item is shown, such as before the first load
        // finishes or after a symbol with no news; it then does nothing.
        if (MainNewsInfoViewModel == null)
        {
            return;
        }

        var economicEventInfo = MainNewsInfoViewModel.EconomicEventInfo;
        // Details are keyed by the event's Id, its UTC time, and its currency, which is passed as
        // Asset.
        var parameters = new NewsDetailsViewModelParameters { NewsInfoId = economicEventInfo.Id, DateTime = economicEventInfo.UtcDateTime, Asset = economicEventInfo.Currency };
        _navigationService.Push(typeof(NewsDetailsViewModel), parameters);
    }

    private void ShowNewsTimeline()
    {
        // The timeline is filtered by the calendar alias, or otherwise the name, of both the base
        // and quote assets, plus the symbol name.
        var parameters = new NewsTimelineViewModelParameters
                         {
                             BaseAssetName = _symbolContext.Value.BaseAsset.CalendarAliasOrName, 
                             QuoteAssetName = _symbolContext.Value.QuoteAsset.CalendarAliasOrName, 
                             SymbolName = _symbolContext.Value.Name
                         };

        _navigationService.Push(typeof(NewsTimelineViewModel), parameters);
    }
}
