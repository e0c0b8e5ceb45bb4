/*
 * Builds view-port controllers for charts. The shared services arrive once through the constructor
 * and are handed unchanged to every controller, so each call supplies only what belongs to one
 * chart: its context and its view port. The keep-start-time service and the horizontal size
 * provider are held as delegates, not instances, and go to the controller as delegates.
 */
using System;
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.ViewModels.Chart.Context
{
    /// <summary>
    /// Holds the shared services a view-port controller needs, so callers give only the chart and
    /// its view port.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IViewPortControllerFactory))]
    public sealed class ViewPortControllerFactory : IViewPortControllerFactory
    {
        private readonly IStartCoordinateCoerceService _startCoordinateCoerceService;
        /// <summary>
        /// Takes a controller and a chart context, so the controller can build its own service from
        /// itself rather than share one.
        /// </summary>
        private readonly Func<IViewPortController, IChartContext, IKeepStartTimeUIThreadService> _keepStartTimeServiceFactory;
        /// <summary>
        /// A delegate rather than a provider, so the controller decides when to obtain one.
        /// </summary>
        private readonly Func<IHorizontalSizeProvider> _horizontalSizeProviderFactory;
        private readonly IChartViewPortChangeXCoordinateCorrectionCalculator _xCoordinateCorrectionCalculator;
        private readonly IChartGoToDateTimeMediator _chartGoToDateTimeMediator;

        public ViewPortControllerFactory(IStartCoordinateCoerceService startCoordinateCoerceService,
            Func<IViewPortController, IChartContext, IKeepStartTimeUIThreadService> keepStartTimeServiceFactory,
            Func<IHorizontalSizeProvider> horizontalSizeProviderFactory,
            IChartViewPortChangeXCoordinateCorrectionCalculator xCoordinateCorrectionCalculator,
            IChartGoToDateTimeMediator chartGoToDateTimeMediator)
        {
            _startCoordinateCoerceService = startCoordinateCoerceService;
            _keepStartTimeServiceFactory = keepStartTimeServiceFactory;
            _horizontalSizeProviderFactory = horizontalSizeProviderFactory;
            _xCoordinateCorrectionCalculator = xCoordinateCorrectionCalculator;
            _chartGoToDateTimeMediator = chartGoToDateTimeMediator;
        }

        /// <summary>
        /// Each call returns a new controller. The services held above are shared by all
        /// controllers, while the chart context and view port are specific to this call.
        /// </summary>
        public IViewPortController Create(IChartContext chartContext, IViewPort viewPort) =>
            new ViewPortController(chartContext, viewPort, _startCoordinateCoerceService, _keepStartTimeServiceFactory,
                _horizontalSizeProviderFactory, _xCoordinateCorrectionCalculator, _chartGoToDateTimeMediator);
    }
}
