/*
 * Runs the program's CId login flows against the servers of the StandInServers fixture. The flows
 * are sign-in with a password or a token, sign-up, opening a demo account, logging out and a
 * refused password; LocalHostChecker is tested too. Each App builds an ExportContainer over the
 * program's assemblies, registers the run's settings and the test implementations the container
 * needs, and owns a QueueThreadDispatcher that serves as both main and UI thread. Every call into
 * ICIdMainConnectionManager goes through App.RunAsync, which runs it on that dispatcher and waits
 * up to Timeout. A fresh App means a fresh container and connection, which is how the tests check
 * what a token does on a new connection.
 */
using System.Reflection;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Common;
using Core.Tools;
using Core.Tools.Application.Configuration;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Http;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Performance.Trackers;
using Mobile.Domain.Persistence;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy.Iterator;
using Mobile.Infrastructure.Server.Connections.CId;
using Mobile.Infrastructure.Server.CreateAccount;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// Logs in to the account-server stand-in through the program's own account connection: the main
/// connection manager and CIdConnection resolved from the exports of the program's assemblies, its
/// CId pipeline over secure WebSocket, the proxy list downloaded over HTTPS and parsed by 013, the
/// local-host check and the proxy diagnostic. The stand-ins run in their own network namespace (a
/// test host that is not this device); the proxy list URL is the run's setting.
/// </summary>
public sealed class CIdLoginTests : IClassFixture<StandInServers>
{
    /// <summary>
    /// Bounds every wait in App: each RunAsync result and the disposal of the manager.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(90);
    /// <summary>
    /// Created once by xUnit for the whole class through IClassFixture and shared by every test in
    /// it.
    /// </summary>
    private readonly StandInServers _servers;

    public CIdLoginTests(StandInServers servers)
    {
        _servers = servers;
    }

    [StandInsFact]
    public async Task A_made_up_user_logs_in_with_the_password_the_stand_in_knows()
    {
        using var app = new App(_servers);
        // Filled from the manager's events, which are subscribed inside the action before the
        // sign-in starts, so this login's events are caught.
        var loggedIn = new List<CIdLoggedInEventArgs>();
        var errors = new List<Error>();

        var result = await app.RunAsync(manager =>
        {
            manager.LoggedIn += loggedIn.Add;
            manager.LoginError += errors.Add;
            return manager.SignInWithCredentials(StandInServers.UserLogin, StandInServers.UserPassword, keepLoggedIn: true);
        });

        // If the sign-in fails, the error text becomes the assertion message.
        Assert.True(result.Succeed, result.Error?.ToString());
        Assert.Equal(StandInServers.UserLogin, result.Profile.Email);
        Assert.False(string.IsNullOrEmpty(result.AuthToken));
        await app.RunAsync(manager =>
        {
            // Checked on the dispatcher like every other manager call. The sign-in asked for
            // keepLoggedIn: true, and IsAutoLoginNeeded is expected to be true below.
            Assert.True(manager.IsReady);
            Assert.Equal(CIdMainConnectionState.Authenticated, manager.Status.Value.State);
            Assert.Equal(result.Profile.UserId, manager.LoggedInUser.UserId);
            var login = app.Container.Resolve<ICIdLoginService>();
            Assert.Equal(result.AuthToken, login.AuthToken);
            Assert.True(login.IsAutoLoginNeeded);
            // Exactly one LoggedIn event, reporting an email login.
            var connected = Assert.Single(loggedIn);
            Assert.Equal(CIdLoginMethod.Email, connected.LoginMethod);
            Assert.Empty(errors);
            return Task.CompletedTask;
        });

        // The token the stand-in gave logs in again on a new connection.
        using var again = new App(_servers);
        // Only the token reaches the new App, and it must yield the same UserId.
        var tokenResult = await again.RunAsync(manager => manager.LoginWithToken(result.AuthToken));
        Assert.True(tokenResult.Succeed, tokenResult.Error?.ToString());
        Assert.Equal(result.Profile.UserId, tokenResult.Profile.UserId);
    }

    [StandInsFact]
    public async Task A_new_user_signs_up_and_logs_in_and_a_registered_email_is_refused()
    {
        // A new address on each run, in Guid "N" form (32 hex digits, no dashes). The first
        // sign-up therefore never meets an address already registered on the shared servers.
        var email = $"new-{Guid.NewGuid():N}@example.com";
        // Each App is disposed at the end of its block, before the next one is made.
        using (var app = new App(_servers))
        {
            var signUp = await app.RunAsync(manager => manager.SignUp(email, "new-pass-1", reconnectAutomatically: true));
            Assert.True(signUp.Succeed, signUp.Error?.ToString());
            Assert.Equal(email, signUp.Profile.Email);
        }

        using (var app = new App(_servers))
        {
            // The credentials from the sign-up log in on a separate App.
            var login = await app.RunAsync(manager => manager.SignInWithCredentials(email, "new-pass-1", keepLoggedIn: false));
            Assert.True(login.Succeed, login.Error?.ToString());
        }

        using var again = new App(_servers);
        // A third App signs up the same email again, which must fail with
        // CH_EMAIL_ALREADY_REGISTERED.
        var taken = await again.RunAsync(manager => manager.SignUp(email, "other-pass", reconnectAutomatically: true));
        Assert.False(taken.Succeed);
        Assert.Equal("CH_EMAIL_ALREADY_REGISTERED", taken.Error.ErrorCode);
    }

    [StandInsFact]
    public async Task A_logged_in_user_opens_a_demo_account_with_the_chosen_currency_leverage_and_deposit()
    {
        using var app = new App(_servers);
        // The sign-in result is not checked here; the account creation below needs a logged-in
        // session.
        await app.RunAsync(manager => manager.SignInWithCredentials(StandInServers.UserLogin, StandInServers.UserPassword, keepLoggedIn: false));

        // Run through RunAsync so the service is called on the dispatcher; the manager argument is
        // not needed.
        var created = await app.RunAsync(async _ => await app.Container.Resolve<ICreateDemoTraderAccountService>().CreateAccount(
            new CreateDemoAccountParameters("EUR", 50, AccountArrangementType.Hedging, false, null, 25000, "cysarelmarkets", "demo"), CancellationToken.None));

        Assert.True(created.Succeed, created.Error?.ToString());
        // The tuple checks currency, leverage, balance and the live flag in one assertion against
        // the parameters given: EUR, 50, 25000 and a demo account.
        Assert.Equal(("EUR", 50, 25000m, false), (created.ICIdTraderAccount.DepositCurrency, created.ICIdTraderAccount.Leverage,
            created.ICIdTraderAccount.Balance, created.ICIdTraderAccount.IsLive));
    }

    [StandInsFact]
    public async Task Logging_out_signs_out_and_the_token_no_longer_logs_in()
    {
        using var app = new App(_servers);
        var login = await app.RunAsync(manager => manager.SignInWithCredentials(StandInServers.UserLogin, StandInServers.UserPassword, keepLoggedIn: true));

        await app.RunAsync(async manager =>
        {
            // After LogOut, both the user and the stored token are expected to be null.
            await manager.LogOut();
            Assert.Null(manager.LoggedInUser);
            Assert.Null(app.Container.Resolve<ICIdLoginService>().AuthToken);
        });

        using var again = new App(_servers);
        // The token from before the logout is refused on a new App.
        var tokenLogin = await again.RunAsync(manager => manager.LoginWithToken(login.AuthToken));
        Assert.False(tokenLogin.Succeed);
    }

    [Fact]
    public void Loopback_and_this_devices_addresses_are_local_hosts()
    {
        // A plain Fact: the checker needs none of the fixture's servers.
        var checker = new LocalHostChecker();

        Assert.Equal(LocalHostCheckResult.HostNameIsLocal, checker.IsLocalHost("https://127.0.0.1"));
        Assert.Equal(LocalHostCheckResult.HostNameIsLocal, checker.IsLocalHost("https://[::1]"));
        Assert.Equal(LocalHostCheckResult.HostNameIsLocal, checker.IsLocalHost("https://localhost"));
        // A URL with no host name gives HostNameIsUnknown, neither local nor not local.
        Assert.Equal(LocalHostCheckResult.HostNameIsUnknown, checker.IsLocalHost("https://"));
    }

    [StandInsFact]
    public void The_stand_ins_host_is_not_local()
    {
        // The fixture's address belongs to another host, so it is not local.
        Assert.Equal(LocalHostCheckResult.HostNameIsNotLocal, new LocalHostChecker().IsLocalHost("https://" + _servers.Address));
    }

    [StandInsFact]
    public async Task A_wrong_password_is_refused_and_nobody_is_logged_in()
    {
        using var app = new App(_servers);
        var loggedIn = new List<CIdLoggedInEventArgs>();
        var errors = new List<Error>();

        var result = await app.RunAsync(manager =>
        {
            manager.LoggedIn += loggedIn.Add;
            manager.LoginError += errors.Add;
            // The right login with a changed password.
            return manager.SignInWithCredentials(StandInServers.UserLogin, StandInServers.UserPassword + "-wrong", keepLoggedIn: true);
        });

        Assert.False(result.Succeed);
        Assert.Equal("CH_PASSWORD_INVALID", result.Error.ErrorCode);
        await app.RunAsync(manager =>
        {
            // A refused sign-in leaves nothing behind: no ready connection, no user, no token and
            // no LoggedIn event. Exactly one LoginError arrives, with the same code as the result.
            Assert.False(manager.IsReady);
            Assert.Null(manager.LoggedInUser);
            Assert.Null(app.Container.Resolve<ICIdLoginService>().AuthToken);
            Assert.Empty(loggedIn);
            Assert.Equal("CH_PASSWORD_INVALID", Assert.Single(errors).ErrorCode);
            return Task.CompletedTask;
        });
    }

    /// <summary>
    /// The program's container over its assemblies, with the run's settings and the few services
    /// whose program implementations (parts 009, 010, 012) do not compile yet.
    /// </summary>
    internal sealed class App : IDisposable
    {
        /// <summary>
        /// The single thread that every manager call and the manager's disposal run on, registered
        /// below as both the main and the UI dispatcher.
        /// </summary>
        private readonly QueueThreadDispatcher _mainThread = new("test main thread", ThreadKind.Main);

        public App(StandInServers servers)
        {
            // A process-wide static: each new App replaces the dispatcher set by the one before
            // it.
            InfrastructureServices.MainThreadDispatcher = _mainThread;
            // Services come from the exports of these assemblies; the instances registered below
            // are what the container hands out for their interfaces.
            Container = new ExportContainer(
            [
                typeof(CIdConnection).Assembly, typeof(LocalHostChecker).Assembly, typeof(ICIdConnection).Assembly,
                typeof(InfrastructureServices).Assembly, typeof(ProtoCHAuthCtidReq).Assembly,
            ]);
            Container.RegisterInstance<IMainThreadDispatcher>(_mainThread);
            Container.RegisterInstance<IUIThreadDispatcher>(_mainThread);
            // One proxy object answers for both IBuildConfiguration and IShowDevelopmentFeatures.
            var settings = RunSettings.Create(servers.ServerPlistUrl, servers.CidPlistUrl);
            Container.RegisterInstance<IBuildConfiguration>(settings);
            Container.RegisterInstance<IShowDevelopmentFeatures>(settings);
            Container.RegisterInstance<IConnectionAllowanceService>(new AlwaysAllowed());
            Container.RegisterInstance<IVerboseLoggingProvider>(new QuietLogging());
            Container.RegisterInstance<ISocketExceptionHandler>(new FatalUnlessWouldBlock());
            Container.RegisterInstance<IPersistenceService>(new InMemoryPersistence());
            Container.RegisterInstance<IDownloadService>(new HttpDownloadService());
            Container.RegisterInstance<ISessionDataRequestManager>(new UnauthSessionData());
            // The version check is the program's (012): here the stand-ins allow any version.
            Container.RegisterInstance(Fake.Of<Mobile.Infrastructure.Server.Connection.CId.Promises.ICheckApplicationVersionService>(
                ("CheckAsync", Task.FromResult(Mobile.Infrastructure.Server.Application.ApplicationVersion.CheckApplicationVersionResult.Successful))));
            // So is the referral that a referral link keeps (012): here none is kept.
            Container.RegisterInstance(Fake.Of<Mobile.Infrastructure.Server.Connections.CId.ICreateReferralService>());
            // Registered last because it resolves IBuildConfiguration and the two factories from
            // the container, so it gets the settings registered above.
            Container.RegisterInstance<IProxyListRepositoryProvider<ICIdProxyListRepository>>(new CIdProxyList(
                Container.Resolve<IProxyListDownloaderFactory>(), Container.Resolve<IBestCidProxySequenceFactory>(), Container.Resolve<IBuildConfiguration>()));
        }

        public ExportContainer Container { get; }

        /// <summary>
        /// Resolves the manager on the dispatcher and hands the action's result or exception back
        /// through a TaskCompletionSource. Failures thus surface in the test, not on the dispatcher
        /// thread.
        /// </summary>
        public async Task<T> RunAsync<T>(Func<ICIdMainConnectionManager, Task<T>> action)
        {
            // RunContinuationsAsynchronously keeps the test's continuation off the dispatcher
            // thread when TrySetResult runs there.
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            await _mainThread.ExecuteAsync(async () =>
            {
                try
                {
                    result.TrySetResult(await action(Container.Resolve<ICIdMainConnectionManager>()));
                }
                catch (Exception e)
                {
                    result.TrySetException(e);
                }
            }, "test");
            // Throws TimeoutException after 90 seconds; the action is not stopped and may keep
            // running on the dispatcher.
            return await result.Task.WaitAsync(Timeout);
        }

        /// <summary>
        /// Lets actions without a result use the same path by returning true, which callers ignore.
        /// </summary>
        public Task RunAsync(Func<ICIdMainConnectionManager, Task> action) => RunAsync(async manager =>
        {
            await action(manager);
            return true;
        });

        public void Dispose()
        {
            // The manager is disposed on its own thread, before the dispatcher that runs that
            // disposal. Wait returns false instead of throwing when Timeout passes, so disposal
            // goes on either way.
            _mainThread.ExecuteAsync(() => (Container.Resolve<ICIdMainConnectionManager>() as IDisposable)?.Dispose(), "dispose").Wait(Timeout);
            _mainThread.Dispose();
        }
    }

    /// <summary>The run's settings: the proxy list URLs of the stand-ins; every other build setting keeps its type's default.</summary>
    public class RunSettings : DispatchProxy
    {
        /// <summary>
        /// Keyed by the interface method's name; property getters are named get_ followed by the
        /// property name.
        /// </summary>
        private Dictionary<string, object> _values;

        public static IBuildConfiguration Create(string serverPlistUrl, string cidPlistUrl)
        {
            // DispatchProxy.Create returns a generated class derived from RunSettings that
            // implements IBuildConfiguration, hence the cast through object to fill _values.
            var settings = Create<IBuildConfiguration, RunSettings>();
            ((RunSettings)(object)settings)._values = new()
            {
                ["get_ServerPlistUrl"] = serverPlistUrl,
                ["get_CidPlistUrl"] = cidPlistUrl,
                ["get_SocketConnectTimeoutInSeconds"] = 10,
                ["get_SslStreamAuthenticateTimeoutInSeconds"] = 10,
            };
            return settings;
        }

        /// <summary>
        /// A call found in _values returns the stored value. Otherwise void and reference types get
        /// null and value types their default, so an unset int getter gives 0 and a bool getter
        /// gives false. Lookup is by name alone, so overloads share one entry.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            _values.TryGetValue(targetMethod!.Name, out var value) ? value
            : targetMethod.ReturnType == typeof(void) || !targetMethod.ReturnType.IsValueType ? null : Activator.CreateInstance(targetMethod.ReturnType);
    }

    /// <summary>Stands in for the Android connection allowance (010): the test host is always online.</summary>
    private sealed class AlwaysAllowed : IConnectionAllowanceService
    {
        /// <summary>
        /// Always true, and the event accessors drop handlers, so AllowanceChanged never fires.
        /// </summary>
        public bool IsConnectionAllowed => true;

        public event Action AllowanceChanged { add { } remove { } }
    }

    /// <summary>As 012's SocketExceptionHandler (012 is not referenced here: it needs 015): only WouldBlock is not fatal.</summary>
    private sealed class FatalUnlessWouldBlock : ISocketExceptionHandler
    {
        /// <summary>
        /// When the inner exception is not a SocketException, the ?. yields null, which differs
        /// from WouldBlock, so the exception counts as fatal.
        /// </summary>
        public bool IsFatalException(IOException exception) =>
            (exception.InnerException as System.Net.Sockets.SocketException)?.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock;
    }

    /// <summary>The platform's logging switch (missing): short protocol logs.</summary>
    private sealed class QuietLogging : IVerboseLoggingProvider
    {
        public bool IsFullLogEnabled => false;
    }

    /// <summary>Stands in for 012's persistence: keeps mementos in memory and counts saves.</summary>
    private sealed class InMemoryPersistence : IPersistenceService
    {
        /// <summary>
        /// One memento per type, created on first request and kept for the App's lifetime.
        /// </summary>
        private readonly Dictionary<Type, IRootMemento> _mementos = new();

        /// <summary>
        /// Counted by SaveAsync and by the two per-memento saves that call it; nothing is written
        /// anywhere.
        /// </summary>
        public int Saves { get; private set; }

        /// <summary>
        /// Null for a type never requested through GetMementoBy.
        /// </summary>
        public IRootMemento GetMementoByType(Type type) => _mementos.TryGetValue(type, out var memento) ? memento : null;

        /// <summary>
        /// Nothing to load: every memento starts new.
        /// </summary>
        public void LoadAsync()
        {
        }

        public Task SaveAsync(string initiatorName = null)
        {
            Saves++;
            return Task.CompletedTask;
        }

        public Task SaveMementoByTypeAsync(Type type) => SaveAsync();

        public Task SaveMementoAsync<TMemento>() => SaveAsync();

        public TMemento GetMementoBy<TMemento>() where TMemento : IRootMemento, new()
        {
            // The first request creates and stores the memento, so later requests and
            // GetMementoByType return that same instance.
            if (!_mementos.TryGetValue(typeof(TMemento), out var memento))
            {
                _mementos[typeof(TMemento)] = memento = new TMemento();
            }

            return (TMemento)memento;
        }

        public void EnableSave()
        {
        }
    }

    /// <summary>Stands in for 012's platform download service: plain HttpClient, trusting what the run trusts.</summary>
    private sealed class HttpDownloadService : IDownloadService
    {
        /// <summary>
        /// One HttpClient shared by every App in the process.
        /// </summary>
        private static readonly HttpClient Client = new();

        /// <summary>
        /// Public settings go through the string download with its default timeout.
        /// </summary>
        public Task<string> DownloadPublicSettings(string uri, IPublicCancellationToken cancellationToken) =>
            DownloadAsStringAsync(uri, "Public Settings", cancellationToken);

        public async Task<byte[]> DownloadAsByteArrayAsync(string uri, string operationName, IPublicCancellationToken cancellationToken) =>
            await Client.GetByteArrayAsync(uri, cancellationToken.SystemThreadingToken);

        /// <summary>
        /// The linked source cancels on the caller's token or after the timeout, 24 seconds when
        /// none is given, and HttpClient then throws TaskCanceledException. The using disposes the
        /// linked source once the download ends.
        /// </summary>
        public async Task<string> DownloadAsStringAsync(string uri, string operationName, IPublicCancellationToken cancellationToken, TimeSpan? timeout = null)
        {
            using var limit = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken.SystemThreadingToken);
            limit.CancelAfter(timeout ?? TimeSpan.FromSeconds(24));
            return await Client.GetStringAsync(uri, limit.Token);
        }
    }

    /// <summary>
    /// Stands in for 012's session data manager: sends the unauthenticated session data request on
    /// the main connection and reports when it is answered.
    /// </summary>
    private sealed class UnauthSessionData : ISessionDataRequestManager
    {
        /// <summary>
        /// Reset by ClearCidSessionId and set only when a session data answer arrives.
        /// </summary>
        public bool IsUnauthRequestResponseGotForCurrentCidSession { get; private set; }

        public event Action UnauthSessionDataRequestCompleted;

        public void ClearCidSessionId() => IsUnauthRequestResponseGotForCurrentCidSession = false;

        public void UpdateCServerSessionIdIfNeeded()
        {
        }

        public void ClearCServerSessionId()
        {
        }

        /// <summary>
        /// The returned task completes when any answer arrives, successful or not, and the flag
        /// records which.
        /// </summary>
        public Task SendUnauthCidSessionDataRequest(IRequestSender connection, IPublicCancellationToken cancellationToken)
        {
            var completed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            connection.SendRequest(new ProtoCIDSessionDataReq()).Complete += args =>
            {
                IsUnauthRequestResponseGotForCurrentCidSession = args.Succeed;
                // The completion event is skipped once the caller's token is cancelled, but the
                // task still completes, so awaiting code is not left hanging.
                if (!cancellationToken.IsCanceled) UnauthSessionDataRequestCompleted?.Invoke();
                completed.TrySetResult();
            };
            return completed.Task;
        }

        /// <summary>
        /// These requests are sent without waiting for an answer.
        /// </summary>
        public void SendAuthCidSessionDataRequest(IRequestSender connection) => connection.SendRequest(new ProtoCIDSessionDataReq());

        public void SendCidDropSessionDataRequest(IRequestSender connection) => connection.SendRequest(new ProtoCIDDropSessionDataReq());

        public void SendSessionDataRequest(IRequestSender connection, ITechDataProvider techDataProvider) => connection.SendRequest(new ProtoSessionDataReq());
    }

    /// <summary>
    /// Stands in for 012's CId proxy list repository: downloads the list from the configured URL with
    /// the program's downloader and orders it with the program's best-proxy sequence.
    /// </summary>
    private sealed class CIdProxyList : ICIdProxyListRepository, IProxyListRepositoryProvider<ICIdProxyListRepository>
    {
        private readonly IProxyListDownloaderFactory _downloaderFactory;
        private readonly IBestCidProxySequenceFactory _sequenceFactory;
        private readonly IBuildConfiguration _settings;
        /// <summary>
        /// Null until the first download. Every read of the list goes through
        /// UpdateCacheOrDownloadNewListAsync, which downloads only while this is null.
        /// </summary>
        private IProxyConfiguration _configuration;

        public CIdProxyList(IProxyListDownloaderFactory downloaderFactory, IBestCidProxySequenceFactory sequenceFactory, IBuildConfiguration settings)
        {
            _downloaderFactory = downloaderFactory;
            _sequenceFactory = sequenceFactory;
            _settings = settings;
        }

        /// <summary>
        /// The same object serves as both provider and repository.
        /// </summary>
        public ICIdProxyListRepository Repository => this;

        public string ClientIp => _configuration?.ClientIp;

        public bool IsInitialized => _configuration != null;

        public event Action NewProxyListDownloaded;

        /// <summary>
        /// Empty before the first download.
        /// </summary>
        public IReadOnlyCollection<IProxyInfo> GetAllProxiesForTroubleshooting() => _configuration?.ProxyInfos ?? [];

        public async Task<IEnumerable<IProxyInfo>> GetProxyList(IPublicCancellationToken publicCancellationToken)
        {
            await UpdateCacheOrDownloadNewListAsync(publicCancellationToken);
            return _configuration.ProxyInfos;
        }

        public async Task ForceDownloadNewListAsync()
        {
            // Downloads from the settings' CidPlistUrl with a 20-second limit and a fresh token
            // tied to no caller. It then replaces the cached list and raises
            // NewProxyListDownloaded.
            _configuration = await _downloaderFactory.Create().GetProxyListAsync(_settings.CidPlistUrl, TimeSpan.FromSeconds(20), new PrivateCancellationTokenFactory().Create().PublicToken);
            NewProxyListDownloaded?.Invoke();
        }

        public async Task UpdateCacheOrDownloadNewListAsync(IPublicCancellationToken publicCancellationToken)
        {
            // Downloads only once; later calls keep the cached list, and the caller's token is not
            // passed on.
            if (_configuration == null) await ForceDownloadNewListAsync();
        }

        public async Task<IEnumerable<IProxyInfo>> CreateBestProxySequenceAsync(IPublicCancellationToken publicCancellationToken)
        {
            await UpdateCacheOrDownloadNewListAsync(publicCancellationToken);
            // Orders the cached proxies through the program's best-proxy sequence factory.
            return _sequenceFactory.Create(_configuration.ProxyInfos);
        }
    }
}
