/*
 * All account-server traffic goes through one shared instance, exported under five interfaces.
 * Every sign-in path first awaits ConnectAsync, which starts at most one connect attempt at a time
 * and runs the version check after it. Except for the external-token path, each then sends its own
 * request and ends in CompleteLogin or FailLogin, which set readiness, the published status and
 * the login service, and raise the events. Connection events come back through
 * OnConnectionConnected and OnConnectionDisconnected, which settle the pending attempt.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Promises;
using Mobile.Domain.Services;
using Mobile.Infrastructure.Server.Application.ApplicationVersion;
using Mobile.Infrastructure.Server.Connection.CId.Promises;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connections.CId;

/// <summary>
/// The app's one logged-in connection to the account server. It creates the main CIdConnection on
/// the first login, waits until the connection is Ready (proxy chosen and checked), then sends the
/// login request; the manager is Ready while the connection is Ready and a user is logged in. A
/// successful login stores the tokens in the login service; a refused one raises LoginError and
/// leaves the user logged out. Runs on the main thread.
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdMainConnectionManager), typeof(ICIdMainConnectionStatusProvider), typeof(ICIdLoggedInUserService), typeof(ICIdCommunicator), typeof(ICIdCurrentProxyInfoProvider))]
public class CIdMainConnectionManager : ReadyStatusProviderBase, ICIdMainConnectionManager, ICIdCurrentProxyInfoProvider, IDisposable
{
	private const string NotConnectedErrorCode = "CID_NOT_CONNECTED";

	private const string ExternalTokenNotSupportedErrorCode = "CID_EXTERNAL_TOKEN_NOT_SUPPORTED";

	/// <summary>
	/// How long ConnectAsync waits for a pending attempt to report connected or disconnected before
	/// giving up.
	/// </summary>
	private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(60);

	private readonly ICIdAuthEventTranslator _authEventTranslator;

	private readonly ICheckApplicationVersionService _checkApplicationVersionService;

	private readonly Lazy<IShowDialogOnAppVersionMismatchService> _showDialogOnAppVersionMismatchService;

	/// <summary>
	/// Called with an empty string whenever the connection has to be created.
	/// </summary>
	private readonly Func<string, ICIdConnection> _connectionFactory;

	private readonly Lazy<ICreateReferralService> _createReferralService;

	private readonly ICIdLoginService _loginService;

	private readonly ICIdProfileTranslator _profileTranslator;

	/// <summary>
	/// The published connection state; it starts as Disconnected with no reason.
	/// </summary>
	private readonly VariableValueSource<ICIdConnectionStatus> _status;

	private readonly ICIdTokenAuthenticationResultFactory _tokenResultFactory;

	private ICIdConnection _connection;

	/// <summary>
	/// Present while a connect attempt is pending, and every ConnectAsync caller during that time
	/// awaits the same task. True means connected; false means dropped or disconnected.
	/// </summary>
	private TaskCompletionSource<bool> _connecting;

	/// <summary>
	/// Kept as the same object across logins of the same user id (see CompleteLogin); cleared by
	/// LogOut.
	/// </summary>
	private CIdUserProfile _loggedInUser;

	/// <summary>
	/// Set by Disconnect and cleared when a new attempt starts; while it is set, a lost connection
	/// does not raise ConnectionLost.
	/// </summary>
	private bool _isDisconnectedManually;

	/// <summary>
	/// Nothing here clears it once set, so every later sign-in fails before the connection is
	/// touched.
	/// </summary>
	private bool _isVersionUnacceptable;

	public CIdMainConnectionManager(Func<string, ICIdConnection> connectionFactory, ICIdLoginService loginService, ICIdProfileTranslator profileTranslator, ICIdTokenAuthenticationResultFactory tokenResultFactory, ICIdAuthEventTranslator authEventTranslator,
		ICheckApplicationVersionService checkApplicationVersionService, Lazy<IShowDialogOnAppVersionMismatchService> showDialogOnAppVersionMismatchService,
		Lazy<ICreateReferralService> createReferralService)
		: base(ThreadKind.Main)
	{
		_connectionFactory = connectionFactory;
		_loginService = loginService;
		_profileTranslator = profileTranslator;
		_tokenResultFactory = tokenResultFactory;
		_authEventTranslator = authEventTranslator;
		_checkApplicationVersionService = checkApplicationVersionService;
		_showDialogOnAppVersionMismatchService = showDialogOnAppVersionMismatchService;
		_createReferralService = createReferralService;
		_status = new VariableValueSource<ICIdConnectionStatus>(new ConnectionStatus(CIdMainConnectionState.Disconnected, null, false), ThreadKind.Main);
	}

	public ICIdUserProfile LoggedInUser => _loggedInUser;

	/// <summary>
	/// True only after a login made by LoginWithToken, the one path that passes automatically:
	/// true.
	/// </summary>
	public bool IsLoggedInAutomatically { get; private set; }

	/// <summary>
	/// Becomes true when a Ready session drops without a manual disconnect; nothing here sets it
	/// back.
	/// </summary>
	public bool IsReconnected { get; private set; }

	public IVariableValueSource<ICIdConnectionStatus> Status => _status;

	/// <summary>
	/// Null, and the port 0, until the connection has been created.
	/// </summary>
	public string? CurrentProxyName => _connection?.CurrentProxyName;

	public int CurrentProxyPort => _connection?.CurrentProxyPort ?? 0;

	public event Action<CIdLoggedInEventArgs> LoggedIn;

	public event Action SignedOut;

	public event Action ProfileUpdated;

	public event Action ProfileActivated;

	public event Action<Error> LoginError;

	public event Action ConnectionLost;

	public event Action<CIdAuthEventArgs> AuthEventReceived;

	public event Action CtidIsNotAuthenticatedEventReceived;

	public event Action<long> VerifyCreatedAccountIsReadyRequested;

	/// <summary>
	/// Automatic re-login with a stored token: it cannot be cancelled, and the login counts as
	/// automatic.
	/// </summary>
	public Task<CIdTokenAuthenticationResult> LoginWithToken(string authToken)
	{
		return LoginWithTokenAsync(new ProtoCHCtidTokenAuthReq { AuthToken = authToken }, authToken, CIdLoginMethod.Token, automatically: true, CancellationToken.None);
	}

	/// <summary>
	/// Sends the same request as LoginWithToken, but records an OAuth login that is not automatic
	/// and can be cancelled.
	/// </summary>
	public Task<CIdTokenAuthenticationResult> LoginWithOAuthTokenAsync(string token, IPublicCancellationToken cancellationToken)
	{
		return LoginWithTokenAsync(new ProtoCHCtidTokenAuthReq { AuthToken = token }, token, CIdLoginMethod.OAuth, automatically: false, cancellationToken.SystemThreadingToken);
	}

	public async Task<CIdCredentialsAuthenticationResult> SignInWithCredentials(string login, string password, bool keepLoggedIn)
	{
		ThreadAssert.IsMain();
		var connectError = await ConnectAsync();
		if (connectError != null)
		{
			return FailLogin(new CIdCredentialsAuthenticationResult(connectError));
		}

		var result = await _connection.SendRequestAsTask<ProtoCHAuthCtidRes>(new ProtoCHAuthCtidReq { Login = login, Password = password }, CancellationToken.None);
		if (!result.Succeed)
		{
			return FailLogin(new CIdCredentialsAuthenticationResult(result.Error));
		}

		// No token is passed in here, unlike the token logins, which pass the one they sent.
		var tokenResult = _tokenResultFactory.Create(null, result.Response);
		// keepLoggedIn becomes IsAutoLoginNeeded in the login service.
		CompleteLogin(tokenResult.Profile, tokenResult.AuthToken, tokenResult.InAppToken, CIdLoginMethod.Email, keepLoggedIn, isNewlyCreated: false, automatically: false);
		return new CIdCredentialsAuthenticationResult(tokenResult.AuthToken, tokenResult.InAppToken, tokenResult.Profile);
	}

	public async Task<CIdSignUpResult> SignUp(string email, string password, bool reconnectAutomatically)
	{
		ThreadAssert.IsMain();
		var connectError = await ConnectAsync();
		if (connectError != null)
		{
			return FailLogin(new CIdSignUpResult(connectError));
		}

		var result = await _connection.SendRequestAsTask<ProtoCHCreateCtidRes>(new ProtoCHCreateCtidReq { Email = email, Password = password }, CancellationToken.None);
		if (!result.Succeed)
		{
			return FailLogin(new CIdSignUpResult(result.Error));
		}

		// A reply without a profile still signs in, using a profile that holds only the email. A
		// profile without its own token takes the one from the reply's top level.
		var profile = result.Response.Profile ?? new ProtoCHCtidProfile { Email = email };
		if (string.IsNullOrEmpty(profile.AuthToken))
		{
			profile.AuthToken = result.Response.AuthToken;
		}

		var domainProfile = _profileTranslator.ToDomain(profile);
		// A new account has no in-app token, and isNewlyCreated marks the LoggedIn event, when one
		// is raised, as a sign-up.
		CompleteLogin(domainProfile, profile.AuthToken, null, CIdLoginMethod.Email, reconnectAutomatically, isNewlyCreated: true, automatically: false);
		return new CIdSignUpResult(domainProfile);
	}

	public async Task<CIdExternalTokenAuthenticationResult> SignInWithExternalToken(string externalToken, ExternalTokenType externalTokenType, bool keepLoggedIn)
	{
		ThreadAssert.IsMain();
		// The connection and the version check still run first, so their errors take precedence
		// over the unsupported one.
		var connectError = await ConnectAsync();
		if (connectError != null)
		{
			return FailLogin(new CIdExternalTokenAuthenticationResult(connectError));
		}

		// The social sign-in messages carry no token fields yet (002), so there is nothing to send
		// the external token in: the sign-in is refused without a request.
		return FailLogin(new CIdExternalTokenAuthenticationResult(new Error(ExternalTokenNotSupportedErrorCode, $"Sign-in with a {externalTokenType} token is not supported by this build")));
	}

	public async Task LogOut()
	{
		ThreadAssert.IsMain();
		var authToken = _loginService.AuthToken;
		// The server is told about the logout only when a ready connection and a stored token
		// exist. The wait is capped at 5 s and the reply is not checked before local sign-out goes
		// on.
		if (_connection != null && _connection.IsReady && authToken.HasChars())
		{
			await _connection.SendRequestAsTaskWithTimeout<object>(new ProtoCIDUserLogoutReq { AuthToken = authToken }, TimeSpan.FromSeconds(5), CancellationToken.None);
		}

		_loginService.AuthToken = null;
		_loginService.InAppToken = null;
		_loginService.IsAutoLoginNeeded = false;
		_loginService.UserProfile = null;
		// Read before clearing, so SignedOut is raised only when a user was actually signed in.
		var wasLoggedIn = _loggedInUser != null;
		_loggedInUser = null;
		// This is a manual disconnect, so the drop raises no ConnectionLost.
		Disconnect(DisconnectReason.Manually);
		if (wasLoggedIn)
		{
			SignedOut.Raise();
		}
	}

	public void Disconnect(DisconnectReason disconnectReason)
	{
		ThreadAssert.IsMain();
		// Set before the connection is told to disconnect, so the Disconnected handler sees the
		// manual flag whenever it runs.
		_isDisconnectedManually = disconnectReason == DisconnectReason.Manually;
		// A caller still waiting in ConnectAsync is released with failure.
		_connecting?.TrySetResult(false);
		_connection?.Disconnect(disconnectReason);
		IsReady = false;
		SetStatus(CIdMainConnectionState.Disconnected, disconnectReason);
	}

	public void VerifyCreatedAccountIsReadyAndSetAsDesired(long cidTraderAccountId)
	{
		VerifyCreatedAccountIsReadyRequested.Raise(cidTraderAccountId);
	}

	/// <summary>
	/// The forwarding methods that go through Connection create the connection when none exists,
	/// without connecting it. The task-returning ones below instead answer with a failed
	/// CID_NOT_CONNECTED result.
	/// </summary>
	public IServerRequest SendRequest(object request)
	{
		return Connection.SendRequest(request);
	}

	public IServerRequest SendExternalRequest(object request, string clientMessageId)
	{
		return Connection.SendExternalRequest(request, clientMessageId);
	}

	public IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, IPublicCancellationToken cancellationToken)
	{
		// A null token is forwarded as null.
		return Connection.SendRequestAsPromise(request, cancellationToken?.SystemThreadingToken);
	}

	public IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, CancellationToken? cancellationToken = null)
	{
		return Connection.SendRequestAsPromise(request, cancellationToken);
	}

	public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, IPublicCancellationToken cancellationToken) where TResponse : class
	{
		return SendRequestAsTask<TResponse>(request, cancellationToken.SystemThreadingToken);
	}

	public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, CancellationToken cancellationToken) where TResponse : class
	{
		return _connection == null
			? Task.FromResult(new RequestResult<TResponse>(false, null, new Error(NotConnectedErrorCode, "The account server connection is not open")))
			: _connection.SendRequestAsTask<TResponse>(request, cancellationToken);
	}

	public Task<RequestResult<TResponse>> SendRequestAsTaskWithTimeout<TResponse>(object request, TimeSpan timeout, IPublicCancellationToken cancellationToken) where TResponse : class
	{
		return _connection == null
			? Task.FromResult(new RequestResult<TResponse>(false, null, new Error(NotConnectedErrorCode, "The account server connection is not open")))
			: _connection.SendRequestAsTaskWithTimeout<TResponse>(request, timeout, cancellationToken.SystemThreadingToken);
	}

	public IDisposable RegisterCallback<TEvent>(Action<TEvent, string> handler)
	{
		return Connection.RegisterCallback(handler);
	}

	public void UnregisterCallback<TEvent>(Action<TEvent, string> handler)
	{
		Connection.UnregisterCallback(handler);
	}

	public void Dispose()
	{
		// There is nothing to release when no connection was ever created. After this, Connection
		// would create a fresh one.
		if (_connection == null)
		{
			return;
		}

		_connection.Connected -= OnConnectionConnected;
		_connection.Disconnected -= OnConnectionDisconnected;
		_connection.UnregisterCallback<ProtoCHCtidAuthEvent>(OnAuthEvent);
		_connection.UnregisterCallback<ProtoCHCtidTokenIsNotAuthenticatedEvent>(OnTokenIsNotAuthenticated);
		_connection.Dispose();
		_connection = null;
	}

	private ICIdConnection Connection => _connection ?? CreateConnection();

	private async Task<CIdTokenAuthenticationResult> LoginWithTokenAsync(ProtoCHCtidTokenAuthReq request, string authToken, CIdLoginMethod loginMethod, bool automatically, CancellationToken cancellationToken)
	{
		ThreadAssert.IsMain();
		var connectError = await ConnectAsync();
		if (connectError != null)
		{
			return FailLogin(new CIdTokenAuthenticationResult(connectError));
		}

		var result = await _connection.SendRequestAsTask<ProtoCHCtidTokenAuthRes>(request, cancellationToken);
		if (!result.Succeed)
		{
			return FailLogin(new CIdTokenAuthenticationResult(result.Error));
		}

		// The token that was sent also goes to the result factory, and token logins always keep
		// the user logged in.
		var tokenResult = _tokenResultFactory.Create(authToken, result.Response);
		CompleteLogin(tokenResult.Profile, tokenResult.AuthToken, tokenResult.InAppToken, loginMethod, keepLoggedIn: true, isNewlyCreated: false, automatically);
		return tokenResult;
	}

	/// <summary>
	/// Null when the connection is Ready; otherwise the error why it could not be made ready
	/// (every proxy failed, the connection dropped, or it took longer than the connect timeout).
	/// </summary>
	private async Task<Error> ConnectAsync()
	{
		// Checked before anything else, so once the version has been refused, no connect is
		// attempted.
		if (_isVersionUnacceptable)
		{
			return new VersionMismatchError();
		}

		var connection = Connection;
		// When the connection is already ready there is no new attempt and no new version check;
		// the check runs only after waiting on an attempt.
		if (connection.IsReady)
		{
			return null;
		}

		// The task is taken before Connect: a connection that fails at once clears _connecting.
		var connecting = _connecting?.Task;
		// Only the first caller starts an attempt; later callers during the same attempt just
		// await its task.
		if (connecting == null)
		{
			_connecting = new TaskCompletionSource<bool>();
			connecting = _connecting.Task;
			// A new attempt clears any earlier manual disconnect, so a drop after it counts as
			// lost again.
			_isDisconnectedManually = false;
			SetStatus(CIdMainConnectionState.Authenticating, null);
			connection.Connect();
		}

		var finished = await Task.WhenAny(connecting, Task.Delay(ConnectTimeout));
		if (finished == connecting && connecting.Result)
		{
			return await CheckApplicationVersionAsync(connection);
		}

		// Only the timeout path cleans up here: it forgets the attempt and disconnects with Error.
		// A dropped attempt was already cleared by OnConnectionDisconnected. Both cases end in the
		// same not-connected error.
		if (finished != connecting)
		{
			_connecting = null;
			connection.Disconnect(DisconnectReason.Error);
		}

		return new Error(NotConnectedErrorCode, "Could not connect to the account server");
	}

	/// <summary>
	/// A new connection first asks which version the server allows: an older app signs in no more (on this
	/// connection or a later one) and shows the update prompt. A check that fails lets the app go on.
	/// </summary>
	private async Task<Error> CheckApplicationVersionAsync(ICIdConnection connection)
	{
		if (await _checkApplicationVersionService.CheckAsync(connection, PublicCancellationToken.None) != CheckApplicationVersionResult.VersionUnacceptable)
		{
			return null;
		}

		_isVersionUnacceptable = true;
		_showDialogOnAppVersionMismatchService.Value.ShowDialog();
		return new VersionMismatchError();
	}

	private ICIdConnection CreateConnection()
	{
		// All handlers and event callbacks are attached before anything can call Connect, so no
		// event of the first attempt is missed.
		_connection = _connectionFactory(string.Empty);
		_connection.MarkAsMainConnection();
		_connection.Connected += OnConnectionConnected;
		_connection.Disconnected += OnConnectionDisconnected;
		_connection.RegisterCallback<ProtoCHCtidAuthEvent>(OnAuthEvent);
		_connection.RegisterCallback<ProtoCHCtidTokenIsNotAuthenticatedEvent>(OnTokenIsNotAuthenticated);
		return _connection;
	}

	private void OnConnectionConnected()
	{
		// The field is cleared before the task completes. Continuations of TrySetResult may run
		// inline, and a ConnectAsync started from them must see no pending attempt.
		var connecting = _connecting;
		_connecting = null;
		connecting?.TrySetResult(true);
	}

	private void OnConnectionDisconnected(DisconnectReason disconnectReason)
	{
		var connecting = _connecting;
		_connecting = null;
		connecting?.TrySetResult(false);
		var wasReady = IsReady;
		IsReady = false;
		SetStatus(CIdMainConnectionState.Disconnected, disconnectReason);
		// A drop counts as lost only if the session was Ready (a user was logged in) and
		// Disconnect did not request it. A drop while still connecting only settles the attempt
		// and updates the status.
		if (wasReady && !_isDisconnectedManually)
		{
			IsReconnected = true;
			ConnectionLost.Raise();
		}
	}

	private void OnAuthEvent(ProtoCHCtidAuthEvent authEvent, string clientMessageId)
	{
		AuthEventReceived.Raise(_authEventTranslator.ToDomain(authEvent));
	}

	private void OnTokenIsNotAuthenticated(ProtoCHCtidTokenIsNotAuthenticatedEvent notAuthenticatedEvent, string clientMessageId)
	{
		// The stored token and auto-login are cleared, but the logged-in user and readiness stay
		// as they are; subscribers decide what follows.
		_loginService.AuthToken = null;
		_loginService.IsAutoLoginNeeded = false;
		CtidIsNotAuthenticatedEventReceived.Raise();
	}

	private void CompleteLogin(CIdUserProfile profile, string authToken, string inAppToken, CIdLoginMethod loginMethod, bool keepLoggedIn, bool isNewlyCreated, bool automatically)
	{
		// For the same user id, the existing profile object is updated in place so holders keep
		// one instance, and ProfileUpdated is raised instead of LoggedIn.
		var isSameUser = _loggedInUser != null && _loggedInUser.UserId == profile.UserId;
		if (isSameUser)
		{
			_loggedInUser.Update(profile);
		}
		else
		{
			_loggedInUser = profile;
		}

		// The login service, status and readiness are all set before any event is raised, so
		// handlers see the signed-in state.
		_loginService.UserProfile = _loggedInUser;
		_loginService.AuthToken = authToken;
		_loginService.InAppToken = inAppToken;
		_loginService.IsAutoLoginNeeded = keepLoggedIn;
		IsLoggedInAutomatically = automatically;
		SetStatus(CIdMainConnectionState.Authenticated, null);
		IsReady = true;
		if (isSameUser)
		{
			ProfileUpdated.Raise();
		}
		else
		{
			LoggedIn.Raise(new CIdLoggedInEventArgs(_loggedInUser, loginMethod, isNewlyCreated));
		}

		// Raised on every completed login whose profile is Active, not only when the status
		// changes.
		if (profile.CTIdStatus == CTIdStatus.Active)
		{
			ProfileActivated.Raise();
		}

		// A referral kept from a referral link goes to the server with each signed-in session until it is taken.
		if (_createReferralService.Value.HasPendingData)
		{
			// The send is not awaited.
			_ = _createReferralService.Value.SendRequest(_connection);
		}
	}

	private TResult FailLogin<TResult>(TResult result) where TResult : CIdAuthenticationResult
	{
		// Only readiness and status change; the previous user and the stored tokens are left as
		// they were. If the connection is ready, it worked but the login was refused, which is
		// shown as Disconnected; otherwise the status is Offline.
		IsReady = false;
		SetStatus(_connection != null && _connection.IsReady ? CIdMainConnectionState.Disconnected : CIdMainConnectionState.Offline, DisconnectReason.Error);
		LoginError.Raise(result.Error);
		return result;
	}

	private void SetStatus(CIdMainConnectionState state, DisconnectReason? disconnectReason)
	{
		// The reason is kept only for Disconnected, and the manual flag is copied as it stands at
		// this call.
		_status.SetValue(new ConnectionStatus(state, state == CIdMainConnectionState.Disconnected ? disconnectReason : null, _isDisconnectedManually));
	}

	/// <summary>
	/// This is a record, so two statuses with the same fields compare equal.
	/// </summary>
	private sealed record ConnectionStatus(CIdMainConnectionState State, DisconnectReason? DisconnectReason, bool IsDisconnectedManually) : ICIdConnectionStatus;
}
