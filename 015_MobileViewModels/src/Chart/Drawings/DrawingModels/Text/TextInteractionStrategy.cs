/*
 * Handles interaction with a text drawing already on the chart: building its rendering model,
 * copying style from the drawing, hit-testing taps, dragging its shapes and writing the result
 * back. The drawing stores one chart point, A, plus a width and height in dp. Each path from
 * drawing to screen maps A to pixels and adds the size, and UpdateDrawingPoints goes the other
 * way, starting from the A and C dots. Dragging uses the same pair of coordinate services as
 * placement, so a move that yields no corners leaves the model as it was.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Extensions;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

[Export(typeof(ITextInteractionStrategy))]
public sealed class TextInteractionStrategy : AbstractRenderingModelInteractionStrategy<ITextRenderingModel, IUIThreadText>, ITextInteractionStrategy
{
    private readonly IDuplicateOnePointAndOneDevicePxPointRenderingModelService _duplicateOnePointAndOneDevicePxPointRenderingModelService;
    private readonly IGetPixelCoordinatesForTextService _getPixelCoordinatesForTextService;
    private readonly ILineParametersFactory _lineParametersFactory;
    /// <summary>
    /// Tap tolerance is 20 dp, converted to pixels once per instance. It is used both for the outer
    /// bounds check and for each dot.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();
    private readonly ISetPixelCoordinatesForTextShapesService _setPixelCoordinatesForTextShapesService;
    private readonly ITextCreateRenderingModelService _textCreateRenderingModelService;
    private readonly ITextParametersFactory _textParametersFactory;

    public TextInteractionStrategy(
        IGetPixelCoordinatesForTextService getPixelCoordinatesForTextService,
        ISetPixelCoordinatesForTextShapesService setPixelCoordinatesForTextShapesService,
        ITextCreateRenderingModelService textCreateRenderingModelService,
        ILineParametersFactory lineParametersFactory,
        ITextParametersFactory textParametersFactory,
        IDuplicateOnePointAndOneDevicePxPointRenderingModelService duplicateOnePointAndOneDevicePxPointRenderingModelService)
                : base(UIThreadDrawingType.Text)
    {
        _getPixelCoordinatesForTextService = getPixelCoordinatesForTextService;
        _setPixelCoordinatesForTextShapesService = setPixelCoordinatesForTextShapesService;
        _textCreateRenderingModelService = textCreateRenderingModelService;
        _lineParametersFactory = lineParametersFactory;
        _textParametersFactory = textParametersFactory;

        _duplicateOnePointAndOneDevicePxPointRenderingModelService = duplicateOnePointAndOneDevicePxPointRenderingModelService;
    }

    public override ITextRenderingModel CreateRenderingModel(
        IUIThreadText drawing,
        Bounds screenBounds,
        IUIThreadTransformationsProvider transformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // A drawing without a full A point gets the default screen box; any other drawing is
        // mapped from A and its stored size.
        return _textCreateRenderingModelService.CreateRenderingModel(drawing, screenBounds, transformationsProvider);
    }

    public override ITextRenderingModel CreateRenderingModelForDuplicatedDrawing(
        IUIThreadText newUIThreadText,
        IUIThreadText originalUIThreadText,
        Bounds screenBounds,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IChartSymbolWrapper chartSymbolWrapper)
    {
        // The copy is laid out from the original's A point and size. The service supplies start
        // and end pixel corners, and the callback builds the new drawing's model from them, so the
        // new drawing's own points are not read here.
        return _duplicateOnePointAndOneDevicePxPointRenderingModelService
            .Duplicate(
                uiThreadTransformationsProvider,
                originalUIThreadText.APoint,
                originalUIThreadText.WidthInDp,
                originalUIThreadText.HeightInDp,
                (startPixelCoordinates, endPixelCoordinates) =>
                {
                    return _textCreateRenderingModelService.Create(newUIThreadText, startPixelCoordinates, endPixelCoordinates);
                });
    }

    public override void UpdateRenderingModel(
        ITextRenderingModel renderingModel,
        IUIThreadText drawing,
        IUIThreadTransformationsProvider _,
        Bounds __)
    {
        // Only style and lock state are copied, and the transformations and bounds parameters are
        // unused. Positions are set by HandleTransformationChanges and MoveShape.
        var argb = drawing.Argb;

        renderingModel.TextFrameShape.BorderLineParameters = _lineParametersFactory.CreateFromDrawing(drawing);

        renderingModel.TextFrameShape.TextParameters = _textParametersFactory.CreateFromDrawing(drawing);

        renderingModel.TextFrameShape.BorderOpacityPercent = drawing.BorderOpacityPercent;

        renderingModel.TextFrameShape.BackgroundOpacityPercent = drawing.BackgroundOpacityPercent;

        renderingModel.TextFrameShape.BackgroundArgb = drawing.BackgroundArgb;

        // All nine dots take the drawing's main colour.
        renderingModel.ADotShape.Argb = argb;

        renderingModel.A1DotShape.Argb = argb;

        renderingModel.BDotShape.Argb = argb;

        renderingModel.B1DotShape.Argb = argb;

        renderingModel.CDotShape.Argb = argb;

        renderingModel.C1DotShape.Argb = argb;

        renderingModel.DDotShape.Argb = argb;

        renderingModel.D1DotShape.Argb = argb;

        renderingModel.ODotShape.Argb = argb;

        renderingModel.IsLocked = drawing.IsLocked;
    }

    public override IShape GetTappedShape(ITextRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        // Taps outside the box, enlarged by the tolerance, are rejected before any dot is tested.
        if (!renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return null;

        // Dots are tested in a fixed order and the first hit wins. Where dots lie within tolerance
        // of each other, the earliest in the order A, A1, B, B1, C, C1, D, D1, O is returned. The
        // text frame is tested only when no dot matches.
        if (renderingModel.ADotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.ADotShape;

        if (renderingModel.A1DotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.A1DotShape;

        if (renderingModel.BDotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.BDotShape;

        if (renderingModel.B1DotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.B1DotShape;

        if (renderingModel.CDotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.CDotShape;

        if (renderingModel.C1DotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.C1DotShape;

        if (renderingModel.DDotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.DDotShape;

        if (renderingModel.D1DotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.D1DotShape;

        if (renderingModel.ODotShape.Boundary.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels))
            return renderingModel.ODotShape;


        return renderingModel.TextFrameShape.IsTapped(pixelCoordinates) ? renderingModel.TextFrameShape : null;
    }

    public override void MoveShape(
        ITextRenderingModel renderingModel,
        IShape shape,
        PixelCoordinates newCoordinates,
        IUIThreadTransformationsProvider transformationsProvider,
        Bounds screenBounds)
    {
        // The service works out both corners for whichever shape is dragged. If either corner is
        // null, the drag is ignored.
        var (aPixelCoordinates, cPixelCoordinates) = _getPixelCoordinatesForTextService.CalculatePixelCoordinates(
            renderingModel,
            shape,
            newCoordinates);

        if (aPixelCoordinates != null && cPixelCoordinates != null)
            _setPixelCoordinatesForTextShapesService.SetPixelCoordinatesForPoints(
                renderingModel,
                aPixelCoordinates.Value,
                cPixelCoordinates.Value);
    }

    public override void HandleTransformationChanges(
        ITextRenderingModel textRenderingModel,
        IUIThreadText uiThreadText,
        IUIThreadTransformationsProvider transformationsProvider,
        Bounds screenBounds)
    {
        // Rebuilds the box after the transformation changes, in the same way CreateRenderingModel
        // lays out an existing drawing: A is remapped and C is A plus the size in pixels.
        var aCoordinates = transformationsProvider.GetPixelCoordinates(uiThreadText.APoint);
        var cCoordinates = new PixelCoordinates(
            aCoordinates.X + uiThreadText.WidthInDp.ToPixels(),
            aCoordinates.Y + uiThreadText.HeightInDp.ToPixels());

        _setPixelCoordinatesForTextShapesService.SetPixelCoordinatesForPoints(
            textRenderingModel,
            aCoordinates,
            cCoordinates);
    }

    public override void UpdateDrawingPoints(
        ITextRenderingModel renderingModel,
        IUIThreadText uiThreadText,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // Reverses the mapping: the A and C dot positions are turned back into chart points and
        // reduced to one anchor plus a size.
        var aDotPixelCoordinates = renderingModel.ADotShape.PixelCoordinates;
        var cDotPixelCoordinates = renderingModel.CDotShape.PixelCoordinates;

        var aPoint = uiThreadTransformationsProvider.GetPoint(aDotPixelCoordinates);
        var cPoint = uiThreadTransformationsProvider.GetPoint(cDotPixelCoordinates);

        // The anchor takes the higher of the two prices and the earlier of the two times. Lifted
        // comparisons on nullable values are false when either side is null, so in that case C's
        // price and A's time are used.
        var maxPrice = (aPoint.Price > cPoint.Price)
            ? aPoint.Price
            : cPoint.Price;

        var maxDateTime = (aPoint.DateTime > cPoint.DateTime)
            ? cPoint.DateTime
            : aPoint.DateTime;

        uiThreadText.APoint.Price = maxPrice;
        uiThreadText.APoint.DateTime = maxDateTime;

        // Size is stored unsigned, in dp. For example, A at (100, 50) and C at (300, 150) give 200
        // by 100 pixels, which ToDiu then converts.
        uiThreadText.WidthInDp = Math.Abs(aDotPixelCoordinates.X - cDotPixelCoordinates.X).ToDiu();
        uiThreadText.HeightInDp = Math.Abs(aDotPixelCoordinates.Y - cDotPixelCoordinates.Y).ToDiu();
    }
}
