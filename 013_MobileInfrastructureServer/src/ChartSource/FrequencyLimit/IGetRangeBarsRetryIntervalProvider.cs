/*
 * Supplies the first retry delay and works out each next delay from the current one.
 */
using System;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

public interface IGetRangeBarsRetryIntervalProvider
{
    TimeSpan GetInitialInterval();

    TimeSpan GetNextInterval(TimeSpan currentDelay);
}
