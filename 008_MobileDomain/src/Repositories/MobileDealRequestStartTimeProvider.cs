/*
 * Supplies the start time for deal requests as one month before the server's current UTC time, and
 * takes its readiness from the time service.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Deals;
using Mobile.Domain.Time;

namespace Mobile.Domain.Repositories
{
    [Export(typeof(IDealRequestStartTimeProvider))]
    public class MobileDealRequestStartTimeProvider : ReadyStatusWrapper, IDealRequestStartTimeProvider
    {
        private readonly ITimeService _timeService;

        public MobileDealRequestStartTimeProvider(ITimeService timeService) : base(timeService)
        {
            _timeService = timeService;
        }

        public System.DateTime GetDealRequestStartTime()
        {
            // AddMonths clamps the day when the previous month is shorter, so the window is one
            // calendar month, not a fixed number of days.
            return _timeService.ServerUtcNow.NotNull().AddMonths(-1);
        }
    }
}
