/*
 * Ready-status provider that resolves a schedule result by its long schedule id, returned as a
 * promise.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.GuaranteedStopLoss;

namespace Mobile.Domain.Symbols
{
    public interface IGslScheduleRepository : IReadyStatusProvider
    {
        IPromise<GetScheduleResult> GetScheduleById(long scheduleId);
    }
}
