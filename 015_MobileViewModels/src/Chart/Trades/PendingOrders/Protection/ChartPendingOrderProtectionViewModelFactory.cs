/*
 * Builds chart protection view models for pending orders. It holds the shared services once and
 * hands them to each new ChartPendingOrderProtectionViewModel, together with the per-call order
 * protection, entry price source and panel context. The Export attribute registers it as a
 * singleton under its interface, so every view model it builds shares these service instances.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Core.Container;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    [Export(InstanceKind.Singleton, typeof(IChartPendingOrderProtectionViewModelFactory))]
    public class ChartPendingOrderProtectionViewModelFactory : IChartPendingOrderProtectionViewModelFactory
    {
        private readonly IPendingOrderProtectionDetailsViewModelFactory _pendingOrderProtectionDetailsViewModelFactory;
        private readonly IPendingOrderProtectionIsValidValueSourceFactory _pendingOrderProtectionIsValidValueSourceFactory;
        private readonly IProtectionContextFactory _protectionContextFactory;
        /// <summary>
        /// Typed on IProtection, yet passed where the view model expects a Func over
        /// IPendingOrderProtection. This compiles because Func's parameter is contravariant.
        /// </summary>
        private readonly Func<IProtection, IProtectionPriceValueSource> _protectionPriceValueSourceFactory;
        private readonly IProtectionViewModelStateCalculator _protectionViewModelStateCalculator;

        /// <summary>
        /// Only stores the dependencies; nothing is built until Create is called.
        /// </summary>
        public ChartPendingOrderProtectionViewModelFactory(
            Func<IProtection, IProtectionPriceValueSource> protectionPriceValueSourceFactory,
            IPendingOrderProtectionDetailsViewModelFactory pendingOrderProtectionDetailsViewModelFactory,
            IProtectionViewModelStateCalculator protectionViewModelStateCalculator, IPendingOrderProtectionIsValidValueSourceFactory pendingOrderProtectionIsValidValueSourceFactory, IProtectionContextFactory protectionContextFactory)
        {
            _protectionPriceValueSourceFactory = protectionPriceValueSourceFactory;
            _pendingOrderProtectionDetailsViewModelFactory = pendingOrderProtectionDetailsViewModelFactory;
            _protectionViewModelStateCalculator = protectionViewModelStateCalculator;
            _pendingOrderProtectionIsValidValueSourceFactory = pendingOrderProtectionIsValidValueSourceFactory;
            _protectionContextFactory = protectionContextFactory;
        }

        /// <summary>
        /// Returns a new view model on every call. The caller owns it and must call its Dispose,
        /// which unsubscribes from the passed order protection and entry price source.
        /// </summary>
        public IChartProtectionViewModel Create(
            IPendingOrderProtection pendingOrderProtection,
            IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
            IPanelContext panelContext)
        {
            return new ChartPendingOrderProtectionViewModel(
                pendingOrderProtection,
                entryPriceValidatableValueSource,
                panelContext,
                _protectionPriceValueSourceFactory,
                _pendingOrderProtectionDetailsViewModelFactory,
                _protectionViewModelStateCalculator, 
                _pendingOrderProtectionIsValidValueSourceFactory,
                _protectionContextFactory
            );
        }
    }
}
