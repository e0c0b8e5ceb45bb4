/*
 * Keeps one CId link over a pipeline, trying proxies one at a time until one proves it can reach
 * CId. Connect fetches a proxy sequence from the repository, and ConnectToNextProxy skips local or
 * unresolvable hosts and opens the pipeline to the next entry. Once the pipeline connects, the
 * code optionally sends an unauthenticated session-data request and then runs a proxy diagnostic.
 * Only a passed diagnostic sets IsReady and raises Connected, while a failure moves on to the next
 * proxy; each outcome is fed to the proxy quality service. A shared cancellation token is replaced
 * at every restart, so work started for an earlier attempt is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Connection;
using Mobile.Connection.Connection;
using Mobile.Connection.Connection.CId.Translators;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.PipelineFactories;
using Mobile.Connection.Connection.PipelineManagement;
using Mobile.Connection.Connection.Services;
using Mobile.Connection.Promises;
using Mobile.Connection.Http;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy.Quality;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
namespace Mobile.Infrastructure.Server.Connections.CId;

[Export(InstanceKind.Transient, typeof(ICIdConnection))]
public class CIdConnection : ReadyStatusProviderBase, ICIdConnection
{
	public const string Protocol = "uproxy-hub-v1";

	private readonly IBuildConfiguration _buildConfiguration;

	private readonly Lazy<IConnectionAllowanceService> _connectionAllowanceService;

	private readonly ICriticalRequestsDetector _criticalRequestsDetector;

	private readonly ICriticalRequestsTimeoutService _criticalRequestsTimeoutService;

	private readonly ICIdErrorTranslator _errorTranslator;

	private readonly IHeartbeatService _heartbeatService;

	private readonly ILocalHostChecker _localHostChecker;

	private readonly ILogger _logger;

	private readonly IPipelineManager _pipelineManager;

	private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

	private readonly IProxyDiagnosticService _proxyDiagnosticService;

	private readonly ICIdProxyListRepository _proxyListRepository;

	private readonly IProxyQualityService _proxyQualityService;

	private readonly IRequestAsTaskSenderWithTimeout _requestAsTaskSender;

	private readonly IResponsePublisher _responsePublisher;

	private readonly ISessionDataRequestManager _sessionDataRequestManager;

	/// <summary>
	/// Replaced by RestartAsyncOperations on Connect, Disconnect, pipeline failure and pipeline
	/// disconnect. The proxy-sequence fetch, the session-data request and the diagnostic each take
	/// the token that is current when they start, so a restart cancels them.
	/// </summary>
	private IPrivateCancellationToken? _asyncConnectionCancellationToken;

	private IProxyInfo? _currentProxy;

	/// <summary>
	/// Set just before ConnectToNextProxy closes the old pipeline, so the following OnDisconnected
	/// skips raising Disconnected; OnDisconnected clears it again, so it covers one disconnect.
	/// </summary>
	private bool _disconnectSilently;

	/// <summary>
	/// Created by each Connect and advanced only by ConnectToNextProxy, which dereferences it with
	/// the null-forgiving operator and so expects Connect to have finished its await.
	/// </summary>
	private IEnumerator<IProxyInfo>? _endPointsEnumerator;

	/// <summary>
	/// Set by MarkAsMainConnection; when true, the unauthenticated session-data request must
	/// complete before the proxy diagnostic runs.
	/// </summary>
	private bool _isMainConnection;

	/// <summary>
	/// True from pipeline Connected to pipeline Disconnected, while IsReady also waits for the
	/// diagnostic; Disconnect checks both, so an open but unconfirmed pipeline still gets closed.
	/// </summary>
	private bool _isPipelineOpen;

	public CIdConnection(string logSuffix, IPipelineManagerFactory<ICIdPipelineFactory> pipelineManagerFactory, Func<IPipelineManager, IHeartbeatService> heartbeatServiceFactory, Func<IPipelineManager, ICriticalRequestsTimeoutService> criticalRequestsTimeoutServiceFactory, IResponsePublisher responsePublisher, ICIdConnectionNameProvider cIdConnectionNameProvider, ICIdErrorTranslator errorTranslator, IProxyDiagnosticService proxyDiagnosticService, Lazy<IConnectionAllowanceService> connectionAllowanceService, IBuildConfiguration buildConfiguration, IProxyListRepositoryProvider<ICIdProxyListRepository> proxyListRepositoryProvider, ICriticalRequestsDetector criticalRequestsDetector, IRequestAsTaskSenderAdapterFactory requestAsTaskSenderAdapterFactory, IPrivateCancellationTokenFactory privateCancellationTokenFactory, ISessionDataRequestManager sessionDataRequestManager, IProxyQualityService proxyQualityService, ILocalHostChecker localHostChecker)
		: base(ThreadKind.Main)
	{
		ThreadAssert.IsMain();
		_responsePublisher = responsePublisher;
		_errorTranslator = errorTranslator;
		// The pipeline manager and the logger share this name. The heartbeat and critical-request
		// timeout services are built on that same pipeline manager.
		string connectionName = cIdConnectionNameProvider.GetName() + logSuffix;
		_pipelineManager = pipelineManagerFactory.Create(connectionName);
		_logger = LoggerFactory.GetLoggerFactory(connectionName).GetLogger<CIdConnection>();
		_requestAsTaskSender = requestAsTaskSenderAdapterFactory.Create(this);
		_proxyDiagnosticService = proxyDiagnosticService;
		_connectionAllowanceService = connectionAllowanceService;
		_buildConfiguration = buildConfiguration;
		_proxyListRepository = proxyListRepositoryProvider.Repository;
		_criticalRequestsDetector = criticalRequestsDetector;
		_privateCancellationTokenFactory = privateCancellationTokenFactory;
		_sessionDataRequestManager = sessionDataRequestManager;
		_localHostChecker = localHostChecker;
		_proxyQualityService = proxyQualityService;
		_asyncConnectionCancellationToken = _privateCancellationTokenFactory.Create();
		_pipelineManager.Connecting += OnConnecting;
		_pipelineManager.Connected += OnConnected;
		_pipelineManager.Disconnected += OnDisconnected;
		_pipelineManager.PipelineFailureMessageReceived += OnPipelineFailureMessageReceived;
		_pipelineManager.PipelineMessageReceived += OnPipelineMessageReceived;
		_heartbeatService = heartbeatServiceFactory(_pipelineManager);
		_criticalRequestsTimeoutService = criticalRequestsTimeoutServiceFactory(_pipelineManager);
	}

	public string? CurrentProxyName
	{
		get
		{
			// Prefers the IP address: when IPAddress is non-empty the condition is false and the
			// address is returned, otherwise HostName is returned. With no current proxy, both
			// branches give null. ConnectToNextProxy builds its URL the other way round, host name
			// first.
			if (!_currentProxy?.IPAddress.HasChars() != false)
			{
				return _currentProxy?.HostName;
			}
			return _currentProxy?.IPAddress;
		}
	}

	/// <summary>
	/// Every proxy is reached on the same build-configured WebSocket port, the one
	/// CreateConnectionEndPoint uses.
	/// </summary>
	public int CurrentProxyPort => _buildConfiguration.CIdWebSocketPort;

	public event Action? Connected;

	public event Action<DisconnectReason>? Disconnected;

	/// <summary>
	/// Runs as async void, so callers get no task; the outcome arrives only through Connected or
	/// Disconnected, which is what CIdConnectPromise listens for.
	/// </summary>
	public async void Connect()
	{
		ThreadAssert.IsMain();
		try
		{
			_logger.Info("QA: Connecting to CId started");
			// Cancels work from any earlier attempt before the new proxy-sequence fetch takes the
			// fresh token.
			RestartAsyncOperations();
			if (!_connectionAllowanceService.Value.IsConnectionAllowed)
			{
				_logger.Info("Connect. Connection is not allowed. " + $"IsConnectionAllowed: {_connectionAllowanceService.Value.IsConnectionAllowed}");
				// Refusal is signalled through a pipeline disconnect with Error rather than by a
				// return value.
				_pipelineManager.Disconnect(DisconnectReason.Error);
			}
			else
			{
				// If Disconnect or a new Connect cancels the token during this await and the fetch
				// throws OperationCanceledException, the catch below ends this attempt without
				// touching the enumerator or the pipeline.
				_endPointsEnumerator = (await _proxyListRepository.CreateBestProxySequenceAsync(_asyncConnectionCancellationToken.PublicToken)).GetEnumerator();
				ConnectToNextProxy();
			}
		}
		catch (OperationCanceledException)
		{
		}
	}

	/// <summary>
	/// While the proxy search is running, IsReady is false, so this cancels pending work and closes
	/// the pipeline only if it is already open. The default UnexpectedError is the one reason for which
	/// OnDisconnected records no proxy error.
	/// </summary>
	public void Disconnect(DisconnectReason disconnectReason = DisconnectReason.UnexpectedError)
	{
		ThreadAssert.IsMain();
		RestartAsyncOperations();
		_logger.Info($"Disconnect from CId with reason {disconnectReason}, IsReady = {base.IsReady}");
		if (base.IsReady || _isPipelineOpen)
		{
			_pipelineManager.Disconnect(disconnectReason);
		}
	}

	public IServerRequest SendRequest(object request)
	{
		ThreadAssert.IsMain();
		IServerRequest serverRequest = _pipelineManager.SendRequest(request);
		// Critical requests are also handed to the timeout service built on this pipeline manager;
		// other requests get no extra timeout here.
		if (_criticalRequestsDetector.IsCriticalRequest(request))
		{
			_criticalRequestsTimeoutService.OnRequestSent(request, serverRequest);
		}
		return serverRequest;
	}

	public IServerRequest SendExternalRequest(object request, string clientMessageId)
	{
		ThreadAssert.IsMain();
		IServerRequest serverRequest = _pipelineManager.SendRequest(request, clientMessageId);
		if (_criticalRequestsDetector.IsCriticalRequest(request))
		{
			_criticalRequestsTimeoutService.OnRequestSent(request, serverRequest);
		}
		return serverRequest;
	}

	public IDisposable RegisterCallback<TResponse>(Action<TResponse, string> callback)
	{
		ThreadAssert.IsMain();
		_responsePublisher.RegisterCallback(callback);
		// The returned disposable unregisters the same callback, so disposing it is equivalent to
		// calling UnregisterCallback.
		return new RelayDisposable(delegate
		{
			UnregisterCallback(callback);
		});
	}

	public void UnregisterCallback<TResponse>(Action<TResponse, string> callback)
	{
		ThreadAssert.IsMain();
		_responsePublisher.UnregisterCallback(callback);
	}

	public void MarkAsMainConnection()
	{
		_isMainConnection = true;
	}

	public IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, CancellationToken? cancellationToken = default(CancellationToken?))
	{
		ThreadAssert.IsMain();
		return new SendRequestPromise(SendRequest(request), _errorTranslator, () => new CIdConnectionError(), cancellationToken);
	}

	public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, IPublicCancellationToken cancellationToken) where TResponse : class
	{
		return _requestAsTaskSender.SendRequestAsTask<TResponse>(request, cancellationToken);
	}

	public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, CancellationToken cancellationToken) where TResponse : class
	{
		return _requestAsTaskSender.SendRequestAsTask<TResponse>(request, cancellationToken);
	}

	public Task<RequestResult<TResponse>> SendRequestAsTaskWithTimeout<TResponse>(object request, TimeSpan timeout, CancellationToken cancellationToken) where TResponse : class
	{
		return _requestAsTaskSender.SendRequestAsTaskWithTimeout<TResponse>(request, timeout, cancellationToken);
	}

	private void RestartAsyncOperations()
	{
		// Cancels the old token before swapping in a new one, so anything still holding the old
		// token sees cancellation while new work starts uncancelled.
		_asyncConnectionCancellationToken?.TryCancel();
		_asyncConnectionCancellationToken = _privateCancellationTokenFactory.Create();
	}

	private ConnectionEndPoint CreateConnectionEndPoint(IProxyInfo proxyInfo)
	{
		return ConnectionEndPoint.FromProxy(proxyInfo, _buildConfiguration.CIdWebSocketPort);
	}

	private void OnPipelineMessageReceived(ReceivedResponseOrEventPipelineMessage obj)
	{
		_responsePublisher.PublishResponse(obj.ResponseOrEvent, obj.CmdId);
	}

	private void OnPipelineFailureMessageReceived(PipelineFailureMessage obj)
	{
		RestartAsyncOperations();
		// Before IsReady, the failure just moves on to the next proxy. After IsReady, the ready
		// link is torn down with Error and no new proxy is tried here.
		if (!base.IsReady)
		{
			ConnectToNextProxy();
		}
		else
		{
			_pipelineManager.Disconnect(DisconnectReason.Error);
		}
	}

	private void OnDisconnected(DisconnectReason disconnectReason)
	{
		RestartAsyncOperations();
		// Resets both state flags and stops the heartbeat and the session-data wait, so a later
		// Connect starts from a closed state.
		base.IsReady = false;
		_isPipelineOpen = false;
		_sessionDataRequestManager.UnauthSessionDataRequestCompleted -= RunProxyDiagnosticOnSessionDataRequestCompleted;
		_heartbeatService.Stop();
		if (!_disconnectSilently)
		{
			this.Disconnected.Raise(disconnectReason);
		}
		// The silent flag does not suppress this, so a proxy switch can still record an error for
		// whichever proxy is current when the event arrives.
		if (_currentProxy != null && disconnectReason != DisconnectReason.UnexpectedError)
		{
			_proxyQualityService.AddError(_currentProxy);
		}
		_disconnectSilently = false;
	}

	private void OnConnecting(ConnectionEndPoint obj)
	{
		_logger.Info("Performance | Proxy CID connection started");
	}

	private void OnConnected(ConnectionEndPoint connectionEndPoint)
	{
		_logger.Info("Performance | Proxy CID connected");
		_logger.Info("Start to check proxy connectivity to CId");
		_isPipelineOpen = true;
		_heartbeatService.Start();
		// The main connection first sends the unauthenticated session-data request and runs the
		// diagnostic from its completion event; other connections run the diagnostic at once.
		if (_isMainConnection)
		{
			_sessionDataRequestManager.UnauthSessionDataRequestCompleted += RunProxyDiagnosticOnSessionDataRequestCompleted;
			_sessionDataRequestManager.SendUnauthCidSessionDataRequest(this, _asyncConnectionCancellationToken.PublicToken);
		}
		else
		{
			RunProxyDiagnosticOnSessionDataRequestCompleted();
		}
	}

	private void RunProxyDiagnosticOnSessionDataRequestCompleted()
	{
		// Unsubscribing first means the diagnostic runs once per completion even if the event
		// fires again; when the handler is called directly, the removal has no effect.
		_sessionDataRequestManager.UnauthSessionDataRequestCompleted -= RunProxyDiagnosticOnSessionDataRequestCompleted;
		_proxyDiagnosticService.CheckProxyStatusAsync(this, _asyncConnectionCancellationToken.SystemThreadingToken).OnSuccess(OnProxyStatusConfirmed).OnFailure(OnProxyStatusFailed);
	}

	/// <summary>
	/// A failed diagnostic, including a timeout, marks the proxy bad and tries the next one;
	/// ConnectToNextProxy itself closes the old pipeline silently.
	/// </summary>
	private void OnProxyStatusFailed(PromiseResult obj)
	{
		_logger.Info("Failed to confirm proxy to CId connectivity");
		if (_currentProxy != null)
		{
			_proxyQualityService.AddError(_currentProxy);
		}
		ConnectToNextProxy();
	}

	private void OnProxyStatusConfirmed(PromiseResult obj)
	{
		_logger.Info("Proxy connectivity is fine, marking connection as Ready");
		// IsReady is set before Connected is raised, so handlers already see the link as ready.
		base.IsReady = true;
		this.Connected.Raise();
		if (_currentProxy != null)
		{
			_proxyQualityService.MarkConnected(_currentProxy);
		}
	}

	/// <summary>
	/// Each call consumes one entry from the enumerator. Local or unresolvable hosts are skipped by
	/// calling itself again, so the recursion depth grows with the number of skipped proxies in a
	/// row.
	/// </summary>
	private void ConnectToNextProxy()
	{
		if (_connectionAllowanceService.Value.IsConnectionAllowed && _endPointsEnumerator!.MoveNext())
		{
			_disconnectSilently = true;
			// _currentProxy is replaced only after this call, so a Disconnected event raised
			// during it still refers to the previous proxy.
			_pipelineManager.Disconnect(DisconnectReason.Error);
			_currentProxy = _endPointsEnumerator!.Current;
			// The host name is preferred for the locality check, falling back to the IP address
			// when the host name is empty.
			string url = (_currentProxy.HostName.HasChars() ? ("https://" + _currentProxy.HostName) : ("https://" + _currentProxy.IPAddress));
			LocalHostCheckResult localHostCheckResult = _localHostChecker.IsLocalHost(url);
			// Both a local host and one that cannot be resolved are skipped, since an unresolved
			// host may be local.
			if (localHostCheckResult == LocalHostCheckResult.HostNameIsLocal)
			{
				_logger.Info($"ConnectToNextProxy. Proxy {_currentProxy} is localhost which is not supported. Skip connection.");
				ConnectToNextProxy();
			}
			else if (localHostCheckResult == LocalHostCheckResult.HostNameIsUnknown)
			{
				_logger.Info($"ConnectToNextProxy. Proxy {_currentProxy} can't be resolved. Can be local host. Skip connection.");
				ConnectToNextProxy();
			}
			else
			{
				ConnectionEndPoint connectionEndPoint = CreateConnectionEndPoint(_currentProxy);
				_logger.Info($"ConnectToNextProxy. Connecting to {connectionEndPoint}");
				_pipelineManager.Connect(new ConnectToEndPointMessage(connectionEndPoint, "uproxy-hub-v1"));
			}
		}
		else
		{
			_logger.Info("ConnectToNextProxy. Connection is not allowed. " + $"IsConnectionAllowed: {_connectionAllowanceService.Value.IsConnectionAllowed}, End points exhausted: {!_endPointsEnumerator!.MoveNext()}");
			// With no proxies left or with connection disallowed, this Error disconnect ends the
			// attempt.
			_pipelineManager.Disconnect(DisconnectReason.Error);
		}
	}

	/// <summary>
	/// Unhooks every pipeline and session-data handler so their events no longer reach this object,
	/// then disposes the enumerator and the timeout service and cancels pending async work.
	/// </summary>
	public void Dispose()
	{
		_sessionDataRequestManager.UnauthSessionDataRequestCompleted -= RunProxyDiagnosticOnSessionDataRequestCompleted;
		_pipelineManager.Connecting -= OnConnecting;
		_pipelineManager.Connected -= OnConnected;
		_pipelineManager.Disconnected -= OnDisconnected;
		_pipelineManager.PipelineFailureMessageReceived -= OnPipelineFailureMessageReceived;
		_pipelineManager.PipelineMessageReceived -= OnPipelineMessageReceived;
		_endPointsEnumerator?.Dispose();
		_criticalRequestsTimeoutService.Dispose();
		_asyncConnectionCancellationToken?.TryCancel();
	}
}
