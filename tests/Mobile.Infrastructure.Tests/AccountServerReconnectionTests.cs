/*
 * Wires the program's login service, main connection manager, connection manager, auto-connect
 * service and close-only disconnection service around one connection whose members are lambdas
 * over shared locals. Connect sets isReady and raises Connected. Disconnect clears isReady and
 * raises Disconnected with the given reason. Each token-auth request adds to tokenLogins. After
 * one token sign-in, raising the close-only account's Updated drives a disconnect, and the test
 * waits on ProfileUpdated for the second sign-in. LogOut must then leave the count at two and no
 * logged-in user. The body runs inside a main-thread dispatcher.
 */
using Core.Protobuf.CId.Messages;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Persistence;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Application.ApplicationVersion;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.Infrastructure.Server.Connection.CId.Promises;
using Mobile.Infrastructure.Server.Connections.CId;
using Mobile.Infrastructure.Server.Managers;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.AutoConnect;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The live account made close-only: its watcher disconnects from the account server, and the kept sign-in signs in
/// again; a sign-out does not.
/// </summary>
public class AccountServerReconnectionTests
{
	[Fact]
	public async Task A_close_only_disconnect_signs_in_again_and_a_sign_out_does_not()
	{
		// On a main thread with its dispatcher, as in the app: what the drop posts runs once the disconnect is done.
		using var main = new QueueThreadDispatcher("Main", ThreadKind.Main);
		// The task started on the main thread is captured so that its own completion, and any
		// assertion it throws, is awaited here as well.
		Task test = null;
		await main.RunAsyncOnMainThread(() => test = DisconnectAndSignOut());
		await test;
	}

	private static async Task DisconnectAndSignOut()
	{
		var tokenLogins = 0;
		var isReady = false;
		// These hold the handlers the services subscribe through add_Connected, add_Disconnected
		// and add_Updated. The connection lambdas and updated() invoke them directly, so they must
		// be set before Connect, Disconnect or updated() is called.
		Action connected = null, updated = null;
		Action<DisconnectReason> disconnected = null;
		var connection = Stub.Of<ICIdConnection>(("IsReady", (Func<object[], object>)(_ => isReady)),
			("add_Connected", (Func<object[], object>)(a => connected += (Action)a[0])),
			("add_Disconnected", (Func<object[], object>)(a => disconnected += (Action<DisconnectReason>)a[0])),
			("Connect", (Func<object[], object>)(_ => { isReady = true; connected(); return null; })),
			("Disconnect", (Func<object[], object>)(a => { isReady = false; disconnected((DisconnectReason)a[0]); return null; })),
			("SendRequestAsTask", (Func<object[], object>)(_ => { tokenLogins++; return Task.FromResult(new RequestResult<ProtoCHCtidTokenAuthRes>(true, new ProtoCHCtidTokenAuthRes(), null)); })),
			("SendRequestAsTaskWithTimeout", Task.FromResult(new RequestResult<object>(true, null, null))));
		var loginService = new CIdLoginService(new CIdLoginMemento(), new Lazy<IPersistenceService>(Stub.Of<IPersistenceService>(("SaveMementoAsync", Task.CompletedTask))));
		var cId = new CIdMainConnectionManager(_ => connection, loginService, null,
			Stub.Of<ICIdTokenAuthenticationResultFactory>(("Create", new CIdTokenAuthenticationResult(
				new CIdUserProfile(1001, "demo@example.com", "demo", "kept-token", true, DateTime.UtcNow, "en", null, true, CTIdStatus.Active), "kept-token", null))),
			null, Stub.Of<ICheckApplicationVersionService>(("CheckAsync", Task.FromResult(CheckApplicationVersionResult.Successful))), null,
			new Lazy<ICreateReferralService>(Stub.Of<ICreateReferralService>()));
		var connectionManager = new ConnectionManager(Stub.Of<IServerConnectionManager>(), cId, null, Stub.Of<IConnectionDependentServicesInitializer>(), null, null);
		var reconnected = new SemaphoreSlim(0);
		_ = new AutoConnectService(connectionManager, loginService);
		var account = Stub.Of<ICIdTraderAccount>(("AccountAccessRights", AccountAccessRights.CloseOnly),
			("add_Updated", (Func<object[], object>)(a => updated += (Action)a[0])), ("remove_Updated", (Func<object[], object>)(a => updated -= (Action)a[0])));
		_ = new OnTradingAccountDisableDisconnectionService(connectionManager, Stub.Of<ICurrentTraderAccountProvider>(("CurrentTraderAccount", account)));
		// The first sign-in sets tokenLogins to 1. ProfileUpdated is subscribed only after it, so
		// the release the test waits for comes from a later sign-in.
		await cId.LoginWithToken("kept-token");
		cId.ProfileUpdated += () => reconnected.Release();

		// Raising Updated on the close-only account starts the disconnect and the sign-in that
		// follows it. The wait is capped at 10 seconds, so a missing sign-in fails the test
		// instead of hanging it.
		updated();
		Assert.True(await reconnected.WaitAsync(TimeSpan.FromSeconds(10)));
		Assert.Equal(2, tokenLogins);
		Assert.True(cId.IsReady);

		// After a sign-out no further sign-in may follow. The half-second delay gives any posted
		// reconnect time to run before the count is checked again.
		await cId.LogOut();
		await Task.Delay(500);
		Assert.Equal(2, tokenLogins);
		Assert.Null(cId.LoggedInUser);
	}
}
