/*
 * Builds the copy-trading services from their assemblies in a container, with stubbed follower and
 * account repositories, and checks two things the followers feed: the popup raised when the server
 * reports an equity stop loss, and the e-mail statements page with its switch. Each test registers
 * its own server side: either a captured callback that raises the event, or a communicator that
 * records requests and answers them.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Copy;
using Mobile.Infrastructure.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A follower stopped by its equity stop loss (the server's event) and the followers' e-mail statements page, through the
/// program's container against an account connection that the test plays.
/// </summary>
public class FollowerNotificationsAndStatementsTests
{
    /// <summary>
    /// xUnit makes a new instance of the test class for each test, so each test gets its own
    /// container and its own list of sent requests.
    /// </summary>
    private readonly ExportContainer _container = new([typeof(CopyAvailableRequestsStatusService).Assembly, typeof(IEmailStatementsViewModel).Assembly,
        typeof(IFollower).Assembly, typeof(PrivateCancellationTokenFactory).Assembly]);
    private readonly List<object> _sent = new();
    /// <summary>
    /// Two followers on one plant: 1104 is copying and 1117 is stopped. The events and requests
    /// below refer to the stopped one by login 3001115 and by Id 1117.
    /// </summary>
    private readonly IFollower _copying = Follower(1104, 3001102, "Steady Trend", FollowerStatus.Started);
    private readonly IFollower _stopped = Follower(1117, 3001115, "Euro Swing", FollowerStatus.Stopped);

    public FollowerNotificationsAndStatementsTests()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        _container.RegisterInstance(Stub.Of<IFollowerRepository>(("IsReady", true), ("Followers", new RepositoryItemsCollection<IFollower>([_copying, _stopped]))));
        // Runs each queued action at once on the calling thread, so UI updates have happened by
        // the time the call returns.
        _container.RegisterInstance(Fake<IUIThreadDispatcher>.Create(("ExecuteAsync", args => { ((Action)args[0])(); return Task.CompletedTask; })));
        _container.RegisterInstance(Stub.Of<ICopyAccountsRepository>(("Accounts", new RepositoryItemsCollection<ICIdTraderAccount>()), ("IsReady", true)));
    }

    [Fact]
    public void The_equity_stop_loss_event_shows_its_notification_for_the_follower_it_names()
    {
        Action<ProtoJMMirroringEquitySLEvent, string> onEvent = null;
        var shown = new List<IPopupNotification>();
        // The service registers its handler here when it is resolved; the handler is kept as
        // onEvent, and a stub disposable is returned as the subscription.
        _container.RegisterInstance(Fake<ICIdCommunicator>.Create(("RegisterCallback", args =>
        {
            onEvent = (Action<ProtoJMMirroringEquitySLEvent, string>)args[0];
            return Fake<IDisposable>.Create();
        })));
        _container.RegisterInstance(Fake<IPopupNotificationService>.Create(("ShowNotification", args => { shown.Add((IPopupNotification)args[0]); return null; })));
        // Resolving the service is what registers the callback; without this step onEvent stays
        // null.
        _container.Resolve<EquityStopLossTriggeredPopupService>();

        // Login 3009999 belongs to no follower, so nothing is shown.
        onEvent(new ProtoJMMirroringEquitySLEvent { PlantId = "live", TraderLogin = 3009999 }, null);
        Assert.Empty(shown);

        // Login 3001115 on plant live matches the Euro Swing follower, and its strategy name goes
        // into the description.
        onEvent(new ProtoJMMirroringEquitySLEvent { PlantId = "live", TraderLogin = 3001115 }, null);
        var notification = Assert.Single(shown);
        Assert.Equal(("Equity Stop Loss triggered", "The Equity Stop Loss for the Euro Swing strategy was triggered.", PopupNotificationState.PriorityAlert),
            (notification.Caption, notification.Description, notification.State));
    }

    [Fact]
    public void The_statements_page_groups_the_active_and_stopped_followers_and_a_switch_asks_the_server()
    {
        _container.RegisterInstance(CopyTradingTests.AnsweringCommunicator.Create(request =>
        {
            _sent.Add(request);
            return (new ProtoJMChangeSendOwnStatementRes(), null);
        }));
        // The page is read straight after it is resolved: because the repository reports ready,
        // the page is already loaded and grouped.
        var page = _container.Resolve<IEmailStatementsViewModel>();

        Assert.False(page.IsLoading);
        // Started followers go under Active and stopped ones under Stopped, with one item in each
        // group here.
        Assert.Equal([("Active", "Steady Trend"), ("Stopped", "Euro Swing")],
            page.Groups.Select(group => (group.Title, ((ISimpleCheckBoxTreeItemViewModel)group.Items.Single()).Title)));
        var item = (IEmailStatementItemViewModel)page.Groups[1].Items.Single();
        Assert.False(item.IsChecked);

        // The item is unchecked, so toggling it asks to turn statements on: the request carries
        // true and the follower's Id 1117, not its login.
        item.ToggleIsCheckedCommand.Execute();

        var request = Assert.IsType<ProtoJMChangeSendOwnStatementReq>(Assert.Single(_sent));
        Assert.Equal((1117L, true), (request.StrategyFollowerId, request.SendOwnStatement));
    }

    private static IFollower Follower(long id, long login, string strategy, FollowerStatus status) =>
        Stub.Of<IFollower>(("Id", id), ("PlantId", "live"), ("TraderLogin", login), ("FollowerStatus", status),
            ("StrategyProvider", Stub.Of<IStrategyProvider>(("Name", strategy))));
}
