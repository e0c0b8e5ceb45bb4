/*
 * Builds a DrawingsController for one chart panel. It combines the per-panel view, grid area,
 * panel context and filter with services injected once into this singleton. Two dependencies are
 * made anew on each call instead of being shared. The update service is built from the panel's
 * chart-context main-thread drawing repository, and the magnetic coordinate calculator is built
 * from the panel context. The factory keeps no per-panel state and returns a new controller on
 * every call.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.PlacementMode;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.ViewModels.Chart.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Holds the shared services so callers supply only the per-panel values. The main-thread update
/// service is made for the chart's own main-thread repository.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IDrawingsControllerFactory))]
public sealed class DrawingsControllerFactory : IDrawingsControllerFactory
{
    /// <summary>
    /// The strategy provider, message factory, gesture recognizer factories and placement services
    /// are passed unchanged to every controller.
    /// </summary>
    private readonly IRenderingModelInteractionStrategyProvider _strategyProvider;
    private readonly IDrawingMessageFactory _drawingMessageFactory;
    /// <summary>
    /// This is a delegate rather than a service because each update service is bound to the drawing
    /// repository of the panel's chart.
    /// </summary>
    private readonly Func<IMainThreadDrawingRepository, IUpdateMainThreadDrawingService> _updateMainThreadDrawingServiceFactory;
    private readonly ISingleTapGestureRecognizerFactory _singleTapGestureRecognizerFactory;
    private readonly ISinglePointerScrollGestureRecognizerFactory _singlePointerScrollGestureRecognizerFactory;
    private readonly IDrawingPlacementStrategyProvider _placementStrategyProvider;
    private readonly IDrawingPlacementModeDetectionService _placementModeDetectionService;
    /// <summary>
    /// This is also a delegate, because a magnet calculator is bound to one panel context and each
    /// controller needs its own.
    /// </summary>
    private readonly Func<IPanelContext, IMagneticPixelCoordinatesCalculator> _magneticPixelCoordinatesCalculatorFactory;

    public DrawingsControllerFactory
        (
            IRenderingModelInteractionStrategyProvider strategyProvider,
            IDrawingMessageFactory drawingMessageFactory,
            Func<IMainThreadDrawingRepository, IUpdateMainThreadDrawingService> updateMainThreadDrawingServiceFactory,
            ISingleTapGestureRecognizerFactory singleTapGestureRecognizerFactory,
            ISinglePointerScrollGestureRecognizerFactory singlePointerScrollGestureRecognizerFactory,
            IDrawingPlacementStrategyProvider placementStrategyProvider,
            IDrawingPlacementModeDetectionService placementModeDetectionService,
            Func<IPanelContext, IMagneticPixelCoordinatesCalculator> magneticPixelCoordinatesCalculatorFactory
        )
    {
        // Stores the injected dependencies as they are, with no checks on them.
        _strategyProvider = strategyProvider;
        _drawingMessageFactory = drawingMessageFactory;
        _updateMainThreadDrawingServiceFactory = updateMainThreadDrawingServiceFactory;
        _singleTapGestureRecognizerFactory = singleTapGestureRecognizerFactory;
        _singlePointerScrollGestureRecognizerFactory = singlePointerScrollGestureRecognizerFactory;
        _placementStrategyProvider = placementStrategyProvider;
        _placementModeDetectionService = placementModeDetectionService;
        _magneticPixelCoordinatesCalculatorFactory = magneticPixelCoordinatesCalculatorFactory;
    }

    /// <summary>
    /// The controller subscribes to the panel, the view and the drawings on construction, so the
    /// caller must dispose it.
    /// </summary>
    public IDrawingsController Create(IDrawingsView drawingsView, IViewWithSize gridArea, IPanelContext panelContext, IDrawingRenderingModelFilter filter)
        => new DrawingsController(
            drawingsView,
            gridArea,
            panelContext,
            filter,
            _strategyProvider,
            _drawingMessageFactory,
            _updateMainThreadDrawingServiceFactory(panelContext.ChartContext.MainThreadDrawingRepository),
            _singleTapGestureRecognizerFactory,
            _singlePointerScrollGestureRecognizerFactory,
            _placementStrategyProvider,
            _placementModeDetectionService,
            _magneticPixelCoordinatesCalculatorFactory(panelContext));
}
