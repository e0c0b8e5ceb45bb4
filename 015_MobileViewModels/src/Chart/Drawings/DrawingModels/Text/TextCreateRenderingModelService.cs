/*
 * Builds the rendering model for a text drawing, either from its chart anchor or from a default
 * on-screen box when the anchor is incomplete. Both paths end in the injected factory, which
 * receives two pixel corners, A and C.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Extensions;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

[Export(typeof(ITextCreateRenderingModelService))]
public sealed class TextCreateRenderingModelService : ITextCreateRenderingModelService
{
    private readonly ITextRenderingModelFactory _textRenderingModelFactory;

    public TextCreateRenderingModelService(ITextRenderingModelFactory textRenderingModelFactory)
    {
        _textRenderingModelFactory = textRenderingModelFactory;
    }

    public ITextRenderingModel CreateRenderingModel(
        IUIThreadText uiThreadText,
        Bounds screenBounds,
        IUIThreadTransformationsProvider uiThreadTransformationsProvider)
    {
        // A drawing counts as new when its A point lacks a time or a price. In that case it gets a
        // default box instead of a position mapped from the chart.
        if (IsNewDrawing(uiThreadText.APoint))
        {
            // The default box sits a quarter of the screen in from the left, right and top, and is
            // a quarter of the screen tall. For 400x800 bounds, A is (100, 200) and C is (300,
            // 400).
            var marginTop = screenBounds.Height / 4;
            var marginHorizontal = screenBounds.Width / 4;
            var aDefaultCoordinates = new PixelCoordinates(marginHorizontal, marginTop);
            var cDefaultCoordinates = new PixelCoordinates(screenBounds.Width - marginHorizontal, marginTop * 2);
            return _textRenderingModelFactory.Create(uiThreadText, aDefaultCoordinates, cDefaultCoordinates);
        }

        // An existing drawing keeps only A in chart coordinates. C is A offset by the stored size,
        // converted from dp to pixels.
        var aCoordinates = uiThreadTransformationsProvider.GetPixelCoordinates(uiThreadText.APoint);
        var cCoordinates = new PixelCoordinates(
            aCoordinates.X + uiThreadText.WidthInDp.ToPixels(),
            aCoordinates.Y + uiThreadText.HeightInDp.ToPixels());
        return Create(uiThreadText, aCoordinates, cCoordinates);
    }

    public ITextRenderingModel Create(
        IUIThreadText uiThreadText,
        PixelCoordinates aPixelCoordinates,
        PixelCoordinates cPixelCoordinates)
    {
        return _textRenderingModelFactory.Create(uiThreadText, aPixelCoordinates, cPixelCoordinates);
    }

    private static bool IsNewDrawing(IPoint aPoint)
    {
        return aPoint.DateTime.HasValue == false || aPoint.Price.HasValue == false;
    }
}
