/*
 * Aliases are scheduled one at a time, while InitialLoadRequired passes a collection of aliases;
 * the scheduler is disposable.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Trading.Signals.Bbsp
{
    public interface IBbspTargetsInitialLoadScheduler : IDisposable
    {
        void ScheduleInitialLoad(string symbolAlias);

        event Action<IReadOnlyCollection<string>> InitialLoadRequired;
    }
}
