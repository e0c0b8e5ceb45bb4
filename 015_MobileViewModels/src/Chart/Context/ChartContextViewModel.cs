/*
 * Exposes a chart context's zoom parameters, frame period and y-axis width to the view as bindable
 * properties. In its constructor it subscribes to the context's zoom and date-time transformation
 * events and to two plain .NET events. It turns each notification into a property-changed call and
 * removes all four subscriptions in Dispose.
 */
using Mobile.ViewModels.Chart.Controllers;
using Mobile.Domain.ChartFrames;
using Mobile.ViewModels.Base;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Chart.Context
{
    [Export(
        typeof(IChartContextViewModel),
        InstanceKind.Instanced)]
    public class ChartContextViewModel :
        ViewModel,
        IChartContextViewModel,
        IZoomParametersChangedListener,
        IDateTimeTransformationChangedListener
    {
        private readonly IChartContext _chartContext;
        /// <summary>
        /// Copy of the y-axis width held in a thread-safe field; it is seeded from the value
        /// source's current value, so YAxisWidth is valid before the first invalidation.
        /// </summary>
        private readonly IThreadSafeField<int> _yAxisWidth;

        public ChartContextViewModel(
            IChartContext chartContext)
        {
            _yAxisWidth = ThreadSafeFields.CreateMutable(
                this, chartContext.YAxisWidth.Value);
            
            _chartContext = chartContext;

            _chartContext.ZoomParametersChangedEvent
                .AddListener(this, true);
            _chartContext.DateTimeTransformationChangedEvent
                .AddListener(this, true);
            _chartContext.ChartFramePeriodContext.UpdatedInUIThread += OnChartFramePeriodUpdated;
            _chartContext.YAxisWidth.Invalidated += OnChartContextYAxisWidthInvalidated;
        }

        public IZoomParameters ZoomParameters => _chartContext.ZoomParameters;

        public int YAxisWidth
        {
            get => _yAxisWidth.Get();

            // Private: only the invalidation handler writes it, passing the property name to the
            // field along with the value.
            private set => _yAxisWidth
                .Set(value, nameof(YAxisWidth));
        }
        public ChartFramePeriod ChartFramePeriod => _chartContext.ChartFramePeriodContext.ChartFramePeriod;

        public void OnDateTimeTransformationChanged()
        {
            RaisePropertyChanged(nameof(DateTimeTransformation));
        }

        public void OnZoomParametersChanged()
        {
            RaisePropertyChanged(nameof(ZoomParameters));
        }

        private void OnChartContextYAxisWidthInvalidated()
        {
            // Pulls the fresh value on invalidation, since the Invalidated event carries no
            // argument.
            YAxisWidth = _chartContext.YAxisWidth.Value;
        }

        private void OnChartFramePeriodUpdated()
        {
            RaisePropertyChanged(nameof(ChartFramePeriod));
        }

        public override void Dispose()
        {
            _chartContext.ZoomParametersChangedEvent
                .RemoveListener(this);
            _chartContext.DateTimeTransformationChangedEvent
                .RemoveListener(this);
            _chartContext.ChartFramePeriodContext.UpdatedInUIThread -= OnChartFramePeriodUpdated;
            _chartContext.YAxisWidth.Invalidated -= OnChartContextYAxisWidthInvalidated;
            // Disposed after the Invalidated handler is detached, so no late invalidation can
            // write to a disposed field.
            _yAxisWidth.Dispose();
            base.Dispose();
        }
    }
}
