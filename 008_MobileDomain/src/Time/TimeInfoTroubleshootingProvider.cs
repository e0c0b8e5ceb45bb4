/*
 * Provides time state for troubleshooting. Each GetState call builds a new TimeInfoState from the
 * injected services, so its values reflect the moment of the call, not of construction.
 */
namespace Mobile.Domain.Time;

using Application;
using Core.Container;


[Export(typeof(ITroubleshootingServiceStateProvider), typeof(TimeInfoTroubleshootingProvider))]
public class TimeInfoTroubleshootingProvider : ITroubleshootingServiceStateProvider
{
	public TimeInfoTroubleshootingProvider(ITimeService timeService, ILocalTimeService localTimeService)
	{
		_timeService = timeService;
		_localTimeService = localTimeService;
	}

	public IServiceState GetState()
	{
		return new TimeInfoState(_timeService, _localTimeService);
	}

	private readonly ILocalTimeService _localTimeService;
	private readonly ITimeService _timeService;
}
