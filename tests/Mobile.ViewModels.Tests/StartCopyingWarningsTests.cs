/*
 * Resolves the real start copying warnings view model from a container built over the view models'
 * assembly, with stubs registered for the popup factory, the minimum equity stop loss and the
 * culture service. A validator holding one leverage rule compares a strategy at leverage 100 with
 * a hand-set picked account.
 */
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Localization;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The start copying page's warnings, as the container makes them for the account picked there: an account whose
/// leverage is below the strategy's is warned first (its popup tells of the margin), then the positions opened at once
/// and the equity stop loss applied; picking an account at the strategy's leverage drops the leverage warning.
/// </summary>
public class StartCopyingWarningsTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test of the class.
    /// </summary>
    public StartCopyingWarningsTests()
    {
        // Other tests leave a stand-in main-thread dispatcher that runs nothing; the list's changes run on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
    }

    [Fact]
    public void The_warnings_follow_the_leverage_of_the_picked_account()
    {
        // Collects the first argument of each CreateInformation call, which is the text the popup
        // shows.
        var popups = new List<string>();
        var container = new ExportContainer([typeof(StartCopyingWarningsViewModel).Assembly]);
        container.RegisterInstance(Stub.Of<ISingleStatePopupNotificationFactory>(("CreateInformation", (Func<object[], object>)(a =>
        {
            popups.Add((string)a[0]);
            return Stub.Of<ISingleStatePopupNotification>();
        }))));
        // A minimum of 50 with the account's 2 deposit digits and USD yields the expected message
        // arguments "50.00" and "USD".
        container.RegisterInstance(Stub.Of<IEquityStopLossValueSourceFactory>(("CreateMinEquityStopLossValueSourceForSelectedAccount",
            Stub.Of<IMinEquityStopLossValueSource>(("Value", (decimal?)50m)))));
        // Uses a real event instance because the stub would answer null for this member, and
        // subscribing through null would fail.
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent",
            new Domain.Application.Events.VoidEvent<ICurrentCultureChangedListener>())));
        var strategy = Stub.Of<IStrategyProvider>(("Details", Stub.Of<IStrategyProviderDetails>(("Leverage", 100m))));
        // Leverage 30 is below the strategy's 100, so the leverage warning is present at first.
        // The initializer sets it without raising a change.
        var picked = new PickedAccount { SelectedAccount = Account(30) };
        var rules = Stub.Of<IStartCopyingRulesFactory>(("CreateRules", (Func<object[], object>)(_ =>
            new IStartCopyRule[] { new AccountLeverageShouldBeEqualToStrategyProviderLeverageWarningRule(strategy, picked) })));
        using var validator = new CanStartCopyValidator(strategy, rules, picked, _ => Stub.Of<ISelectedAccountPlantStatusValueSource>());

        // The container supplies a factory delegate; calling it with this validator and account
        // provider builds the warnings view model.
        var warnings = container.Resolve<Func<ICanStartCopyValidator, ISelectedAccountProvider, IStartCopyingWarningsViewModel>>()(validator, picked);

        Assert.Equal([MobileStrings.Copy_YourLeverageIsLessThanTheStrategyProvidersLeverage,
                      MobileStrings.Copy_AllTheOpenPositionsOfTheStrategyWillBeImmediatelyOpened,
                      string.Format(MobileStrings.Copy_EquityStopLossWillBeAppliedAtTheLevelOf_0_1, "50.00", "USD")],
                     warnings.WarningViewModels.Select(w => w.Message));
        // The popup's text is a different string from the warning's own message.
        warnings.WarningViewModels.First().ShowTooltipCommand.Execute();
        Assert.Equal([MobileStrings.Copy_YourLeverageIsLessThanTheStrategyProviderLeverage], popups);

        // Pick raises SelectedAccountChanged. Leverage 200 is not below 100, so only two warnings
        // remain.
        picked.Pick(Account(200));
        Assert.Equal(2, warnings.WarningViewModels.Count());
        Assert.DoesNotContain(MobileStrings.Copy_YourLeverageIsLessThanTheStrategyProvidersLeverage, warnings.WarningViewModels.Select(w => w.Message));
    }

    private static ICIdTraderAccount Account(int leverage) =>
        Stub.Of<ICIdTraderAccount>(("Leverage", leverage), ("DepositCurrency", "USD"), ("DepositCurrencyDigits", 2));

    /// <summary>
    /// Implements the selected account provider by hand: setting SelectedAccount alone notifies
    /// nobody, while Pick does.
    /// </summary>
    private sealed class PickedAccount : ISelectedAccountProvider
    {
        public ICIdTraderAccount SelectedAccount { get; set; }

        public event Action SelectedAccountChanged;

        public void Pick(ICIdTraderAccount account)
        {
            // The account is set before the event fires, so listeners read the new one.
            SelectedAccount = account;
            SelectedAccountChanged?.Invoke();
        }
    }
}
