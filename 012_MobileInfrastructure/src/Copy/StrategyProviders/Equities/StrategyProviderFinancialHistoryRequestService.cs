/*
 * Loads the commission-adjusted financial history of one strategy provider, starting on the day a
 * chosen ROI period begins, as an array of equity entries. It waits until the communicator is
 * ready and then picks the start date. For AllTime that is the provider's registration time; for
 * other periods it comes from the period calculator. It then sends one request and translates the
 * response. An unavailable clock or start date, a cancellation, or a failed response all yield
 * null. Disposal cancels the instance token, which ends any pending wait or request.
 */
namespace Mobile.Infrastructure.Copy.StrategyProviders.Equities;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Time;
using Domain.Application.Ready;
using Domain.CId.Authentication;
using Domain.Copy.Equity;
using Domain.Copy.Roi;
using Domain.Copy.StrategyProviders;
using Domain.Copy.StrategyProviders.Equity;
using Domain.Extensions;
using Domain.Instrumentation;
using Domain.Time;
using Infrastructure.Server.Copy;

[Export(typeof(IStrategyProviderFinancialHistoryRequestService))]
public sealed class StrategyProviderFinancialHistoryRequestService : ReadyStatusWrapper, IStrategyProviderFinancialHistoryRequestService
{
	// Fields:
	// - Private:
	private readonly ICIdCommunicator _cidCommunicator;
	/// <summary>
	/// Taken from the instance source and passed to the readiness wait and to the request, so that
	/// disposal can end both. The caller's token is checked only once, after the readiness wait.
	/// </summary>
	private readonly CancellationToken _instanceCancellationToken;
	private readonly CancellationTokenSource _instanceCancellationTokenSource;
	private readonly IStrategyRoiPeriodDateCalculator _strategyRoiPeriodDateCalculator;
	private readonly ITimeService _timeService;

	// Startup:
	public StrategyProviderFinancialHistoryRequestService(
		ICIdCommunicator cidCommunicator, ITimeService timeService,
		IStrategyRoiPeriodDateCalculator strategyRoiPeriodDateCalculator)
		: base(cidCommunicator, timeService)
	{
		_cidCommunicator = cidCommunicator;
		_timeService = timeService;
		_strategyRoiPeriodDateCalculator = strategyRoiPeriodDateCalculator;

		_instanceCancellationTokenSource = new CancellationTokenSource();
		_instanceCancellationToken = _instanceCancellationTokenSource.Token;
	}

	public async Task<Equity[]?> LoadFinancialHistoryAsync(
		IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod,
		IPublicCancellationToken cancellationToken)
	{
		ThreadAssert.IsMain();

		// The checks below turn a wait ended by cancellation into a null result.
		await _cidCommunicator.ReadyAsync(_instanceCancellationToken).HandleCancellation();
		if (_instanceCancellationToken.IsCancellationRequested || cancellationToken.IsCanceled)
		{
			return null;
		}

		// Without a server clock no period start can be computed.
		if (!_timeService.ServerUtcNow.HasValue)
		{
			return null;
		}

		// Only the date part of server UTC time is used: 14:30 on a given day becomes midnight of
		// that day before the calculator sees it.
		var date = _timeService.ServerUtcNow.Value.Date;
		var startDate = strategyRoiPeriod == StrategyRoiPeriod.AllTime
			? strategyProvider.Details?.TraderRegistrationUtcTime
			: _strategyRoiPeriodDateCalculator.CalculateStartDate(date.Date, strategyRoiPeriod);
		// AllTime with no provider details or no registration time has no start date, so nothing
		// is requested.
		if (!startDate.HasValue)
		{
			return null;
		}

		// The start is truncated to its date and sent as milliseconds since 1970.
		var request = new Core.Protobuf.JavaMirror.Messages.ProtoJMGetProviderFinancialHistoryReq
		{
			FromTimestamp = startDate.Value.Date.GetTotalMillisecondsFrom1970(),
			StrategyProviderId = strategyProvider.Id
		};
		var response = await _cidCommunicator.SendRequestAsTask<Core.Protobuf.JavaMirror.Messages.ProtoJMGetProviderFinancialHistoryRes>(request,
			_instanceCancellationToken).HandleCancellation();

		// A null response, or any Succeed value other than true, gives null.
		if (response?.Succeed != true)
		{
			return null;		
		}

		var entries = TranslateResponse(response.Response);
		return entries;
	}

	/// <summary>
	/// Each commission-adjusted entry is converted in the order received; an empty list gives an
	/// empty array, not null.
	/// </summary>
	private Equity[] TranslateResponse(Core.Protobuf.JavaMirror.Messages.ProtoJMGetProviderFinancialHistoryRes response) =>
		response.FinancialHistoryCommissionAdjusted.Select(entry => entry.ToEquity()).ToArray();

	public override void Dispose()
	{
		// Cancelling before base disposal ends pending awaits in LoadFinancialHistoryAsync.
		_instanceCancellationTokenSource.CancelAndDispose();
		base.Dispose();
	}
}
