using System;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels;

[Export(typeof(IDuplicateOnePointAndOneDevicePxPointRenderingModelService))]
public sealed class DuplicateOnePointAndOneDevicePxPointRenderingModelService : IDuplicateOnePointAndOneDevicePxPointRenderingModelService
{
    /// <summary>
    /// The anchor is converted with the current transformations and moved by the duplicate offset;
    /// the opposite corner is the anchor plus the dp size, so the copy keeps the original's screen size.
    /// </summary>
    public TRenderingModel Duplicate<TRenderingModel>(
        IUIThreadTransformationsProvider uiThreadTransformationsProvider,
        IPoint originalPoint,
        double widthInDp,
        double heightInDp,
        Func<PixelCoordinates, PixelCoordinates, TRenderingModel> createRenderingModel)
    {
        var startPixelCoordinates = DuplicatedDrawingOffset.Apply(uiThreadTransformationsProvider.GetPixelCoordinates(originalPoint));
        var endPixelCoordinates = new PixelCoordinates(
            startPixelCoordinates.X + widthInDp.ToPixels(),
            startPixelCoordinates.Y + heightInDp.ToPixels());

        return createRenderingModel(startPixelCoordinates, endPixelCoordinates);
    }
}
