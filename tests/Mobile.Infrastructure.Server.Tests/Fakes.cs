/*
 * Gives the server tests hand-made collaborators. FakeServerCommunicator records outgoing requests
 * and delivers pushed messages through a ResponsePublisher to callbacks registered by message
 * type. SetReady lets a test simulate a lost or restored connection. The connection-state fakes
 * record the transitions asked of them, or do nothing at all. The account helpers keep their state
 * in memory. TestAccounts builds a full trader account from a single id.
 */
using System.Threading;
using Core.Tools.Cancellation;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// A trading connection stand-in: records what is sent and hands pushed messages to the callbacks
/// registered for their type, as the real connection does.
/// </summary>
internal sealed class FakeServerCommunicator : ReadyStatusProviderBase, IServerCommunicator
{
    /// <summary>
    /// One publisher holds every registered callback; Push and RegisterCallback both go through it,
    /// so a callback sees only messages pushed after it was registered.
    /// </summary>
    private readonly ResponsePublisher _publisher = new();

    /// <summary>
    /// Every request sent, with or without a reply expected, lands here in order, so tests can
    /// count requests or check their types.
    /// </summary>
    public List<object> SentRequests { get; } = new();

    /// <summary>
    /// Sets the readiness inherited from ReadyStatusProviderBase; the tests flip it to make
    /// repositories clear themselves or ask the server again.
    /// </summary>
    public void SetReady(bool isReady) => IsReady = isReady;

    /// <summary>
    /// The message goes out with an empty client message id, as an unsolicited push does, and the
    /// tests assert on its effects as soon as Push returns.
    /// </summary>
    public void Push(object responseOrEvent) => _publisher.PublishResponse(responseOrEvent, string.Empty);

    public void SendRequestWithoutSubscription(object request) => SentRequests.Add(request);

    /// <summary>
    /// The returned request never completes, so replies reach the code under test only through
    /// Push.
    /// </summary>
    public IServerRequest SendRequest(object request)
    {
        SentRequests.Add(request);
        return new UnansweredRequest();
    }

    /// <summary>
    /// The client message id is dropped, so an external request is recorded like any other.
    /// </summary>
    public IServerRequest SendExternalRequest(object request, string clientMessageId) => SendRequest(request);

    /// <summary>
    /// The returned disposable removes the same handler, so disposing it has the same effect as
    /// calling UnregisterCallback with that handler.
    /// </summary>
    public IDisposable RegisterCallback<TEvent>(Action<TEvent, string> handler)
    {
        _publisher.RegisterCallback(handler);
        return new Core.Tools.Disposables.RelayDisposable(() => _publisher.UnregisterCallback(handler));
    }

    public void UnregisterCallback<TEvent>(Action<TEvent, string> handler) => _publisher.UnregisterCallback(handler);

    public IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, CancellationToken? cancellationToken = default) =>
        throw new NotSupportedException("Not used by these tests");

    public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, IPublicCancellationToken cancellationToken)
        where TResponse : class => throw new NotSupportedException("Not used by these tests");

    public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, CancellationToken cancellationToken)
        where TResponse : class => throw new NotSupportedException("Not used by these tests");

    /// <summary>
    /// Both account properties are null, so code that reads the current account sees none.
    /// </summary>
    public ICIdTraderAccount CurrentTraderAccount => null;

    public ICIdTraderAccount CurrentOrLastTraderAccount => null;

    /// <summary>
    /// The accessors discard handlers, so this event never fires.
    /// </summary>
    public event Action CurrentTraderAccountChanged { add { } remove { } }
}

/// <summary>
/// A request the server has not answered yet.
/// </summary>
internal sealed class UnansweredRequest : IServerRequest
{
    /// <summary>
    /// An empty id means no reply can be matched to this request.
    /// </summary>
    public string ClientMessageId => string.Empty;

    /// <summary>
    /// Both events drop their subscribers, so neither Complete nor Success is ever raised.
    /// </summary>
    public event Action<OperationResultArgs> Complete { add { } remove { } }

    public event Action Success { add { } remove { } }
}

/// <summary>
/// Records each requested move as a string, with its argument where it has one. For example,
/// MoveToAuthenticatingToServerWithAnyAccountState(true) adds "AuthenticatingWithAnyAccount:True".
/// </summary>
internal sealed class RecordingTransition : IServerConnectionStateTransition
{
    public List<string> Moves { get; } = new();

    public event Action<IServerConnectionState> MovedToState;

    /// <summary>
    /// MoveTo records nothing; it only raises MovedToState with the given state, for a listener
    /// that wants the state object itself.
    /// </summary>
    public void MoveTo(IServerConnectionState state) => MovedToState?.Invoke(state);

    public void MoveToDisconnectedState(DisconnectReason disconnectReason) => Moves.Add($"Disconnected:{disconnectReason}");

    public void MoveToAuthenticatedState() => Moves.Add("Authenticated");

    public void MoveToAuthenticatingToServerWithDesiredAccountState() => Moves.Add("AuthenticatingWithDesiredAccount");

    public void MoveToAuthenticatingToServerWithAnyAccountState(bool showDialog) => Moves.Add($"AuthenticatingWithAnyAccount:{showDialog}");

    public void MoveToShowAnotherAccountDialogState() => Moves.Add("ShowAnotherAccountDialog");
}

/// <summary>
/// Supplies a state with the transition it was given and a timeout timer that never ticks.
/// </summary>
internal sealed class StateContext : IServerConnectionStateContext
{
    public StateContext(IServerConnectionStateTransition transition) => Transition = transition;

    public IPowerConsumingMainThreadTimer TimeoutTimer { get; } = new IdleTimer();

    public IServerConnectionStateTransition Transition { get; }

    /// <summary>
    /// Start and Stop only flip IsStarted and Tick drops its handlers, so a state can check whether
    /// its timeout runs, but the timeout never fires.
    /// </summary>
    private sealed class IdleTimer : IPowerConsumingMainThreadTimer
    {
        public TimeSpan Interval { get; set; }

        public bool IsStarted { get; private set; }

        public event Action Tick { add { } remove { } }

        public void Start() => IsStarted = true;

        public void Stop() => IsStarted = false;

        public void Dispose()
        {
        }
    }
}

/// <summary>
/// Always reports Authenticated, and entering or leaving it does nothing.
/// </summary>
internal sealed class AuthenticatedTestState : IServerConnectionState
{
    public ServerConnectionState ConnectionState => ServerConnectionState.Authenticated;

    public string Name => "ServerAuthenticatedState";

    public void Enter()
    {
    }

    public void Exit()
    {
    }
}

internal sealed class AccountRepository : ILoginableCachedAccountRepository
{
    /// <summary>
    /// Wraps the given accounts in a RepositoryItemsCollection; with no arguments the repository
    /// has no accounts.
    /// </summary>
    public AccountRepository(params ICIdTraderAccount[] accounts) => Accounts = new RepositoryItemsCollection<ICIdTraderAccount>(accounts);

    public IRepositoryItems<ICIdTraderAccount> Accounts { get; }
}

/// <summary>
/// Keeps the last account id in memory, and both methods go through Id, so a test can seed or read
/// it directly.
/// </summary>
internal sealed class LastLoggedInAccount : ILastLoggedInCidAccountPersistenceService
{
    public long? Id { get; set; }

    public void SetLastCtidAccountId(long? ctidTraderAccountId) => Id = ctidTraderAccountId;

    public long? GetLastCtidAccountId() => Id;
}

/// <summary>
/// No account is ever rejected: Contains and ContainsDesiredAccount always return false, and adding
/// or removing does nothing.
/// </summary>
internal sealed class NoRejectedSharedAccounts : IRejectedSharedAccountsService
{
    public void AddIfNeeded(ICIdTraderAccount account)
    {
    }

    public void Remove(ICIdTraderAccount account)
    {
    }

    public bool Contains(ICIdTraderAccount account) => false;

    public bool ContainsDesiredAccount() => false;
}

internal static class TestAccounts
{
    /// <summary>
    /// Only the id varies: id 7 gives 1007 as the second argument and the name "Account 7". Both
    /// DateTime.UtcNow arguments are read at each call.
    /// </summary>
    public static ICIdTraderAccount Create(long ctidTraderAccountId) =>
        new CIdTraderAccount(ctidTraderAccountId, 1000 + ctidTraderAccountId, "Account " + ctidTraderAccountId, "plant", "demo1",
            10000m, true, "broker", "Broker", "USD", 2, 100, false, DateTime.UtcNow, AccountType.Hedged, AccountStatus.Active,
            AccountAccessRights.FullAccess, false, false, null, null, false, true, false, false, null, null, false, false,
            DateTime.UtcNow, "trader-token", AccountLifetimeType.Unlimited);
}
