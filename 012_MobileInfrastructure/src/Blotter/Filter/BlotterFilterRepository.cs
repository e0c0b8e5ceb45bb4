/*
 * Keeps the current trader's blotter filter in sync with the CId server. A singular async
 * operation runs Start at construction, on Refresh and whenever the communicator or trader account
 * readiness changes. Start clears the filter, fetches it for the current broker, marks the
 * repository ready and writes the filter back if it is outdated. Server update events and
 * successful UpdateFilterAsync calls also replace the filter and raise FilterUpdated.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Blotter;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.User;
using Mobile.Infrastructure.Blotter.Translators;

namespace Mobile.Infrastructure.Blotter.Filter;

[Export(typeof(IBlotterFilterRepository))]
public class BlotterFilterRepository : ReadyStatusProviderBase, IBlotterFilterRepository, IIsReadyChangedListener
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("BlotterFilterRepository");

	private readonly ICIdCommunicator _cIdCommunicator;
	private readonly PrivateCancellationToken _disposeToken;
	private readonly IDisposable _protoFilterUpdateEventSubscription;
	private readonly ISingularAsyncOperation _requestOperation;
	private readonly IBlotterFilterTranslator _translator;
	private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
	
	private bool _isLoading;

	public BlotterFilterRepository(
		ICIdCommunicator cIdCommunicator,
		IBlotterFilterTranslator translator,
		ISingularAsyncOperationFactory singularAsyncOperationFactory,
		ICurrentTraderAccountProvider currentTraderAccountProvider)
	{
		ThreadAssert.IsMain();

		_cIdCommunicator = cIdCommunicator;
		_translator = translator;
		_currentTraderAccountProvider = currentTraderAccountProvider;
		_cIdCommunicator.IsReadyChangedEvent.AddListener(this);
		_currentTraderAccountProvider.IsReadyChangedEvent.AddListener(this);
		_protoFilterUpdateEventSubscription = _cIdCommunicator.RegisterCallback<ProtoBlotterFilterUpdateEvent>(OnProtoBlotterFilterUpdateEvent);
		_disposeToken = new PrivateCancellationToken();
		_requestOperation = singularAsyncOperationFactory.Create("BlotterFilterRepository", Start);
		_requestOperation.Start();
	}

	public event Action? IsLoadingChanged;
	public IBlotterFilter? Filter { get; private set; }
	public event Action? FilterUpdated;

	public async Task<bool> UpdateFilterAsync(IBlotterFilter filter, IPublicCancellationToken cancellationToken)
	{
		ThreadAssert.IsMain();
		
		// Without a current trader account there is no broker name to send, so the update reports
		// failure without any request.
		if (_currentTraderAccountProvider.CurrentTraderAccount is null)
		{
			return false;
		}
		
		var protoFilter = _translator.ToProto(filter);
		var currentBrokerName = _currentTraderAccountProvider.CurrentTraderAccount.BrokerName;
		var  requestResult = await SendUpdateFilterRequestAsync(protoFilter,currentBrokerName , cancellationToken);
		
		// On success the filter passed in becomes the local copy, and nothing from the response is
		// used; on failure Filter is left unchanged.
		if (requestResult.Succeed)
		{
			_logger.Info("Use local copy of filter");
			Filter = filter;
			FilterUpdated?.Raise();
		}

		return requestResult.Succeed;
	}

	public void Refresh()
	{
		_requestOperation.Start();
	}

	public event Action? FilterInitialized;

	public void OnIsReadyChanged(IReadyStatusProvider sender)
	{
		_requestOperation.Start();
	}

	public bool IsLoading
	{
		get => _isLoading;
		private set
		{
			if (_isLoading == value)
			{
				return;
			}

			_isLoading = value;
			// IsLoadingChanged is raised only on a real change of the flag.
			IsLoadingChanged.Raise();
		}
	}

	private Task<RequestResult<ProtoBlotterFilterUpdateRes>> SendUpdateFilterRequestAsync(
		ProtoBlotterFilter protoFilter,
		string currentBrokerName,
		IPublicCancellationToken cancellationToken)
	{
		var req = new ProtoBlotterFilterUpdateReq
		{
			Filter = protoFilter,
			BrokerNameForSignalData = currentBrokerName
		};

		return _cIdCommunicator.SendRequestAsTask<ProtoBlotterFilterUpdateRes>(req, cancellationToken);
	}
	
	private void OnProtoBlotterFilterUpdateEvent(ProtoBlotterFilterUpdateEvent proto, string cmdId)
	{
		ThreadAssert.IsMain();
		
		// Events received while not ready, such as during a reload, are dropped; the filter then
		// comes from the fetch in Start.
		if (!IsReady)
		{
			return;
		}
	
		_logger.Info("Use filter from update event");
		// The outdated flag is discarded here; only Start writes an outdated filter back to the
		// server.
		Filter = _translator.ToDomain(proto.Filter,out _);
		FilterUpdated?.Raise();
	}

	private async Task Start(IPublicCancellationToken token)
	{
		ThreadAssert.IsMain();
		
		// Clearing first means that a reload leaves Filter null and IsReady false until a fetch
		// succeeds, even when Start returns early.
		ResetState();

		if (_cIdCommunicator.IsNotReady() || _currentTraderAccountProvider.IsNotReady())
		{
			return;
		}

		if (_currentTraderAccountProvider.CurrentTraderAccount is null)
		{
			return;
		}

		IsLoading = true;
		
		var result = await TryToGetFilterAsync(token, _currentTraderAccountProvider.CurrentTraderAccount.NotNull().BrokerName);

		// A failed fetch only clears IsLoading; the repository stays not ready until Start runs
		// again.
		if (!result.Succeed)
		{
			IsLoading = false;

			return;
		}

		Filter = _translator.ToDomain(result.Response!.Filter,out var isOutdated);
		// FilterInitialized is raised before IsReady becomes true, so its handlers still see the
		// repository as not ready.
		FilterInitialized.Raise();
		
		IsReady = true;
		IsLoading = false;

		// An outdated filter is written back through UpdateFilterAsync, which raises FilterUpdated
		// if the server accepts it.
		if (isOutdated)
		{
			await UpdateFilterAsync(Filter.NotNull(), token);
		}
	}

	private async Task<RequestResult<ProtoBlotterFilterGetRes>> TryToGetFilterAsync(IPublicCancellationToken token, string currentBrokerName)
	{
		var req = new ProtoBlotterFilterGetReq
		{
			BrokerNameForSignalData = currentBrokerName
		};
		
		var result = await _cIdCommunicator.SendRequestAsTask<ProtoBlotterFilterGetRes>(req, token);

		return result;
	}

	private void ResetState()
	{
		IsReady = false;
		Filter = null;
	}

	public void Dispose()
	{
		ThreadAssert.IsMain();
		// Listeners and the update callback are removed before the operation is cancelled, so
		// readiness changes and server events can no longer restart it or change the filter.
		_cIdCommunicator.IsReadyChangedEvent.RemoveListener(this);
		_currentTraderAccountProvider.IsReadyChangedEvent.RemoveListener(this);
		_protoFilterUpdateEventSubscription.Dispose();
		_requestOperation.Cancel();
		_requestOperation.Dispose();
		_disposeToken.Cancel();
	}
}
