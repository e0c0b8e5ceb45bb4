/*
 * Exposes a settable chart frame period, disposal, and two update events, one for each thread
 * kind.
 */
using System;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.Chart
{
    public interface IChartFramePeriodContext : IDisposable
    {
        ChartFramePeriod ChartFramePeriod { get; set; }

        event Action UpdatedInMainThread;

        event Action UpdatedInUIThread;
    }
}
