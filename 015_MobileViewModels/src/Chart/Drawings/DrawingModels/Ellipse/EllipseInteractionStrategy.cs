using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Ellipse;

/// <summary>
/// The ellipse is stored as the price/time points of its opposite corners A and C.
/// </summary>
[Export(typeof(IEllipseInteractionStrategy))]
public sealed class EllipseInteractionStrategy : AbstractRenderingModelInteractionStrategy<IEllipseRenderingModel, IUIThreadEllipse>, IEllipseInteractionStrategy
{
    private readonly IDuplicateTwoPointsRenderingModelService _duplicateTwoPointsRenderingModelService;
    private readonly ILineParametersFactory _lineParametersFactory;
    /// <summary>
    /// Tap tolerance is 20 dp, converted to pixels once per instance.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly IEllipseRenderingModelFactory _ellipseRenderingModelFactory;

    public EllipseInteractionStrategy(IEllipseRenderingModelFactory ellipseRenderingModelFactory,
        ILineParametersFactory lineParametersFactory,
        IDuplicateTwoPointsRenderingModelService duplicateTwoPointsRenderingModelService)
        : base(UIThreadDrawingType.Ellipse)
    {
        _ellipseRenderingModelFactory = ellipseRenderingModelFactory;
        _lineParametersFactory = lineParametersFactory;
        _duplicateTwoPointsRenderingModelService = duplicateTwoPointsRenderingModelService;
    }

    /// <summary>
    /// An ellipse without both points gets a default frame: the middle half of the width and a
    /// quarter of the height, as for a new text note.
    /// </summary>
    public override IEllipseRenderingModel CreateRenderingModel(IUIThreadEllipse drawing, Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        if (!IsPlaced(drawing.APoint) || !IsPlaced(drawing.CPoint))
        {
            var marginTop = screenBounds.Height / 4;
            var marginHorizontal = screenBounds.Width / 4;
            return _ellipseRenderingModelFactory.Create(drawing,
                new PixelCoordinates(marginHorizontal, marginTop),
                new PixelCoordinates(screenBounds.Width - marginHorizontal, marginTop * 2));
        }

        return _ellipseRenderingModelFactory.Create(drawing,
            transformationsProvider.GetPixelCoordinates(drawing.APoint),
            transformationsProvider.GetPixelCoordinates(drawing.CPoint));
    }

    public override IEllipseRenderingModel CreateRenderingModelForDuplicatedDrawing(IUIThreadEllipse newUIThreadDrawing,
        IUIThreadEllipse originalUIThreadDrawing, Bounds screenBounds,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        return _duplicateTwoPointsRenderingModelService.Duplicate(
            uiThreadTransformationsProvider,
            originalUIThreadDrawing.APoint,
            originalUIThreadDrawing.CPoint,
            (aPixelCoordinates, cPixelCoordinates) =>
                (IEllipseRenderingModel)_ellipseRenderingModelFactory.Create(newUIThreadDrawing, aPixelCoordinates, cPixelCoordinates));
    }

    /// <summary>
    /// Only style and lock state are refreshed here; the position is left as it is.
    /// </summary>
    public override void UpdateRenderingModel(IEllipseRenderingModel renderingModel, IUIThreadEllipse uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        var argb = uiThreadDrawing.Argb;
        renderingModel.EllipseFrameShape.LineParameters = _lineParametersFactory.CreateFromDrawing(uiThreadDrawing);
        renderingModel.EllipseFrameShape.FillParameters = new FillParameters(uiThreadDrawing.FillArgb, uiThreadDrawing.FillOpacityPercent);
        renderingModel.ADotShape.Argb = argb;
        renderingModel.BDotShape.Argb = argb;
        renderingModel.CDotShape.Argb = argb;
        renderingModel.DDotShape.Argb = argb;
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }

    public override void UpdateDrawingPoints(IEllipseRenderingModel renderingModel, IUIThreadEllipse uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        var aPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.ADotShape.PixelCoordinates);
        var cPoint = uiThreadTransformationsProvider.GetPoint(renderingModel.CDotShape.PixelCoordinates);

        uiThreadDrawing.APoint.Price = aPoint.Price;
        uiThreadDrawing.APoint.DateTime = aPoint.DateTime;
        uiThreadDrawing.CPoint.Price = cPoint.Price;
        uiThreadDrawing.CPoint.DateTime = cPoint.DateTime;
    }

    /// <summary>
    /// A corner moves the two coordinates it owns: B is (A.X, C.Y) and D is (C.X, A.Y). The frame
    /// moves the whole ellipse by its own displacement.
    /// </summary>
    public override void MoveShape(IEllipseRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        var a = renderingModel.ADotShape.PixelCoordinates;
        var c = renderingModel.CDotShape.PixelCoordinates;

        if (shape == renderingModel.ADotShape)
        {
            renderingModel.SetCorners(newCenterCoordinates, c);
        }
        else if (shape == renderingModel.BDotShape)
        {
            renderingModel.SetCorners(new PixelCoordinates(newCenterCoordinates.X, a.Y), new PixelCoordinates(c.X, newCenterCoordinates.Y));
        }
        else if (shape == renderingModel.CDotShape)
        {
            renderingModel.SetCorners(a, newCenterCoordinates);
        }
        else if (shape == renderingModel.DDotShape)
        {
            renderingModel.SetCorners(new PixelCoordinates(a.X, newCenterCoordinates.Y), new PixelCoordinates(newCenterCoordinates.X, c.Y));
        }
        else if (shape == renderingModel.EllipseFrameShape)
        {
            var delta = newCenterCoordinates - renderingModel.EllipseFrameShape.CenterPixelCoordinates;
            renderingModel.SetCorners(a + delta, c + delta);
        }
    }

    /// <summary>
    /// Keeps the stored points fixed while the chart scrolls or zooms.
    /// </summary>
    public override void HandleTransformationChanges(IEllipseRenderingModel renderingModel, IUIThreadEllipse uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        if (!IsPlaced(uiThreadDrawing.APoint) || !IsPlaced(uiThreadDrawing.CPoint))
        {
            return;
        }

        renderingModel.SetCorners(transformationsProvider.GetPixelCoordinates(uiThreadDrawing.APoint),
            transformationsProvider.GetPixelCoordinates(uiThreadDrawing.CPoint));
    }

    /// <summary>
    /// Taps far outside the ellipse return at once; then the corner dots are tested, and the
    /// frame only when no dot matches.
    /// </summary>
    public override IShape? GetTappedShape(IEllipseRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        if (renderingModel.ADotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.ADotShape;

        if (renderingModel.BDotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.BDotShape;

        if (renderingModel.CDotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.CDotShape;

        if (renderingModel.DDotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.DDotShape;

        return renderingModel.EllipseFrameShape.IsTapped(pixelCoordinates) ? renderingModel.EllipseFrameShape : null;
    }

    private static bool IsPlaced(IPoint point) => point is { Price: not null, DateTime: not null };
}
