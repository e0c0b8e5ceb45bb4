/*
 * Disposable, readiness-reporting ROI series with a write-only period. It exposes the points, the
 * whole-period ROI, a nullable live flag and an Updated event.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.Roi
{
    public interface IRoiDataSource : IReadyStatusProvider, IDisposable
    {
        IReadOnlyList<Roi> Rois { get; }

        StrategyRoiPeriod StrategyRoiPeriod { set; }

        Roi PeriodRoi { get; }

        bool? IsLive { get; }

        event Action Updated;
    }
}
