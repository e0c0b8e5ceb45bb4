/*
 * Shows one economic calendar event from the feed. Everything is read once from the item's event
 * info in the constructor: a news info view model created with false as its second argument, the
 * event name as the title, the currency and the country code. One command pushes the affected
 * symbol list for the event's currency. The other asks the news navigation service for the event's
 * details screen. Dispose releases both commands and the news info view model before the base
 * item.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.News;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.AffectedSymbols;

namespace Mobile.ViewModels.Apps.Blotter.Items.EconomicCalendar;

/// <summary>
/// An economic calendar event of the feed: its name, currency and country; the details open the event's page and the
/// affected symbols the list of the currency's symbols.
/// </summary>
[Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(IEconomicCalendarItemViewModel))]
public sealed class EconomicCalendarItemViewModel : BlotterItemViewModelBase, IEconomicCalendarItemViewModel
{
    public EconomicCalendarItemViewModel(
        IEconomicCalendarBlotterItem blotterItem,
        IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
        IAnalyticService analyticService,
        INewsInfoViewModelFactory newsInfoViewModelFactory,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
        INewsNavigationService newsNavigationService)
        : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
    {
        NewsInfoViewModel = newsInfoViewModelFactory.Create(blotterItem.EventInfo, false);
        Title = blotterItem.EventInfo.Name;
        Currency = blotterItem.EventInfo.Currency;
        CountryCode = blotterItem.EventInfo.CountryCode;
        ShowAffectedSymbolsCommand = navigationCommandFactory.Create(() =>
            navigationService.Push(typeof(AffectedSymbolListViewModel), new AffectedSymbolListViewModelParameters { Currency = Currency }));
        // The whole event info is handed over, not just its name or currency.
        ShowDetailsCommand = navigationCommandFactory.Create(() => newsNavigationService.PushDetailsScreen(blotterItem.EventInfo));
    }

    public INewsInfoViewModel NewsInfoViewModel { get; }

    public string Currency { get; }

    public string CountryCode { get; }

    public INavigationCommand ShowAffectedSymbolsCommand { get; }

    public INavigationCommand ShowDetailsCommand { get; }

    public string Title { get; }

    public override void Dispose()
    {
        ShowAffectedSymbolsCommand.Dispose();
        ShowDetailsCommand.Dispose();
        NewsInfoViewModel.Dispose();
        base.Dispose();
    }
}
