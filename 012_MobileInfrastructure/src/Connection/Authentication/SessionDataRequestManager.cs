/*
 * Keeps two session identifiers, one for the CID side and one for the server side, and sends
 * session-data protobuf requests for each at most once per session and kind. Each identifier is a
 * new GUID string created on first need and dropped by its Clear method, which also resets that
 * session's sent-flags. On the CID side the unauthenticated request goes first: it stamps the
 * unauth start time and waits briefly for the client IP. The authenticated request is sent only
 * after it, and a drop request can be sent on its own. On the server side SendSessionDataRequest
 * sends one request per tech-data provider type. Completion of the unauthenticated request comes
 * back through the request's Complete event, which flips
 * IsUnauthRequestResponseGotForCurrentCidSession and raises UnauthSessionDataRequestCompleted.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Guid;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Performance.Trackers;
using Mobile.Domain.Time;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.CId;
using Mobile.Infrastructure.Server.Connections.Server;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Connection.Authentication;

/// <summary>
/// Registered with the container under ISessionDataRequestManager, so callers see this instance
/// only through that interface.
/// </summary>
[Export(typeof(ISessionDataRequestManager))]
public class SessionDataRequestManager : ISessionDataRequestManager, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SessionDataRequestManager));
    /// <summary>
    /// Upper bound on waiting for the CID proxy IP provider; after one second the request goes out
    /// with whatever ClientIpOrDefaultIfUninitialized returns.
    /// </summary>
    private readonly TimeSpan _ipTimeout = TimeSpan.FromSeconds(1);
    /// <summary>
    /// Computed once in the constructor; also serves as the fallback for MainSource and
    /// AdditionalSource when the startup source provider returns null.
    /// </summary>
    private readonly string _applicationType;
    private readonly IAppStartupTimeUtcProvider _appStartupTimeUtcProvider;
    private readonly IBuildConfiguration _buildConfiguration;
    /// <summary>
    /// Resolved only when SendSessionDataRequest reads .Value to fill UserId.
    /// </summary>
    private readonly Lazy<ICIdLoginService> _cIdLoginServiceLazy;
    private readonly IProxyInfoIpProvider<ICIdProxyListRepository> _cidProxyInfoIpProvider;
    private readonly Lazy<ICurrentTraderAccountProvider> _currentTraderAccountProviderLazy;
    private readonly IFirstLaunchService _firstLaunchService;
    private readonly IGuidService _guidService;
    private readonly ILocalTimeService _localTimeService;
    private readonly IProxyInfoIpProvider<IServerProxyListRepository> _serverProxyInfoIpProvider;
    private readonly IStartupSourceProvider _startupSourceProvider;
    private readonly ITechDataBuilderFactory _techDataBuilderFactory;
    private readonly IUserMachineIdProvider _userMachineIdProvider;
    /// <summary>
    /// Set when the authenticated CID request is stamped; ClearCidSessionId does not reset it, so
    /// later server-session requests keep carrying the last value.
    /// </summary>
    private DateTime? _authSessionStartTime;
    /// <summary>
    /// Null until UpdateCidSessionIdIfNeeded runs and again after ClearCidSessionId; requests read
    /// it directly.
    /// </summary>
    private string? _cidSessionId;
    private string? _cServerSessionId;
    /// <summary>
    /// These five flags make each request kind one-shot per session; the CID ones are reset by
    /// ClearCidSessionId, the server ones by ClearCServerSessionId.
    /// </summary>
    private bool _isAuthRequestSentForCurrentCidSession;
    private bool _isDropSessionRequestSentForCurrentCidSession;
    private bool _isSessionRequestSentForCurrentServerSessionWithAuthTechData;
    private bool _isSessionRequestSentForCurrentServerSessionWithConnectionTechData;
    private bool _isUnauthRequestSentForCurrentCidSession;
    /// <summary>
    /// Holds the pending unauthenticated request only while its Complete handler is attached, so
    /// the handler can be detached on completion or in Dispose.
    /// </summary>
    private IServerRequest? _unAuthServerRequest;
    /// <summary>
    /// Must be non-null before CreateProtoCidSessionDataRequest runs, because that method asserts
    /// it with NotNull.
    /// </summary>
    private DateTime? _unauthSessionStartTime;

    public SessionDataRequestManager(
        IBuildConfiguration buildConfiguration,
        ILocalTimeService localTimeService,
        IUserMachineIdProvider userMachineIdProvider,
        IProxyInfoIpProvider<ICIdProxyListRepository> cidProxyInfoIpProvider,
        IProxyInfoIpProvider<IServerProxyListRepository> serverProxyInfoIpProvider,
        IPlatformKindProvider platformKindProvider,
        IStartupSourceProvider startupSourceProvider,
        IAppStartupTimeUtcProvider appStartupTimeUtcProvider,
        IGuidService guidService,
        ITechDataBuilderFactory techDataBuilderFactory,
        Lazy<ICIdLoginService> cIdLoginServiceLazy,
        Lazy<ICurrentTraderAccountProvider> currentTraderAccountProviderLazy,
        IFirstLaunchService firstLaunchService)
    {
        _buildConfiguration = buildConfiguration;
        _userMachineIdProvider = userMachineIdProvider;
        _cidProxyInfoIpProvider = cidProxyInfoIpProvider;
        _serverProxyInfoIpProvider = serverProxyInfoIpProvider;
        _localTimeService = localTimeService;
        _startupSourceProvider = startupSourceProvider;
        _appStartupTimeUtcProvider = appStartupTimeUtcProvider;
        _guidService = guidService;
        _techDataBuilderFactory = techDataBuilderFactory;
        _cIdLoginServiceLazy = cIdLoginServiceLazy;
        _currentTraderAccountProviderLazy = currentTraderAccountProviderLazy;
        _applicationType = platformKindProvider.GetStringForSessionDataRequest();
        _firstLaunchService = firstLaunchService;
    }

    /// <summary>
    /// Raised on the unauth response, on the UI-test short-circuit, and on a repeated unauth call
    /// for the same CID session.
    /// </summary>
    public event Action? UnauthSessionDataRequestCompleted;

    /// <summary>
    /// Set to true by the completion handler; nothing in this class sets it back to false.
    /// </summary>
    public bool IsUnauthRequestResponseGotForCurrentCidSession
    {
        get;
        private set;
    }

    /// <summary>
    /// After this, the next CID request creates a fresh GUID and the unauth, auth and drop requests
    /// may each be sent again; start times and any pending request are left as they are.
    /// </summary>
    public void ClearCidSessionId()
    {
        _cidSessionId = null;
        _isAuthRequestSentForCurrentCidSession = false;
        _isUnauthRequestSentForCurrentCidSession = false;
        _isDropSessionRequestSentForCurrentCidSession = false;
    }

    /// <summary>
    /// None of the send methods call this, so if no caller does, ProtoSessionDataReq carries an
    /// empty CServerSessionId and the tech data a null cserver_session_id.
    /// </summary>
    public void UpdateCServerSessionIdIfNeeded()
    {
        if (_cServerSessionId == null)
        {
            _cServerSessionId = _guidService.CreateNewGuidString();
        }
    }

    /// <summary>
    /// Reopens both tech-data kinds, so "cserver_connected" and "cserver_authorized" can each be
    /// sent once more for the new server session.
    /// </summary>
    public void ClearCServerSessionId()
    {
        _cServerSessionId = null;
        _isSessionRequestSentForCurrentServerSessionWithAuthTechData = false;
        _isSessionRequestSentForCurrentServerSessionWithConnectionTechData = false;
    }

    public async Task SendUnauthCidSessionDataRequest(IRequestSender requestSender,
        IPublicCancellationToken cancellationToken)
    {
        _logger.Info("enter SendUnauthCidSessionDataRequest");

        UpdateCidSessionIdIfNeeded();
        // A repeated call raises the completion event at once, even if the first request's
        // response has not arrived yet.
        if (_isUnauthRequestSentForCurrentCidSession)
        {
            _logger.Info("SendUnauthCidSessionDataRequest have been already sent");
            UnauthSessionDataRequestCompleted.Raise();
            return;
        }

        // Set before the await, so a second call made while this one waits for the IP sees the
        // flag and returns early.
        _isUnauthRequestSentForCurrentCidSession = true;

        // Has to precede CreateProtoCidSessionDataRequest, which asserts the unauth start time is
        // set.
        UpdateUnauthSessionStartTime();

        // Waits until the IP provider is ready, the one-second timeout passes or cancellation is
        // signalled; the result is not checked.
        await _cidProxyInfoIpProvider.TryWaitForInitializationWithTimeout(_ipTimeout, cancellationToken);
        var request = CreateProtoCidSessionDataRequest();

        // Under the UI-test flag no request is sent, but the completion handler runs directly; its
        // argument is ignored and _unAuthServerRequest is still null, so nothing is detached.
        if (UITestsStrings.DoNotSendGreylogAnalyticsRequests)
        {
            RaiseUnAuthSessionUnAuthServerRequestCompleted(null!);
            return;
        }

        _logger.Info("cidSessionId = " + _cidSessionId);
        _unAuthServerRequest = requestSender.SendRequest(request);
        _logger.Info("First ProtoCIDSessionDataReq sent.");

        // The handler is attached after SendRequest returns and is removed again inside the
        // handler itself.
        _unAuthServerRequest.Complete += RaiseUnAuthSessionUnAuthServerRequestCompleted;
    }

    /// <summary>
    /// Does nothing unless the unauth request was sent in this CID session, and sends at most once
    /// per session; the auth start time is stamped even under the UI-test flag.
    /// </summary>
    public void SendAuthCidSessionDataRequest(IRequestSender requestSender)
    {
        if (!_isUnauthRequestSentForCurrentCidSession)
        {
            return;
        }

        if (_isAuthRequestSentForCurrentCidSession)
        {
            return;
        }

        _isAuthRequestSentForCurrentCidSession = true;

        UpdateAuthSessionStartTime();

        if (UITestsStrings.DoNotSendGreylogAnalyticsRequests)
        {
            return;
        }

        // Same fields as the unauth request, plus the auth session start just stamped above.
        var request = CreateProtoCidSessionDataRequest();
        request.SetAuthSessionStart(_authSessionStartTime.NotNull());

        requestSender.SendRequest(request);
        _logger.Info("Second ProtoCIDSessionDataReq sent.");
    }

    /// <summary>
    /// One-shot per CID session, independent of the unauth and auth requests and not suppressed by
    /// the UI-test flag; the request carries no fields.
    /// </summary>
    public void SendCidDropSessionDataRequest(IRequestSender requestSender)
    {
        if (_isDropSessionRequestSentForCurrentCidSession)
        {
            return;
        }

        _isDropSessionRequestSentForCurrentCidSession = true;
        var request =
            new ProtoCIDDropSessionDataReq();
        requestSender.SendRequest(request);
        _logger.Info("ProtoCIDDropSessionDataReq sent.");
    }

    /// <summary>
    /// The UI-test flag is checked before the switch, so under it neither tech-data flag is ever
    /// set.
    /// </summary>
    public void SendSessionDataRequest(IRequestSender requestSender, ITechDataProvider techDataProvider)
    {
        if (UITestsStrings.DoNotSendGreylogAnalyticsRequests)
        {
            return;
        }

        // Only two provider types are sent, each once per server session; any other ProviderType
        // returns without sending.
        switch (techDataProvider.ProviderType)
        {
            case "cserver_connected":
                {
                    if (_isSessionRequestSentForCurrentServerSessionWithConnectionTechData)
                    {
                        return;
                    }

                    _isSessionRequestSentForCurrentServerSessionWithConnectionTechData = true;

                    break;
                }

            case "cserver_authorized":
                {
                    if (_isSessionRequestSentForCurrentServerSessionWithAuthTechData)
                    {
                        return;
                    }

                    _isSessionRequestSentForCurrentServerSessionWithAuthTechData = true;

                    break;
                }

            default:
                return;
        }

        var isFirstLaunch = _firstLaunchService.IsFirstLaunch;
        _logger.Info("cServerSessionId = " + _cServerSessionId);

        // Missing values fall back to empty strings for session ids and 0 for UserId and
        // CtidTraderAccountId. TechData merges the factory defaults with the provider's fields. A
        // provider key that repeats a default key makes Dictionary.Add throw ArgumentException.
        var request = new ProtoSessionDataReq
        {
            Ip = _serverProxyInfoIpProvider.ClientIpOrDefaultIfUninitialized,
            CServerSessionId = _cServerSessionId ?? string.Empty,
            ApplicationType = _applicationType,
            ApplicationVersion = _buildConfiguration.DisplayNameVersion,
            MachineId = _userMachineIdProvider.Id,
            MainSource = _startupSourceProvider.MainSource ?? _applicationType,
            AdditionalSource = _startupSourceProvider.AdditionalSource ?? _applicationType,
            CidSessionId = _cidSessionId ?? string.Empty,
            UserId = _cIdLoginServiceLazy.Value.UserProfile?.UserId ?? 0,
            CtidTraderAccountId = _currentTraderAccountProviderLazy.Value.CurrentTraderAccount?.CtidTraderAccountId ?? 0,

            TechData = _techDataBuilderFactory.GetDefaultBuilder
                (_cServerSessionId, isFirstLaunch)
            .EnrichFrom(techDataProvider)
            .BuildJsonString()
        };
        _logger.Info("TechData " + request.TechData);
        // Start times are added only when set, unlike the CID request, which asserts the unauth
        // start.
        request.SetAppStartTimestamp(_appStartupTimeUtcProvider.StartupTime);

        if (_unauthSessionStartTime != null)
        {
            request.SetUnauthSessionStart(_unauthSessionStartTime.Value);
        }

        if (_authSessionStartTime != null)
        {
            request.SetAuthSessionStart(_authSessionStartTime.Value);
        }

        requestSender.SendRequest(request);
        _logger.Info("ProtoSessionDataReq sent.");
    }


    /// <summary>
    /// Detaches itself and drops the pending reference, so a given request raises the event once;
    /// the argument is unused.
    /// </summary>
    private void RaiseUnAuthSessionUnAuthServerRequestCompleted(OperationResultArgs _)
    {
        _logger.Info("Got ProtoCIDSessionDataRes from first ProtoCIDSessionDataReq.");
        if (_unAuthServerRequest != null)
        {
            _unAuthServerRequest.Complete -= RaiseUnAuthSessionUnAuthServerRequestCompleted;
            _unAuthServerRequest = null;
        }

        IsUnauthRequestResponseGotForCurrentCidSession = true;

        UnauthSessionDataRequestCompleted.Raise();
    }

    /// <summary>
    /// Keeps returning the same id across calls until ClearCidSessionId nulls it.
    /// </summary>
    public void UpdateCidSessionIdIfNeeded()
    {
        if (_cidSessionId == null)
        {
            _cidSessionId = _guidService.CreateNewGuidString();
        }
    }

    private void UpdateUnauthSessionStartTime()
    {
        _unauthSessionStartTime = _localTimeService.LocalUtcNow;
    }

    private void UpdateAuthSessionStartTime()
    {
        _authSessionStartTime = _localTimeService.LocalUtcNow;
    }

    /// <summary>
    /// Shared by the unauth and auth CID requests. Ip comes from the CID proxy provider, not the
    /// server one. Both callers set the unauth start time first, which the NotNull call requires.
    /// </summary>
    private ProtoCIDSessionDataReq CreateProtoCidSessionDataRequest()
    {
        var additionalSource = _startupSourceProvider.AdditionalSource ?? _applicationType;
        var mainSource = _startupSourceProvider.MainSource ?? _applicationType;

        _logger.Info($"Launch source: app_type: {_applicationType}, additional_source: {additionalSource}, main_source: {mainSource}");

        var request = new ProtoCIDSessionDataReq
        {
            Ip = _cidProxyInfoIpProvider.ClientIpOrDefaultIfUninitialized,
            CidSessionId = _cidSessionId,
            ApplicationType = _applicationType,
            ApplicationVersion = _buildConfiguration.DisplayNameVersion,
            MachineId = _userMachineIdProvider.Id,
            MainSource = mainSource,
            AdditionalSource = additionalSource
        };

        request.SetAppStartTimestamp(_appStartupTimeUtcProvider.StartupTime);
        request.SetUnauthSessionStart(_unauthSessionStartTime.NotNull());

        return request;
    }

    /// <summary>
    /// After this, a late response to a pending unauth request no longer raises
    /// UnauthSessionDataRequestCompleted.
    /// </summary>
    public void Dispose()
    {
        if (_unAuthServerRequest != null)
        {
            _unAuthServerRequest.Complete -= RaiseUnAuthSessionUnAuthServerRequestCompleted;
            _unAuthServerRequest = null;
        }
    }
}
