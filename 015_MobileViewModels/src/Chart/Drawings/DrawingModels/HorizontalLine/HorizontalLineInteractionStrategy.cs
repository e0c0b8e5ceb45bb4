/*
 * Maps a horizontal-line drawing, stored as an optional price, to and from a rendering model in
 * screen pixels. Creating a model turns the price into a y pixel through the transformations
 * provider, or uses the vertical middle of the screen bounds when there is no price. MoveShape
 * changes only the model's y. UpdateDrawingPoints then writes the line's center y back to the
 * drawing as a price. HandleTransformationChanges reprojects the stored price after the chart's
 * price-to-pixel mapping changes. Color, line parameters and the lock flag are copied separately
 * by UpdateRenderingModel, and a tap near the line selects the central dot.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.ViewModels.Chart.Symbol;
using static Mobile.ViewModels.Extensions.ScaleExtensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.HorizontalLine;

[Export(InstanceKind.PerDependency, contract: typeof(IHorizontalLineInteractionStrategy))]
public sealed class HorizontalLineInteractionStrategy : AbstractRenderingModelInteractionStrategy<IHorizontalLineRenderingModel, IUIThreadHorizontalLine>, IHorizontalLineInteractionStrategy
{
    private readonly IIsLineTappedService _isLineTappedService;
    private readonly ILineParametersFactory _lineParametersFactory;
    /// <summary>
    /// Tap tolerance is 20 passed through ToPixels. GetTappedShape uses it as an extra margin
    /// around the line's TapBounds.
    /// </summary>
    private readonly double _maxDotsTapDistanceInPixels = 20d.ToPixels();

    public HorizontalLineInteractionStrategy(ILineParametersFactory lineParametersFactory, IIsLineTappedService isLineTappedService) 
        : base(Domain.Drawings.UIThreadDrawingType.HorizontalLine)
    {
        _lineParametersFactory = lineParametersFactory;
        _isLineTappedService = isLineTappedService;
    }

    public override IHorizontalLineRenderingModel CreateRenderingModel(IUIThreadHorizontalLine drawing, Bounds screenBounds, IUIThreadTransformationsProvider transformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // When the drawing has no price, the price at the middle of the screen is used. For
        // example, Top 0 and Bottom 600 give the price at pixel 300. That price is only used to
        // place the model here; it is not stored on the drawing.
        var price = drawing.Price ?? transformationsProvider.GetPriceByPixel((screenBounds.Top + screenBounds.Bottom) / 2);
        var pixelOnPriceAxis = transformationsProvider.GetPixelByPrice(price);
 
        return new HorizontalLineRenderingModel(drawing.DrawingId, pixelOnPriceAxis, screenBounds.Left, screenBounds.Right, _isLineTappedService);
    }

    public override IHorizontalLineRenderingModel CreateRenderingModelForDuplicatedDrawing(
        IUIThreadHorizontalLine newUIThreadHorizontalLine, IUIThreadHorizontalLine originalUIThreadHorizontalLine,
        Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider, IChartSymbolWrapper chartSymbolWrapper)
    {
        // The position comes from the original line, not the new one, so the copy appears next to
        // the line it was duplicated from.
        var y = CalculateYPixelForDuplicatedHorizontalLine(originalUIThreadHorizontalLine, screenBounds, uiThreadTransformationsProvider);
        return new HorizontalLineRenderingModel(newUIThreadHorizontalLine.DrawingId, y, screenBounds.Left, screenBounds.Right, _isLineTappedService);
    }

    private static double CalculateYPixelForDuplicatedHorizontalLine(
        IUIThreadHorizontalLine originalUIThreadHorizontalLine,
        Bounds screenBounds, IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // The copy is offset by 30 (through ToPixels) from the original's pixel. For example, an
        // original at pixel 200 gives 200 + 30.ToPixels(). An original without a price gives the
        // unshifted screen middle instead.
        var y = originalUIThreadHorizontalLine.Price.HasValue
            ? uiThreadTransformationsProvider.GetPixelByPrice(originalUIThreadHorizontalLine.Price.Value) + 30d.ToPixels()
            : (screenBounds.Top + screenBounds.Bottom) / 2;

        return y;
    }

    public override void UpdateRenderingModel(IHorizontalLineRenderingModel renderingModel, IUIThreadHorizontalLine uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider, Bounds screenBounds)
    {
        // Only style and lock state are copied; coordinates are left alone, and the provider and
        // bounds parameters are not used.
        var argb = uiThreadDrawing.Argb;
        var lineParameters = _lineParametersFactory.CreateFromDrawing(uiThreadDrawing);

        renderingModel.LineShape.LineParameters = lineParameters;
        renderingModel.CentralDot.Argb = argb;
        renderingModel.IsLocked = uiThreadDrawing.IsLocked;
    }
    
    public override void UpdateDrawingPoints(IHorizontalLineRenderingModel renderingModel, IUIThreadHorizontalLine uiThreadDrawing,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // The line's center y is converted back to a price, so a drag made through MoveShape is
        // kept on the drawing only once this runs.
        var price = uiThreadTransformationsProvider.GetPriceByPixel(renderingModel.LineShape.CenterPixelCoordinates.Y);
        uiThreadDrawing.Price = price;
    }

    public override void MoveShape(IHorizontalLineRenderingModel renderingModel, IShape shape, PixelCoordinates newCenterCoordinates,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // Any tapped shape moves the whole line. The X of the new center is ignored, so the line
        // keeps its horizontal span.
        renderingModel.UpdateY(newCenterCoordinates.Y);
    }

    public override void HandleTransformationChanges(IHorizontalLineRenderingModel renderingModel, IUIThreadHorizontalLine uiThreadDrawing,
        IUIThreadTransformationsProvider transformationsProvider, Bounds screenBounds)
    {
        // A line without a price keeps its current pixel coordinates, including its left and right
        // ends.
        if (uiThreadDrawing.Price == null) return;

        var y = transformationsProvider.GetPixelByPrice(uiThreadDrawing.Price.Value);
        
        // UpdateCoordinates also resets the ends to the current screen left and right, so the line
        // spans the visible width after the view changes.
        renderingModel.UpdateCoordinates(screenBounds.Left, screenBounds.Right, y);
    }

    public override IShape? GetTappedShape(IHorizontalLineRenderingModel renderingModel, PixelCoordinates pixelCoordinates)
    {
        // A hit anywhere within the line's bounds plus the tolerance returns the central dot, even
        // far from the dot itself. Dragging then goes through the dot's vertical-only interaction.
        return renderingModel.TapBounds.Contains(pixelCoordinates, _maxDotsTapDistanceInPixels) ? renderingModel.CentralDot : null;
    }
}
