/*
 * Exposes the current target's direction, target price and pivot as nullable values, read live
 * from the target context on every access. Both the context's change and update events are
 * forwarded as one Changed event. Dispose detaches those handlers so the context no longer
 * references this provider.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;


namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider
{
    public class TradingCentralTargetTradingDataProvider : ITargetTradingDataProvider, IDisposable
    {
        private readonly ITargetContext<Domain.Trading.Signals.Common.ITradingCentralTarget> _targetContext;

        public TradingCentralTargetTradingDataProvider(ITargetContext<Domain.Trading.Signals.Common.ITradingCentralTarget> targetContext)
        {
            _targetContext = targetContext;
            // Each subscription made here has a matching removal in Dispose; add or remove them
            // together.
            _targetContext.TargetChanged += RaiseChanged;
            _targetContext.TargetUpdated += RaiseChanged;
        }

        public bool? IsRising => _targetContext.Target?.IsRising;

        public decimal? TargetPrice => _targetContext.Target?.TargetPrice;

        public decimal? PivotPrice => _targetContext.Target?.Pivot;

        /// <summary>
        /// True maps to Buy and false to Sell. With no target or no direction, the result is null.
        /// </summary>
        public TradeSide? TradeSide => IsRising.HasValue
            ? (IsRising.Value ? Domain.Traders.TradeSide.Buy : Domain.Traders.TradeSide.Sell)
            : null;

        public event Action? Changed;

        private void RaiseChanged()
        {
            Changed.Raise();
        }

        public void Dispose()
        {
            _targetContext.TargetChanged -= RaiseChanged;
            _targetContext.TargetUpdated -= RaiseChanged;
        }
    }
}
