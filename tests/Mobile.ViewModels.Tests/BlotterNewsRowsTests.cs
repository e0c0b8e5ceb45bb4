/*
 * Checks that the program's row factory, taken from its container, gives each kind of feed item
 * its own row type and fills the row from the item. News articles and broker messages both get the
 * article row, while calendar events and opened accounts get rows of their own.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Events.BrokerMessages;
using Mobile.Domain.Blotter.Events.FxStreetNews;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.Blotter.Items;
using Mobile.ViewModels.Apps.Blotter.Items.AccountCreated;
using Mobile.ViewModels.Apps.Blotter.Items.EconomicCalendar;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The news app's rows: the program's container makes the row of each kind of feed item.
/// </summary>
public class BlotterNewsRowsTests
{
    [Fact]
    public void News_articles_broker_messages_calendar_events_and_opened_accounts_get_their_rows()
    {
        var container = new ExportContainer([typeof(BlotterItemViewModelFactory).Assembly]);
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Stub.Of<IAnalyticService>());
        // The time source factory's Create returns a stub source, so rows are made without real
        // time formatting.
        container.RegisterInstance(Stub.Of<IBlotterTimeValueSourceFactory>(("Create", Stub.Of<IValueSourcePerDependency<string>>())));
        var factory = container.Resolve<IBlotterItemViewModelFactory>();
        // One timestamp serves all items; the rows' times are not checked.
        var now = DateTime.UtcNow;

        var article = Assert.IsAssignableFrom<IFxStreetNewsItemViewModel>(factory.Create(
            new FxStreetNewsItem(1, BlotterItemType.CryptoNews, now, "CryptoNewsItem", "Bitcoin near its high", null, "BTC gains", "<p>BTC</p>")));
        // A broker message gets the same row interface as a news article.
        var message = Assert.IsAssignableFrom<IFxStreetNewsItemViewModel>(factory.Create(
            new BrokerMessageNewsItem(2, BlotterItemType.BrokerMessageNews, now, "BrokerMessageNews", "Holiday hours", null, "Early close", "<p>18:00</p>")));
        var calendar = Assert.IsAssignableFrom<IEconomicCalendarItemViewModel>(factory.Create(new EconomicCalendarBlotterItem(3, now, "CsEconomicCalendar",
            Stub.Of<IEconomicEventInfo>(("Name", "Rate decision"), ("Currency", "EUR"), ("CountryCode", "EU")))));
        var opened = Assert.IsAssignableFrom<IAccountCreatedItemViewModel>(factory.Create(
            new AccountCreatedItem(4, now, "BlotterAccountCreate", 3001039, true, "USD", 30m, AccountType.Hedged)));

        Assert.Equal(("Bitcoin near its high", "BTC gains"), (article.Title, article.Summary));
        Assert.Equal("Holiday hours", message.Title);
        Assert.Equal(("Rate decision", "EUR", "EU"), (calendar.Title, calendar.Currency, calendar.CountryCode));
        // The calendar row's news info holds the same event info the row was made from.
        Assert.Equal("Rate decision", calendar.NewsInfoViewModel.EconomicEventInfo.Name);
        // The account row builds its title from the live flag and the account number, shows
        // leverage 30 as "1:30" and shows the hedged type as "Hedging".
        Assert.Equal(("Live 3001039", "USD", "1:30", "Hedging", true), (opened.Title, opened.DepositCurrency, opened.Leverage, opened.AccountTypeString, opened.IsLive));
    }
}
