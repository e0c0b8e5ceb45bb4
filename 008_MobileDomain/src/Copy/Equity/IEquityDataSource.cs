/*
 * Disposable, readiness-reporting source of equity points for a settable ROI period. It also
 * exposes a nullable live flag, the deposit currency and an Updated event.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.Equity
{
    public interface IEquityDataSource : IReadyStatusProvider, IDisposable
    {
        IReadOnlyList<Equity> Equities { get; }

        StrategyRoiPeriod StrategyRoiPeriod { get; set; }

        bool? IsLive { get; }
        string DepositCurrency { get; }

        event Action Updated;
    }
}
