/*
 * Holds the price shown for a price alert and calculates it on the calculation thread. An edited
 * price set through SetDirtyValue overrides the alert's saved price. That override lasts until the
 * alert raises Updated, which clears the edit. Each change invalidates the source so that
 * dependents recompute.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.PriceAlerts
{
    [Export(InstanceKind.InstancePerDependency, typeof(IAlertPriceValueSource))]
    public class AlertPriceValueSource : ValueSourcePerDependency<double>, IAlertPriceValueSource
    {
        private readonly IPriceAlert _priceAlert;
        private double? _dirtyValue;

        public AlertPriceValueSource(IPriceAlert priceAlert)
            : base(ThreadKind.Calculation)
        {
            _priceAlert = priceAlert;
            _priceAlert.Updated += OnPriceAlertUpdated;
        }

        /// <summary>
        /// The condition value source reads this flag to choose between a calculated condition and
        /// the saved one.
        /// </summary>
        public bool IsDirty => _dirtyValue.HasValue;

        public void SetDirtyValue(double? dirtyValue)
        {
            _dirtyValue = dirtyValue;
            Invalidate();
        }

        private void OnPriceAlertUpdated()
        {
            _dirtyValue = null;
            Invalidate();
        }

        protected override double CalculateValue()
        {
            return _dirtyValue ?? _priceAlert.Price.ToDouble();
        }

        public override void Dispose()
        {
            // The handler is detached before base disposal so that the alert no longer holds a
            // reference to this instance.
            _priceAlert.Updated -= OnPriceAlertUpdated;

            base.Dispose();
        }
    }
}
