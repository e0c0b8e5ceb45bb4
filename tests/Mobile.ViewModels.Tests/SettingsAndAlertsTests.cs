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
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Settings.ContactForm;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Price alerts, account alerts and contact support through the program's container: the new
/// alert's price rules, the statements-by-e-mail switch that follows the trader the server reports,
/// and the contact form's rules. EURUSD-like symbol, bid 1.10000, ask 1.10020.
/// </summary>
public class SettingsAndAlertsTests
{
    private readonly ExportContainer _container = new([typeof(CreateNewAlertContentViewModelValidator).Assembly]);

    public SettingsAndAlertsTests()
    {
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        _container.RegisterInstance(Stub.Of<ICurrentTraderAccountProvider>());
        _container.RegisterInstance(Stub.Of<ISharingStatusDetectionService>());
        _container.RegisterInstance(Stub.Of<ILastLoggedInUserInformationService>());
    }

    [Fact]
    public void A_price_alert_needs_a_price_its_condition_has_not_met_yet()
    {
        _container.RegisterInstance<ISymbolContext>(new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m)));
        var validator = _container.Resolve<ICreateNewAlertContentViewModelValidator>();
        string Error(decimal price, ConditionType condition) => validator.GetErrors(Stub.Of<ICreateNewAlertContentViewModel>(
            ("SpotPrice", (object)price), ("SpotPriceType", SpotPriceType.Bid), ("ConditionType", condition))).FirstOrDefault()?.ErrorMessage;

        Assert.Null(Error(1.10050m, ConditionType.GreaterThanOrEqualTo));
        Assert.Equal(MobileStrings.PriceValidation_TheConditionIsAlreadyMet, Error(1.10000m, ConditionType.GreaterThanOrEqualTo));
        Assert.Null(Error(1.09950m, ConditionType.LessThanOrEqualTo));
        Assert.Equal(MobileStrings.PleaseEnterAValidPrice, Error(0m, ConditionType.GreaterThanOrEqualTo));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Statements_by_e_mail_show_the_switch_the_trading_server_keeps(bool sends)
    {
        _container.RegisterInstance(Stub.Of<ITradingAccountInfoRepository>(
            ("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("SendOwnStatement", sends)))));

        Assert.Equal(sends, _container.Resolve<ISendStatementByEmailValueSource>().Value);
    }

    [Fact]
    public void The_contact_form_needs_an_e_mail_a_text_and_the_consent()
    {
        var validator = _container.Resolve<IContactFormViewModelValidator>();
        IEnumerable<string> Errors(string email, string comment, bool consent) => validator.GetErrors(Stub.Of<IContactFormViewModel>(
            ("Email", email), ("Comment", comment), ("Consent", consent))).Select(e => e.PropertyName);

        Assert.Empty(Errors("demo@example.com", "The chart does not scroll past March.", true));
        Assert.Equal(["Comment"], Errors("demo@example.com", "", true));
        Assert.Equal(["Email", "Consent"], Errors("demo@", "See https://example.com", false).Except(["Comment"]));
    }
}
