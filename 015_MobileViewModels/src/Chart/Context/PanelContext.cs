/*
 * Holds per-panel state on top of a shared chart context: a panel id, a scale precision source, a
 * price formatting service and the panel's current y transformation. Setting a y transformation
 * with a different pixel price or price-on-top value stores it and notifies every price
 * transformation listener through a UI-thread event. Both steps are timed with SystemTrace.
 */
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Services;
using Core.Tools.Performance;
using Mobile.Domain.Application.Events;

namespace Mobile.ViewModels.Chart.Context
{
    public class PanelContext :
        MemoryTrackingObject,
        IPanelContext
    {
        private readonly Event<IPriceTransformationChangedListener>
            _priceTransformationChangedEvent;

        /// <summary>
        /// Starts from YTransformation.Default(), so the getter does not return null before the
        /// first assignment.
        /// </summary>
        private IYTransformation _yTransformation = Mobile.ViewModels.Chart.YTransformation.Default();

        public PanelContext(
            string panelId,
            IChartContext chartContext,
            IScalePrecisionValueSource scalePrecisionValueSource, PriceFormattingService priceFormattingService)
        {
            PanelId = panelId;
            ChartContext = chartContext;
            ScalePrecisionValueSource = scalePrecisionValueSource;
            PriceFormattingService = priceFormattingService;
            _priceTransformationChangedEvent =
                new Event<IPriceTransformationChangedListener>(Core.Tools.Threading.ThreadKind.UI, true);
        }

        public string PanelId { get; }

        public IChartContext ChartContext { get; }

        public IScalePrecisionValueSource ScalePrecisionValueSource { get; }

        public IPriceFormattingService PriceFormattingService { get; }

        public IYTransformation YTransformation
        {
            get => _yTransformation;
            set
            {
                using (SystemTrace.MeasureThis())
                {
                    // Only PixelPrice and PriceOnTop are compared, so a value that matches on both
                    // is dropped and listeners are not told, even if it differs in other members;
                    // a null value throws when its PixelPrice is read.
                    if (value.PixelPrice == _yTransformation.PixelPrice &&
                        value.PriceOnTop == _yTransformation.PriceOnTop)
                    {
                        return;
                    }

                    _yTransformation = value;
                    RaiseYTransformationChanged();
                }
            }
        }

        public IEvent<IPriceTransformationChangedListener> PriceTransformationChangedEvent => _priceTransformationChangedEvent;

        private void RaiseYTransformationChanged()
        {
            using (SystemTrace.MeasureThis())
            {
                _priceTransformationChangedEvent
                    .ForEachListener(l => l.OnYTransformationChanged());
            }
        }
    }
}
