using System;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using static Mobile.ViewModels.Extensions.ScaleExtensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.VerticalLine;

/// <summary>
/// The line is stored as a time; its x follows that time while the chart scrolls or zooms, and it
/// always spans the full height of the screen.
/// </summary>
[Export(InstanceKind.PerDependency, contract: typeof(IVerticalLineInteractionStrategy))]
public sealed class VerticalLineInteractionStrategy : AbstractRenderingModelInteractionStrategy<IVerticalLineRenderingModel, IUIThreadVerticalLine>, IVerticalLineInteractionStrategy
{
    private readonly IIsLineTappedService _isLineTappedService;
    private readonly ILineParametersFactory _lineParametersFactory;
    /// <summary>
    /// Tap tolerance around the line's bounds: 20, converted with ToPixels.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();

    public VerticalLineInteractionStrategy(ILineParametersFactory lineParametersFactory, IIsLineTappedService isLineTappedService)
        : base(Domain.Drawings.UIThreadDrawingType.VerticalLine)
    {
        _lineParametersFactory = lineParametersFactory;
        _isLineTappedService = isLineTappedService;
    }

    /// <summary>
    /// A drawing without a time is placed at the horizontal middle of the screen.
    /// </summary>
    public override IVerticalLineRenderingModel CreateRenderingModel(IUIThreadVerticalLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var x = drawing.DateTime.HasValue
            ? GetPixelByTime(transformationsProvider, drawing.DateTime.Value)
            : (screenBounds.Left + screenBounds.Right) / 2;

        return new VerticalLineRenderingModel(drawing.DrawingId, x, screenBounds.Top, screenBounds.Bottom, _isLineTappedService);
    }

    /// <summary>
    /// A copy of a timed line goes 30 units to the right of the original; a copy of an untimed
    /// line goes to the horizontal middle.
    /// </summary>
    public override IVerticalLineRenderingModel CreateRenderingModelForDuplicatedDrawing(
        IUIThreadVerticalLine newUIThreadVerticalLine, IUIThreadVerticalLine originalUIThreadVerticalLine,
        Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        var x = originalUIThreadVerticalLine.DateTime.HasValue
            ? GetPixelByTime(uiThreadTransformationsProvider, originalUIThreadVerticalLine.DateTime.Value) + 30d.ToPixels()
            : (screenBounds.Left + screenBounds.Right) / 2;

        return new VerticalLineRenderingModel(newUIThreadVerticalLine.DrawingId, x, screenBounds.Top, screenBounds.Bottom, _isLineTappedService);
    }

    /// <summary>
    /// Only style and lock state are refreshed here; the position is left as it is.
    /// </summary>
    public override void UpdateRenderingModel(IVerticalLineRenderingModel renderingModel, IUIThreadVerticalLine uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        renderingModel.LineShape.LineParameters = _lineParametersFactory.CreateFromDrawing(uiThreadDrawing);
        renderingModel.CentralDot.Argb = uiThreadDrawing.Argb;
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }

    /// <summary>
    /// After a drag, the model's x is the source of truth; the time is read back from it.
    /// </summary>
    public override void UpdateDrawingPoints(IVerticalLineRenderingModel renderingModel, IUIThreadVerticalLine uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        uiThreadDrawing.DateTime = uiThreadTransformationsProvider.GetPoint(renderingModel.LineShape.CenterPixelCoordinates).DateTime;
    }

    /// <summary>
    /// Only x is used, so the line keeps its full vertical span.
    /// </summary>
    public override void MoveShape(IVerticalLineRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        renderingModel.UpdateX(newCenterCoordinates.X);
    }

    /// <summary>
    /// Keeps the stored time fixed while the chart scrolls or zooms. Without a time, the model is
    /// left unchanged.
    /// </summary>
    public override void HandleTransformationChanges(IVerticalLineRenderingModel renderingModel, IUIThreadVerticalLine uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        if (uiThreadDrawing.DateTime == null) return;

        var x = GetPixelByTime(transformationsProvider, uiThreadDrawing.DateTime.Value);
        renderingModel.UpdateCoordinates(x, screenBounds.Top, screenBounds.Bottom);
    }

    /// <summary>
    /// Any tap within the tolerance of the line returns the central dot, its only handle.
    /// </summary>
    public override IShape? GetTappedShape(IVerticalLineRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        return renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels) ? renderingModel.CentralDot : null;
    }

    /// <summary>
    /// The x of a time does not depend on the price, so any price will do.
    /// </summary>
    private static double GetPixelByTime(IUIThreadTransformationsProvider transformationsProvider, DateTime dateTime) =>
        transformationsProvider.GetPixelCoordinates(0d, dateTime).X;
}
