/*
 * Adds GetInitialEndDate to a ready-status provider.
 */
using Mobile.Domain.Application.Ready;

namespace  Mobile.Domain.Chart
{
	public interface ITimeFramePeriodsService : IReadyStatusProvider
	{
		System.DateTime GetInitialEndDate();
	}

}
