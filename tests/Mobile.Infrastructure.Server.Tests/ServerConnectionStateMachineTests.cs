/*
 * Drives ServerConnectionStateMachine by moving a RecordingTransition into states, then checks the
 * machine's ConnectionState, its Authenticated and Disconnected events, and the moves the states
 * request. ServerDisconnectedState gets the desired-account storage over _lastLoggedInAccount and
 * an account repository that decides whether the desired account still exists.
 */
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Account;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine;
using Mobile.Infrastructure.Server.Managers.ServerStateMachine.States;

namespace Mobile.Infrastructure.Server.Tests;

public class ServerConnectionStateMachineTests
{
    private readonly RecordingTransition _transition = new();
    private readonly ServerConnectionStateMachine _machine;
    private readonly List<string> _events = new();
    /// <summary>
    /// This object is shared with DesiredAccountStorage, so the test can see the disconnected state
    /// clear the Id once account 7 is gone.
    /// </summary>
    private readonly LastLoggedInAccount _lastLoggedInAccount = new() { Id = 7 };

    public ServerConnectionStateMachineTests()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        _machine = new ServerConnectionStateMachine(_transition);
        _machine.Authenticated += () => _events.Add("Authenticated");
        // Events are kept as text in arrival order with the reason appended, so one list checks
        // both the order and the reason.
        _machine.Disconnected += reason => _events.Add($"Disconnected:{reason}");
    }

    private ServerDisconnectedState Disconnected(DisconnectReason reason, AccountRepository accounts) =>
        new(reason, new StateContext(_transition), accounts, new DesiredAccountStorage(_lastLoggedInAccount), new NoRejectedSharedAccounts());

    [Fact]
    public void On_connect_the_disconnected_state_starts_signing_in_with_the_desired_account_and_the_machine_reports_authenticated()
    {
        // Account 7 is among the accounts, so the desired Id 7 is found and the state moves on to
        // signing in with it.
        var accounts = new AccountRepository(TestAccounts.Create(5), TestAccounts.Create(7));

        _transition.MoveTo(Disconnected(DisconnectReason.Manually, accounts));

        Assert.Equal(ServerConnectionState.Disconnected, _machine.ConnectionState);
        Assert.Equal(["AuthenticatingWithDesiredAccount"], _transition.Moves);

        _transition.MoveTo(new AuthenticatedTestState());

        Assert.Equal(ServerConnectionState.Authenticated, _machine.ConnectionState);
        Assert.Equal(["Disconnected:Manually", "Authenticated"], _events);
    }

    [Fact]
    public void When_the_desired_account_is_gone_the_disconnected_state_signs_in_with_any_account_and_forgets_it()
    {
        var accounts = new AccountRepository(TestAccounts.Create(5));

        _transition.MoveTo(Disconnected(DisconnectReason.Manually, accounts));

        // Only account 5 exists, so Id 7 is missing: the state falls back to any account and sets
        // the stored Id to null.
        Assert.Equal(["AuthenticatingWithAnyAccount:True"], _transition.Moves);
        Assert.Null(_lastLoggedInAccount.Id);
    }

    [Fact]
    public void On_disconnect_the_machine_leaves_authenticated_and_reports_the_reason()
    {
        var accounts = new AccountRepository();
        _transition.MoveTo(new AuthenticatedTestState());
        _events.Clear();

        _transition.MoveTo(Disconnected(DisconnectReason.ConnectionError, accounts));

        Assert.Equal(ServerConnectionState.Disconnected, _machine.ConnectionState);
        Assert.Equal(["Disconnected:ConnectionError"], _events);
        // With no accounts and a connection error, the state requests no move; the test's own two
        // MoveTo calls do not show up in Moves either.
        Assert.Empty(_transition.Moves);
    }
}
