/*
 * Batches time-weighted ROI requests for strategy providers on the main thread. Each call queues a
 * request context that holds a completion source and returns its task. A dispatched pass takes all
 * queued contexts that share the first context's ROI period and sends their distinct provider ids
 * as one request. It resolves each task with that provider's ROIs, with an empty array if the
 * response holds none for it, or with null on failure. A flag keeps at most one pass scheduled,
 * and each pass schedules the next while contexts remain.
 */
namespace Mobile.Infrastructure.Copy.StrategyProviders.Rois;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Time;
using Domain.Application.Ready;
using Domain.CId.Authentication;
using Domain.Connection.Tasks;
using Domain.Copy.Roi;
using Domain.Copy.StrategyProviders;
using Domain.Copy.StrategyProviders.Roi;
using Domain.Extensions;
using Domain.Instrumentation;
using Domain.Time;
using Infrastructure.Server.Copy;
using TranslatorInterface = Translators.IStrategyProviderTimeWeightedRoiTranslator;

[Export(typeof(IStrategyProviderTimeWeightedRoiRequestService))]
public sealed class StrategyProviderTimeWeightedRoiRequestService : ReadyStatusWrapper, IStrategyProviderTimeWeightedRoiRequestService
{
	// Fields:
	// - Internal:
	private readonly List<StrategyProviderRoiRequestContext> _requestContexts = new();
	// - Private:
	private readonly ICIdCommunicator _cIdCommunicator;

	private readonly CancellationToken _instanceCancellationToken;
	private readonly CancellationTokenSource _instanceCancellationTokenSource;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;
	private readonly TranslatorInterface _roiTranslator;
	private readonly IStrategyRoiPeriodDateCalculator _strategyRoiPeriodDateCalculator;
	private readonly ITimeService _timeService;

	/// <summary>
	/// True from the moment a pass is dispatched until that pass ends.
	/// </summary>
	private bool _isProcessingAlreadyScheduled;

	// Startup:
	public StrategyProviderTimeWeightedRoiRequestService(ICIdCommunicator cIdCommunicator, TranslatorInterface roiTranslator,
		IMainThreadDispatcher mainThreadDispatcher, ITimeService timeService,
		IStrategyRoiPeriodDateCalculator strategyRoiPeriodDateCalculator)
		: base(cIdCommunicator, timeService)
	{
		_cIdCommunicator = cIdCommunicator;
		_roiTranslator = roiTranslator;
		_mainThreadDispatcher = mainThreadDispatcher;
		_timeService = timeService;
		_strategyRoiPeriodDateCalculator = strategyRoiPeriodDateCalculator;

		_instanceCancellationTokenSource = new CancellationTokenSource();
		_instanceCancellationToken = _instanceCancellationTokenSource.Token;
	}

	// Properties:
	internal IEnumerable<StrategyProviderRoiRequestContext> RequestContextsInternal => _requestContexts;

	// Methods:
	public Task<ITimeWeightedRoi[]?> LoadRoiAsync(
		IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod,
		IPublicCancellationToken cancellationToken)
	{
		ThreadAssert.IsMain();

		var requestContext = new StrategyProviderRoiRequestContext(
			strategyProvider.Id, strategyRoiPeriod, strategyProvider.Details?.TraderRegistrationUtcTime);

		// Caller cancellation resolves the task with null at once. The context stays queued and
		// may still be sent, in which case the later TrySetResult has no effect.
		cancellationToken.Register(() => requestContext.TaskCompletionSource.TrySetResult(null));

		_requestContexts.Add(requestContext);

		ScheduleProcessing();

		return requestContext.TaskCompletionSource.Task;
	}

	private void ScheduleProcessing()
	{
		ThreadAssert.IsMain();

		if (!_requestContexts.IsEmpty() && !_isProcessingAlreadyScheduled)
		{
			_isProcessingAlreadyScheduled = true;
			// The dispatched pass is not awaited here; it receives the instance token.
			_ = _mainThreadDispatcher.ExecuteAsync(
				ProcessNext, $"{nameof(StrategyProviderTimeWeightedRoiRequestService)}.{nameof(ProcessNext)}",
				DispatcherPriority.Normal, _instanceCancellationToken);
		}
	}

	/// <summary>
	/// Declared async void so that it can run as a dispatcher action. The finally block clears the
	/// flag and reschedules even if Process throws, so remaining contexts are not stranded.
	/// </summary>
	private async void ProcessNext()
	{
		var requestContextsToProcess = GetRequestsToProcess();

		try
		{
			await Process(requestContextsToProcess);
		}
		finally
		{
			_isProcessingAlreadyScheduled = false;
			ScheduleProcessing();
		}
	}

	private IReadOnlyCollection<StrategyProviderRoiRequestContext> GetRequestsToProcess()
	{
		// Precondition: the queue is not empty, which ScheduleProcessing checks before
		// dispatching.
		var first = _requestContexts.First();
		var strategyRoiPeriod = first.StrategyRoiPeriod;

		// Takes the contexts with the first one's period: a queue of A:Month, B:Year, C:Month
		// yields A and C and leaves B for the next pass.
		return _requestContexts.RemoveMatchingItems(c => c.StrategyRoiPeriod == strategyRoiPeriod);
	}

	private async Task Process(IReadOnlyCollection<StrategyProviderRoiRequestContext> requestContexts)
	{
		ThreadAssert.IsMain();
		if (requestContexts.Count == 0)
		{
			// An empty batch would give the First() calls below no element.
			throw new ArgumentException("Request contexts must contain at least 1 element", nameof(requestContexts));
		}

		await _cIdCommunicator.ReadyAsync(_instanceCancellationToken).HandleCancellation();
		// Only the instance token is checked here; each caller token already completes its own
		// task through its registration.
		if (_instanceCancellationToken.IsCancellationRequested)
		{
			FailRequests(requestContexts);
			return;
		}

		if (!_timeService.ServerUtcNow.HasValue)
		{
			FailRequests(requestContexts);
			return;
		}

		// An AllTime batch needs at least one registration time to pick its start date.
		if (requestContexts.First().StrategyRoiPeriod == StrategyRoiPeriod.AllTime
			&& !requestContexts.Any(c => c.TraderRegistrationUtcDateTime.HasValue))
		{
			FailRequests(requestContexts);
			return;
		}

		var request = CreateRequest(requestContexts);
		var response = await _cIdCommunicator.SendRequestAsTask<ProtoJMTWRoiByProviderRes>(request, _instanceCancellationToken)
			.HandleCancellation();

		// Disposal during the request, a null response or an unsuccessful one fails the whole
		// batch.
		if (_instanceCancellationToken.IsCancellationRequested || response?.Succeed != true)
		{
			FailRequests(requestContexts);
			return;
		}

		var translatedRois = TranslateResponse(response.Response);
		ApplyResultsAndFinishRequests(requestContexts, translatedRois);
	}

	private static void ApplyResultsAndFinishRequests(
		IEnumerable<StrategyProviderRoiRequestContext> requestContexts,
		IDictionary<long, ITimeWeightedRoi[]> translatedRois)
	{
		foreach (var requestContext in requestContexts)
		{
			// A provider missing from the response gets an empty array, which callers can tell
			// apart from the null of a failure.
			if (!translatedRois.TryGetValue(requestContext.StrategyProviderId, out var roi))
			{
				roi = Array.Empty<ITimeWeightedRoi>();
			}

			requestContext.TaskCompletionSource.TrySetResult(roi);
		}
	}

	private static void FailRequests(IEnumerable<StrategyProviderRoiRequestContext> requestContexts)
	{
		foreach (var requestContext in requestContexts)
		{
			// TrySetResult leaves tasks that are already completed, such as cancelled ones,
			// unchanged.
			requestContext.TaskCompletionSource.TrySetResult(null);
		}
	}

	/// <summary>
	/// Groups ROI points by provider and orders each group by timestamp, so every provider id maps
	/// to its own ascending series.
	/// </summary>
	private IDictionary<long, ITimeWeightedRoi[]> TranslateResponse(ProtoJMTWRoiByProviderRes response) =>
		response.Roi
			.GroupBy(r => r.StrategyProviderId)
			.Select(group => new
			{
				StrategyProviderId = group.Key,
				Rois = group.OrderBy(provider => provider.Timestamp).Select(_roiTranslator.ToDomain).ToArray()
			})
			.ToDictionary(pair => pair.StrategyProviderId, pair => pair.Rois);

	/// <summary>
	/// A provider requested twice, for example by two callers, is sent once; both contexts later
	/// read the same dictionary entry.
	/// </summary>
	private ProtoJMTWRoiByProviderReq CreateRequest(IReadOnlyCollection<StrategyProviderRoiRequestContext> requestContexts) =>
		new()
		{
			FromTimestamp = GetDateFromAsTimeStamp(requestContexts),
			StrategyProviderId = requestContexts
				.Select(item => item.StrategyProviderId)
				.Distinct()
				.ToArray()
		};

	/// <summary>
	/// All contexts in a batch share one period, so the first one decides the start date.
	/// </summary>
	private long GetDateFromAsTimeStamp(IReadOnlyCollection<StrategyProviderRoiRequestContext> requestsContexts)
	{
		var representativeContext = requestsContexts.First();
		var strategyRoiPeriod = representativeContext.StrategyRoiPeriod;

		// For AllTime the earliest registration in the batch applies to every provider:
		// registrations on 3 March and 10 January give 10 January. Other periods use the
		// calculator with server time, whose presence Process has already checked.
		var dateFrom = strategyRoiPeriod == StrategyRoiPeriod.AllTime
			? GetMinDateFrom(requestsContexts)
			: _strategyRoiPeriodDateCalculator.CalculateStartDate(_timeService.ServerUtcNow.NotNull(), strategyRoiPeriod);

		return dateFrom.Date.GetTotalMillisecondsFrom1970();
	}

	/// <summary>
	/// Contexts without a registration time are skipped. Process ensures at least one has one, so
	/// Min never sees an empty sequence.
	/// </summary>
	private static DateTime GetMinDateFrom(IEnumerable<StrategyProviderRoiRequestContext> requestContexts) =>
		requestContexts.Where(c => c.TraderRegistrationUtcDateTime.HasValue)
			.Min(c => c.TraderRegistrationUtcDateTime.NotNull());

	public override void Dispose()
	{
		// Cancelling first ends pending awaits; queued contexts that no pass has taken are then
		// resolved with null.
		_instanceCancellationTokenSource.CancelAndDispose();
		FailRequests(_requestContexts);

		base.Dispose();
	}
}
