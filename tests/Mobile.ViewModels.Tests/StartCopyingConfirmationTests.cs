/*
 * Tests two copy-app view models built from stubs, each moved on by completing a
 * TaskCompletionSource from the test. The first runs the start copying command for a live account
 * whose broker configuration asks for follower confirmation, captures the warning page's
 * parameters from the navigation stub and cancels through the page's task. The second builds a
 * select-investment broker before its plant status arrives, then completes the status and checks
 * the title.
 */
using Core.BrokerConfiguration;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Notifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

public class StartCopyingConfirmationTests
{
    /// <summary>
    /// A live account whose broker asks followers to confirm opens the warning page; leaving it starts nothing, and the
    /// start button can be used again.
    /// </summary>
    [Fact]
    public void A_start_cancelled_on_the_warning_page_sends_nothing_and_can_start_again()
    {
        // Other tests leave a stand-in main-thread dispatcher; here the command runs on the calling thread, and so does the
        // start once the page completes its task.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        // With no context to capture, an await on the page's task resumes inside SetResult, so the
        // asserts after it see its effects without waiting.
        SynchronizationContext.SetSynchronizationContext(null);
        // The navigation stub fills this with the second argument of Push, the parameters of the
        // page it opened.
        StartCopyingWarningViewModelParameters page = null;
        // Counts the calls that reach StartCopyingAsync; it must stay 0 after a cancelled page.
        var starts = 0;
        // The broker name keys the configuration dictionary below, whose
        // CreateFollowerConfirmation is true; with the live flag this sends the command to the
        // warning page.
        var account = Stub.Of<ICIdTraderAccount>(("IsLive", true), ("BrokerName", "cysarelmarkets"), ("BrokerTitle", "CysaRel Markets"));
        var selector = Stub.Of<IAccountSelectorViewModel>(("SelectedAccount", Stub.Of<ICopyAccountSelectorItemViewModel>(("Account", account))));
        var command = new StartCopyingCommandFactory(
                Stub.Of<ICopyingManagementService>(("StartCopyingAsync", (Func<object[], object>)(_ => { starts++; return null; }))),
                Stub.Of<IStartCopyingNotificationsFactory>(), new PrivateCancellationTokenFactory(),
                Stub.Of<INavigationService>(("Push", (Func<object[], object>)(a => page = (StartCopyingWarningViewModelParameters)a[1]))),
                Stub.Of<IBrokerConfigurationRepository>(("Set", new Dictionary<string, IBrokerConfiguration>
                    { ["cysarelmarkets"] = new BrokerConfiguration { CreateFollowerConfirmation = true } })),
                Stub.Of<IEquityStopLossValueSourceFactory>(("CreateMinEquityStopLossValueSourceForSelectedAccount", Stub.Of<IMinEquityStopLossValueSource>(("Value", (decimal?)50m)))))
            .Create(Stub.Of<IStrategyContext>(("Value", Stub.Of<IStrategyProvider>(("Name", "Steady Trend")))),
                Stub.Of<IAmountVariableValueSource>(("Value", 200m)), Stub.Of<IStartCopyingViewModelValidator>(),
                Stub.Of<IStartCopyingViewModel>(("AccountSelectorViewModel", selector)));

        // Execute opens the warning page instead of starting, and its parameters carry the
        // strategy name from the strategy context.
        command.Execute();
        Assert.Equal("Steady Trend", page.StrategyName);
        // While the page's task is pending, the command reports that it cannot run again.
        command.RaiseCanExecuteChanged();
        Assert.False(command.CanExecute());

        // Cancelling completes the page's task: no start reaches the service and the command can
        // run again.
        page.Task.SetResult(StartCopyingWarningResult.Canceled);
        Assert.Equal(0, starts);
        Assert.True(command.CanExecute());
    }

    /// <summary>
    /// A broker of the select-investment dialog, shown before its plant status has loaded, shows the status in its title
    /// once it comes in.
    /// </summary>
    [Fact]
    public void A_select_investment_broker_title_shows_the_plant_status_that_loads_after_it_is_shown()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        SynchronizationContext.SetSynchronizationContext(null);
        // Left pending, so the broker view model is built and subscribed before any status exists.
        var status = new TaskCompletionSource<PlantStatus?>();
        // Only the account's broker title, the plant status provider and the real singular async
        // operations matter here. The other dependencies are null, empty stubs or delegates
        // returning null.
        var broker = new SelectInvestmentBrokerViewModel(
            new BrokerAccountSelectorItem(Stub.Of<ICIdTraderAccount>(("BrokerTitle", "CysaRel Markets"))), null,
            Stub.Of<IPlantStatusProvider>(("GetPlantStatusAsync", status.Task)),
            new SingularAsyncOperationFactory((name, callback) => new SingularAsyncOperation(name, callback, new PrivateCancellationTokenFactory())),
            Stub.Of<IFollowerRepository>(), Stub.Of<IFilteredRepositoryItemsCollectionFactory>(), (_, _) => null,
            Stub.Of<IViewModelCollectionFactory>(), (_, _) => null, null);
        var changed = new List<string>();
        broker.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        status.SetResult(PlantStatus.Full);

        Assert.Contains(nameof(broker.Title), changed);
        // The title joins the broker title and the status's own title with a spaced dash.
        Assert.Equal("CysaRel Markets - " + PlantStatus.Full.ToPlantStatusTitle(), broker.Title);
    }
}
