using Core.Tools.Time;
using Core.Tools.Threading;
using static System.Environment;
#if !ASTRAL_TERMINAL && !MobileDemo
using Core.Tools.Extensions;
#endif
using Mobile.Domain.Async;
using Mobile.Domain.Application.Ready;
using System;
using System.Threading.Tasks;
using Core.Tools.Time.Ticks;

namespace Mobile.Domain.Time;

using Core.Container;
using Core.Tools.Cancellation;


/// <inheritdoc />
[Export(typeof(IServerDateTimeRepository))]
public sealed class ServerDateTimeRepository : ReadyStatusProviderBase, IServerDateTimeRepository
{
	private readonly ILongTickProvider _longTickProvider;
	private readonly IServerTimeRequester _serverTimeRequester;

	private readonly ISingularAsyncOperation _singularAsyncOperation;

	private readonly IStopwatchFactory _stopwatchFactory;
	private DateTime _measuredServerTime;
	private long _millisecondsAfterResponse;

	/// <inheritdoc />
	public ServerDateTimeRepository(
		IServerTimeRequester       serverTimeRequester, 
		ILongTickProvider          longTickProvider,
		IStopwatchFactory          stopwatchFactory, 
		ISingularAsyncOperationFactory singularAsyncOperationFactory) : base(ThreadKind.Main)
	{
		_serverTimeRequester = serverTimeRequester;
		_longTickProvider = longTickProvider;
		_stopwatchFactory = stopwatchFactory;
		_singularAsyncOperation =
			singularAsyncOperationFactory.Create(nameof(ServerDateTimeRepository), SendRequest);
		_singularAsyncOperation.Start(null, null);

		_serverTimeRequester.IsReadyChanged += OnServerTimeRequesterIsReadyChanged;
	}

	/// <inheritdoc />
	public DateTime? Now
	{
		get
		{
			if(!IsReady)
			{
				return null;
			}

			var calculationTimeSpan = _longTickProvider.MillisecondsCount - _millisecondsAfterResponse;

			return _measuredServerTime.AddMilliseconds(calculationTimeSpan);
		}
	}

	#region Private methods

	private void OnServerTimeRequesterIsReadyChanged()
	{
		if(_serverTimeRequester.IsReady)
		{
			_singularAsyncOperation.Start(null, null);
		}
		else
		{
			IsReady = false;
		}
	}

	private async Task SendRequest(IPublicCancellationToken publicCancellationToken)
	{
		if(!_serverTimeRequester.IsReady)
		{
			return;
		}

		var stopWatch = _stopwatchFactory.Create();

		stopWatch.Start();

		var serverTime = await _serverTimeRequester.SendRequestAsync(publicCancellationToken);

		stopWatch.Stop();

		if(serverTime == null)
		{
			return;
		}

		_millisecondsAfterResponse = _longTickProvider.MillisecondsCount;
		_measuredServerTime = serverTime.Value.AddMilliseconds(stopWatch.Elapsed.TotalMilliseconds / 2);
		IsReady = true;
	}
	#endregion

	/// <inheritdoc />
	public void Dispose()
	{
		_serverTimeRequester.IsReadyChanged -= OnServerTimeRequesterIsReadyChanged;
		_singularAsyncOperation.Dispose();
	}
}
