/*
 * Snapshot of local, UTC and server time, taken once in the constructor and named "TimeInfo".
 * ServerTime stays null while the time service is not ready.
 */
namespace Mobile.Domain.Time;

using System;
using Application;


public class TimeInfoState : IServiceState
{
	public TimeInfoState(ITimeService timeService, ILocalTimeService localTimeService)
	{
		Localtime = localTimeService.LocalNow;
		UtcTime = localTimeService.LocalUtcNow;
		ServerTime = timeService.IsReady
			? (DateTime?) timeService.ServerUtcNow
			: null;
	}

	public DateTime Localtime { get; }

	public DateTime UtcTime { get; }

	public DateTime? ServerTime { get; }

	public string Name => "TimeInfo";
}
