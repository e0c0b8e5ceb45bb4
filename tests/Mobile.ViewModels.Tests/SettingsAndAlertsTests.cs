/*
 * Runs alert, statement, contact-form and asset-class checks against a container built from the
 * view-model assembly. Each test registers the instances it needs before resolving anything from
 * the container. The first two tests give the alert validator and form one symbol context, then
 * set prices or swap the symbol. The other tests read one value or error list from the resolved
 * service.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;
using Core.Tools.Cancellation;
using Mobile.Domain.Localization;
using Mobile.Domain.Application.Events;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Settings.ContactForm;
using Mobile.ViewModels.ValueSources;
using Mobile.Domain.Listeners;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Price alerts, account alerts and contact support through the program's container: the new
/// alert's price rules, the statements-by-e-mail switch that follows the trader the server reports,
/// the contact form's rules, and the trading mode that an asset class's settings hand out.
/// EURUSD-like symbol, bid 1.10000, ask 1.10020.
/// </summary>
public class SettingsAndAlertsTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test starts with a fresh
    /// container and none sees another's registrations.
    /// </summary>
    private readonly ExportContainer _container = new([typeof(CreateNewAlertContentViewModelValidator).Assembly]);

    public SettingsAndAlertsTests()
    {
        // The dispatcher is set only if no earlier test left one in place.
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        _container.RegisterInstance(Stub.Of<ICurrentTraderAccountProvider>());
        _container.RegisterInstance(Stub.Of<ISharingStatusDetectionService>());
        _container.RegisterInstance(Stub.Of<ILastLoggedInUserInformationService>());
    }

    [Fact]
    public void A_price_alert_needs_a_price_its_condition_has_not_met_yet()
    {
        // The symbol context must be registered before the validator is resolved, so the validator
        // checks prices against this bid and ask.
        _container.RegisterInstance<ISymbolContext>(new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m)));
        var validator = _container.Resolve<ICreateNewAlertContentViewModelValidator>();
        // Returns the first error message, or null when the validator reports none, for a form
        // stub that reads its price from the bid side.
        string Error(decimal price, ConditionType condition) => validator.GetErrors(Stub.Of<ICreateNewAlertContentViewModel>(
            ("SpotPrice", (object)price), ("SpotPriceType", SpotPriceType.Bid), ("ConditionType", condition))).FirstOrDefault()?.ErrorMessage;

        // The bid is 1.10000, so "at or above 1.10050" has not happened yet and passes.
        Assert.Null(Error(1.10050m, ConditionType.GreaterThanOrEqualTo));
        // "At or above 1.10000" already holds at a bid of exactly 1.10000, so the condition counts
        // as met.
        Assert.Equal(MobileStrings.PriceValidation_TheConditionIsAlreadyMet, Error(1.10000m, ConditionType.GreaterThanOrEqualTo));
        Assert.Null(Error(1.09950m, ConditionType.LessThanOrEqualTo));
        // A zero price fails with the general invalid-price message, not the already-met one.
        Assert.Equal(MobileStrings.PleaseEnterAValidPrice, Error(0m, ConditionType.GreaterThanOrEqualTo));
    }

    [Fact]
    public void Another_symbol_s_bid_comes_to_the_price_field_after_its_digits()
    {
        var symbol = new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m));
        _container.RegisterInstance<ISymbolContext>(symbol);
        // The services the form sends, navigates and draws with are not looked at here.
        _container.RegisterInstance(Stub.Of<IPriceAlertService>());
        _container.RegisterInstance(Stub.Of<IDialogService>());
        _container.RegisterInstance(Stub.Of<IAnalyticService>());
        _container.RegisterInstance(Stub.Of<INavigationService>());
        _container.RegisterInstance(Stub.Of<ITabletFullScreenChartContext>());
        _container.RegisterInstance<IPrivateCancellationTokenFactory>(new PrivateCancellationTokenFactory());
        _container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", Stub.Of<IEvent<ICurrentCultureChangedListener>>())));
        _container.RegisterInstance(Stub.Of<INavigationCommandFactory>(("Create", (Func<object[], object>)(_ => Stub.Of<INavigationCommand>()))));
        _container.RegisterInstance<Func<ISymbolContext, ISymbolSelectorViewModelWithQuotes>>(_ => Stub.Of<ISymbolSelectorViewModelWithQuotes>());
        // The form gets the same symbol context instance as the container, so replacing its value
        // below reaches the form.
        using var form = _container.Resolve<ICreateNewAlertContentViewModelFactory>().Create(false, symbol,
            _container.Resolve<ICreateNewAlertContentViewModelValidator>(), CreateNewAlertViewNavigationSource.MainPriceAlertTab,
            Stub.Of<ICloseScreenService>(), new PriceAlertPriceContext());
        // Property names are collected in the order the form raises them.
        var changed = new List<string>();
        form.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        // The new symbol's bid, 1.26969, differs from the old one, so the price field has to take
        // it up.
        symbol.Value = TestSymbols.Create(bid: 1.26969m, ask: 1.26989m);

        // The field formats the price at the digits it last heard of.
        Assert.Equal(1.26969m, form.SpotPrice);
        // Digits must be announced before SpotPrice, since the field formats the price with the
        // digits it last received.
        Assert.Equal([nameof(form.Digits), nameof(form.SpotPrice)], changed.Where(name => name is nameof(form.Digits) or nameof(form.SpotPrice)));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Statements_by_e_mail_show_the_switch_the_trading_server_keeps(bool sends)
    {
        // Only the account info's SendOwnStatement flag is set; the value source should show it
        // unchanged for both true and false.
        _container.RegisterInstance(Stub.Of<ITradingAccountInfoRepository>(
            ("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("SendOwnStatement", sends)))));

        Assert.Equal(sends, _container.Resolve<ISendStatementByEmailValueSource>().Value);
    }

    [Fact]
    public void The_contact_form_needs_an_e_mail_a_text_and_the_consent()
    {
        var validator = _container.Resolve<IContactFormViewModelValidator>();
        // Reduces the validator's errors to the names of the properties at fault.
        IEnumerable<string> Errors(string email, string comment, bool consent) => validator.GetErrors(Stub.Of<IContactFormViewModel>(
            ("Email", email), ("Comment", comment), ("Consent", consent))).Select(e => e.PropertyName);

        Assert.Empty(Errors("demo@example.com", "The chart does not scroll past March.", true));
        // An empty comment is the only fault when the address and consent are valid.
        Assert.Equal(["Comment"], Errors("demo@example.com", "", true));
        // "demo@" lacks a domain and consent is off, so Email and Consent fail in that order;
        // Comment is filtered out so the text's rule does not decide this check.
        Assert.Equal(["Email", "Consent"], Errors("demo@", "See https://example.com", false).Except(["Comment"]));
    }

    [Fact]
    public void The_trading_mode_value_source_follows_a_mode_chosen_later_in_the_assets_tab()
    {
        // TradeInLots is true and the memento holds no saved mode, so the value source starts at
        // Lots.
        var settings = new AssetClassSettings(new AssetClass { Id = 1, TradeInLots = true }, new AssetsSettingsMemento(),
            Stub.Of<ITradingAccountInfoRepository>(("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("UpdatedEvent", Stub.Of<IEvent<IUpdatedEventListener>>())))));
        using var mode = settings.CreateValueSource();
        Assert.Equal(AssetClassTradingMode.Lots, mode.Value);

        // A mode set on the settings after the value source was created still reaches its Value.
        settings.TradingModeWithoutFakeSpreadBetting = AssetClassTradingMode.Units;
        Assert.Equal(AssetClassTradingMode.Units, mode.Value);
    }
}
