/*
 * Schedules retries of bars history requests that the server limits by frequency; ScheduleRetry
 * returns a retry whose events report how it ended.
 */
using System.Collections.Generic;
using System;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using Core.Tools.Timers;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Infrastructure.Server.ChartSource.RangeBars;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

public interface IGetBarsHistoryPromiseRetryScheduler
{
    bool IsStarted { get; }

    IScheduledRetry ScheduleRetry();
}
