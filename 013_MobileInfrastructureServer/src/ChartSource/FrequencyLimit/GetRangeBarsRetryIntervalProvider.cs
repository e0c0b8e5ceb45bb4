/*
 * Supplies retry delays: 1 second at first, then a stepped backoff capped at 10 seconds.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

[Export(typeof(IGetRangeBarsRetryIntervalProvider))]
public class GetRangeBarsRetryIntervalProvider : IGetRangeBarsRetryIntervalProvider
{
    public TimeSpan GetInitialInterval()
    {
        return 1.Second();
    }

    public TimeSpan GetNextInterval(TimeSpan currentDelay)
    {
        // Example: 1s gives 3s, 3s or 4s gives 5s, and 5s or more gives 10s.
        if (currentDelay >= 5.Seconds())
        {
            return 10.Seconds();
        }

        if (currentDelay >= 3.Seconds())
        {
            return 5.Seconds();
        }

        return 3.Seconds();
    }
}
